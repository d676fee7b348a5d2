/*
 * Dialog for adding a month to Vars.month_list or editing one, where each entry is named "<month>
 * <year>" with a German month name, as in "März 2024". In add mode it preselects the month after
 * the first entry of the list, rolling the year over after Dezember. In edit mode it fills the
 * boxes from the chosen entry. Saving rejects a name that another entry already has and requires a
 * month and a year. An edit renames the stored month through DataHandler before updating the
 * entry. The Close call runs only after a successful save, so any failure keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Ink;
using CytaTix.ListContents;

namespace CytaTix
{
    public partial class Month_Add_win : Window
    {
        /// <summary>
        /// Position in Vars.month_list of the entry being edited. In add mode it stays 0 and isedit
        /// stays false.
        /// </summary>
        int index;
        bool isedit;
        public Month_Add_win(string title)
        {
            InitializeComponent();
            this.Title = title;

            string Month;
            int year = DateTime.Now.Year;

            try
            {
                // Removing the last five characters drops the space and the four-digit year, so
                // "März 2024" gives "März". An empty list throws here, and "ka" then falls through
                // to the default case.
                Month = Vars.month_list[0].Month.Remove(Vars.month_list[0].Month.Length - 5, 5);
            }
            catch (Exception)
            {
                Month = "ka";
            }

            // The combo box holds a blank entry at 0 and Januar to Dezember at 1 to 12, as the
            // edit constructor shows. Each case here selects the following month, so after "März"
            // the box shows April at 4, and Dezember wraps to Januar at 1.
            switch (Month)
            {
                case "Januar":
                    CB_M.SelectedIndex = 2;
                    break;
                case "Februar":
                    CB_M.SelectedIndex = 3;
                    break;
                case "März":
                    CB_M.SelectedIndex = 4;
                    break;
                case "April":
                    CB_M.SelectedIndex = 5;
                    break;
                case "Mai":
                    CB_M.SelectedIndex = 6;
                    break;
                case "Juni":
                    CB_M.SelectedIndex = 7;
                    break;
                case "Juli":
                    CB_M.SelectedIndex = 8;
                    break;
                case "August":
                    CB_M.SelectedIndex = 9;
                    break;
                case "September":
                    CB_M.SelectedIndex = 10;
                    break;
                case "Oktober":
                    CB_M.SelectedIndex = 11;
                    break;
                case "November":
                    CB_M.SelectedIndex = 12;
                    break;
                case "Dezember":
                    CB_M.SelectedIndex = 1;
                    break;
                default:
                    CB_M.SelectedIndex = 0;
                    TB_Year.Text = System.DateTime.Now.Year.ToString();
                    break;
            }

            try
            {
                // Takes the last four characters as the year, so "März 2024" gives 2024. If
                // parsing fails, the current year set above stays.
                year = int.Parse(Vars.month_list[0].Month.Substring(Vars.month_list[0].Month.Length - 4, 4));
            }
            catch (Exception)
            {
            }

            // After December the suggested month is January of the next year: "Dezember 2024"
            // suggests Januar 2025.
            if (Month == "Dezember")
            {
                year++;
                this.TB_Year.Text = year.ToString();
            }
            else
            {
                this.TB_Year.Text = year.ToString();
            }
        }
        public Month_Add_win(string title, int index, bool isedit)
        {
            InitializeComponent();
            this.index = index;
            this.isedit = isedit;
            this.Title = title;

            string Month = "";
            string Year = "";

            try
            {
                // Splits the entry into name and year, for example "Juli 2023" into "Juli" and
                // "2023". If the entry is shorter than five characters, Month becomes "ka" and the
                // year box stays empty.
                Month = Vars.month_list[index].Month.Remove(Vars.month_list[index].Month.Length - 5, 5);
                Year = Vars.month_list[index].Month.Substring(Vars.month_list[index].Month.Length - 4, 4);
            }
            catch (Exception)
            {
                Month = "ka";
            }

            TB_img.Text = Vars.month_list[index].Image;
            TB_Year.Text = Year;


            // Unlike the add constructor, each month selects its own position, 1 to 12.
            switch (Month)
            {
                case "Januar":
                    CB_M.SelectedIndex = 1;
                    break;
                case "Februar":
                    CB_M.SelectedIndex = 2;
                    break;
                case "März":
                    CB_M.SelectedIndex = 3;
                    break;
                case "April":
                    CB_M.SelectedIndex = 4;
                    break;
                case "Mai":
                    CB_M.SelectedIndex = 5;
                    break;
                case "Juni":
                    CB_M.SelectedIndex = 6;
                    break;
                case "Juli":
                    CB_M.SelectedIndex = 7;
                    break;
                case "August":
                    CB_M.SelectedIndex = 8;
                    break;
                case "September":
                    CB_M.SelectedIndex = 9;
                    break;
                case "Oktober":
                    CB_M.SelectedIndex = 10;
                    break;
                case "November":
                    CB_M.SelectedIndex = 11;
                    break;
                case "Dezember":
                    CB_M.SelectedIndex = 12;
                    break;
                default:
                    CB_M.SelectedIndex = 0;
                    break;
            }
        }


        private void save_btn_Click(object sender, RoutedEventArgs e)
        {
            // Entries match only by the exact "<month> <year>" text that the combo box and year
            // box compose. In edit mode the edited entry itself is no duplicate.
            bool dupe = false;
            for(int i = 0; i < Vars.month_list.Count; i++)
            {
                // The name compared is composed exactly as it is stored, so "Mai" with year "2024"
                // matches only an entry named "Mai 2024".
                if (Vars.month_list[i].Month == $"{CB_M.Text} {TB_Year.Text}" && !(isedit && i == index))
                {
                    dupe = true;
                    break;
                }
            }

            if (!isedit)
            {
                if (!dupe)
                {
                    // Index 0 is the blank entry, so a real month and a non-empty year are both
                    // required.
                    if (CB_M.SelectedIndex >= 1 && TB_Year.Text != "")
                    {                        
                        // The new entry goes to the front, which is where the add constructor
                        // looks for the latest month. Its total is "0L" until the main window
                        // loads the month and computes it.
                        Vars.month_list.Insert(0, new Month_Content() { Image = TB_img.Text, Month = $"{CB_M.Text} {TB_Year.Text}", Result = "0L" });
                        this.Close();
                    }
                    else
                    {
                        TellBox tellbox = new TellBox("Bitte alle Pflichtfelder ausfüllen", "Aktion konnte nicht ausgeführt werden");
                        tellbox.ShowDialog();
                    }
                }
                else
                {
                    TellBox tellbox = new TellBox("This month has already been assigned!", "Fehler beim hinzufügen vom neuem Element");
                    tellbox.ShowDialog();
                }
            }
            else
            {
                if (dupe)
                {
                    TellBox tellbox = new TellBox("This month has already been assigned!", "Fehler beim hinzufügen vom neuem Element");
                    tellbox.ShowDialog();
                }
                else if (CB_M.SelectedIndex >= 1 && TB_Year.Text != "")
                {
                    // The rename is given the old name, so it runs before the entry's Month is
                    // overwritten.
                    DataHandler.Rename_CarMonth(false, Vars.month_list[index].Month, $"{CB_M.Text} {TB_Year.Text}");

                    Vars.month_list[index].Month = $"{CB_M.Text} {TB_Year.Text}";
                    Vars.month_list[index].Image = TB_img.Text;
                    this.Close();
                }
                else
                {
                    TellBox tellbox = new TellBox("Bitte alle Pflichtfelder ausfüllen", "Aktion konnte nicht ausgeführt werden");
                    tellbox.ShowDialog();
                }
            }
        }

        private void default_btn_Click(object sender, RoutedEventArgs e)
        {
            // Builds the default image path from the chosen month's name, so "Mai" gives
            // "img/Months/Bild_Mai.jpg". If no month is chosen, the path is cleared.
            switch (CB_M.Text)
            {
                case "Januar":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "Februar":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "März":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "April":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "Mai":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "Juni":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "Juli":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "August":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "September":
                    // September's path uses a lowercase file name instead of the combo box text.
                    TB_img.Text = "img/Months/Bild_september.jpg";
                    break;
                case "Oktober":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "November":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                case "Dezember":
                    TB_img.Text = $"img/Months/Bild_{CB_M.Text}.jpg";
                    break;
                default:
                    TB_img.Text = "";
                    break;
            }
        }
             
        private void search_btn_Click(object sender, RoutedEventArgs e)
        {
            // Lets the user pick a single image file, listing PNG first with an "All files" choice
            // at the end.
            System.Windows.Forms.OpenFileDialog OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            OpenFileDialog1.Title = "Choose an Image";
            OpenFileDialog1.Filter = "PNG (*.png)|*.png|JPG (*.jpg)|*.jpg|JPEG (*.jpeg)|*.jpeg|WebP (*.webp)|*.webp|ICO (*.ico)|*.ico|Bitmap Image (*.bmp)|*.bmp|All files (*.*)|*.*";
            OpenFileDialog1.Multiselect = false;
            OpenFileDialog1.InitialDirectory = "C://";

            // Only a confirmed choice changes the image path, and cancelling keeps the current
            // text.
            if (OpenFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.TB_img.Text = OpenFileDialog1.FileName;
            }              
        }       
    }
}
