// Stand-in for WMI's System.Management, which Mono does not implement and this machine lacks:
// only the members that this project calls. It answers the WMI classes that the code queries
// (Win32_Printer, Win32_OperatingSystem, Win32_ComputerSystem, Win32_Processor) from this
// machine; a value it cannot read is null.
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; }
    }

    public class ManagementObject
    {
        readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            // A property name the object lacks gives null here, whereas WMI's ManagementBaseObject
            // throws a ManagementException for an unknown property.
            get { return properties.TryGetValue(propertyName, out object value) ? value : null; }
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        readonly ObjectQuery query;

        public ManagementObjectSearcher(ObjectQuery query)
        {
            this.query = query;
        }

        public ManagementObjectSearcher(string queryString) : this(new ObjectQuery(queryString))
        {
        }

        public ManagementObjectCollection Get()
        {
            // Only the word after FROM is used, so a select list or WHERE clause is ignored and
            // every object of the class comes back unfiltered; an unknown class gives an empty
            // collection rather than the WMI error.
            string[] words = query.QueryString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            string className = from >= 0 && from + 1 < words.Length ? words[from + 1] : "";
            var objects = new List<ManagementObject>();
            switch (className.ToLowerInvariant())
            {
                case "win32_printer":
                    string defaultPrinter = new PrinterSettings().PrinterName;
                    foreach (string name in PrinterSettings.InstalledPrinters)
                    {
                        objects.Add(new ManagementObject(new Dictionary<string, object>
                        {
                            { "Name", name },
                            { "Default", name == defaultPrinter },
                            { "Local", true },
                            { "Network", false }
                        }));
                    }
                    break;
                case "win32_operatingsystem":
                    string prettyName = ReadLines("/etc/os-release").Where(l => l.StartsWith("PRETTY_NAME=")).Select(l => l.Substring(12).Trim('"')).FirstOrDefault();
                    objects.Add(new ManagementObject(new Dictionary<string, object>
                    {
                        { "Caption", prettyName },
                        { "OSArchitecture", Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit" },
                        { "CSDVersion", null }
                    }));
                    break;
                case "win32_computersystem":
                    objects.Add(new ManagementObject(new Dictionary<string, object>
                    {
                        { "Manufacturer", ReadLines("/sys/class/dmi/id/sys_vendor").FirstOrDefault()?.Trim() },
                        { "Model", ReadLines("/sys/class/dmi/id/product_name").FirstOrDefault()?.Trim() }
                    }));
                    break;
                case "win32_processor":
                    string modelName = ReadLines("/proc/cpuinfo").Where(l => l.StartsWith("model name")).Select(l => l.Substring(l.IndexOf(':') + 1).Trim()).FirstOrDefault();
                    objects.Add(new ManagementObject(new Dictionary<string, object> { { "Name", modelName } }));
                    break;
            }
            return new ManagementObjectCollection(objects);
        }

        static string[] ReadLines(string path)
        {
            try
            {
                return File.ReadAllLines(path);
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        public void Dispose()
        {
        }
    }
}
