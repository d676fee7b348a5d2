using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaTix
{
    /// <summary>
    /// A month's value keyed by its "&lt;Monat&gt; &lt;yyyy&gt;" name, as the dashboard's price chart takes it.
    /// </summary>
    public class MonthAndYear
    {
        static readonly string[] months = { "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember" };

        public string MonthYear { get; set; }
        public double Value { get; set; }

        /// <summary>
        /// Orders the items by year, then by month, oldest first; each header is kept as it is.
        /// </summary>
        public List<MonthAndYear> SortMonthAndYear(List<Item> items)
        {
            return items.Select(i => new MonthAndYear { MonthYear = i.Header, Value = i.Value })
                .OrderBy(m => int.Parse(m.MonthYear.Substring(m.MonthYear.Length - 4, 4)))
                .ThenBy(m => Array.IndexOf(months, m.MonthYear.Remove(m.MonthYear.Length - 5, 5)))
                .ToList();
        }
    }
}
