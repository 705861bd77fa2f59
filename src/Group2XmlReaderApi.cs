/*
 * Offers a ProteinPilot import method through a MEF export. The user picks one or more .group or
 * .xml files, and those files are read into hit dictionaries. When any chosen file is a .group
 * file, a second dialog must first supply the converter executable. Cancelling either dialog
 * returns null instead of results.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ProteinPilotGroup2XmlReader.Properties;
using MsmsImportExport;
using System.ComponentModel.Composition;

namespace ProteinPilotGroup2XmlReader
{
    public class Group2XmlReaderApi
    {
        /// <summary>
        /// Host code locates this method by its contract name, and Title and Identifier travel with
        /// it as export metadata.
        /// </summary>
        [Export("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2")]
        [ExportMetadata("Title", "ProteinPilot (.group or .xml)")]
        [ExportMetadata("Identifier", "A2AF5C8D-051C-43A3-BE20-CD7DBD2F635E")]
        public static IEnumerable<IDictionary<string, object>> ImportFromXml()
        {
            var dlg = new OpenFileDialog
            {
                Filter = Resources.ImportSearchResultsDialogFilter,
                Multiselect = true,
                SupportMultiDottedExtensions = true,
                Title = Resources.ImportSearchResultsDialogTitle
            };
            if (dlg.ShowDialog() != DialogResult.OK)
                return null;

            return Import(dlg.FileNames);
        }

        private static IEnumerable<IDictionary<string, object>> Import(IEnumerable<string> files)
        {
            FileInfo group2XmlExe = null;
            // Plain .xml files need no executable, so group2XmlExe stays null when none of the
            // files is a .group file.
            if (files.Any(RunGroup2Xml.IsADotGroupFile))
            {
                group2XmlExe = CheckGroup2XmlExe();
                if (group2XmlExe == null)
                    return null;
            }

            // Each file gets its own ProteinPilotReader, and every one receives the same
            // executable path or null.
            var reader = new MultiFileReader(file => new ProteinPilotReader(file, group2XmlExe), files);
            var importer = new ReaderProgress();
            importer.Run(reader);
            return reader.Hits;
        }

        private static FileInfo CheckGroup2XmlExe()
        {
            FileInfo result = null;
            using (var dlg = new FindGroup2XmlExe())
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    result = new FileInfo(dlg.ExePath);
            }
            return result;
        }
    }
}
