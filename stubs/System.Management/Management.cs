// Stand-in for WMI's System.Management off Windows (WMI is a Windows host), with the members 007 calls.
// A query "SELECT * FROM <class>" returns one object per element named <class> (any case) in the XML file that the
// environment variable SYSTEM_MANAGEMENT_DATA names; the element's attributes are the object's properties, e.g.
// <Wmi><Win32_Printer Name="Q" PortName="IP_1" DriverName="D" /><Win32_TCPIPPrinterPort Name="IP_1" HostAddress="h" /></Wmi>
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path) => Path = path;

        public string Path { get; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string query) => QueryString = query;

        public string QueryString { get; set; }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObjectSearcher
    {
        private readonly ObjectQuery m_query;

        /// <summary>
        /// The scope is ignored and every query reads the one XML file, whereas System.Management
        /// connects to the machine and namespace that the scope's path names.
        /// </summary>
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) => m_query = query;

        public ManagementObjectCollection Get()
        {
            // Only "SELECT * FROM class" is accepted. Real WQL also allows property lists and
            // WHERE clauses, which here throw "Invalid query".
            var match = Regex.Match(m_query.QueryString, @"^\s*SELECT\s+\*\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new ManagementException("Invalid query");
            }
            var data = XElement.Load(Environment.GetEnvironmentVariable("SYSTEM_MANAGEMENT_DATA") ?? throw new ManagementException("No SYSTEM_MANAGEMENT_DATA"));
            // Every property value is the attribute's string, whereas WMI returns typed values
            // such as UInt32 or Boolean.
            return new ManagementObjectCollection(data.Elements()
                .Where(e => string.Equals(e.Name.LocalName, match.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                .Select(e => new ManagementObject(e.Attributes().Select(a => new PropertyData(a.Name.LocalName, a.Value)))).ToList());
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> m_objects;

        internal ManagementObjectCollection(List<ManagementObject> objects) => m_objects = objects;

        public int Count => m_objects.Count;

        public IEnumerator GetEnumerator() => m_objects.GetEnumerator();
    }

    public class ManagementBaseObject
    {
        internal ManagementBaseObject(IEnumerable<PropertyData> properties) => Properties = new PropertyDataCollection(properties);

        public PropertyDataCollection Properties { get; }

        public object this[string propertyName] => Properties[propertyName].Value;
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(IEnumerable<PropertyData> properties) : base(properties) { }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> m_properties;

        internal PropertyDataCollection(IEnumerable<PropertyData> properties) => m_properties = properties.ToList();

        public PropertyData this[string propertyName] =>
            m_properties.FirstOrDefault(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase)) ?? throw new ManagementException("Not found");

        public IEnumerator GetEnumerator() => m_properties.GetEnumerator();
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
