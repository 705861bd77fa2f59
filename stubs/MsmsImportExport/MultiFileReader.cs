// Stands in for the host program's SDK library (MsmsImportExport): reading several files as one
// import, and the host's progress display.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace MsmsImportExport
{
    public class MultiFileReader : IReadSearchResultsFile
    {
        private readonly Func<FileInfo, IReadSearchResultsFile> createReader;
        private readonly List<string> fileNames;

        public MultiFileReader(Func<FileInfo, IReadSearchResultsFile> createReader, IEnumerable<string> fileNames)
        {
            this.createReader = createReader;
            this.fileNames = fileNames.ToList();
        }

        public double Progress { get; private set; }

        public event EventHandler ProgressUpdated;

        /// <summary>Each hit read, as the host takes it: a dictionary of its values.</summary>
        public List<IDictionary<string, object>> Hits { get; } = new List<IDictionary<string, object>>();

        /// <summary>Reads the files in turn, disposing each reader once it is read.</summary>
        public IEnumerable<PeptideSearchHit> Read(CancellationToken cancellationState)
        {
            var hits = new List<PeptideSearchHit>();
            for (var i = 0; i < fileNames.Count && !cancellationState.IsCancellationRequested; i++)
            {
                var reader = createReader(new FileInfo(fileNames[i]));
                var filesDone = i;
                reader.ProgressUpdated += (sender, args) =>
                {
                    Progress = (filesDone + reader.Progress) / fileNames.Count;
                    ProgressUpdated?.Invoke(this, args);
                };
                try
                {
                    hits.AddRange(reader.Read(cancellationState));
                }
                finally
                {
                    (reader as IDisposable)?.Dispose();
                }
            }
            Hits.AddRange(hits.Select(ToDictionary));
            return hits;
        }

        private static IDictionary<string, object> ToDictionary(PeptideSearchHit hit)
        {
            var peptide = hit.Peptide.Sequence;
            return new Dictionary<string, object>
            {
                {"ProteinAccession", hit.Protein.Accession},
                {"ProteinDescription", hit.Protein.Description},
                {"ProteinMass", hit.Protein.MonoisotopicNominalMass},
                {"PeptideSequence", peptide.Sequence},
                {"Modifications", string.Join(";", peptide.Modifications.Select(m => string.Format(CultureInfo.InvariantCulture, "{0}@{1}", m.Description, m.Position)))},
                {"Score", hit.Score},
                {"RunName", hit.RunName},
                {"Elution", hit.Elution},
                {"Mz", hit.Mass.Mz},
                {"Charge", hit.Mass.Charge}
            };
        }
    }

    /// <summary>A plain stand-in for the host's progress display: reads to the end, writing the rising percentage.</summary>
    public class ReaderProgress
    {
        public void Run(IReadSearchResultsFile reader)
        {
            reader.ProgressUpdated += (sender, args) => Console.WriteLine("{0:0}%", reader.Progress * 100);
            reader.Read(CancellationToken.None).ToList();
        }
    }
}
