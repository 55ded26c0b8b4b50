/*
 * Loads the performance counters to watch, each with its thresholds and intervals, from an XML
 * file under the site's base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace WADConfigureWebRole
{
    public class PerformanceCounterItem
    {
        public string FriendlyName { get; set; }
        public string CounterName { get; set; }
        public int IncThreshold { get; set; }
        public int DecThreshold { get; set; }
        public int PaddingSeconds { get; set; }
        public int PriorityLevel { get; set; }
        public int PollingInterval { get; set; }
    }

    public static class PlugIn
    {
        /// <summary>The counters the instance controller watches, from the site's App_Data.</summary>
        public static List<PerformanceCounterItem> GetPerformanceCounterItems()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "PerformanceCounters.xml");
            using (FileStream file = File.OpenRead(path))
            {
                // A missing file or XML that does not deserialize as List<PerformanceCounterItem>
                // throws to the caller. The using block closes the stream in either case.
                return (List<PerformanceCounterItem>)new XmlSerializer(typeof(List<PerformanceCounterItem>)).Deserialize(file);
            }
        }
    }
}
