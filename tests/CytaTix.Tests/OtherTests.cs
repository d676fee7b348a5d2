/*
 * Checks that SortMonthAndYear orders month headers by year and then by month while keeping each
 * value with its header, and that SystInfo.SysInfo writes system and processor lines to the
 * console and returns when its input holds nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace CytaTix.Tests
{
    public class MonthAndYearTests
    {
        [Fact]
        public void Months_are_sorted_oldest_first_across_years()
        {
            // The items are shuffled across two years, so a sort by month alone or by year alone
            // fails.
            List<Item> items = new List<Item>
            {
                new Item { Header = "Januar 2024", Value = 3 },
                new Item { Header = "Dezember 2023", Value = 2 },
                new Item { Header = "März 2023", Value = 1 },
                new Item { Header = "Februar 2024", Value = 4 },
            };

            List<MonthAndYear> sorted = new MonthAndYear().SortMonthAndYear(items);

            Assert.Equal(new[] { "März 2023", "Dezember 2023", "Januar 2024", "Februar 2024" }, sorted.Select(m => m.MonthYear));
            // The values follow their headers, so the pairs stay together through the sort.
            Assert.Equal(new double[] { 1, 2, 3, 4 }, sorted.Select(m => m.Value));
        }
    }

    public class SystInfoTests
    {
        [Fact]
        public void SysInfo_prints_system_and_processor_and_returns_when_input_ends()
        {
            TextWriter output = Console.Out;
            TextReader input = Console.In;
            StringWriter written = new StringWriter();
            Console.SetOut(written);
            // An empty reader makes any read from the console hit end of input at once.
            Console.SetIn(new StringReader(""));
            try
            {
                SystInfo.SysInfo();
            }
            finally
            {
                // Restored in finally so a throw does not leave later tests writing into the
                // StringWriter.
                Console.SetOut(output);
                Console.SetIn(input);
            }

            Assert.Contains("Operating system: ", written.ToString());
            Assert.Contains("Processor count: " + Environment.ProcessorCount, written.ToString());
        }
    }
}
