// A stand-in for Windows Management Instrumentation (System.Management), used off Windows, where
// there is no WMI. It holds only what MyCultureInfo calls, and answers its queries from this machine.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ConnectionOptions
    {
    }

    public class ManagementScope
    {
        /// <summary>
        /// The path and options are ignored in this stub, so every scope gets the same answers; in
        /// WMI the path names the namespace the query runs in.
        /// </summary>
        public ManagementScope(string path, ConnectionOptions options)
        {
        }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        internal string QueryString { get; }
    }

    public class ManagementObjectSearcher
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
            : this(query.QueryString)
        {
        }

        // Answers the class named after FROM in the query; a class it does not know has no instance.
        public ManagementObjectCollection Get()
        {
            string[] words = queryString.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            var objects = new List<ManagementObject>();
            switch (from >= 0 && from + 1 < words.Length ? words[from + 1].ToLowerInvariant() : "")
            {
                case "win32_processor":
                    objects.Add(new ManagementObject("AddressWidth", (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32)));
                    break;

                case "win32_computersystem":
                    AddDmi(objects, "Model", "product_name");
                    break;

                case "win32_baseboard":
                    AddDmi(objects, "Manufacturer", "board_vendor");
                    break;
            }
            return new ManagementObjectCollection(objects);
        }

        // The instance exists only where the machine has the DMI file.
        private static void AddDmi(List<ManagementObject> objects, string propertyName, string fileName)
        {
            string path = Path.Combine("/sys/class/dmi/id", fileName);
            if (File.Exists(path))
            {
                objects.Add(new ManagementObject(propertyName, File.ReadAllText(path).TrimEnd('\n')));
            }
        }
    }

    public class ManagementObjectCollection
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator<ManagementObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly string propertyName;
        private readonly object value;

        internal ManagementObject(string propertyName, object value)
        {
            this.propertyName = propertyName;
            this.value = value;
        }

        public object this[string propertyName]
        {
            // A property the instance does not have gives null in this stub, where WMI throws a
            // ManagementException.
            get { return propertyName.Equals(this.propertyName, StringComparison.OrdinalIgnoreCase) ? value : null; }
        }
    }
}
