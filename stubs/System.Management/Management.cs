// Stand-in for Windows' WMI device query (System.Management), which Mono does not implement.
// A query "SELECT * FROM <class>" is answered from the devices attached now: one file per device in
// the folder named by WMI_DEVICE_DIR (default /tmp/wmi-devices). A file's first line is its WMI class,
// each further line a property as Name=Value.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!properties.TryGetValue(propertyName, out value))
                    throw new ManagementException("Not found: " + propertyName);
                return value;
            }
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            this.query = queryString;
        }

        private static string DeviceFolder
        {
            get { return Environment.GetEnvironmentVariable("WMI_DEVICE_DIR") ?? "/tmp/wmi-devices"; }
        }

        public ManagementObject[] Get()
        {
            Match select = Regex.Match(query, @"^\s*SELECT\s+\*\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!select.Success)
                throw new ManagementException("Invalid query");
            List<ManagementObject> found = new List<ManagementObject>();
            if (!Directory.Exists(DeviceFolder))
                return found.ToArray();
            foreach (string path in Directory.GetFiles(DeviceFolder))
            {
                string[] lines;
                try { lines = File.ReadAllLines(path); }
                catch (IOException) { continue; }   // the device went away while it was read
                if (lines.Length == 0 || !lines[0].Trim().Equals(select.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                    continue;
                Dictionary<string, object> properties = new Dictionary<string, object>();
                for (int i = 1; i < lines.Length; i++)
                {
                    int equals = lines[i].IndexOf('=');
                    if (equals > 0)
                        properties[lines[i].Substring(0, equals)] = lines[i].Substring(equals + 1);
                }
                found.Add(new ManagementObject(properties));
            }
            return found.ToArray();
        }
    }
}
