using CytaTix.ListContents;
using System.Collections.Generic;
using System.Windows.Media;

namespace CytaTix
{
    /// <summary>
    /// The program's shared lists, choices and settings. The initialisers touch no WPF type: the
    /// brushes are set by MainWindow when it starts.
    /// </summary>
    class Vars
    {
        public static List<Cars_Content> cars_list = new List<Cars_Content>();
        public static List<Month_Content> month_list = new List<Month_Content>();
        public static List<FuelData_Content> data_list = new List<FuelData_Content>();

        public static string currentCar = "";
        public static string currentMonth = "";

        // Settings, in the order DataHandler.Save writes them.
        public static bool darkmode = false;
        public static bool isGridView = false;
        public static int bu_frequency = 0;
        public static string backup_path = "BELTAZO_Fuelinfo/BackUps";
        public static int bu_time = 0;
        public static string pdf_path = "BELTAZO_Fuelinfo/Exports";
        public static bool openPDFPath = false;

        // Theme: pie colours, fore- and background.
        public static List<Brush> brush_list;
        public static Brush FGC;
        public static Brush BGC;
    }
}
