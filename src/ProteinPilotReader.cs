/*
 * Reads peptide search hits, first converting a .group file to a temporary XML file with an
 * external converter, and otherwise reading the given file as XML. Read fills the fields that
 * Progress, the forwarded progress events and Dispose later use.
 */
using MsmsImportExport;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace ProteinPilotGroup2XmlReader
{
    public class ProteinPilotReader : IReadSearchResultsFile, IDisposable
    {
        private readonly FileInfo file;
        /// <summary>
        /// Set only when Read converted a .group file.
        /// </summary>
        private FileInfo temporaryfile;
        private readonly FileInfo group2XmlExe;
        private Group2XmlReader xmlreader;
        public event EventHandler ProgressUpdated;

        public ProteinPilotReader(FileInfo file, FileInfo group2XmlExe)
        {
            this.file = file;
            this.group2XmlExe = group2XmlExe;
        }

        /// <summary>
        /// Dispose(false) does nothing, so only an explicit Dispose call disposes the reader and
        /// deletes the temporary file.
        /// </summary>
        ~ProteinPilotReader()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (xmlreader != null) xmlreader.Dispose();
                if (temporaryfile != null) temporaryfile.Delete();
            }
        }

        /// <summary>
        /// Stays zero until Read has created the XML reader.
        /// </summary>
        public double Progress { get { return xmlreader == null ? 0 : xmlreader.Progress; } }

        public IEnumerable<PeptideSearchHit> Read(CancellationToken cancellationState)
        {
            FileInfo xmlfile;
            // The extension test ignores case, so run.GROUP is converted too.
            if (RunGroup2Xml.IsADotGroupFile(file.Name))
            {
                RunGroup2Xml groupToXmlConverter = new RunGroup2Xml();
                temporaryfile = groupToXmlConverter.Convert(file, cancellationState, group2XmlExe);
                xmlfile = temporaryfile;
            }
            else
                xmlfile = file;
            xmlreader = new Group2XmlReader(xmlfile.Open(FileMode.Open, FileAccess.Read, FileShare.Read));
            // Re-raises the XML reader's progress events with this object as the sender.
            xmlreader.ProgressUpdated += (sender, args) => RaiseProgressUpdated(args);
            return xmlreader.Read(cancellationState);
        }

        private void RaiseProgressUpdated(EventArgs args)
        {
            if (ProgressUpdated != null)
                ProgressUpdated(this, args);
        }
    }
}
