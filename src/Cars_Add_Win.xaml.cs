/*
 * Adds or edits a car, which is a name plus an image path, in the shared Vars.cars_list. Saving
 * first checks that no other car has the same name. A new car then gets appended with Verbrauch
 * "0l". When editing, DataHandler.Rename_CarMonth receives the old and new names before the entry
 * is changed. The search button fills the path box from a file dialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace CytaTix
{
    /// <summary>
    /// Interaktionslogik für Cars_Add_Win.xaml
    /// </summary>
    public partial class Cars_Add_Win : Window
    {
        
        int index;
        /// <summary>
        /// False unless the three-argument constructor set it, and it decides whether save adds or
        /// edits.
        /// </summary>
        bool isEdit;
        public Cars_Add_Win(string title)
        {
            InitializeComponent();
            Title = title;
            heading_TB.Text = title;
        }
        public Cars_Add_Win(string title, bool isEdit, int index)
        {
            InitializeComponent();
            Title = title;
            this.isEdit = isEdit;
            this.index = index;
            heading_TB.Text = title;

            // Pre-fills the inputs from the car being edited, so saving without changes keeps its
            // values.
            TB_Name.Text = Vars.cars_list[index].Name;
            TB_Path.Text = Vars.cars_list[index].Image;
        }

        private void save_btn_Click(object sender, RoutedEventArgs e)
        {

            // nameIsFree turns false if any other car already has this exact name (case-sensitive
            // string ==). In edit mode the edited car itself is skipped.
            bool nameIsFree = true;
            foreach (var i in Vars.cars_list)
            {
                // In edit mode the entry at index is skipped. Keeping the name "Golf" while
                // editing "Golf" therefore does not count as a duplicate.
                if (i.Name == TB_Name.Text && !(isEdit && i == Vars.cars_list[index]))
                {
                    nameIsFree = false;
                    break;

                }
            }
                // Add mode checks for an empty name before uniqueness; edit mode below checks
                // uniqueness first.
                if (!isEdit)
                {
                    if (TB_Name.Text.Length > 0 && TB_Name.Text!=null)
                    {
                        if (nameIsFree)
                        {
                            Vars.cars_list.Add(new ListContents.Cars_Content()
                            {
                                Name = TB_Name.Text,
                                Image = TB_Path.Text,
                                Verbrauch = "0l"
                            });
                            Close();
                        }
                        else
                        {
                            TellBox n = new TellBox("This name has already been assigned!", "Fail to execute task!");
                            n.ShowDialog();
                        }
                    }
                    else
                    {
                        TellBox n = new TellBox("Please fill out all requiered fields!", "Fail to execute task!");
                        n.ShowDialog();
                    }

                }
                else
                {
                    if (!nameIsFree)
                    {
                        TellBox n = new TellBox("This name has already been assigned!", "Fail to execute task!");
                        n.ShowDialog();
                    }
                    else if (TB_Name.Text.Length > 0 && TB_Name.Text != null)
                    {
                        // Must run before the next line, because it reads the old name from the
                        // list entry that line overwrites.
                        DataHandler.Rename_CarMonth(true, Vars.cars_list[index].Name, TB_Name.Text);
                        Vars.cars_list[index].Name = TB_Name.Text;
                        Vars.cars_list[index].Image = TB_Path.Text;
                        Close();
                    }
                    else
                    {
                        TellBox n = new TellBox("Please fill out all requiered fields!", "Fail to execute task!");
                        n.ShowDialog();
                    }
                }

            }

        private void search_btn_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog open = new System.Windows.Forms.OpenFileDialog();
            open.Title = "Choose an image";
            // Each filter is a label|pattern pair, so the dialog first offers PNG, with "All
            // files" as the last choice.
            open.Filter = "PNG (*.png)|*.png|JPG (*.jpg)|*.jpg|JPEG (*.jpeg)|*.jpeg|WebP (*.webp)|*.webp|ICO (*.ico)|*.ico|Bitmap Image (*.bmp)|*.bmp|All files (*.*)|*.*";
            open.Multiselect = false;
            if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only a confirmed choice replaces the path. Cancelling leaves the box unchanged.
                TB_Path.Text = open.FileName;
            }
        }
    }
}
