// Stands in for the host program that loads this plug-in: it finds the imports exported under
// the host's contract name in the folder it runs from, calls each one and prints what it returns.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;

namespace Host
{
    internal static class Program
    {
        private const string ImportContractName = "Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2";

        [STAThread]
        private static void Main()
        {
            using (var catalog = new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory))
            using (var container = new CompositionContainer(catalog))
            {
                foreach (var import in container.GetExports<Func<IEnumerable<IDictionary<string, object>>>, IDictionary<string, object>>(ImportContractName))
                {
                    Console.WriteLine("{0} ({1})", import.Metadata["Title"], import.Metadata["Identifier"]);
                    var hits = import.Value();
                    if (hits == null)
                    {
                        Console.WriteLine("The import was cancelled.");
                        continue;
                    }
                    var hitList = hits.ToList();
                    Console.WriteLine("{0} hits", hitList.Count);
                    foreach (var hit in hitList)
                        Console.WriteLine(string.Join(", ", hit.Select(value => string.Format(CultureInfo.InvariantCulture, "{0}={1}", value.Key, value.Value))));
                }
            }
        }
    }
}
