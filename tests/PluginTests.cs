/*
 * Checks the plug-in from the host's side. A composition container built over the plug-in's
 * assembly must find exactly one export under the host's contract name, carrying the expected
 * title and identifier. The converter-location dialog must enable OK only while its path names an
 * existing file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Forms;
using ProteinPilotGroup2XmlReader;
using Xunit;

namespace ProteinPilotGroup2XmlReader.Tests
{
    public class PluginTests
    {
        [Fact]
        public void TheImportIsExportedUnderTheHostsContractName()
        {
            using (var container = new CompositionContainer(new AssemblyCatalog(typeof(Group2XmlReaderApi).Assembly)))
            {
                var export = Assert.Single(container.GetExports<Func<IEnumerable<IDictionary<string, object>>>, IDictionary<string, object>>(
                    "Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2"));
                Assert.Equal("ProteinPilot (.group or .xml)", export.Metadata["Title"]);
                Assert.Equal("A2AF5C8D-051C-43A3-BE20-CD7DBD2F635E", export.Metadata["Identifier"]);
                // The exported function is only resolved here, never called.
                Assert.NotNull(export.Value);
            }
        }

        [Fact]
        public void TheConverterDialogAllowsOkOnlyForAnExistingFile()
        {
            using (var dlg = new FindGroup2XmlExe())
            {
                // Controls are looked up by the Name values set in InitializeComponent; setting
                // Text raises TextChanged, which re-runs the File.Exists check.
                var path = dlg.Controls["pathTextBox"];
                var ok = dlg.Controls["okButton"];
                // This clears whatever path the constructor loaded from saved settings, so the
                // result does not depend on that value.
                path.Text = "";
                Assert.False(ok.Enabled);
                path.Text = "no/such/Group2Xml.exe";
                Assert.False(ok.Enabled);
                // The plug-in assembly's own file certainly exists, so it serves as any existing
                // path.
                path.Text = typeof(FindGroup2XmlExe).Assembly.Location;
                Assert.True(ok.Enabled);
            }
        }
    }
}
