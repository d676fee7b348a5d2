/*
 * Builds a fuel statistics page whose selector holds a General entry plus one entry per car in
 * Vars.cars_list. On each selection the code sets Vars.currentCar and Vars.currentMonth before
 * each DataHandler load, then reads the shared Vars.data_list. The General view sums every car and
 * month, merges per-month prices per litre into ItemsPPL and km shares into activeCars, while a
 * car view fills ItemsCar with one bar per month. Three painters draw these lists as bar or pie
 * charts on canvases, and size-change handlers repaint each chart at its border's new size.
 */
using CytaTix.ListContents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CytaTix
{
    public partial class dashboard : Page
    {
        #region global_vars
        /// <summary>
        /// Month bars of the selected car, one per entry of Vars.month_list; filled by the car
        /// branch of LV_Choose_SelectionChanged and drawn by PaintCarChart.
        /// </summary>
        private List<Item> ItemsCar { get; set; } = new List<Item>();
        /// <summary>
        /// Mean price per litre per month across all cars, one item per distinct header;
        /// PaintPriceChart reads it.
        /// </summary>
        private List<Item> ItemsPPL { get; set; } = new List<Item>();
        /// <summary>
        /// Per-car, per-month means gathered in the General view before they are merged by header
        /// into ItemsPPL.
        /// </summary>
        private List<Item> ItemsPPL_ram { get; set; } = new List<Item>();

        /// <summary>
        /// Pie slices for the General view, each car's share of total km in percent; Paint_PieChart
        /// draws them and SourceUpdate binds them to the legend.
        /// </summary>
        private List<pie_diagram_content> activeCars { get; set; } = new List<pie_diagram_content>();


        #endregion global_vars
        public dashboard()
        {
            InitializeComponent();

            // Index 0 is the General entry, and car names follow in Vars.cars_list order; the
            // selection handler tells the General view from a car view by this index.
            LV_Choose.Items.Add("General");
            foreach (Cars_Content i in Vars.cars_list)
            {
                LV_Choose.Items.Add(i.Name); 
            }
            // Selecting index 0 starts the page on the General entry.
            LV_Choose.SelectedIndex = 0;

          
        }

   

        /// <summary>
        /// Rebuilds the statistics for the selected entry, reloading data through DataHandler on
        /// every change: index 0 shows the General panel, any other index shows one car.
        /// </summary>
        private void LV_Choose_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (LV_Choose.SelectedIndex == 0)
            {
                general_stats.Visibility = Visibility.Visible;
                car_stats.Visibility = Visibility.Hidden;

                TB_Title.Text = "General";

                // Cleared so that repeated selections of General do not add to earlier results.
                ItemsPPL.Clear();
                ItemsPPL_ram.Clear();
                activeCars.Clear();

                double gesGesVol = 0;
                double gesGesPrice = 0;
                double KmGes = 0;

                List<pie_diagram_content> pieVals = new List<pie_diagram_content>();


                //Loading all Cars one after another
                foreach (Cars_Content i in Vars.cars_list)
                {
                    // Each car is loaded in turn; after the loops Vars.currentCar and
                    // Vars.currentMonth stay at the last car and month loaded.
                    Vars.currentCar = i.Name;
                    DataHandler.LoadCreate_Car(i.Name);

                    double overallKm = 0;

                    //Load all months
                    foreach (Month_Content j in Vars.month_list)
                    {
                        double pricePerLitreSum = 0;
                        Vars.currentMonth = j.Month;
                        DataHandler.LoadCreate_Month(j.Month);

                        //Opening respective Month
                        foreach (FuelData_Content k in Vars.data_list)
                        {
                            // The gesGes totals cover every car and month, while pricePerLitreSum
                            // covers only this month of this car.
                            gesGesVol += k.Volume_l;
                            gesGesPrice += k.Price;
                            pricePerLitreSum += k.Price_p_l;
                            overallKm += k.KM;
                        }
                        // This is the mean price per litre of one month for one car. The same
                        // month header appears once for each car, so ItemsPPL_ram can hold
                        // duplicate headers. A month with no fuel entry has no price.
                        if (Vars.data_list.Count > 0)
                            ItemsPPL_ram.Add(new Item { Header = j.Month, Value = (pricePerLitreSum / Vars.data_list.Count) });                  
                    }
                    KmGes+= overallKm;
                    // Percentage holds raw kilometres here; it is turned into percent below once
                    // KmGes is known.
                    pieVals.Add(new pie_diagram_content { 
                        Title = i.Name, 
                        Percentage = overallKm,
                        ColorBrush = Brushes.DeepSkyBlue });
                }
                gesVol_TB.Text = Math.Round(gesGesVol,3).ToString() + "L";
                gesPrice_TB.Text = Math.Round(gesGesPrice, 2).ToString() + "€";



                // Merges duplicate month headers. For a header already present, the stored value
                // becomes the mean of itself and the new value, so three cars at 1.60, 1.80 and
                // 2.00 give 1.60, then 1.70, then 1.85.
                for (int i = 0; i < ItemsPPL_ram.Count; i++)
                {
                    Console.WriteLine(ItemsPPL_ram[i].Header + " i");
                    bool isNewHeader=true;

                    foreach(Item j in ItemsPPL)
                    {
                        Console.WriteLine(j.Header + " j");
                        if (ItemsPPL_ram[i].Header== j.Header)
                        {
                            j.Value = (j.Value + ItemsPPL_ram[i].Value)/2;
                            Console.WriteLine("header = header");
                            isNewHeader = false;
                            break;
                        }
                    }
                    
                    if(isNewHeader)
                    {
                        
                        // A new Item is created rather than storing the ram entry, so averaging
                        // into ItemsPPL later does not alter ItemsPPL_ram.
                        ItemsPPL.Add(new Item { Header = ItemsPPL_ram[i].Header, Value = ItemsPPL_ram[i].Value});
                        Console.WriteLine("header != header");
                    }
                    if (ItemsPPL.Count <= 0)
                    {
                        ItemsPPL.Add(ItemsPPL_ram[i]);
                    }
                }

                Console.WriteLine(ItemsPPL_ram.Count + " ipplr");
                Console.WriteLine(ItemsPPL.Count + "ippl");

                //Setting up pie chart
                //Find max km

                //pie diagram variables
                double maxKm = 0;
                string mostUsedCar="";
                // Turns each car's km into percent of KmGes rounded to two places, e.g. 300 km of
                // 1200 km gives 25. Cars past the end of Vars.brush_list reuse its last brush.
                for (int i = 0; i < pieVals.Count; i++)
                {
                    Console.WriteLine(pieVals[i].Percentage + "   " + KmGes.ToString()+"\n");
                    if(i<Vars.brush_list.Count)
                        activeCars.Add(new pie_diagram_content
                        {
                            Title = pieVals[i].Title,
                            Percentage = Math.Round((pieVals[i].Percentage / KmGes) * 100,2),
                            ColorBrush = Vars.brush_list[i]
                        }); 
                    else
                        activeCars.Add(new pie_diagram_content
                        {
                            Title = pieVals[i].Title,
                            Percentage = Math.Round((pieVals[i].Percentage / KmGes) * 100, 2),
                            ColorBrush = Vars.brush_list[Vars.brush_list.Count-1]
                        });

                    // Only a strictly larger km replaces the leader, so on a tie the first car in
                    // list order stays; with no cars the name stays empty.
                    if (pieVals[i].Percentage>maxKm)
                    {
                        mostUsedCar = pieVals[i].Title;
                    }
                    maxKm = Math.Max(maxKm, pieVals[i].Percentage);
                }
                muc_Car_TB.Text = mostUsedCar;
                muc_CarKM_TB.Text = Math.Round(maxKm, 3).ToString() + "km";
                // The price chart is repainted here; the pie is drawn from activeCars by
                // pie_border_SizeChanged.
                PaintPriceChart();

            }
            else
            {
                general_stats.Visibility = Visibility.Hidden;
                car_stats.Visibility = Visibility.Visible;

                // The selected item is the car name string added in the constructor.
                TB_Title.Text = LV_Choose.Items[LV_Choose.SelectedIndex].ToString();
                Vars.currentCar = LV_Choose.Items[LV_Choose.SelectedIndex].ToString();
                DataHandler.LoadCreate_Car(Vars.currentCar);

                double gesGesVol = 0;
                double gesGesPrice = 0;
                double KmGes = 0;
                int gesGesData = 0;

                double monthKmMax = 0;
                string activeMonth = "";
                double monthPriceMax = 0;
                double monthVolMax = 0;

                ItemsCar.Clear();

                //Loading all Months one after another
                foreach (Month_Content i in Vars.month_list)
                {
                    Vars.currentMonth = i.Month;
                    DataHandler.LoadCreate_Month(i.Month);

                    // The header keeps the first three and last five characters of the month name,
                    // so names need at least five characters. The value parses Result without its
                    // last character using the current culture; an empty Result makes Substring
                    // throw.
                    ItemsCar.Add(new Item { Header = i.Month.Substring(0,3)+i.Month.Substring(i.Month.Length-5,5), Value = double.Parse(i.Result.Substring(0, i.Result.Length - 1)) });

                    //General sort
                    double kmPerMonth = 0;
                    double pricePerMonth = 0;
                    double volPerMonth = 0;

                    foreach (FuelData_Content j in Vars.data_list)
                    {
                        gesGesData++;
                        gesGesVol += j.Volume_l;
                        gesGesPrice += j.Price;
                        KmGes += j.KM;

                        kmPerMonth += j.KM;
                        pricePerMonth += j.Price;
                        volPerMonth += j.Volume_l;
                    }

                    // Strictly greater, so the first month reaching the highest km wins; if every
                    // month has 0 km, ActiveMonth_TB shows an empty string.
                    if (monthKmMax < kmPerMonth)
                    {
                        activeMonth = i.Month;
                    }
                    // The three maxima are tracked separately and may come from different months.
                    monthKmMax = Math.Max(monthKmMax, kmPerMonth);
                    monthPriceMax = Math.Max(monthPriceMax, pricePerMonth);
                    monthVolMax = Math.Max(monthVolMax, volPerMonth);
                }

                // All three averages are per fuel entry, not per month; with no entry they are 0.
                AVGVol_TB.Text = Math.Round((gesGesVol/Math.Max(gesGesData, 1)),3).ToString() + "L";
                AVGPrice_TB.Text = Math.Round((gesGesPrice / Math.Max(gesGesData, 1)), 2).ToString()+"€";
                AVG_KM_TB.Text = Math.Round((KmGes / Math.Max(gesGesData, 1)), 3).ToString() + "km";

                ActiveMonth_TB.Text = activeMonth;

                MAM_VALUE_VOL_TB.Text = Math.Round(monthVolMax, 3).ToString() + "L";
                MAM_VALUE_PRICE_TB.Text = Math.Round(monthPriceMax, 2).ToString() + "€";
                MAM_VALUE_KM_TB.Text = Math.Round(monthKmMax, 3).ToString() + "km";

                PaintCarChart();
            }
        }
        #region paintcarchart
        /// <summary>
        /// Draws ItemsCar as a bar chart on maincanvas, scaled so the rounded-up maximum fits
        /// main_border's current height.
        /// </summary>
        private void PaintCarChart()
        {
            // Clearing first makes each call rebuild every line, label and bar from scratch.
            maincanvas.Children.Clear();

            try
            {

                //Starter values     
                double max = 0;
                double min = 0;

                double a = 0;
                double b = 0;

                //search max and min value
                for (int f = 0; f < ItemsCar.Count; f++)
                {
                    // max and min start at 0, so max is never below 0 and min never above 0.
                    max = Math.Max(ItemsCar[f].Value, max);
                    min = Math.Min(ItemsCar[f].Value, min);
                    Console.WriteLine(max);
                }

                //Values calculated from max and min
                a = max % 10;
                b = min % 10;

                // Rounds max up to the next multiple of 5: 23 gives a = 3 and max 25, 37 gives a =
                // 7 and max 40; remainders of exactly 0 or 5 leave max unchanged.
                if (a > 0 && a < 5)
                {
                    max = max + (5 - a);
                }
                else if (a > 5 && a < 10)
                {
                    max = max + (10 - a);
                }
                if (min > 0)
                {
                    min = 0;
                }
                else if (b < 0 && b > -50)
                {
                    // The % operator keeps the sign of min, so b lies between -10 and 0. With min
                    // -23, b is -3 and min becomes -23 - 47 = -70, shown as a label near the
                    // bottom left; min feeds only this label and the console, while scaling uses
                    // max alone.
                    min -= 50 + b;

                    TextBlock t_m = new TextBlock() { Text = min.ToString(), Foreground = Brushes.Black, FontSize = 12 };
                    maincanvas.Children.Add(t_m);
                    Canvas.SetLeft(t_m, 15);
                    Canvas.SetBottom(t_m, 50);
                }
                else if (b < -50 && b > -100)
                {
                    min -= 100 + b;
                    TextBlock t_m = new TextBlock() { Text = min.ToString(), Foreground = Brushes.Black, FontSize = 12 };
                    maincanvas.Children.Add(t_m);
                    Canvas.SetLeft(t_m, 15);
                    Canvas.SetBottom(t_m, 50);
                }



                Console.WriteLine(max.ToString() + " " + min.ToString());

                int height = (int)main_border.ActualHeight;

                //line distant in px
                int s = 15; //structurale distance
                // Gridlines are 50 px apart. With height 330, (330 - 30) / 50 = 6 intervals in
                // integer division, and max 25 gives mult = 25 / 6 / 50 ≈ 0.083 units per pixel,
                // so a value of 12.5 draws a 150 px bar.
                int l_distance = 50;
                int bar_w = 30;
                int b_distance = 25;

                //get how many L the height stands for
                int vAmountHeight = (height - 2 * s) / l_distance;

                //Vertical multiplicator
                double mult = (max / vAmountHeight) / l_distance;

                // Width is 75 px of margin plus 55 px per bar, so six months give 405 px.
                int width = ((5 * s) + ItemsCar.Count * bar_w) + ItemsCar.Count * b_distance;
                maincanvas.Width = width;
                maincanvas.Height = height;

                Console.WriteLine(mult.ToString() + "Multiplikator1");

                Point top = new Point(s, s);
                // left is the chart origin: x 50 leaves room for axis labels and y 40 px above the
                // bottom leaves room for month labels; top and right bound the gridlines.
                Point left = new Point(s * 2 + 20, height - 40);
                Point right = new Point(width - s, height - s);
                Console.WriteLine(mult.ToString() + "Multiplikator2");

                //horizontal lines
                #region horizontal_Lines
                double curHeight = 0;
                // Lines run upward from the baseline every l_distance px while still below top;
                // each label is its pixel height times mult, so the first reads 0.
                for (double y = left.Y; y >= top.Y; y -= l_distance)
                {
                    Line lines = new Line() { Stroke = Brushes.LightGray, StrokeThickness = 1, X1 = left.X, Y1 = y, X2 = right.X, Y2 = y };
                    maincanvas.Children.Add(lines);

                    TextBlock t = new TextBlock() { Text = string.Format("{0}", Math.Round(curHeight * mult,2)), Foreground = Brushes.Black, FontSize = 12 };
                    maincanvas.Children.Add(t);
                    Canvas.SetLeft(t, left.X - 35);
                    Canvas.SetTop(t, y - 12.5);
                    curHeight += l_distance;
                }
                #endregion horizontal_Lines


                // Bars start 25 px right of the axis and advance 55 px each, bar plus gap.
                double posX = left.X + b_distance; //positioning starting point for bars
                foreach (Item k in ItemsCar)
                {
                    // Positive bars stand on the baseline: their top is the baseline minus their
                    // height.
                    if (k.Value >= 0)
                    {
                        Rectangle rect = new Rectangle() { 
                            Fill = Brushes.Gold, 
                            Width = bar_w, 
                            Height = (k.Value / mult),
                            RadiusX = 5,
                        RadiusY = 5,
                            ToolTip = k.Header+"\n"+k.Value+"L"   };
                        maincanvas.Children.Add(rect);
                        

                        Canvas.SetLeft(rect, posX);
                        Canvas.SetTop(rect, left.Y - rect.Height);
                    }
                    else
                    {
                        // A negative value gets height -value / mult and top baseline - h - value
                        // / mult, which equals the baseline, so the bar hangs below it; e.g. -10
                        // with mult 0.1 gives h 100 and top at left.Y.
                        Rectangle rect1 = new Rectangle() { Fill = Brushes.Gold, Width = bar_w, Height = ((k.Value * -1) / mult), ToolTip = k.Header + "\n" + k.Value + "€" };
                        maincanvas.Children.Add(rect1);
                        Canvas.SetLeft(rect1, posX);
                        Canvas.SetTop(rect1, left.Y - rect1.Height - (k.Value / mult));
                    }

                    TextBlock t_m = new TextBlock() { Text = k.Header, FontSize = 12, Foreground = Brushes.Black };
                    maincanvas.Children.Add(t_m);
                    // The month label sits 10 px left of the bar start and 5 px below the
                    // baseline.
                    Canvas.SetLeft(t_m, posX - 10);
                    Canvas.SetTop(t_m, left.Y + 5);

                    posX += bar_w + b_distance;
                }
            }
            catch (Exception ex)
            {
                // Any exception while drawing is written to the console, and the elements added
                // before it stay on the canvas.
                Console.WriteLine(ex.Message);
            }
        }
        #endregion paintcarchart
        /// <summary>
        /// Repaints so the gridlines follow main_border's new height.
        /// </summary>
        private void main_border_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            PaintCarChart();
        }
        #region paintpricechart
        /// <summary>
        /// Draws ItemsPPL, ordered by SortMonthAndYear, on pricecanvas with an extra forecast bar
        /// in front.
        /// </summary>
        private void PaintPriceChart()
        {

            double diff = 0;
            pricecanvas.Children.Clear();

            MonthAndYear m = new MonthAndYear();
            // The sorted list is copied in reverse, so b[0] is its last element and the forecast
            // extends the trend from that end.
            List<MonthAndYear> a = m.SortMonthAndYear(ItemsPPL);
            List<Item> b = new List<Item>();

            for (int k = a.Count - 1; k >= 0; k--)
            {
                b.Add(new Item { Header = a[k].MonthYear, Value = a[k].Value });
                Console.WriteLine(b.Count + " sl");
            }
            
            // Sums b[i] - b[i+1] over at most the first three pairs; the sum telescopes to b[0] -
            // b[k]. With 1.90, 1.85, 1.80, 1.70 it is 0.20, divided by 3 about 0.067, forecasting
            // 1.967.
            for (int i = 0; i < b.Count; i++)
            {
                if (i >= 3)
                    break;
                // With four or fewer entries only pairs inside the list are used; with more, i + 1
                // stays in range because i is at most 2.
                if (b.Count <= 4)
                {
                    if (i < b.Count - 1)
                    {
                        diff += b[i].Value - b[i + 1].Value;
                    }
                }
                else
                {
                    diff += b[i].Value - b[i + 1].Value;
                }
            }

            // Four or more entries always yield exactly three differences.
            if (b.Count >= 4)
            {
                diff = diff / 3;
            }
            else
            {
                // With fewer than four entries the divisor is the number of differences. A single
                // entry has none, so its forecast step stays 0.
                if (b.Count > 1)
                    diff = diff / (b.Count-1);
            }

            try
            {
                // With an empty b, b[0] throws; the exception is logged, nothing is inserted, and
                // the chart below draws only gridlines.
                Console.WriteLine("PPL Next Month: " + (b[0].Value + diff).ToString());
                b.Insert(0, new Item { Header = "Next Month", Value = b[0].Value + diff });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }


            // Axis rounding, grid and bar placement follow the same steps and numbers as
            // PaintCarChart, using price_border and pricecanvas.
            try
            {
                //Starter values     
                double max = 0;
                double min = 0;

                double a1 = 0;
                double b1 = 0;

                //search max and min value
                for (int f = 0; f < b.Count; f++)
                {
                    max = Math.Max(b[f].Value, max);
                    min = Math.Min(b[f].Value, min);
                    Console.WriteLine(max);
                }

                //Values calculated from max and min
                a1 = max % 10;
                b1 = min % 10;

                if (a1 > 0 && a1 < 5)
                {
                    max = max + (5 - a1);
                }
                else if (a1 > 5 && a1 < 10)
                {
                    max = max + (10 - a1);
                }
                if (min > 0)
                {
                    min = 0;
                }
                else if (b1 < 0 && b1 > -50)
                {
                    min -= 50 + b1;

                    TextBlock t_m = new TextBlock() { Text = min.ToString(), Foreground = Brushes.Black, FontSize = 12 };
                    pricecanvas.Children.Add(t_m);
                    Canvas.SetLeft(t_m, 15);
                    Canvas.SetBottom(t_m, 50);
                }
                else if (b1 < -50 && b1 > -100)
                {
                    min -= 100 + b1;
                    TextBlock t_m = new TextBlock() { Text = min.ToString(), Foreground = Brushes.Black, FontSize = 12 };
                    pricecanvas.Children.Add(t_m);
                    Canvas.SetLeft(t_m, 15);
                    Canvas.SetBottom(t_m, 50);
                }



                Console.WriteLine(max.ToString() + " " + min.ToString());

                int height = (int)price_border.ActualHeight;

                //line distant in px
                int s = 15; //structurale distance
                int l_distance = 50;
                int bar_w = 30;
                int b_distance = 25;

                //get how many L the height stands for
                int vAmountHeight = (height - 2 * s) / l_distance;

                //Vertical multiplicator
                double mult = (max / vAmountHeight) / l_distance;

                int width = ((5 * s) + b.Count * bar_w) + b.Count * b_distance;
                pricecanvas.Width = width;
                pricecanvas.Height = height;

                Console.WriteLine(mult.ToString() + "Multiplikator1");

                Point top = new Point(s, s);
                Point left = new Point(s * 2 + 20, height - 40);
                Point right = new Point(width - s, height - s);
                Console.WriteLine(mult.ToString() + "Multiplikator2");

                //horizontal lines
                #region horizontal_Lines
                double curHeight = 0;
                for (double y = left.Y; y >= top.Y; y -= l_distance)
                {
                    Line lines = new Line() { Stroke = Brushes.LightGray, StrokeThickness = 1, X1 = left.X, Y1 = y, X2 = right.X, Y2 = y };
                    pricecanvas.Children.Add(lines);

                    TextBlock t = new TextBlock() { Text = string.Format("{0}", Math.Round(curHeight * mult,2)), Foreground = Brushes.Black, FontSize = 12 };
                    pricecanvas.Children.Add(t);
                    Canvas.SetLeft(t, left.X - 35);
                    Canvas.SetTop(t, y - 12.5);
                    curHeight += l_distance;
                }
                #endregion horizontal_Lines


                double posX = left.X + b_distance; //positioning starting point for bars
                // d counts drawn bars; d == 0 is b[0], the forecast when insertion succeeded,
                // drawn in blue with its header turned inside the bar.
                int d = 0;
                foreach (Item k in b)
                {
                    if (d == 0)
                    {
                        Rectangle rect = new Rectangle() { Fill = new SolidColorBrush(Color.FromRgb(52, 152, 219)), Width = bar_w, Height = (k.Value / mult), ToolTip = k.Header + "\n" + k.Value + "L", RadiusX = 5, RadiusY = 5, };
                        pricecanvas.Children.Add(rect);

                        Canvas.SetLeft(rect, posX);
                        Canvas.SetTop(rect, left.Y - rect.Height);
                    }
                    else if (k.Value >= 0)
                    {
                        Rectangle rect = new Rectangle() { Fill = Brushes.Gold, Width = bar_w, Height = (k.Value / mult), ToolTip = k.Header + "\n" + k.Value + "L", RadiusX = 5, RadiusY = 5, };
                        pricecanvas.Children.Add(rect);

                        Canvas.SetLeft(rect, posX);
                        Canvas.SetTop(rect, left.Y - rect.Height);
                    }
                    else
                    {
                        Rectangle rect1 = new Rectangle() { Fill = Brushes.Gold, Width = bar_w, Height = ((k.Value * -1) / mult), ToolTip = k.Header + "\n" + k.Value + "L" };
                        pricecanvas.Children.Add(rect1);
                        Canvas.SetLeft(rect1, posX);
                        Canvas.SetTop(rect1, left.Y - rect1.Height - (k.Value / mult));
                    }

                    if (d == 0)
                    {
                        // RotateTransform(-90) turns the text about its top-left corner, so it
                        // reads upward from just above the baseline inside the blue bar.
                        TextBlock t_m = new TextBlock() { Text = k.Header, FontSize = 12, Foreground = Brushes.White, FontWeight = FontWeights.Medium, RenderTransform = new RotateTransform(-90) };
                        pricecanvas.Children.Add(t_m);
                        Canvas.SetLeft(t_m, posX + 6);
                        Canvas.SetTop(t_m, left.Y - 10);
                    }
                    else
                    {
                        // Month labels keep the first three and last five characters, so every
                        // header after the first needs at least five characters or Substring
                        // throws into the catch below.
                        TextBlock t_m = new TextBlock() { Text = k.Header.Substring(0, 3) + k.Header.Substring(k.Header.Length - 5, 5), FontSize = 12, Foreground = Brushes.Black, FontWeight = FontWeights.Medium };
                        pricecanvas.Children.Add(t_m);
                        Canvas.SetLeft(t_m, posX - 10);
                        Canvas.SetTop(t_m, left.Y + 5);
                    }


                    posX += bar_w + b_distance;
                    d++;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion paintpricechart
        /// <summary>
        /// Repaints so the price chart follows price_border's new height.
        /// </summary>
        private void price_border_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            PaintPriceChart();
        }
        /// <summary>
        /// Draws activeCars as a pie on carCanvas, sized to fit pie_border minus the canvas
        /// margins.
        /// </summary>
        private void Paint_PieChart()
        {
            carCanvas.Children.Clear();

            Console.WriteLine(pie_border.ActualWidth + " - " + (pie_border.ActualWidth - carCanvas.Margin.Left - carCanvas.Margin.Right));
            Console.WriteLine(pie_border.ActualHeight + " - " + (pie_border.ActualHeight - carCanvas.Margin.Top - carCanvas.Margin.Bottom));

            // The drawable area is the border size less the carCanvas margins on each side.
            double w = pie_border.ActualWidth - carCanvas.Margin.Left - carCanvas.Margin.Right;
            double h = pie_border.ActualHeight - carCanvas.Margin.Top - carCanvas.Margin.Bottom;

            //center of all arcs
            double x0 = w / 2;
            double y0 = h / 2;

            //radius
            double r = Math.Min(w, h) / 2;

            // Rebinding first makes the legend show the current activeCars before any slice is
            // drawn.
            SourceUpdate();

            for (int i = 0; i < detailsItemsControl.Items.Count; i++)
            {
                Console.WriteLine("out: "+ detailsItemsControl.Items[i]);

            }

            Console.WriteLine(x0 * 2 + " - " + y0 * 2 + " Center");

            // A single 100 % slice would start and end at the same point, and a WPF arc between
            // equal points draws nothing, so fewer than two slices take the Ellipse branch.
            if (activeCars.Count >= 2)
            {
                // aOld is a slice's end angle in degrees and aOld2 the previous end; the first
                // slice starts at 0°, on the positive x axis.
                double aOld = 0;
                double aOld2 = 0;

                foreach (pie_diagram_content k in activeCars)
                {
                    // Angles grow clockwise on screen because the canvas y axis points down,
                    // matching SweepDirection.Clockwise; a first slice of 25 % ends at 90°, going
                    // from (x0 + r, y0) to (x0, y0 + r), the bottom of the circle.
                    double x11 = r * Math.Cos(aOld * Math.PI / 180) + x0;
                    double y11 = r * Math.Sin(aOld * Math.PI / 180) + y0;


                    aOld = (k.Percentage * 360) / 100 + aOld2;

                    double x12 = r * Math.Cos(aOld * Math.PI / 180) + x0;
                    double y12 = r * Math.Sin(aOld * Math.PI / 180) + y0;

                    LineSegment lineSegment1 = new LineSegment(new Point(x11, y11), false);
                    // IsLargeArc for slices above 50 %, more than 180°, makes WPF take the longer
                    // of the two possible arcs between the points.
                    ArcSegment arcSegment = new ArcSegment
                    {
                        Size = new Size(r, r),
                        Point = new Point(x12, y12),
                        SweepDirection = SweepDirection.Clockwise,
                        IsLargeArc = (k.Percentage > 50)
                    };

                    LineSegment lineSegment = new LineSegment(new Point(x0, y0), false);

                    // The figure runs from the center, by an unstroked line to the start point,
                    // along the arc, and by an unstroked line back; closing it lets Fill cover the
                    // wedge.
                    PathFigure pathFigure1 = new PathFigure(new Point(x0, y0), new List<PathSegment>() { lineSegment1, arcSegment, lineSegment }, true);

                    PathGeometry pathGeometry1 = new PathGeometry(new List<PathFigure>() { pathFigure1 });

                    Path path = new Path() { Fill = k.ColorBrush, Data = pathGeometry1, ToolTip = k.Title + "\n" + k.Percentage + "%" };

                    carCanvas.Children.Add(path);
                    
                    aOld2 = aOld;
                    // White radius lines from the center separate neighbouring slices.
                    Line l1 = new Line() { X1 = x0, Y1 = y0, X2 = lineSegment1.Point.X, Y2 = lineSegment1.Point.Y, Stroke = Brushes.White, StrokeThickness = 2 };
                    Line l2 = new Line() { X1 = x0, Y1 = y0, X2 = arcSegment.Point.X, Y2 = arcSegment.Point.Y, Stroke = Brushes.White, StrokeThickness = 2 };

                    carCanvas.Children.Add(l1);
                    carCanvas.Children.Add(l2);
                }
            }
            else
            {
                // wh becomes the smaller of width and height; when the area is wider than tall,
                // margin holds the extra width.
                double wh = w;
                double margin = 0;
                if (h != w)
                {
                    if (h > w)
                    {
                        wh = w;
                    }
                    else if (w > h)
                    {
                        wh = h;
                        margin = w - wh;
                    }
                }

                Ellipse ellipse = new Ellipse();
                ellipse.Width = wh;
                ellipse.Height = wh;
                ellipse.Stroke = Vars.FGC;
                ellipse.StrokeThickness = 2;
                // The left margin is reset to 20 and then widened by half the extra width to
                // center the circle; since w is measured from carCanvas.Margin, this changes the
                // width the next call computes.
                carCanvas.Margin = new Thickness(20, carCanvas.Margin.Top, carCanvas.Margin.Right, carCanvas.Margin.Bottom);
                carCanvas.Margin = new Thickness(carCanvas.Margin.Left+(margin/2), carCanvas.Margin.Top, carCanvas.Margin.Right, carCanvas.Margin.Bottom);

                if (activeCars.Count == 1)
                {
                    ellipse.Fill = activeCars[0].ColorBrush;
                }
                else if (activeCars.Count == 0)
                {
                    // With no cars the circle gets the background brush and a gray "No Elements"
                    // entry is added and rebound for the legend; it stays in activeCars, so later
                    // calls take the single-entry branch until the General view clears the list.
                    ellipse.Fill = Vars.BGC;
                    activeCars.Add(new pie_diagram_content
                    {
                        Title = "No Elements",
                        Percentage = 0,
                        ColorBrush = Brushes.Gray
                    });
                    SourceUpdate();
                }
                carCanvas.Children.Add(ellipse);
            }



            Console.WriteLine(carCanvas.ActualHeight + " - " + carCanvas.ActualWidth);
        }
        /// <summary>
        /// Rebinds the legend to activeCars.
        /// </summary>
        public void SourceUpdate()
        {
            // Setting null first forces the ItemsControl to rebuild; assigning the same List
            // instance again would not refresh it, since List<T> sends no change notices.
            detailsItemsControl.ItemsSource = null;
            detailsItemsControl.ItemsSource = activeCars;
        }
        #region events
        /// <summary>
        /// Redraws the pie from the current activeCars whenever its border changes size.
        /// </summary>
        private void pie_border_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Paint_PieChart();
        }

        /// <summary>
        /// The open and close buttons show and hide the sp_items panel.
        /// </summary>
        private void open_items_btn_Click(object sender, RoutedEventArgs e)
        {
            sp_items.Visibility = Visibility.Visible;
        }

        private void close_items_btn_Click(object sender, RoutedEventArgs e)
        {
            sp_items.Visibility = Visibility.Hidden;
        }
        #endregion events
    }
}
