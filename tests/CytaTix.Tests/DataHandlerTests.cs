/*
 * Tests DataHandler's saving, loading, renaming, deleting, backup, merging and PDF document
 * building against real files. Each test gets its own temporary working directory and a
 * DataHandler.Create data tree, with the static Vars lists and settings reset first because they
 * outlive every test. Helpers build fill-ups with derived per-litre and per-100-km figures and
 * write them as a month, so a test can save a car, reload it and compare values or table cells.
 */
using CytaTix.ListContents;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System;
using System.IO;
using System.Linq;
using Xunit;

// DataHandler works relative to the working directory, which each test sets.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CytaTix.Tests
{
    /// <summary>
    /// Each test runs in a fresh data folder made by DataHandler.Create. DataHandler's paths with
    /// '\\' are linked to what Windows reads them as, since on Linux a '\\' is part of a name.
    /// </summary>
    public class DataHandlerTests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can return the process to the directory it had before the test.
        /// </summary>
        readonly string previous = Directory.GetCurrentDirectory();
        /// <summary>
        /// A random name under the temp path, so no test reuses another's leftover files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public DataHandlerTests()
        {
            Directory.CreateDirectory(folder);
            // The working directory is set before Create, so the data tree lands inside this
            // test's folder.
            Directory.SetCurrentDirectory(folder);
            DataHandler.Create();
            File.CreateSymbolicLink("BELTAZO_Fuelinfo\\AppData", Path.GetFullPath("BELTAZO_Fuelinfo/AppData"));
            // Windows ignores case in file names, so both spellings of the folder must reach the
            // same place.
            File.CreateSymbolicLink("BELTAZO_Fuelinfo\\Appdata", Path.GetFullPath("BELTAZO_Fuelinfo/AppData"));
            File.CreateSymbolicLink("BELTAZO_Fuelinfo\\AppData\\AppData.lss", Path.GetFullPath("BELTAZO_Fuelinfo/AppData/AppData.lss"));
            // Vars holds static state, so values from an earlier test would otherwise carry into
            // this one.
            Vars.cars_list.Clear();
            Vars.month_list.Clear();
            Vars.data_list.Clear();
            Vars.darkmode = false;
            Vars.openPDFPath = false;
            Vars.bu_time = 0;
            Vars.backup_path = "BELTAZO_Fuelinfo/BackUps";
            Vars.currentCar = "Golf";
        }

        public void Dispose()
        {
            // Restored before the delete, so the folder being removed is not the current
            // directory.
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// For FillUp("x", 40, 60, 500) the derived figures are 1.5 per litre, 12.5 km per litre,
        /// 12 per 100 km and 8 litres per 100 km.
        /// </summary>
        static FuelData_Content FillUp(string date, float volume, float price, float km)
        {
            return new FuelData_Content { Date = date, Volume_l = volume, Price = price, KM = km, Price_p_l = price / volume, KM_p_l = km / volume, Price_p_km = price / km * 100, Verbrauch = volume / km * 100 };
        }

        static void AddMonth(string month, params FuelData_Content[] fillUps)
        {
            Vars.month_list.Add(new Month_Content { Month = month, Image = "img/Months/Bild_Mai.jpg", Result = "0L" });
            // Cleared first, so each month's file holds only the fill-ups passed for it.
            Vars.data_list.Clear();
            Vars.data_list.AddRange(fillUps);
            DataHandler.SaveMonth(month);
        }

        [Fact]
        public void Settings_and_cars_come_back_after_Save_and_Load()
        {
            // Each value differs from its default, so the asserts show Load read the file and did
            // not merely keep what was there.
            Vars.darkmode = true;
            Vars.openPDFPath = true;
            Vars.bu_time = 7;
            Vars.backup_path = "elsewhere";
            Vars.cars_list.Add(new Cars_Content { Name = "Golf", Image = "golf.png", Verbrauch = "0l" });
            Vars.cars_list.Add(new Cars_Content { Name = "Polo", Image = "", Verbrauch = "0l" });
            DataHandler.Save();

            // Wiped between Save and Load, so every value asserted below can only have come from
            // the file.
            Vars.cars_list.Clear();
            Vars.darkmode = Vars.openPDFPath = false;
            Vars.bu_time = 0;
            Vars.backup_path = "";
            DataHandler.Load();

            Assert.True(Vars.darkmode);
            Assert.True(Vars.openPDFPath);
            Assert.Equal(7, Vars.bu_time);
            Assert.Equal("elsewhere", Vars.backup_path);
            Assert.Equal(new[] { "Golf", "Polo" }, Vars.cars_list.Select(c => c.Name));
            Assert.Equal("golf.png", Vars.cars_list[0].Image);
        }

        [Fact]
        public void Load_on_the_empty_settings_file_keeps_the_defaults()
        {
            // Create leaves the settings file empty, which is the case this test checks.
            Assert.Equal(0, new FileInfo("BELTAZO_Fuelinfo/AppData/AppData.lss").Length);
            DataHandler.Load();

            Assert.False(Vars.darkmode);
            Assert.Equal("BELTAZO_Fuelinfo/BackUps", Vars.backup_path);
            // Opening the file with FileShare.None throws if any other handle to it is still open.
            Assert.Empty(Vars.cars_list);
            // The reader must be closed, or a later Save on Windows fails while it is open.
            using (new FileStream("BELTAZO_Fuelinfo/AppData/AppData.lss", FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void Months_and_fill_ups_come_back_with_decimal_kilometres()
        {
            DataHandler.LoadCreate_Car("Golf");
            // 512.5 checks that kilometres keep their fraction through a save and reload.
            AddMonth("Januar 2024", FillUp("05.01.2024", 40, 60, 512.5f), FillUp("20.01.2024", 30, 45, 400));
            DataHandler.SaveCar("Golf");

            // Reloading yields a single month, so the list AddMonth built is replaced and not
            // added to.
            DataHandler.LoadCreate_Car("Golf");
            DataHandler.LoadCreate_Month("Januar 2024");

            Assert.Equal("Januar 2024", Vars.month_list.Single().Month);
            Assert.Equal("img/Months/Bild_Mai.jpg", Vars.month_list[0].Image);
            Assert.Equal(2, Vars.data_list.Count);
            Assert.Equal(512.5f, Vars.data_list[0].KM);
            Assert.Equal("20.01.2024", Vars.data_list[1].Date);
            Assert.Equal(400, Vars.data_list[1].KM);
            Assert.Equal(45, Vars.data_list[1].Price);
        }

        [Fact]
        public void Rename_and_delete_move_and_remove_a_car_and_a_month()
        {
            DataHandler.LoadCreate_Car("Golf");
            DataHandler.LoadCreate_Month("Januar 2024");

            // false selects a month of the current car, true a whole car folder, as the file
            // checks show.
            DataHandler.Rename_CarMonth(false, "Januar 2024", "Februar 2024");
            Assert.False(File.Exists("BELTAZO_Fuelinfo/AppData/Cars/Golf/Entries/Januar 2024.entry"));
            Assert.True(File.Exists("BELTAZO_Fuelinfo/AppData/Cars/Golf/Entries/Februar 2024.entry"));
            DataHandler.Delete_CarMonth(false, "Februar 2024");
            Assert.False(File.Exists("BELTAZO_Fuelinfo/AppData/Cars/Golf/Entries/Februar 2024.entry"));

            DataHandler.Rename_CarMonth(true, "Golf", "Polo");
            Assert.False(Directory.Exists("BELTAZO_Fuelinfo/AppData/Cars/Golf"));
            Assert.True(File.Exists("BELTAZO_Fuelinfo/AppData/Cars/Polo/months.fi"));
            DataHandler.Delete_CarMonth(true, "Polo");
            Assert.False(Directory.Exists("BELTAZO_Fuelinfo/AppData/Cars/Polo"));
        }

        [Fact]
        public void Backup_copies_AppData_and_delete_all_keeps_backups_and_exports()
        {
            Vars.cars_list.Add(new Cars_Content { Name = "Golf", Image = "", Verbrauch = "0l" });
            DataHandler.Save();
            DataHandler.LoadCreate_Car("Golf");

            DataHandler.CreateBackUp();

            // The backup lies somewhere under backup_path, so Cars.fi is searched for at any
            // depth.
            string copy = Directory.GetFiles(Vars.backup_path, "Cars.fi", SearchOption.AllDirectories).Single();
            Assert.Equal("Golf", File.ReadLines(copy).First());
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(copy), "Cars", "Golf", "months.fi")));

            // Only AppData goes; the backup copy and the Exports folder stay.
            DataHandler.delete_all();
            Assert.False(Directory.Exists("BELTAZO_Fuelinfo/AppData"));
            Assert.True(File.Exists(copy));
            Assert.True(Directory.Exists("BELTAZO_Fuelinfo/Exports"));
        }

        [Fact]
        public void Import_merges_a_backup_of_the_same_cars_without_listing_them_twice()
        {
            Vars.cars_list.Add(new Cars_Content { Name = "Golf", Image = "", Verbrauch = "0l" });
            DataHandler.Save();
            DataHandler.CreateBackUp();
            string backup = Path.GetDirectoryName(Directory.GetFiles(Vars.backup_path, "Cars.fi", SearchOption.AllDirectories).Single());
            Vars.cars_list.Add(new Cars_Content { Name = "Polo", Image = "", Verbrauch = "0l" });
            DataHandler.Save();
            // Both Cars.fi files get a name with a backslash, linked to the real file, for the
            // reason given on the class.
            File.CreateSymbolicLink(backup + "\\Cars.fi", Path.GetFullPath(Path.Combine(backup, "Cars.fi")));
            File.CreateSymbolicLink("BELTAZO_Fuelinfo/AppData\\Cars.fi", Path.GetFullPath("BELTAZO_Fuelinfo/AppData/Cars.fi"));

            // The merge step of DataHandler.Import, which then restarts the program.
            DataHandler.CopyDirectory(backup, "BELTAZO_Fuelinfo/AppData", true);
            Vars.cars_list.Clear();
            DataHandler.Load();

            Assert.Equal(new[] { "Golf", "Polo" }, Vars.cars_list.Select(c => c.Name));
        }

        static string CellText(Table table, int row, int cell)
        {
            // Joins the plain Text elements of every paragraph in one cell; other element kinds
            // add nothing.
            return string.Concat(table.Rows[row].Cells[cell].Elements.OfType<Paragraph>().SelectMany(p => p.Elements.OfType<Text>()).Select(t => t.Content));
        }

        [Fact]
        public void Document_of_a_month_has_a_row_a_fill_up_and_their_average()
        {
            DataHandler.LoadCreate_Car("Golf");
            AddMonth("Januar 2024", FillUp("05.01.2024", 40, 60, 500), FillUp("20.01.2024", 50, 80, 400));
            DataHandler.SaveCar("Golf");

            Document document = new DataHandler().CreateDocument(false, "Golf", "Januar 2024");
            Table table = document.Sections[0].Elements.OfType<Table>().Single();

            // One header row, one per fill-up and one average row.
            Assert.Equal(4, table.Rows.Count);
            Assert.Equal("Date", CellText(table, 0, 0));
            Assert.Equal("Consumption", CellText(table, 0, 5));
            Assert.Equal("05.01.2024", CellText(table, 1, 0));
            Assert.Equal("40L", CellText(table, 1, 1));
            Assert.Equal("400", CellText(table, 2, 3));
            Assert.Equal("Average", CellText(table, 3, 0));
            // The averages are (40+50)/2 = 45L, (60+80)/2 = 70€ and (500+400)/2 = 450 km.
            Assert.Equal("45L", CellText(table, 3, 1));
            Assert.Equal("70€", CellText(table, 3, 2));
            Assert.Equal("450", CellText(table, 3, 3));
        }

        [Fact]
        public void Document_of_a_car_heads_each_month_with_fill_ups_in_reverse_order()
        {
            DataHandler.LoadCreate_Car("Golf");
            // The months are added März, Februar, Januar, so the document shows Januar first
            // because it reads them in reverse.
            AddMonth("März 2024", FillUp("01.03.2024", 40, 60, 500));
            AddMonth("Februar 2024");
            AddMonth("Januar 2024", FillUp("05.01.2024", 40, 60, 500), FillUp("20.01.2024", 50, 80, 400));
            DataHandler.SaveCar("Golf");

            Document document = new DataHandler().CreateDocument(true, "Golf", "");
            Table table = document.Sections[0].Elements.OfType<Table>().Single();

            Assert.Equal(8, table.Rows.Count);
            Assert.Equal("Januar 2024", CellText(table, 1, 0));
            // Februar has no fill-ups and gets no heading, so März comes straight after Januar's
            // average.
            Assert.Equal("Average", CellText(table, 4, 0));
            Assert.Equal("März 2024", CellText(table, 5, 0));
            Assert.Equal("01.03.2024", CellText(table, 6, 0));
        }
    }
}
