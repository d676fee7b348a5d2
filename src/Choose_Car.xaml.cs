/*
 * Lets the user pick a car by name. It then passes the constructor's path and that name to
 * DataHandler.ImportOld and closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace CytaTix
{
    /// <summary>
    /// Interaktionslogik für Choose_Car.xaml
    /// </summary>
    public partial class Choose_Car : Window
    {
        string path;
        public Choose_Car(string path)
        {
            InitializeComponent();

            this.path = path;
            CB_Car.SelectedIndex = 0;

            foreach(var z in Vars.cars_list)
            {
                CB_Car.Items.Add(z.Name);
            }
        }

        private void send_btn_Click(object sender, RoutedEventArgs e)
        {
            // Rejects both no selection (-1) and index 0; only index 1 or higher triggers the
            // import.
            if(CB_Car.SelectedIndex < 1)
            {
                TellBox n = new TellBox("Please choose a Car!", "Error");
                n.ShowDialog();
            }
            else
            {
                // Passes the shown name (CB_Car.Text), not the index, to the import.
                DataHandler.ImportOld(path, CB_Car.Text);
                Close();
            }
        }
    }
}
