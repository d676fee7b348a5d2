/*
 * Main window that manages cars, each car's months, and each month's fill-ups, all kept in the
 * shared lists and fields of Vars. Choosing a car in LV_Cars loads its months through ShowCar, and
 * choosing a month loads its fill-ups through ShowMonth, which also stores the month's total
 * volume and saves the car. Every add, edit or delete button opens a dialog or calls DataHandler,
 * saves, then redraws the lists through Refresh. Refresh sets the refreshing flag so that the
 * lists' SelectionChanged handlers load nothing while a list is rebuilt. The settings check boxes
 * and path buttons write to Vars and save them at once.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Net.Http.Headers;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;

using MigraDocCore.Rendering.ChartMapper;
using CytaTix.ListContents;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

//NICHT "Fuelinfo" hier einsetzen!
namespace CytaTix
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml: joins the cars, their months and fill-ups with every
    /// other window. Vars.currentCar and Vars.currentMonth hold the chosen car and month, "" for none.
    /// </summary>
    public partial class MainWindow : Window
    {
        // Set while a list is shown anew, so that its SelectionChanged loads nothing.
        bool refreshing;

        /// <summary>
        /// DataHandler.Create runs before Load, and the check boxes and path boxes are filled from
        /// Vars only after Load, so they show the loaded settings. The car list starts with no row
        /// selected.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            DataHandler.Create();
            DataHandler.Load();
            SetTheme();
            CB_darkmode.IsChecked = Vars.darkmode;
            CB_openPDFPath.IsChecked = Vars.openPDFPath;
            TB_pdf_path.Text = Vars.pdf_path;
            TB_backup_path.Text = Vars.backup_path;
            Refresh(LV_Cars, Vars.cars_list, -1);
        }

        /// <summary>
        /// Ends this instance without saving, so the instance started just before reads the files
        /// afresh.
        /// </summary>
        public static void close()
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Rebuilds brush_list with the same six colours in both modes, so only the foreground and
        /// background depend on Vars.darkmode.
        /// </summary>
        void SetTheme()
        {
            Vars.FGC = Vars.darkmode ? Brushes.White : Brushes.Black;
            // Dark mode uses a dark grey background of RGB 45, 45, 48 rather than pure black.
            Vars.BGC = Vars.darkmode ? new SolidColorBrush(System.Windows.Media.Color.FromRgb(45, 45, 48)) : Brushes.White;
            Vars.brush_list = new List<Brush> { Brushes.DeepSkyBlue, Brushes.Gold, Brushes.Tomato, Brushes.MediumSeaGreen, Brushes.MediumPurple, Brushes.Gray };
            Foreground = CB_darkmode.Foreground = CB_openPDFPath.Foreground = Vars.FGC;
            Background = Vars.BGC;
        }

        /// <summary>
        /// Shows one of the lists of Vars anew and selects the given row.
        /// </summary>
        void Refresh(ListView list, System.Collections.IEnumerable items, int index)
        {
            // SelectedIndex is set while this flag is true, so the SelectionChanged event it
            // raises is ignored and does not reload the car or month.
            refreshing = true;
            // ItemsSource is cleared first so the view rebinds even when the same list object is
            // passed again after its contents changed. An index of -1 leaves no row selected.
            list.ItemsSource = null;
            list.ItemsSource = items;
            list.SelectedIndex = index;
            refreshing = false;
        }

        /// <summary>
        /// Loads a car's months and, where a month is named, that month's fill-ups.
        /// </summary>
        void ShowCar(string car, string month)
        {
            // month_list is cleared before loading, so choosing no car ("") leaves the month list
            // empty, and ShowMonth then empties the fill-ups too.
            Vars.currentCar = car;
            Vars.month_list.Clear();
            if (car != "")
                DataHandler.LoadCreate_Car(car);
            ShowMonth(month);
        }

        void ShowMonth(string month)
        {
            Vars.currentMonth = month;
            // With month "" the fill-up list stays empty and nothing is saved. For volumes of
            // 40.123 and 35.5 litres the sum 75.623 is rounded to 75.62 and stored as "75.62L".
            Vars.data_list.Clear();
            if (month != "")
            {
                DataHandler.LoadCreate_Month(month);
                // The month's Result is its total volume, which the dashboard's car chart reads back.
                Vars.month_list.Find(m => m.Month == month).Result = Math.Round(Vars.data_list.Sum(d => d.Volume_l), 2) + "L";
                // SaveCar writes the car's months so the new total is kept.
                DataHandler.SaveCar(Vars.currentCar);
            }
            ShowMonths();
            Refresh(LV_Data, Vars.data_list, -1);
        }

        void ShowMonths()
        {
            // The month is reselected by name, not by position, so it stays selected after months
            // are inserted or reordered. FindIndex gives -1 when no month matches, which clears
            // the selection.
            Refresh(LV_Months, Vars.month_list, Vars.month_list.FindIndex(m => m.Month == Vars.currentMonth));
        }

        // Says so in a TellBox when nothing is chosen.
        static bool Chosen(bool chosen, string what)
        {
            // Returns its argument unchanged, so callers write "if (!Chosen(...)) return;" and the
            // TellBox is only shown when nothing is chosen.
            if (!chosen)
                new TellBox("Please choose a " + what + "!", "Fail to execute task!").ShowDialog();
            return chosen;
        }

        static string ChooseFolder(string description)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.Description = description;
            // Returns null when the dialog is cancelled, and every caller then does nothing.
            return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : null;
        }

        private void LV_Cars_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection gives a null SelectedItem, which maps to "" and empties both the
            // month and fill-up lists.
            if (!refreshing)
                ShowCar(LV_Cars.SelectedItem is Cars_Content car ? car.Name : "", "");
        }

        private void LV_Months_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!refreshing)
                ShowMonth(LV_Months.SelectedItem is Month_Content month ? month.Month : "");
        }

        private void add_car_btn_Click(object sender, RoutedEventArgs e)
        {
            new Cars_Add_Win("Add a car").ShowDialog();
            DataHandler.Save();
            Refresh(LV_Cars, Vars.cars_list, LV_Cars.SelectedIndex);
        }

        private void edit_car_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!Chosen(Vars.currentCar != "", "car")) return;
            // The index is taken before the dialog, because the dialog edits the entry at that
            // position in Vars.cars_list.
            int index = LV_Cars.SelectedIndex;
            new Cars_Add_Win("Edit the car", true, index).ShowDialog();
            // Editing may have renamed the car and its folder.
            Vars.currentCar = Vars.cars_list[index].Name;
            DataHandler.Save();
            Refresh(LV_Cars, Vars.cars_list, index);
        }

        private void delete_car_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!Chosen(Vars.currentCar != "", "car")) return;
            // The car's stored data is deleted while its name is still in Vars.currentCar. Only
            // then is the list entry removed and saved, and ShowCar("", "") clears the months and
            // fill-ups.
            DataHandler.Delete_CarMonth(true, Vars.currentCar);
            Vars.cars_list.RemoveAt(LV_Cars.SelectedIndex);
            DataHandler.Save();
            Refresh(LV_Cars, Vars.cars_list, -1);
            ShowCar("", "");
        }

        private void add_month_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!Chosen(Vars.currentCar != "", "car")) return;
            // The dialog puts a new month at the front of Vars.month_list. ShowMonths keeps the
            // previously chosen month selected by its name.
            new Month_Add_win("Add a month").ShowDialog();
            DataHandler.SaveCar(Vars.currentCar);
            ShowMonths();
        }

        private void edit_month_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!Chosen(Vars.currentMonth != "", "month")) return;
            int index = LV_Months.SelectedIndex;
            new Month_Add_win("Edit the month", index, true).ShowDialog();
            // Editing may have renamed the month and its file.
            Vars.currentMonth = Vars.month_list[index].Month;
            DataHandler.SaveCar(Vars.currentCar);
            ShowMonths();
        }

        private void delete_month_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!Chosen(Vars.currentMonth != "", "month")) return;
            // The month is deleted by name before its entry is removed, and ShowMonth("") then
            // clears the fill-up list.
            DataHandler.Delete_CarMonth(false, Vars.currentMonth);
            Vars.month_list.RemoveAt(LV_Months.SelectedIndex);
            DataHandler.SaveCar(Vars.currentCar);
            ShowMonth("");
        }

        private void add_data_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!Chosen(Vars.currentMonth != "", "month")) return;
            // After saving, ShowMonth reloads the month through LoadCreate_Month and recomputes
            // its total volume, so the new fill-up is counted.
            new AddDataWin("Add a fill-up").ShowDialog();
            DataHandler.SaveMonth(Vars.currentMonth);
            ShowMonth(Vars.currentMonth);
        }

        private void edit_data_btn_Click(object sender, RoutedEventArgs e)
        {
            // The edit works on the selected fill-up row, not just on a chosen month.
            if (!Chosen(LV_Data.SelectedIndex >= 0, "fill-up")) return;
            new AddDataWin("Edit the fill-up", true, LV_Data.SelectedIndex).ShowDialog();
            DataHandler.SaveMonth(Vars.currentMonth);
            ShowMonth(Vars.currentMonth);
        }

        private void dashboard_btn_Click(object sender, RoutedEventArgs e)
        {
            // Car and month are kept here because the dashboard replaces what Vars holds. Passing
            // them to ShowCar restores both the selection and the lists.
            string car = Vars.currentCar, month = Vars.currentMonth;
            new Window { Title = "Dashboard", Content = new dashboard(), Width = 1000, Height = 650, Owner = this }.ShowDialog();
            // The dashboard has loaded every car into Vars.
            ShowCar(car, month);
        }

        private void pdf_car_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!Chosen(Vars.currentCar != "", "car")) return;
            // The chosen month is kept so that reloading the car can select it again.
            string month = Vars.currentMonth;
            DataHandler.GeneratePDF(true, Vars.currentCar, "");
            // The export has loaded each month of the car into Vars.
            ShowCar(Vars.currentCar, month);
        }

        private void pdf_month_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!Chosen(Vars.currentMonth != "", "month")) return;
            // ShowCar reloads the car and then its month, restoring the lists after the export.
            DataHandler.GeneratePDF(false, Vars.currentCar, Vars.currentMonth);
            ShowCar(Vars.currentCar, Vars.currentMonth);
        }

        private void backup_btn_Click(object sender, RoutedEventArgs e)
        {
            DataHandler.CreateBackUp();
        }

        private void import_btn_Click(object sender, RoutedEventArgs e)
        {
            string folder = ChooseFolder("Choose the AppData folder of a backup");
            if (folder != null)
                DataHandler.Import(folder);
        }

        private void import_old_btn_Click(object sender, RoutedEventArgs e)
        {
            string folder = ChooseFolder("Choose the folder that holds tanklist.lss");
            if (folder != null)
                new Choose_Car(folder).ShowDialog();
        }

        private void reset_btn_Click(object sender, RoutedEventArgs e)
        {
            new applydelete().ShowDialog();
        }

        private void changelog_btn_Click(object sender, RoutedEventArgs e)
        {
            new cl_win().ShowDialog();
        }

        private void CB_darkmode_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so "== true" treats an undetermined state as false.
            Vars.darkmode = CB_darkmode.IsChecked == true;
            SetTheme();
            DataHandler.Save();
        }

        private void CB_openPDFPath_Click(object sender, RoutedEventArgs e)
        {
            Vars.openPDFPath = CB_openPDFPath.IsChecked == true;
            DataHandler.Save();
        }

        private void pdf_path_btn_Click(object sender, RoutedEventArgs e)
        {
            string folder = ChooseFolder("Choose the folder for PDF exports");
            if (folder == null) return;
            // The chained assignment stores the folder in Vars and shows it in the text box before
            // saving.
            Vars.pdf_path = TB_pdf_path.Text = folder;
            DataHandler.Save();
        }

        private void backup_path_btn_Click(object sender, RoutedEventArgs e)
        {
            string folder = ChooseFolder("Choose the folder for backups");
            if (folder == null) return;
            Vars.backup_path = TB_backup_path.Text = folder;
            DataHandler.Save();
        }
    }

    class SystInfo
    {
        /// <summary>
        /// Prints operating system and processor details through SystemInfo, then waits for a line
        /// of console input before returning.
        /// </summary>
        public static void SysInfo()
        {
            SystemInfo systemInfo = new SystemInfo();

            systemInfo.getOperatingSystemInfo();
            systemInfo.getProcessorInfo();

            Console.ReadLine();
        }
    }
}
