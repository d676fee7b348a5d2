/*
 * Shows fixed change-log text in TB_cl, set once in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace CytaTix
{
    /// <summary>
    /// Interaktionslogik für cl_win.xaml
    /// </summary>
    public partial class cl_win : Window
    {
        public cl_win()
        {
            InitializeComponent();

            TB_cl.Text = "News:\n\n\nFixes & Changes:" +
                "\n- chnaged images for months" +
                "\n- changed app icon" +
                "\n- changed app name";
        }
    }
}
