/*
 * Confirms a full reset. It empties the shared car, month and data lists, then rebuilds the stored
 * data through DataHandler. Finally it starts a fresh copy of the running executable and closes
 * the main window and itself. Cancel only closes this window.
 */
using System.Windows;
using System.Windows.Controls;

namespace CytaTix
{
    /// <summary>
    /// Interaktionslogik für applydelete.xaml
    /// </summary>
    public partial class applydelete : Window
    {
        public applydelete()
        {
            InitializeComponent();
        }

        private void apply_Click(object sender, RoutedEventArgs e)
        {
            Vars.cars_list.Clear();
            Vars.month_list.Clear();
            Vars.data_list.Clear();
            // The lists are cleared first, so the Save after Create writes only the fresh state.
            DataHandler.delete_all();
            DataHandler.Create();
            DataHandler.Save();

            // Starts the same executable again as a new process before closing this instance.
            System.Diagnostics.Process.Start(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            MainWindow.close();
            Close();


        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
