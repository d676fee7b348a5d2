using System.Windows;

namespace CytaTix
{
    /// <summary>
    /// Shows a message with an OK button.
    /// </summary>
    public partial class TellBox : Window
    {
        public TellBox(string message, string title)
        {
            InitializeComponent();
            Title = title;
            TB_message.Text = message;
        }

        private void ok_btn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
