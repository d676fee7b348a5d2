/*
 * Collects one fuel-up (date, litres, price, kilometres) and stores it in the shared
 * Vars.data_list. It either appends a new record or overwrites the record at a given index. The
 * title-only constructor leaves isedit false, so a click adds a record. The three-argument
 * constructor remembers the index and pre-fills the inputs from that record. On a valid click the
 * window computes the derived per-litre and per-100-km values, writes them and closes. On invalid
 * input it shows a TellBox and stays open.
 */
using CytaTix.ListContents;
using System.Windows;
using System.Windows.Controls;

namespace CytaTix
{
    /// <summary>
    /// Interaktionslogik für AddDataWin.xaml
    /// </summary>
    public partial class AddDataWin : Window
    {
        /// <summary>
        /// Chooses the click branch: false (the default) adds a record, true overwrites
        /// Vars.data_list[index].
        /// </summary>
        bool isedit;
        /// <summary>
        /// Used only when isedit is true.
        /// </summary>
        int index;
        public AddDataWin(string title)
        {
            InitializeComponent();
            this.Title = title;
        }
        public AddDataWin(string title, bool isedit, int index)
        {
            InitializeComponent();
            this.Title = title;
            this.isedit = isedit;
            this.index = index;
            // Values are shown with ToString and read back with float.Parse, both using the
            // current culture, so unchanged numbers parse again on save.
            dp_1.Text = Vars.data_list[index].Date;
            TB_input_tank_volume.Text = Vars.data_list[index].Volume_l.ToString();
            TB_input_tank_volume_price.Text = Vars.data_list[index].Price.ToString();
            TB_input_km.Text = Vars.data_list[index].KM.ToString();
        }

        private void add_to_list_btn_Click(object sender, RoutedEventArgs e)
        {
            if (!isedit)
            {
                // The date must be set and each number field must parse as a float, so float.Parse
                // below cannot throw.
                if (dp_1.Text.Length >= 1 && float.TryParse(TB_input_tank_volume.Text, out _) && float.TryParse(TB_input_tank_volume_price.Text, out _) &&
                float.TryParse(TB_input_km.Text, out _))
                {

                    // Derived fields come from the raw inputs. With 40 l, price 60 and 500 km:
                    // Price_p_l = 60/40 = 1.5, KM_p_l = 500/40 = 12.5, Price_p_km = 60/500*100 =
                    // 12, Verbrauch = 40/500*100 = 8.
                    Vars.data_list.Add(new FuelData_Content()
                    {
                        Date = dp_1.Text,
                        Volume_l = float.Parse(TB_input_tank_volume.Text),
                        Price = float.Parse(TB_input_tank_volume_price.Text),
                        KM = float.Parse(TB_input_km.Text),

                        Price_p_l = (float.Parse(TB_input_tank_volume_price.Text)) / (float.Parse(TB_input_tank_volume.Text)),
                        KM_p_l = float.Parse(TB_input_km.Text) / float.Parse(TB_input_tank_volume.Text),
                        Price_p_km = (float.Parse(TB_input_tank_volume_price.Text) / float.Parse(TB_input_km.Text)) * 100,
                        Verbrauch = (float.Parse(TB_input_tank_volume.Text) / (float.Parse(TB_input_km.Text)) * 100)

                    });
                    // Reached only after a successful add, so a failed validation keeps the user's
                    // input.
                    Close();

                }
                else
                {
                    TellBox n = new TellBox("Please fill out all requiered fields!", "Fail to execute task!");
                    n.ShowDialog();
                }

            }
            else
            {
                if (dp_1.Text.Length >= 1 && float.TryParse(TB_input_tank_volume.Text, out _) && float.TryParse(TB_input_tank_volume_price.Text, out _) &&
                float.TryParse(TB_input_km.Text, out _))
                {
                    // Edit mode changes the existing object in place instead of replacing it, and
                    // applies the same validation as add mode.
                    Vars.data_list[index].Date = dp_1.Text;
                    Vars.data_list[index].Volume_l = float.Parse(TB_input_tank_volume.Text);
                    Vars.data_list[index].Price = float.Parse(TB_input_tank_volume_price.Text);
                    Vars.data_list[index].KM = float.Parse(TB_input_km.Text);


                    // The derived values are recomputed here with the same formulas as in add
                    // mode, so they match the new raw values.
                    Vars.data_list[index].Price_p_l = (float.Parse(TB_input_tank_volume_price.Text)) / (float.Parse(TB_input_tank_volume.Text));
                    Vars.data_list[index].KM_p_l = (float.Parse(TB_input_km.Text)) / (float.Parse(TB_input_tank_volume.Text));
                    Vars.data_list[index].Price_p_km = ((float.Parse(TB_input_tank_volume_price.Text)) / (float.Parse(TB_input_km.Text)) * 100);
                    Vars.data_list[index].Verbrauch = ((float.Parse(TB_input_tank_volume.Text)) / (float.Parse(TB_input_km.Text))) * 100;

                    Close();
                }
                else
                {
                    TellBox n = new TellBox("Please fill out all requiered fields!", "Fail to execute task!");
                    n.ShowDialog();
                }
            }

        }
    }
}
