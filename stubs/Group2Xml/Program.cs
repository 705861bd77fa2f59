// Stands in for the outside converter program that turns a .group file into group XML. The real
// .group format can't be read here, so it takes group XML saved under a .group name, and reports
// its progress with a line for each spectrum on standard output.
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Group2Xml
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3 || args[0] != "XML")
            {
                Console.Error.WriteLine("Usage: Group2Xml.exe XML \"<group file>\" \"<output file>\"");
                return 2;
            }
            XDocument document;
            try
            {
                document = XDocument.Load(args[1]);
            }
            catch (XmlException e)
            {
                Console.Error.WriteLine("{0} is not group XML: {1}", args[1], e.Message);
                return 1;
            }
            foreach (var spectrum in document.Root.Elements("SPECTRUM"))
                Console.WriteLine("Converted spectrum {0}", (string)spectrum.Attribute(XNamespace.Xml + "id"));
            File.Copy(args[1], args[2], true);
            return 0;
        }
    }
}
