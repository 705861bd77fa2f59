/*
 * Streams a group XML results document and turns it into peptide search hits. Read walks the
 * document with an XmlReader and loads each SEARCH, SPECTRUM and PROTEIN element whole. From these
 * it fills searches, matches (from the MATCH children of spectra) and protein-to-match links,
 * keyed by xml:id. The links are joined only after the whole stream is read, so these elements may
 * appear in any order. DetermineSingleVersusMultiSampleWiffs then flags each search, and one hit
 * is built per link.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using MsmsImportExport;

namespace ProteinPilotGroup2XmlReader
{
    public class Group2XmlReader: IReadSearchResultsFile, IDisposable
    {
        readonly Stream stream;
        private XmlReader xmlReader;
        /// <summary>
        /// Keyed by SEARCH xml:id; a match's SearchId must be one of these keys or the join in Read
        /// throws.
        /// </summary>
        private readonly Dictionary<string, Search> searches = new Dictionary<string, Search>();
        private readonly Dictionary<string, Match> matches = new Dictionary<string, Match>();
        /// <summary>
        /// One entry per PROTEIN2MATCH link, so a protein linked to three matches appears three
        /// times, all sharing one ProteinInformation.
        /// </summary>
        private readonly List<Protein> proteins = new List<Protein>();

        public Group2XmlReader(Stream stream)
        {
            this.stream = stream;
        }

        public double Progress { get; private set; }

        public event EventHandler ProgressUpdated;

        /// <summary>
        /// Raises ProgressUpdated only when the rounded percentage rises: a fraction moving from
        /// 0.124 to 0.126 goes from 12 to 13 and fires once, while 0.126 to 0.134 stays at 13 and
        /// does not fire.
        /// </summary>
        void UpdateProgress()
        {
            var oldProgress = Math.Round(this.Progress * 100);
            Progress = (double)stream.Position / stream.Length;
            var updatedProgress = Math.Round(this.Progress * 100);

            if (updatedProgress > oldProgress && ProgressUpdated != null)
                ProgressUpdated(this, new EventArgs());
        }

        /// <summary>
        /// Returns an empty list if cancellation is requested during parsing; otherwise one hit per
        /// protein link, in the order the links were read.
        /// </summary>
        public IEnumerable<PeptideSearchHit> Read(CancellationToken cancellationState)
        {
            xmlReader = XmlReader.Create(stream);
            xmlReader.MoveToContent();

            bool consumed;
            do
            {
                // consumed means ReadFrom already moved the reader to the next node, so the loop
                // must skip Read; for any other node, Read advances, descending into unknown
                // elements.
                consumed = xmlReader.NodeType == XmlNodeType.Element;
                if (consumed)
                    switch (xmlReader.Name)
                    {
                        case Group2XmlFormat.SearchElement:
                            // XNode.ReadFrom consumes the whole element and leaves the reader on
                            // the following node, which the loop then handles without a Read.
                            ParseSearchElement((XElement)XNode.ReadFrom(xmlReader));
                            break;
                        case Group2XmlFormat.SpectrumElement:
                            ParseSpectrumElement((XElement)XNode.ReadFrom(xmlReader));
                            break;
                        case Group2XmlFormat.ProteinElement:
                            ParseProteinElement((XElement)XNode.ReadFrom(xmlReader));
                            break;
                        default:
                            consumed = false;
                            break;
                    }
                UpdateProgress();
            } while (!cancellationState.IsCancellationRequested && (consumed || xmlReader.Read()));

            var hits = new List<PeptideSearchHit>();

            if (!cancellationState.IsCancellationRequested)
            {
                // Runs before the hit loop so each search's IsMultiSampleWiff is set before that
                // search is asked for a run name.
                DetermineSingleVersusMultiSampleWiffs();

                foreach (var protein in proteins)
                {
                    // These indexers throw KeyNotFoundException when a match_id or searches value
                    // names no parsed element.
                    var match = matches[protein.MatchId];
                    var search = searches[match.SearchId];
                    var peptideInfo = new PeptideInformation(' ', ' ', match.Peptide);
                    hits.Add(new UntitledPeptideSearchHitWithExactRunName(
                        protein.ProteinInfo, peptideInfo, match.Score,
                        search.GetProgenesisRunName(match.Spectrum.SampleNumber),
                        match.Spectrum.Elution, match.Mass)
                    );
                }
            }
            return hits;
        }

        /// <summary>
        /// Groups the sample numbers of all protein-linked matches by wiff file name, then applies
        /// one flag to every search sharing that file name.
        /// </summary>
        private void DetermineSingleVersusMultiSampleWiffs()
        {
            // Searches of the same file share one set; a file whose matches are never linked gets
            // an empty set and is flagged single-sample.
            var sampleNumbersByWiffFile = searches.Values.Select(x => x.WiffFileName).Distinct().ToDictionary(f => f, _ => new HashSet<int>());
            foreach (var protein in proteins)
            {
                var match = matches[protein.MatchId];
                var search = searches[match.SearchId];
                sampleNumbersByWiffFile[search.WiffFileName].Add(match.Spectrum.SampleNumber);
            }

            foreach (var entry in sampleNumbersByWiffFile)
            {
                var wiffFileName = entry.Key;
                var sampleNumbers = entry.Value;
                // A file is multi-sample when more than one sample number occurs or when the only
                // one is above 1: {1} gives false, {2} gives true and {1, 3} gives true.
                var isMultiSampleWiff = sampleNumbers.Count > 1 || (sampleNumbers.Count == 1 && sampleNumbers.Single() > 1);
                var searchesOfWiffFile = searches.Values.Where(s => s.WiffFileName == wiffFileName);
                foreach (var search in searchesOfWiffFile)
                    search.IsMultiSampleWiff = isMultiSampleWiff;
            }
        }

        private void ParseProteinElement(XElement proteinElement)
        {
            var proteinName = proteinElement.OptionalAttributeText(Group2XmlFormat.ProteinNameAttribute);
            var id = Group2XmlFormat.GetElementId(proteinElement);
            // The mass stays -1 when the sequence lookup or the mass calculation throws
            // ArgumentException, so a protein without a usable sequence is still imported.
            var monoisotopicNominalMass = -1.0;
            try
            {
                var sequence = proteinElement.RequiredAttribute(Group2XmlFormat.ProteinSequenceAttribute).Value;
                monoisotopicNominalMass = AminoAcidMass.MonoisotopicNominalProteinMass(sequence);
            }
            catch (ArgumentException)
            {
            }

            var proteinInfo = new ProteinInformation(id, proteinName, monoisotopicNominalMass);
            // A protein with no PROTEIN2MATCH children adds no entries and therefore yields no
            // hits.
            foreach (var e in proteinElement.Elements(Group2XmlFormat.ProteinMatchElement))
            {
                var matchId = e.RequiredAttribute(Group2XmlFormat.ProteinMatchIdAttribute).Value;
                proteins.Add(new Protein { ProteinInfo = proteinInfo, MatchId = matchId });
            }
        }

        private void ParseSearchElement(XElement searchElement)
        {
            var id = Group2XmlFormat.GetElementId(searchElement);
            // The wiff name comes from the originalfilename attribute of PARAMETERS/PEAKLIST,
            // reduced to the bare name: D:\runs\sampleA.wiff is stored as sampleA.
            var peakListElement = searchElement.Element(Group2XmlFormat.ParametersElement).Element(Group2XmlFormat.PeakListElement);
            var wiffFileNameXml = peakListElement.RequiredAttribute(Group2XmlFormat.OriginalFilenameAttribute).Value;
            searches.Add(id, new Search {WiffFileName = Path.GetFileNameWithoutExtension(wiffFileNameXml)});
        }

        private void ParseSpectrumElement(XElement spectrumElement)
        {
            var elution = spectrumElement.RequiredAttributeAsNumber(Group2XmlFormat.SpectrumElutionTimeAttribute);
            // Negative elution values are rejected because results are matched back to MSMS
            // spectra by elution time, which is read in minutes.
            if (elution < 0)
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "'{0}' attribute is required to match results back to MSMS spectra", Group2XmlFormat.SpectrumElutionTimeAttribute.LocalName));

            // The sample number is the second dot-separated part of the id, so an id of 1.3.7
            // gives sample 3.
            var sampleNumber = int.Parse(Group2XmlFormat.GetElementId(spectrumElement).Split('.')[1]);

            var spectrum = new Spectrum
            {
                PrecursorMass = spectrumElement.RequiredAttributeAsNumber(Group2XmlFormat.SpectrumPrecursorMassAttribute),
                Elution = TimeSpan.FromMinutes(elution),
                SampleNumber = sampleNumber,
            };

            foreach (var matchElement in spectrumElement.Elements(Group2XmlFormat.MatchElement))
                ParseMatchElement(matchElement, spectrum);
        }

        private void ParseMatchElement(XElement matchElement, Spectrum spectrum)
        {
            var mz = matchElement.RequiredAttributeAsNumber(Group2XmlFormat.MatchMzAttribute);
            var charge = (int)matchElement.RequiredAttributeAsNumber(Group2XmlFormat.MatchChargeAttribute);
            var peptideSequence = matchElement.RequiredAttribute(Group2XmlFormat.MatchSequenceAttribute).Value;
            var mass = new MassCharge(mz, charge);
            // The peptide carries the molecular mass that MassCharge derives from the m/z and
            // charge values.
            var peptide = new PeptideSequence(peptideSequence, mass.MolecularMass);
            peptide.AddModifications(ParseModifications(matchElement, peptide));

            var id = Group2XmlFormat.GetElementId(matchElement);
            var match = new Match
            {
                Score = matchElement.RequiredAttributeAsNumber(Group2XmlFormat.MatchScoreAttribute),
                Spectrum = spectrum,
                SearchId = matchElement.RequiredAttribute(Group2XmlFormat.MatchSearchIdAttribute).Value,
                Peptide = peptide,
                Mass = mass
            };
            matches.Add(id, match);
        }

        private static IEnumerable<PeptideModification> ParseModifications(XElement matchElement, PeptideSequence peptide)
        {
            // Residue positions in the file count from 1 and are shifted to zero-based, so pos 1
            // becomes index 0.
            foreach (var el in matchElement.Elements(Group2XmlFormat.AminoAcidModificationElement))
                yield return new PeptideModification(el.RequiredAttribute(Group2XmlFormat.ModificationDescriptionAttribute).Value,
                                                     (int)el.RequiredAttributeAsNumber(Group2XmlFormat.ModificationPositionAttribute) - 1);

            // A terminal modification at pos 1 attaches to the N-terminus; any other pos value
            // attaches to the C-terminus.
            foreach (var el in matchElement.Elements(Group2XmlFormat.TerminalModificationElement))
                yield return new PeptideModification(el.RequiredAttribute(Group2XmlFormat.ModificationDescriptionAttribute).Value,
                                                     (int)el.RequiredAttributeAsNumber(Group2XmlFormat.ModificationPositionAttribute) ==
                                                     1 ? peptide.NTerminal : peptide.CTerminal);
        }

        #region IDisposable Members

        ~Group2XmlReader()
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
                stream.Close();
        }
        #endregion
    }
}
