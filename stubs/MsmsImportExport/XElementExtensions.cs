// Stands in for the host program's SDK library (MsmsImportExport): attribute helpers for XML parsing.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace MsmsImportExport
{
    public static class XElementExtensions
    {
        public static string OptionalAttributeText(this XElement element, XName name)
        {
            return element.Attribute(name)?.Value;
        }

        public static XAttribute RequiredAttribute(this XElement element, XName name)
        {
            var attribute = element.Attribute(name);
            if (attribute == null)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "{0} is missing its required {1} attribute.", element.Name, name), nameof(name));
            return attribute;
        }

        public static double RequiredAttributeAsNumber(this XElement element, XName name)
        {
            return double.Parse(element.RequiredAttribute(name).Value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
