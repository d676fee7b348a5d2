/*
 * Stores a fuel-log app's settings, car list, per-car month lists and per-month refuelling entries
 * as plain text files under a relative data root, and exports them as PDF tables. Each record is a
 * fixed number of lines, and a reader must take them in the same order the matching writer put
 * them down. Create builds the folder tree and empty files. Load and Save handle the settings and
 * car list. LoadCreate_Car/SaveCar and LoadCreate_Month/SaveMonth move one car's months and one
 * month's entries through the shared static lists in Vars, and the month-level calls read
 * Vars.currentCar. GeneratePDF builds a fresh instance whose document and table fields are filled
 * by CreateDocument, DefineStyles, CreatePage and FillContent, in that order.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Pdf;
using CytaTix.ListContents;
using System;
using System.IO;
using System.Linq;

namespace CytaTix
{
    /// <summary>
    /// The static members do all the file work. An instance exists only for a PDF export, holding
    /// the MigraDoc document and its table between the building steps.
    /// </summary>
    class DataHandler
    {
        /// <summary>
        /// A relative root, resolved against the process's current directory. Only Create and
        /// delete_all read this field; the other methods spell the same root out as string
        /// literals.
        /// </summary>
        static string path = "BELTAZO_Fuelinfo";

        /// <summary>
        /// Created by CreatePage and appended to by FillContent, so CreatePage must run first on
        /// the same instance.
        /// </summary>
        Table table;
        /// <summary>
        /// Assigned in CreateDocument. DefineStyles and CreatePage dereference it, so they only
        /// work after that assignment.
        /// </summary>
        Document document;
        TextFrame addressFrame;

        /// <summary>
        /// Every step checks before it creates, so the method can run on each start without harm
        /// and only logs what already exists. CreateDirectory also creates the missing root on the
        /// first call. Any exception is caught and logged, and the remaining steps are then
        /// skipped.
        /// </summary>
        public static void Create() // REGION Zum Erstellen von Dateien 
        {
            try
            {
                string folderName = Path.Combine(path, "AppData");
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                    Console.WriteLine("Ordner " + folderName + " erstellt");
                }
                else
                {
                    Console.WriteLine("Ordner " + folderName + " existiert bereits");
                }

                // This is root/AppData/Cars, the parent of every per-car folder that
                // LoadCreate_Car, Delete_CarMonth and Rename_CarMonth build paths into.
                string Entry_folderName = Path.Combine(Path.Combine(path, "AppData"), "Cars");
                if (!Directory.Exists(Entry_folderName))
                {
                    Directory.CreateDirectory(Entry_folderName);
                    Console.WriteLine("Ordner (Entries) erstellt");
                }
                else
                {
                    Console.WriteLine("Ordner (Entries) existiert bereits");
                }

                // The backup, export and cache folders sit beside AppData under the root, so
                // delete_all, which removes only AppData, leaves them in place.
                string backup_folderName = Path.Combine(path, "BackUps");
                if (!Directory.Exists(backup_folderName))
                {
                    Directory.CreateDirectory(backup_folderName);
                    Console.WriteLine("Ordner (BackUps) erstellt");
                }
                else
                {
                    Console.WriteLine("Ordner (BackUps) existiert bereits");
                }

                string Exports_folderName = Path.Combine(path, "Exports");
                if (!Directory.Exists(Exports_folderName))
                {
                    Directory.CreateDirectory(Exports_folderName);
                    Console.WriteLine("Ordner (Exports) erstellt");
                }
                else
                {
                    Console.WriteLine("Ordner (Exports) existiert bereits");
                }

                string Cache_folderName = Path.Combine(path, "Cache");
                if (!Directory.Exists(Cache_folderName))
                {
                    Directory.CreateDirectory(Cache_folderName);
                    Console.WriteLine("Ordner (Cache) erstellt");
                }
                else
                {
                    Console.WriteLine("Ordner (Cache) existiert bereits");
                }

                // ---------------------------------------------------------------------------

                string fileName = "AppData.lss";
                // The settings file that Save writes and Load reads back line by line.
                string filePath = Path.Combine(Path.Combine(path, "AppData"), fileName);

                if (!File.Exists(filePath))
                {
                    // The empty using block creates a zero-length file and closes the handle at
                    // once, so later readers and writers can open the file.
                    using (FileStream fs = File.Create(filePath))
                    {
                    }
                    Console.WriteLine("AppData.lss erstellt");
                }
                else
                {
                    Console.WriteLine("AppData.lss existiert bereits");
                }

                // The car list. When it is empty, Load's loop does not run and Vars.cars_list
                // stays as it was.
                string fileNameII = "Cars.fi";
                string filePathII = Path.Combine(Path.Combine(path, "AppData"), fileNameII);

                if (!File.Exists(filePathII))
                {
                    using (FileStream fs = File.Create(filePathII))
                    {
                    }
                    Console.WriteLine("Cars.fi erstellt");
                }
                else
                {
                    Console.WriteLine("Cars.fi existiert bereits");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Fehler: " + ex.Message);
            }
        } // ENDREGION

        /// <summary>
        /// Writes the settings in the fixed order that Load parses them by position, so a new
        /// setting must be added at the same place in both methods. The StreamWriter overwrites the
        /// file. Bools are written as "True" or "False", which bool.Parse accepts. The two try
        /// blocks are independent, so a failure on the settings file still lets the car list be
        /// written.
        /// </summary>
        public static void Save() // REGION Zum Speichern der AppData
        {
            try
            {
                // This path uses backslashes and the car list path below uses forward slashes; on
                // Windows both name files under the same folder.
                StreamWriter outputFile = new StreamWriter("BELTAZO_Fuelinfo\\AppData\\AppData.lss");
                outputFile.WriteLine(Vars.darkmode);
                Console.WriteLine("Vars.darkmode gespeichert");

                outputFile.WriteLine(Vars.isGridView);
                Console.WriteLine("Vars.isGridView gespeichert");

                outputFile.WriteLine(Vars.bu_frequency);
                Console.WriteLine("bu_frequency gespeichert");

                outputFile.WriteLine(Vars.backup_path);
                Console.WriteLine("backup path gespeichert");

                outputFile.WriteLine(Vars.bu_time);
                Console.WriteLine("bu_time gespeichert");

                outputFile.WriteLine(Vars.pdf_path);
                Console.WriteLine("pdf path gespeichert");

                outputFile.WriteLine(Vars.openPDFPath);
                Console.WriteLine("Vars gespeichert");
                outputFile.Close();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Fehler beim speichern der Vars");
                System.Console.WriteLine(ex.Message);
            }

            try
            {
                StreamWriter outputFile = new StreamWriter("BELTAZO_Fuelinfo/AppData/Cars.fi");

                // Each car is a triplet of lines: Name, Image, Verbrauch. Load's loop and the
                // Chunk(3) merge in CopyDirectory both depend on this layout. For example, two
                // cars give six lines, and the second car's name is line index 3.
                for (int list_nr = 0; list_nr < Vars.cars_list.Count; list_nr++)
                {
                    outputFile.WriteLine(Vars.cars_list[list_nr].Name);
                    outputFile.WriteLine(Vars.cars_list[list_nr].Image);
                    outputFile.WriteLine(Vars.cars_list[list_nr].Verbrauch);
                }
                outputFile.Close();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("FEHLER: " + ex.Message);
            }
        } // ENDREGION

        /// <summary>
        /// Reads the settings first and then the car list, each in its own try, so a bad settings
        /// file does not stop the cars from loading.
        /// </summary>
        public static void Load() // REGION Zum laden von AppData
        {
            try
            {
                // Values are read by position in the order Save wrote them. A parse failure (for
                // example on the empty AppData.lss that Create makes) jumps to the catch, so
                // values already assigned stay set and the rest keep their defaults. The using
                // closes the reader on that path too.
                using StreamReader reader = new StreamReader("BELTAZO_Fuelinfo\\AppData\\AppData.lss");
                // Each ReadLine takes the next line. A missing line returns null, and the Parse
                // call then throws into the catch below.
                Vars.darkmode = bool.Parse(reader.ReadLine());
                Console.WriteLine("Vars.darkmode geladen");
                Vars.isGridView = bool.Parse(reader.ReadLine());
                Console.WriteLine("Vars.isGridView geladen");
                // int.Parse uses the current culture, matching the way Save's WriteLine(int)
                // formatted the number.
                Vars.bu_frequency = int.Parse(reader.ReadLine());
                Console.WriteLine("bu_frequency geladen");
                // Path values are taken as raw lines without parsing, so they cannot fail here.
                Vars.backup_path = reader.ReadLine();
                Console.WriteLine("backup path geladen");
                Vars.bu_time = int.Parse(reader.ReadLine());
                Console.WriteLine("bu_time geladen");
                Vars.pdf_path = reader.ReadLine();
                Console.WriteLine("pdf_path gespeichert");
                Vars.openPDFPath = bool.Parse(reader.ReadLine());
                Console.WriteLine("Vars geladen");
                reader.Close();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Fehler: " + ex.Message);
            }

            try
            {
                // Cars are appended to Vars.cars_list without clearing it first, so every call
                // adds the whole file again.
                StreamReader inputFile = new StreamReader("BELTAZO_Fuelinfo/AppData/Cars.fi");

                // EndOfStream is checked only once per triplet. If the line count is not a
                // multiple of three, ReadLine returns null for the missing lines, and the last car
                // gets null fields instead of an exception.
                while (!inputFile.EndOfStream)
                {
                    Vars.cars_list.Add(new Cars_Content { Name = inputFile.ReadLine(), Image = inputFile.ReadLine(), Verbrauch = inputFile.ReadLine() });
                }
                inputFile.Close();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("FEHLER: " + ex.Message);
            }
        } // ENDREGION

        /// <summary>
        /// With Car true, the whole car folder is removed recursively: its months.fi and every
        /// entry file. Otherwise only the named month's entry file in Vars.currentCar is deleted. A
        /// missing target is skipped without error. Neither the in-memory lists nor Cars.fi or
        /// months.fi are changed here.
        /// </summary>
        public static void Delete_CarMonth(bool Car, string name) // REGION Zum löschen eines Autos oder Monats
        {
            try 
            { 
                if(Car)
                {
                    if(Directory.Exists("BELTAZO_Fuelinfo/AppData/Cars/" + name))
                        Directory.Delete("BELTAZO_Fuelinfo/AppData/Cars/" + name, true);
                }
                else
                {
                    if(File.Exists("BELTAZO_Fuelinfo/AppData/Cars/" + Vars.currentCar + "/Entries/" + name + ".entry"))
                        File.Delete("BELTAZO_Fuelinfo/AppData/Cars/" + Vars.currentCar + "/Entries/" + name + ".entry");
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        } // ENDREGION

        /// <summary>
        /// Names are joined into the path as given, so they must be plain folder or file names.
        /// Both Directory.Move and File.Move throw when the target already exists; that error is
        /// caught and only logged, and the old item stays in place.
        /// </summary>
        public static void Rename_CarMonth(bool isCar, string oldName, string newName) // REGION Zum umbenennen von Autos/monatsdateien
        {
            try
            {
                if (isCar)
                {
                    if (Directory.Exists("BELTAZO_Fuelinfo/AppData/Cars/" + oldName))
                        Directory.Move("BELTAZO_Fuelinfo/AppData/Cars/" + oldName, "BELTAZO_Fuelinfo/AppData/Cars/" + newName);
                }
                else
                {
                    // A month is renamed only inside the current car, as given by Vars.currentCar.
                    if (File.Exists("BELTAZO_Fuelinfo/AppData/Cars/" + Vars.currentCar + "/Entries/" + oldName + ".entry"))
                        File.Move("BELTAZO_Fuelinfo/AppData/Cars/" + Vars.currentCar + "/Entries/" + oldName + ".entry", "BELTAZO_Fuelinfo/AppData/Cars/" + Vars.currentCar + "/Entries/" + newName + ".entry");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        } // ENDREGION

        // Car - Month
        public static void LoadCreate_Car(string car) // REGION Läd/erstellt ein Auto
        {
            // Makes sure the car folder, its Entries subfolder and its months.fi exist, then
            // replaces Vars.month_list with that file's contents. The creation steps are outside
            // the try, so an IO error there reaches the caller.
            string folderName = Path.Combine("BELTAZO_Fuelinfo/AppData/Cars", car);
            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
                Console.WriteLine("Ordner {0} erstellt", car);
            }
            else
            {
                Console.WriteLine("Ordner {0} existiert bereits", car);
            }

            string Entry_folderName = Path.Combine("BELTAZO_Fuelinfo/AppData/Cars/" + car, "Entries");
            if (!Directory.Exists(Entry_folderName))
            {
                Directory.CreateDirectory(Entry_folderName);
                Console.WriteLine("Ordner {0} erstellt", Entry_folderName);
            }
            else
            {
                Console.WriteLine("Ordner {0} existiert bereits", Entry_folderName);
            }

            // ---------------------------------------------------------------------------

            string fileName = "months.fi";
            // Mixed separators; Path.Combine keeps them, and Windows accepts both.
            string filePath = Path.Combine("BELTAZO_Fuelinfo\\AppData/Cars/" + car, fileName);
            if (!File.Exists(filePath))
            {
                using (FileStream fs = File.Create(filePath))
                {
                }
                Console.WriteLine("months.fi erstellt");
            }
            else
            {
                Console.WriteLine("months.fi existiert bereits");
            }

            try // Liest die "Monate" aus
            {
                // The list is cleared first so it holds only this car's months. If reading fails
                // partway, the list keeps the months read up to that point.
                Vars.month_list.Clear();
                using (StreamReader inputFile = new StreamReader("BELTAZO_Fuelinfo/AppData/Cars/" + car + "/months.fi"))
                {
                    while (!inputFile.EndOfStream)
                    {
                        // A triplet of Month, Image, Result, in the same order SaveCar writes
                        // them.
                        Vars.month_list.Add(new Month_Content { Month = inputFile.ReadLine(), Image = inputFile.ReadLine(), Result = inputFile.ReadLine()});
                    }
                    inputFile.Dispose();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        } // ENDREGION

        /// <summary>
        /// Overwrites the car's months.fi with the whole of Vars.month_list. The list must
        /// therefore be the one loaded for this car. A missing car folder makes the constructor
        /// throw; the error is caught and only logged.
        /// </summary>
        public static void SaveCar(string car)  // REGION Speichert Informationen von Auto
        {
            try
            {
                using (StreamWriter outputFile = new StreamWriter("BELTAZO_Fuelinfo/AppData/Cars/" + car + "/months.fi"))
                {
                    // Three lines per month, matching the reader in LoadCreate_Car.
                    foreach (Month_Content item in Vars.month_list)
                    {
                        outputFile.WriteLine(item.Month);
                        outputFile.WriteLine(item.Image);
                        outputFile.WriteLine(item.Result);
                    }
                    outputFile.Close();
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        } // ENDREGION

        /// <summary>
        /// Works inside Vars.currentCar, which must be set first. It creates an empty entry file
        /// for a new month, then replaces Vars.data_list with the month's entries. Each entry is
        /// eight lines. The numbers are parsed with the current culture, as SaveMonth's
        /// WriteLine(float) formatted them. For example, 45.5 written under a German culture is
        /// "45,5", and it parses back only under a culture that uses a decimal comma.
        /// </summary>
        public static void LoadCreate_Month(string month) // REGION Läd/erstellt einen Monat
        {
            string fileName = month + ".entry";
            string filePath = Path.Combine("BELTAZO_Fuelinfo\\AppData/Cars/" + Vars.currentCar + "/Entries", fileName);
            if (!File.Exists(filePath))
            {
                using (FileStream fs = File.Create(filePath))
                {
                    Console.WriteLine("months.entry erstellt");
                }
            }
            else
            {
                Console.WriteLine("months.entry existiert bereits");
            }

            try // Liest die "Entries" aus
            {
                // Cleared first, so entries from the previous month or car do not remain. A parse
                // error leaves the entries read before it in the list.
                Vars.data_list.Clear();
                using (StreamReader inputFile = new StreamReader("BELTAZO_Fuelinfo/AppData/Cars/" + Vars.currentCar + "/Entries/" + month + ".entry"))
                {
                    while (!inputFile.EndOfStream)
                    {
                        // Eight lines per entry, in SaveMonth's order. A missing line makes
                        // float.Parse(null) throw, and the catch then ends the read.
                        Vars.data_list.Add(new FuelData_Content { Date = inputFile.ReadLine(), Volume_l = float.Parse(inputFile.ReadLine()), Price = float.Parse(inputFile.ReadLine()), KM = float.Parse(inputFile.ReadLine()), Price_p_l = float.Parse(inputFile.ReadLine()), KM_p_l = float.Parse(inputFile.ReadLine()), Price_p_km = float.Parse(inputFile.ReadLine()), Verbrauch = float.Parse(inputFile.ReadLine()) });
                    }
                    inputFile.Dispose();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        } // ENDREGION

        /// <summary>
        /// Overwrites the month's entry file with all of Vars.data_list. It writes to
        /// Vars.currentCar's Entries folder, which LoadCreate_Car must already have created.
        /// </summary>
        public static void SaveMonth(string month) // REGION Speichert Informationen von einem Monat
        {
            try
            {

                using (StreamWriter outputFile = new StreamWriter("BELTAZO_Fuelinfo/AppData/Cars/" + Vars.currentCar + "/Entries/" + month + ".entry"))
                {
                    // The field order here must stay identical to the parse order in
                    // LoadCreate_Month and ImportOld.
                    foreach (FuelData_Content item in Vars.data_list)
                    {
                        outputFile.WriteLine(item.Date);
                        outputFile.WriteLine(item.Volume_l);
                        outputFile.WriteLine(item.Price);
                        outputFile.WriteLine(item.KM);
                        outputFile.WriteLine(item.Price_p_l);
                        outputFile.WriteLine(item.KM_p_l);
                        outputFile.WriteLine(item.Price_p_km);
                        outputFile.WriteLine(item.Verbrauch);
                    }
                    outputFile.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        } // ENDREGION

        // SYSTEM
        public static void delete_all()       // REGION Zum löschen des ganzen Ordners
        {

            // Removes AppData recursively, with the settings, car list and every car. There is no
            // try, so IO errors reach the caller. The in-memory Vars lists are not reset.
            string folderName = Path.Combine(path, "AppData");

            if (Directory.Exists(folderName))
            {
                Directory.Delete(folderName, true);
                Console.WriteLine("Ordner " + folderName + " gelöscht");
            }
        } // ENDREGION

        /// <summary>
        /// Copies the AppData tree into a new time-stamped folder below Vars.backup_path.
        /// </summary>
        public static void CreateBackUp() // REGION Zum erstellen eines Backups
        {
            try
            {
                // The short date comes from the current culture, and the time parts have no
                // padding. For example, under a German culture at 9:05:07 the name is
                // "14.03.2021_9_5_7".
                string folderName_date = DateTime.Now.ToShortDateString() + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second;

                string folderName = Vars.backup_path;
                folderName = Path.Combine(folderName, folderName_date);
                // The target is backup_path/stamp/Appdata.
                folderName = Path.Combine(folderName, "Appdata");

                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                    Console.WriteLine("Ordner " + folderName + " erstellt");
                }
                else
                {
                    Console.WriteLine("Ordner " + folderName + " existiert bereits");
                }

                // The source is written as "Appdata" while Create makes "AppData"; this works on
                // file systems that ignore case, as Windows does. Because the destination is new,
                // every file copies, and the Cars.fi merge read only logs a missing file.
                CopyDirectory("BELTAZO_Fuelinfo\\Appdata", folderName, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        } // ENDREGION

        /// <summary>
        /// importPath must be an AppData folder, recognised by the settings file inside it. The
        /// local settings file is deleted first because CopyDirectory never overwrites; the
        /// imported settings then take its place. Other files with the same names, such as
        /// months.fi or entry files, keep the local version, and Cars.fi is merged. Afterwards the
        /// executable is started again and the main window closes, so the new process loads the
        /// imported data.
        /// </summary>
        public static void Import(string importPath) // REGION Zum hybern des eigenen ordners AppData mit Backups
        {
            if (File.Exists(Path.Combine(importPath, "Appdata.lss")))
            {
                if (File.Exists("BELTAZO_Fuelinfo/AppData/AppData.lss"))
                    File.Delete("BELTAZO_Fuelinfo/AppData/AppData.lss");

                CopyDirectory(importPath, "BELTAZO_Fuelinfo/AppData", true);

                TellBox tell = new TellBox("Import was executed successfully.", "No Error during execution");
                tell.ShowDialog();

                // Starts a second instance from the current executable's path before this one
                // closes.
                System.Diagnostics.Process.Start(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                MainWindow.close();
            }
            else
            {
                TellBox tell = new TellBox("Import could not be performed. You have selected the wrong folder!", "Error during execution");
                tell.ShowDialog();
            }
        }

        /// <summary>
        /// Within this method the parameter hides the static root field of the same name. There is
        /// no try, so a parse error or IO error reaches the caller.
        /// </summary>
        public static void ImportOld(string path, string car) // REGION Zum importieren von älteren Versionen der App
        {
            if (File.Exists(path + "/tanklist.lss"))
            {
                // The whole old file is parsed into this list before any car data is touched, so a
                // bad record throws before anything is written.
                System.Collections.Generic.List<FuelData_Content> list = new System.Collections.Generic.List<FuelData_Content>();

                using StreamReader inputFile = new StreamReader(path + "/tanklist.lss");

                while (!inputFile.EndOfStream)
                {
                    // The old KM value is parsed as float, as LoadCreate_Month reads it back, so
                    // decimal kilometres survive the import.
                    list.Add(new FuelData_Content { Date = inputFile.ReadLine(), Volume_l = float.Parse(inputFile.ReadLine()), Price = float.Parse(inputFile.ReadLine()), KM = float.Parse(inputFile.ReadLine()), Price_p_l = float.Parse(inputFile.ReadLine()), KM_p_l = float.Parse(inputFile.ReadLine()), Price_p_km = float.Parse(inputFile.ReadLine()), Verbrauch = float.Parse(inputFile.ReadLine()) });
                }

                inputFile.Close();

                // The car is created and its month list loaded first. Vars.currentCar is then set
                // because LoadCreate_Month and SaveMonth build their paths from it.
                LoadCreate_Car(car);
                Vars.currentCar = car;


                // Each entry goes to the month file matching its date. The work is done one entry
                // at a time, so each month file is reloaded and rewritten once per entry.
                foreach (FuelData_Content item in list.ToArray())
                {
                    // The date text is parsed with the current culture. The text itself is stored
                    // unchanged in the entry.
                    DateTime dt = DateTime.Parse(item.Date);
                    string month = "", monthName = "";

                    // DateTime.Month is always 1 to 12, so one case always matches and month is
                    // never left empty.
                    switch (dt.Month)
                    {
                        case 1:
                            month = "Januar";
                            break;
                        case 2:
                            month = "Februar";
                            break;
                        case 3:
                            month = "März";
                            break;
                        case 4:
                            month = "April";
                            break;
                        case 5:
                            month = "Mai";
                            break;
                        case 6:
                            month = "Juni";
                            break;
                        case 7:
                            month = "Juli";
                            break;
                        case 8:
                            month = "August";
                            break;
                        case 9:
                            month = "September";
                            break;
                        case 10:
                            month = "Oktober";
                            break;
                        case 11:
                            month = "November";
                            break;
                        case 12:
                            month = "Dezember";
                            break;
                    }
                    // monthName stays the bare month name for the image file name, and month becomes
                    // the display and file key, for example "März 2021".
                    monthName = month;

                    // For example, a date in March 2021 gives the key "März 2021".
                    month += " " + dt.Year.ToString();

                    // This loads the month's existing entries into Vars.data_list, so the imported
                    // entry is appended after them. For example, with two March 2021 entries, the
                    // first pass loads none, adds one and saves one. The second pass loads that
                    // one, adds the other and saves two.
                    LoadCreate_Month(month);

                    // An exact string comparison against the loaded month list, so each month is
                    // listed only once.
                    bool isNewMonth = true;
                    foreach (Month_Content listedMonth in Vars.month_list.ToArray())
                    {
                        if (listedMonth.Month == month) { isNewMonth = false; break; }
                    }
                    // A new month starts with the result "0L" and an image path such as
                    // "img/Months/Bild_März.jpg".
                    if (isNewMonth) Vars.month_list.Add(new Month_Content { Image = "img/Months/Bild_" + monthName + ".jpg", Result = "0L", Month = month });

                    // months.fi is rewritten on every pass, so it always matches Vars.month_list.
                    SaveCar(car);

                    Console.WriteLine(Vars.data_list.Count);

                    // Adds a field-by-field copy of the parsed entry.
                    Vars.data_list.Add(new FuelData_Content { Date = item.Date, Volume_l = item.Volume_l, Price = item.Price, KM = item.KM, Price_p_l = item.Price_p_l, KM_p_l = item.KM_p_l, Price_p_km = item.Price_p_km, Verbrauch = item.Verbrauch });

                    Console.WriteLine(Vars.data_list.Count.ToString() + "_|");

                    SaveMonth(month);
                }

                TellBox tell = new TellBox("Import was executed successfully.", "No Error during execution");
                tell.ShowDialog();

                System.Diagnostics.Process.Start(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                MainWindow.close();
            }
            else
            {
                TellBox tell = new TellBox("Import could not be performed. You have selected the wrong folder!", "Error during execution");
                tell.ShowDialog();
            }
        } // ENDREGION

        // Misc
        public static void CopyDirectory(string sourceDir, string destinationDir, bool recursive) // REGION Kopiert Ordner an geforderten Speicherort + mit untern Ordnern und Dateien
        {
            // Copies sourceDir into destinationDir, recursing into subfolders when recursive is
            // true. Existing destination files are never overwritten, because CopyTo without
            // overwrite throws and that error is only logged, so the destination's copy wins. The
            // one exception is Cars.fi, which is merged. A missing source throws
            // DirectoryNotFoundException, in the recursive calls too.
            DirectoryInfo dir = new DirectoryInfo(sourceDir);

            if (!dir.Exists) throw new DirectoryNotFoundException("Source directory not found: " + dir.FullName);

            // The subfolder list is taken before the destination is created. If the destination
            // lies inside the source, the new folder is therefore not copied into itself.
            DirectoryInfo[] dirs = dir.GetDirectories();
            Directory.CreateDirectory(destinationDir);

            try
            {
                // Cars.fi is merged, not copied. The source cars whose name is not yet at the
                // destination are put in front of the ones already there, so both sets of cars
                // survive and none is listed twice. If the destination has no Cars.fi, the read
                // throws and is only logged, and the plain file copy below then supplies it. The
                // same step also runs for every subfolder and just logs there when neither side
                // has the file.
                string[] destinationCars = File.ReadAllLines(destinationDir + "\\Cars.fi");
                // Every third line, starting at index 0, is a car name. For lines A,a1,a2 the
                // names are just ["A"].
                string[] destinationNames = destinationCars.Where((line, n) => n % 3 == 0).ToArray();
                // For example, if the destination holds car A and the source holds A and B, only
                // B's triplet passes the filter. The result is B's three lines followed by A's
                // three lines.
                File.WriteAllLines(destinationDir + "\\Cars.fi", File.ReadAllLines(sourceDir + "\\Cars.fi").Chunk(3).Where(car => !destinationNames.Contains(car[0])).SelectMany(car => car).Concat(destinationCars));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Get the files in the directory and copy them to the new location.
            foreach (FileInfo file in dir.GetFiles())
            {
                // If the merge above succeeded, Cars.fi already exists here. CopyTo then throws
                // and is logged, so the merged file stays.
                string targetFilePath = Path.Combine(destinationDir, file.Name);

                try
                {
                    file.CopyTo(targetFilePath);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            // Each subfolder goes through the same merge attempt and copy.
            if (recursive)
            {
                foreach (DirectoryInfo subDir in dirs)
                {
                    string newDestinationDir = Path.Combine(destinationDir, subDir.Name);
                    CopyDirectory(subDir.FullName, newDestinationDir, true);
                }
            }
        } // ENDREGION

        // PDF
        public static void GeneratePDF(bool carExport, string car, string month) // REGION Generiert PDF
        {
            // A fresh instance for each export, so the document and table fields of one export are
            // never reused in the next.
            DataHandler pdf = new DataHandler();
            pdf.PDFBasics(carExport, car, month);
        } // ENDREGION

        /// <summary>
        /// When yearexport is true, every month of the car is exported; otherwise one month is. The
        /// renderer is created with Unicode text enabled. Rendering and saving are not wrapped in a
        /// try, so errors reach the caller and the success box is not shown.
        /// </summary>
        private void PDFBasics(bool yearexport, string car, string month) // REGION Zum starten von Export_ mit den entsprechenden Einstellungen
        {
            PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
            // This local hides the field, but it is the same object that CreateDocument stored and
            // returned.
            Document document = CreateDocument(yearexport, car, month);

            renderer.Document = document;
            renderer.RenderDocument();

            if (yearexport)
            {
                // The short date is in the current culture, with any '/' turned into '-' so that
                // it is not read as subfolders. Hour, minute and second have no padding, so
                // 1:23:4 and 12:3:4 both give "1234".
                string path = Path.Combine(Vars.pdf_path, "Export_" + car + "_" + DateTime.Now.ToShortDateString().Replace('/', '-') + "_" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + ".pdf");
                renderer.PdfDocument.Save(path);
                // Opens the folder that holds the new file in Explorer.
                if(Vars.openPDFPath)
                    System.Diagnostics.Process.Start("explorer.exe", Path.GetDirectoryName(path));
            }
            else
            {
                // The same naming as the year export plus the month. For example, car "CarA",
                // month "März 2021", under a German culture at 9:30:15 gives "Export_CarA_März
                // 2021_14.03.2021_93015.pdf".
                string path = Path.Combine(Vars.pdf_path, "Export_" + car + "_" + month + "_" + DateTime.Now.ToShortDateString().Replace('/', '-') + "_" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + ".pdf");
                renderer.PdfDocument.Save(path);
                if (Vars.openPDFPath)
                    System.Diagnostics.Process.Start("explorer.exe", Path.GetDirectoryName(path));
            }
            TellBox tell = new TellBox("Export was executed successfully.", "No Error during execution");
            tell.ShowDialog();
        } // ENDREGION

        // PDF
        public Document CreateDocument(bool yearexport, string car, string month) // REGION PDF wird erstellt
        {
            // Create a new MigraDoc document
            this.document = new Document();
            // The PDF metadata title names the car alone, or the car and the month for a
            // single-month export.
            if (yearexport)
            {
                this.document.Info.Title = "Export " + car + " | BELTAZO-Fuelinfo";
            }
            else
            {
                this.document.Info.Title = "Export " + car + " - " + month + " | BELTAZO-Fuelinfo";
            }

            this.document.Info.Subject = "Generated with MigraDoc";

            this.document.Info.Author = "BELTAZO-Fuelinfo";

            // Must run before CreatePage, which assigns the "Table" style defined there to the
            // table.
            DefineStyles();

            if (yearexport)
            {
                CreatePage(car);
            }
            else
            {
                // The "\n" puts the month on a second line of the page title.
                CreatePage(car + "\n" + month);
            }
            // Needs the table that CreatePage has just added.
            FillContent(yearexport, car, month);

            return this.document;
        } // ENDREGION

        /// <summary>
        /// The document's own styles: Calibri for the body, right and centre tab stops for the
        /// header and footer, and two custom styles.
        /// </summary>
        void DefineStyles() // REGION Schreibt den Stil fest
        {
            // Get the predefined style Normal.
            Style style = this.document.Styles["Normal"];
            // Because all styles are derived from Normal, the next line changes the
            // font of the whole document. Or, more exactly, it changes the font of
            // all styles and paragraphs that do not redefine the font.
            style.Font.Name = "Calibri";

            style = this.document.Styles[StyleNames.Header];
            style.ParagraphFormat.AddTabStop("16cm", TabAlignment.Right);

            style = this.document.Styles[StyleNames.Footer];
            style.ParagraphFormat.AddTabStop("8cm", TabAlignment.Center);

            // Create a new style called Table based on style Normal
            style = this.document.Styles.AddStyle("Table", "Normal");
            // The table cells use Arial 9 pt, overriding Normal's Calibri.
            style.Font.Name = "Arial";
            style.Font.Size = 9;


            // Create a new style called Reference based on style Normal
            style = this.document.Styles.AddStyle("Reference", "Normal");
            style.ParagraphFormat.SpaceBefore = "5mm";
            style.ParagraphFormat.SpaceAfter = "5mm";
            // A 16 cm right tab lines up with the table's total width, 6 × 2.7 cm = 16.2 cm.
            style.ParagraphFormat.TabStops.AddTabStop("16cm", TabAlignment.Right);
        } // ENDREGION

        /// <summary>
        /// Builds the one section: a header with today's date, a footer link, a large bold title,
        /// then the six-column table and its heading row.
        /// </summary>
        private void CreatePage(string car_month) // REGION Zum Erstellen einer Seite
        {
            Section section = this.document.AddSection();

            // Header
            Paragraph paragraph = section.Headers.Primary.AddParagraph();
            // The header shows the export date in the current culture's short format.
            paragraph.AddText("BELTAZO-Fuelinfo - " + DateTime.Now.ToShortDateString());
            paragraph.Format.Font.Size = 10;
            paragraph.Format.Font.Bold = true;
            paragraph.Format.Alignment = ParagraphAlignment.Right;

            // Footer
            paragraph = section.Footers.Primary.AddParagraph();
            // The footer is a single web hyperlink with display text.
            paragraph.AddHyperlink("https://fuelinfo.example", HyperlinkType.Web).AddFormattedText("BELTAZO-Fuelinfo - PrileZo");

            paragraph.Format.Font.Size = 9;
            paragraph.Format.Alignment = ParagraphAlignment.Center;

            paragraph = section.AddParagraph(car_month);
            paragraph.Format.Font.Size = 28;
            paragraph.Format.Alignment = ParagraphAlignment.Center;
            paragraph.Format.Font.Bold = true;
            paragraph.Format.SpaceAfter = "2.5mm";

            // Create table
            table = section.AddTable();
            table.Style = "Table";
            table.Borders.Color = Colors.Black;
            table.Borders.Width = 0.25;
            table.Borders.Left.Width = 0.5;
            table.Borders.Right.Width = 0.5;
            table.Rows.LeftIndent = 0;

            // Before you can add a row, you must define the columns
            Column column = table.AddColumn("2.7cm");
            column.Format.Alignment = ParagraphAlignment.Center;
            column = table.AddColumn("2.7cm");
            column.Format.Alignment = ParagraphAlignment.Right;
            column = table.AddColumn("2.7cm");
            column.Format.Alignment = ParagraphAlignment.Right;
            column = table.AddColumn("2.7cm");
            column.Format.Alignment = ParagraphAlignment.Right;
            column = table.AddColumn("2.7cm");
            column.Format.Alignment = ParagraphAlignment.Right;
            column = table.AddColumn("2.7cm");
            column.Format.Alignment = ParagraphAlignment.Right;

            // Create the header of the table
            Row row = table.AddRow();
            // MigraDoc repeats a heading-format row at the top of each page when the table spans
            // several pages.
            row.HeadingFormat = true;
            row.Format.Alignment = ParagraphAlignment.Center;
            row.Format.Font.Bold = true;
            // An exact height of 20 pt keeps every row the same size. Content taller than that
            // does not grow the row.
            row.HeightRule = RowHeightRule.Exactly;
            row.Height = 20;
            row.Shading.Color = Colors.Gray;
            row.Cells[0].AddParagraph("Date\n");
            row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            // A merge value of 0 means the cell covers only itself.
            row.Cells[0].MergeDown = 0;
            row.Cells[0].MergeRight = 0;
            row.Cells[1].AddParagraph("Volume\n");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[1].MergeDown = 0;
            row.Cells[1].MergeRight = 0;
            row.Cells[2].AddParagraph("Price\n");
            row.Cells[2].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[2].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[2].MergeDown = 0;
            row.Cells[2].MergeRight = 0;
            row.Cells[3].AddParagraph("Distance\n");
            row.Cells[3].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[3].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[3].MergeDown = 0;
            row.Cells[3].MergeRight = 0;
            row.Cells[4].AddParagraph("Price / L\n");
            row.Cells[4].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[4].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[4].MergeDown = 0;
            row.Cells[4].MergeRight = 0;
            row.Cells[5].AddParagraph("Consumption\n");
            row.Cells[5].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[5].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[5].MergeDown = 0;
            row.Cells[5].MergeRight = 0;

            // Writes the merge values of the first four heading cells to the console.
            Console.WriteLine(row.Cells[0].MergeRight);
            Console.WriteLine(row.Cells[1].MergeRight);
            Console.WriteLine(row.Cells[2].MergeRight);
            Console.WriteLine(row.Cells[3].MergeRight);

            Console.WriteLine(row.Cells[0].MergeDown);
            Console.WriteLine(row.Cells[1].MergeDown);
            Console.WriteLine(row.Cells[2].MergeDown);
            Console.WriteLine(row.Cells[3].MergeDown);

            // Draws a 0.75 pt box starting at column 0 of row 0, four columns wide and one row
            // high, so it surrounds the first four heading cells.
            table.SetEdge(0, 0, 4, 1, Edge.Box, BorderStyle.Single, 0.75);
        } // ENDREGION

        /// <summary>
        /// Loads the data itself and therefore replaces Vars.month_list and Vars.data_list. After
        /// an export, the shared lists hold the exported car and its last processed month. The
        /// averages are built from values rounded to two decimals, while the rows show the
        /// unrounded floats.
        /// </summary>
        private void FillContent(bool yearexport, string car, string month) // Zum ausfüllen von dem PDF-Dokument
        {
            if (yearexport)
            {

                // For a year export, the car is loaded first so that Vars.month_list and
                // Vars.currentCar are ready for each LoadCreate_Month below.
                LoadCreate_Car(car);
                Vars.currentCar = car;

                // Runs from the last month in the list back to the first. A month with no entries
                // adds no rows at all.
                for (int col_month = Vars.month_list.Count - 1; col_month > -1; col_month--)
                {
                    LoadCreate_Month(Vars.month_list[col_month].Month);

                    // The sums reset for each month, so each average row covers only its own
                    // month.
                    double _volume = 0, _price = 0, _km = 0, _price_p_l = 0, _verbrauch = 0;
                    for (int col = 0; col < Vars.data_list.Count; col++)
                    {
                        // For example, volumes 40.456 and 35.1 round to 40.46 and 35.1. That sums
                        // to 75.56, and the average row shows 37.78.
                        _volume += Math.Round(Vars.data_list[col].Volume_l, 2);
                        _price += Math.Round(Vars.data_list[col].Price, 2);
                        _km += Math.Round(Vars.data_list[col].KM, 2);
                        _price_p_l += Math.Round(Vars.data_list[col].Price_p_l, 2);
                        _verbrauch += Math.Round(Vars.data_list[col].Verbrauch, 2);

                        // Before the first entry of a month, a heading row with the month name is
                        // added. It spans all six cells because MergeRight is 5.
                        if (col == 0 && Vars.data_list.Count > 0)
                        {
                            Row row1 = table.AddRow();
                            row1.HeightRule = RowHeightRule.Exactly;
                            row1.Height = 20;
                            row1.Cells[0].AddParagraph(Vars.month_list[col_month].Month);
                            row1.Cells[0].Format.Font.Bold = true;
                            row1.Cells[0].Shading.Color = Colors.DarkGray;
                            row1.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                            row1.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                            row1.Cells[0].MergeRight = 5;
                            row1.Cells[0].MergeDown = 0;
                        }

                        // Each value is converted to text with the current culture, followed by
                        // its unit.
                        Row row = table.AddRow();
                        row.HeightRule = RowHeightRule.Exactly;
                        row.Height = 20;
                        row.TopPadding = 1.5;
                        row.Cells[0].Shading.Color = Colors.LightGray;
                        row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                        row.Cells[0].MergeDown = 0;
                        row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
                        row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
                        row.Cells[1].MergeDown = 0;
                        row.Cells[2].MergeDown = 0;
                        row.Cells[3].MergeDown = 0;
                        row.Cells[4].Shading.Color = Colors.LightGray;
                        row.Cells[4].MergeDown = 0;
                        row.Cells[5].Shading.Color = Colors.LightGray;
                        row.Cells[5].MergeDown = 0;

                        row.Cells[0].AddParagraph(Vars.data_list[col].Date);
                        Paragraph paragraph = row.Cells[1].AddParagraph();
                        paragraph.AddText(Vars.data_list[col].Volume_l + "L");
                        row.Cells[2].AddParagraph(Vars.data_list[col].Price + "€");
                        row.Cells[2].VerticalAlignment = VerticalAlignment.Center;
                        row.Cells[3].AddParagraph(Vars.data_list[col].KM.ToString());
                        row.Cells[3].VerticalAlignment = VerticalAlignment.Center;
                        row.Cells[4].AddParagraph(Vars.data_list[col].Price_p_l + "€");
                        row.Cells[4].VerticalAlignment = VerticalAlignment.Center;
                        row.Cells[5].AddParagraph(Vars.data_list[col].Verbrauch + "L");
                        row.Cells[5].VerticalAlignment = VerticalAlignment.Center;

                        // After the last entry, an average row is added. The division is by a
                        // non-zero count because this code runs inside the loop.
                        if (col == Vars.data_list.Count - 1 && Vars.data_list.Count > 0)
                        {
                            Row averageRow = table.AddRow();
                            averageRow.HeightRule = RowHeightRule.Exactly;
                            averageRow.Height = 20;
                            averageRow.Cells[0].AddParagraph("Average");
                            averageRow.Cells[0].Format.Font.Bold = true;
                            averageRow.Cells[0].Shading.Color = Colors.LightGray;
                            averageRow.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                            averageRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                            averageRow.Cells[0].MergeRight = 0;
                            averageRow.Cells[0].MergeDown = 0;
                            averageRow.Cells[1].AddParagraph((_volume / Vars.data_list.Count) + "L");
                            averageRow.Cells[1].Format.Font.Bold = true;
                            averageRow.Cells[1].Shading.Color = Colors.LightGray;
                            averageRow.Cells[1].VerticalAlignment = VerticalAlignment.Center;
                            averageRow.Cells[1].Format.Alignment = ParagraphAlignment.Right;
                            averageRow.Cells[1].MergeRight = 0;
                            averageRow.Cells[1].MergeDown = 0;
                            averageRow.Cells[2].AddParagraph((_price / Vars.data_list.Count) + "€");
                            averageRow.Cells[2].Format.Font.Bold = true;
                            averageRow.Cells[2].Shading.Color = Colors.LightGray;
                            averageRow.Cells[2].VerticalAlignment = VerticalAlignment.Center;
                            averageRow.Cells[2].Format.Alignment = ParagraphAlignment.Right;
                            averageRow.Cells[2].MergeRight = 0;
                            averageRow.Cells[2].MergeDown = 0;
                            averageRow.Cells[3].AddParagraph((_km / Vars.data_list.Count).ToString());
                            averageRow.Cells[3].Format.Font.Bold = true;
                            averageRow.Cells[3].Shading.Color = Colors.LightGray;
                            averageRow.Cells[3].VerticalAlignment = VerticalAlignment.Center;
                            averageRow.Cells[3].Format.Alignment = ParagraphAlignment.Right;
                            averageRow.Cells[3].MergeRight = 0;
                            averageRow.Cells[3].MergeDown = 0;
                            averageRow.Cells[4].AddParagraph((_price_p_l / Vars.data_list.Count) + "€");
                            averageRow.Cells[4].Format.Font.Bold = true;
                            averageRow.Cells[4].Shading.Color = Colors.LightGray;
                            averageRow.Cells[4].VerticalAlignment = VerticalAlignment.Center;
                            averageRow.Cells[4].Format.Alignment = ParagraphAlignment.Right;
                            averageRow.Cells[4].MergeRight = 0;
                            averageRow.Cells[4].MergeDown = 0;
                            averageRow.Cells[5].AddParagraph((_verbrauch / Vars.data_list.Count).ToString() + "L");
                            averageRow.Cells[5].Format.Font.Bold = true;
                            averageRow.Cells[5].Shading.Color = Colors.LightGray;
                            averageRow.Cells[5].VerticalAlignment = VerticalAlignment.Center;
                            averageRow.Cells[5].Format.Alignment = ParagraphAlignment.Right;
                            averageRow.Cells[5].MergeRight = 0;
                            averageRow.Cells[5].MergeDown = 0;
                        }

                        // Boxes the first four cells of the second-to-last row. For example, after
                        // the heading row, a month row and one entry, Rows.Count is 3, and the box
                        // goes around row 1, the month row.
                        table.SetEdge(0, table.Rows.Count - 2, 4, 1, Edge.Box, BorderStyle.Single, 0.75);
                    }
                }
            }
            else
            {
                // Vars.currentCar is set before loading because LoadCreate_Month builds its path
                // from it. No month heading row is added here, because the page title already
                // names the month.
                Vars.currentCar = car;
                LoadCreate_Car(car);
                LoadCreate_Month(month);

                double _volume = 0, _price = 0, _km = 0, _price_p_l = 0, _verbrauch = 0;
                // The same sums and rounding as in the year branch, for this month only.
                for (int col = 0; col < Vars.data_list.Count; col++)
                {
                    _volume += Math.Round(Vars.data_list[col].Volume_l, 2);
                    _price += Math.Round(Vars.data_list[col].Price, 2);
                    _km += Math.Round(Vars.data_list[col].KM, 2);
                    _price_p_l += Math.Round(Vars.data_list[col].Price_p_l, 2);
                    _verbrauch += Math.Round(Vars.data_list[col].Verbrauch, 2);

                    Row row = table.AddRow();
                    row.HeightRule = RowHeightRule.Exactly;
                    row.Height = 20;
                    row.TopPadding = 1.5;
                    row.Cells[0].Shading.Color = Colors.LightGray;
                    row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                    row.Cells[0].MergeDown = 0;
                    row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
                    row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
                    row.Cells[1].MergeDown = 0;
                    row.Cells[2].MergeDown = 0;
                    row.Cells[3].MergeDown = 0;
                    row.Cells[4].Shading.Color = Colors.LightGray;
                    row.Cells[4].MergeDown = 0;
                    row.Cells[5].Shading.Color = Colors.LightGray;
                    row.Cells[5].MergeDown = 0;

                    row.Cells[0].AddParagraph(Vars.data_list[col].Date);
                    Paragraph paragraph = row.Cells[1].AddParagraph();
                    paragraph.AddText(Vars.data_list[col].Volume_l + "L");
                    row.Cells[2].AddParagraph(Vars.data_list[col].Price + "€");
                    row.Cells[2].VerticalAlignment = VerticalAlignment.Center;
                    row.Cells[3].AddParagraph(Vars.data_list[col].KM.ToString());
                    row.Cells[3].VerticalAlignment = VerticalAlignment.Center;
                    row.Cells[4].AddParagraph(Vars.data_list[col].Price_p_l + "€");
                    row.Cells[4].VerticalAlignment = VerticalAlignment.Center;
                    row.Cells[5].AddParagraph(Vars.data_list[col].Verbrauch + "L");
                    row.Cells[5].VerticalAlignment = VerticalAlignment.Center;

                    // The same average row as in the year branch, added after the last entry.
                    if (col == Vars.data_list.Count - 1 && Vars.data_list.Count > 0)
                    {
                        Row row1 = table.AddRow();
                        row1.HeightRule = RowHeightRule.Exactly;
                        row1.Height = 20;
                        row1.Cells[0].AddParagraph("Average");
                        row1.Cells[0].Format.Font.Bold = true;
                        row1.Cells[0].Shading.Color = Colors.LightGray;
                        row1.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                        row1.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                        row1.Cells[0].MergeRight = 0;
                        row1.Cells[0].MergeDown = 0;
                        row1.Cells[1].AddParagraph((_volume / Vars.data_list.Count) + "L");
                        row1.Cells[1].Format.Font.Bold = true;
                        row1.Cells[1].Shading.Color = Colors.LightGray;
                        row1.Cells[1].VerticalAlignment = VerticalAlignment.Center;
                        row1.Cells[1].Format.Alignment = ParagraphAlignment.Right;
                        row1.Cells[1].MergeRight = 0;
                        row1.Cells[1].MergeDown = 0;
                        row1.Cells[2].AddParagraph((_price / Vars.data_list.Count) + "€");
                        row1.Cells[2].Format.Font.Bold = true;
                        row1.Cells[2].Shading.Color = Colors.LightGray;
                        row1.Cells[2].VerticalAlignment = VerticalAlignment.Center;
                        row1.Cells[2].Format.Alignment = ParagraphAlignment.Right;
                        row1.Cells[2].MergeRight = 0;
                        row1.Cells[2].MergeDown = 0;
                        row1.Cells[3].AddParagraph((_km / Vars.data_list.Count).ToString());
                        row1.Cells[3].Format.Font.Bold = true;
                        row1.Cells[3].Shading.Color = Colors.LightGray;
                        row1.Cells[3].VerticalAlignment = VerticalAlignment.Center;
                        row1.Cells[3].Format.Alignment = ParagraphAlignment.Right;
                        row1.Cells[3].MergeRight = 0;
                        row1.Cells[3].MergeDown = 0;
                        row1.Cells[4].AddParagraph((_price_p_l / Vars.data_list.Count) + "€");
                        row1.Cells[4].Format.Font.Bold = true;
                        row1.Cells[4].Shading.Color = Colors.LightGray;
                        row1.Cells[4].VerticalAlignment = VerticalAlignment.Center;
                        row1.Cells[4].Format.Alignment = ParagraphAlignment.Right;
                        row1.Cells[4].MergeRight = 0;
                        row1.Cells[4].MergeDown = 0;
                        row1.Cells[5].AddParagraph((_verbrauch / Vars.data_list.Count) + "L");
                        row1.Cells[5].Format.Font.Bold = true;
                        row1.Cells[5].Shading.Color = Colors.LightGray;
                        row1.Cells[5].VerticalAlignment = VerticalAlignment.Center;
                        row1.Cells[5].Format.Alignment = ParagraphAlignment.Right;
                        row1.Cells[5].MergeRight = 0;
                        row1.Cells[5].MergeDown = 0;
                    }

                    // The same edge rule as in the year branch: it boxes the row before the last
                    // row just added.
                    table.SetEdge(0, table.Rows.Count - 2, 4, 1, Edge.Box, BorderStyle.Single, 0.75);
                }
            }
        } // ENDREGION
    }
}
