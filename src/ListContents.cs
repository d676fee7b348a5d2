using System.Windows.Media;

namespace CytaTix.ListContents
{
    /// <summary>
    /// One fill-up; SaveMonth writes its eight values in this order.
    /// </summary>
    public class FuelData_Content
    {
        public string Date { get; set; }
        public float Volume_l { get; set; }
        public float Price { get; set; }
        public float KM { get; set; }
        public float Price_p_l { get; set; }
        public float KM_p_l { get; set; }
        public float Price_p_km { get; set; }
        public float Verbrauch { get; set; }
    }

    public class Cars_Content
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public string Verbrauch { get; set; }
    }

    /// <summary>
    /// Month reads "&lt;Monat&gt; &lt;yyyy&gt;"; Result is the month's total volume with its unit letter, e.g. "83,5L".
    /// </summary>
    public class Month_Content
    {
        public string Month { get; set; }
        public string Image { get; set; }
        public string Result { get; set; }
    }
}

namespace CytaTix
{
    /// <summary>
    /// One bar of the dashboard's charts.
    /// </summary>
    public class Item
    {
        public string Header { get; set; }
        public double Value { get; set; }
    }

    /// <summary>
    /// One slice of the dashboard's pie chart and one row of its details list.
    /// </summary>
    public class pie_diagram_content
    {
        public string Title { get; set; }
        public double Percentage { get; set; }
        public Brush ColorBrush { get; set; }
    }
}
