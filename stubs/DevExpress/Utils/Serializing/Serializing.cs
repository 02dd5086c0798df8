// Stands in for DevExpress.Utils.Serializing: layout options and the XML layout format of grids and pivot grids.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DevExpress.Utils.Serializing
{
    public interface ISupportXtraSerializer { }

    public class OptionsLayoutBase { }

    public class OptionsLayoutGrid : OptionsLayoutBase
    {
        public bool StoreVisualOptions { get; set; } = true;
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
    }

    /// <summary>The layout as XML: property elements named after what they hold; options are written only where they differ from their defaults.</summary>
    internal static class LayoutXml
    {
        public static XElement Property(string name, object value = null) =>
            value == null ? new XElement("property", new XAttribute("name", name)) : new XElement("property", new XAttribute("name", name), Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));

        public static void WriteOptions(XElement parent, object owner)
        {
            foreach (var p in owner.GetType().GetProperties().Where(p => p.Name.StartsWith("Options") && p.CanRead))
            {
                var options = p.GetValue(owner, null);
                var defaults = Activator.CreateInstance(options.GetType());
                var element = Property(p.Name);
                foreach (var o in options.GetType().GetProperties().Where(o => o.CanWrite && (o.PropertyType.IsPrimitive || o.PropertyType.IsEnum)))
                    if (!Equals(o.GetValue(options, null), o.GetValue(defaults, null)))
                        element.Add(Property(o.Name, o.GetValue(options, null)));
                if (element.HasElements) parent.Add(element);
            }
        }

        public static void ReadOptions(XElement root, object owner)
        {
            foreach (var p in owner.GetType().GetProperties().Where(p => p.Name.StartsWith("Options") && p.CanRead))
            {
                var options = p.GetValue(owner, null);
                var saved = root.Elements("property").FirstOrDefault(e => (string)e.Attribute("name") == p.Name);
                var defaults = Activator.CreateInstance(options.GetType());
                foreach (var o in options.GetType().GetProperties().Where(o => o.CanWrite && (o.PropertyType.IsPrimitive || o.PropertyType.IsEnum)))
                {
                    var e = saved?.Elements("property").FirstOrDefault(x => (string)x.Attribute("name") == o.Name);
                    o.SetValue(options, e == null ? o.GetValue(defaults, null) : Parse(o.PropertyType, e.Value), null);
                }
            }
        }

        public static object Parse(Type type, string text) =>
            type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);

        public static void Save(Stream stream, XElement root)
        {
            var bytes = new UTF8Encoding(false).GetBytes(new XDocument(root).ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Reads a layout, ignoring the zero bytes a MemoryStream buffer may carry after it.</summary>
        public static XElement Load(Stream stream)
        {
            var text = new StreamReader(stream, Encoding.UTF8).ReadToEnd().TrimEnd('\0').Trim();
            return XDocument.Parse(text).Root;
        }

        public static string Value(XElement e, string name) =>
            e.Elements("property").FirstOrDefault(x => (string)x.Attribute("name") == name)?.Value;
    }
}
