/*
 * Tests ProteinPilotReader on one small group XML document. Each test writes that document into a
 * fresh temporary folder. The .xml tests pass no converter. The .group tests run the Group2Xml.exe
 * found beside the tests, which copies its input, so a .group file holding group XML must give the
 * same hits as the .xml file. Converter output files are found as new tmp*.tmp files in the temp
 * folder, counted against a snapshot taken before the read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using MsmsImportExport;
using ProteinPilotGroup2XmlReader;
using Xunit;

namespace ProteinPilotGroup2XmlReader.Tests
{
    public class ReaderTests : IDisposable
    {
        // Two searches over different source files; b's only spectrum is from sample 2.
        private const string GroupXml = @"<?xml version='1.0' encoding='utf-8'?>
<GROUP>
  <SEARCH xml:id='s1'><PARAMETERS><PEAKLIST originalfilename='data/a.wiff' /></PARAMETERS></SEARCH>
  <SEARCH xml:id='s2'><PARAMETERS><PEAKLIST originalfilename='b.wiff' /></PARAMETERS></SEARCH>
  <SPECTRUM xml:id='1.1.1.1' elution='10.5' precursormass='1000'>
    <MATCH xml:id='m1' charge='2' seq='PEPTMK' mz='500.5' score='42' searches='s1'>
      <MOD_FEATURE mod='Oxidation(M)' pos='5' />
      <TERM_MOD_FEATURE mod='Acetyl' pos='1' />
      <TERM_MOD_FEATURE mod='Amidated' pos='6' />
    </MATCH>
  </SPECTRUM>
  <SPECTRUM xml:id='1.2.1.1' elution='20' precursormass='800'>
    <MATCH xml:id='m2' charge='1' seq='GAK' mz='800.5' score='7' searches='s2' />
  </SPECTRUM>
  <PROTEIN xml:id='P1' name='first' sequence='PEPTMKGAK'><PROTEIN2MATCH match_id='m1' /><PROTEIN2MATCH match_id='m2' /></PROTEIN>
  <PROTEIN xml:id='P2' name='second' sequence='PEPXTMK'><PROTEIN2MATCH match_id='m1' /></PROTEIN>
</GROUP>";

        /// <summary>
        /// A new random folder name for each instance; xUnit creates a fresh instance per test, so
        /// the constructor and Dispose give every test its own empty folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public ReaderTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes every file that WriteFile put there.
            Directory.Delete(folder, true);
        }

        private FileInfo WriteFile(string name, string text)
        {
            var file = new FileInfo(Path.Combine(folder, name));
            File.WriteAllText(file.FullName, text);
            return file;
        }

        /// <summary>
        /// The converter is expected in the test output folder next to the test assembly.
        /// </summary>
        private static readonly FileInfo Group2XmlExe = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Group2Xml.exe"));

        /// <summary>
        /// Calling ToList inside the using block reads all hits before the reader is disposed.
        /// </summary>
        private static List<PeptideSearchHit> Read(FileInfo file, CancellationToken cancellation = default(CancellationToken))
        {
            using (var reader = new ProteinPilotReader(file, null))
                return reader.Read(cancellation).ToList();
        }

        private static string Describe(PeptideSearchHit h)
        {
            return string.Join(" ", h.Protein.Accession, h.Protein.Description, h.Protein.MonoisotopicNominalMass, h.Peptide.Sequence.Sequence,
                               string.Join(";", h.Peptide.Sequence.Modifications.Select(m => m.Description + "@" + m.Position)),
                               h.Score, h.RunName, h.Elution, h.Mass.Mz, h.Mass.Charge);
        }

        private static string[] ConverterOutputs()
        {
            // This is the name pattern of Path.GetTempFileName. Callers compare against a snapshot
            // so that files already in the temp folder don't count.
            return Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp");
        }

        [Fact]
        public void ReadsTheHitsOfAnXmlFileAndKeepsTheFile()
        {
            var file = WriteFile("results.xml", GroupXml);

            var hits = Read(file);

            Assert.True(File.Exists(file.FullName));
            // Hits come one per protein per match, so P1 gives m1 and m2, and P2 gives m1 again.
            // The run name for 'data/a.wiff' is expected without folder or extension, while b's
            // gains a sample suffix.
            Assert.Equal(new[] {"P1 PEPTMK a", "P1 GAK b_Sample1", "P2 PEPTMK a"},
                         hits.Select(h => h.Protein.Accession + " " + h.Peptide.Sequence.Sequence + " " + h.RunName));
            var first = hits[0];
            Assert.Equal(42, first.Score);
            Assert.Equal("first", first.Protein.Description);
            // 957 is P1's PEPTMKGAK residues, 97+129+97+101+131+128+57+71+128 = 939, plus water
            // 18.
            Assert.Equal(957, first.Protein.MonoisotopicNominalMass);
            // P2's sequence holds X, which the mass table rejects, and the expected mass is then
            // -1.
            Assert.Equal(-1, hits[2].Protein.MonoisotopicNominalMass);
            // The elution attribute is read as minutes.
            Assert.Equal(TimeSpan.FromMinutes(10.5), first.Elution);
            Assert.Equal(2, first.Mass.Charge);
            // This is MassCharge's molecular mass from the match, not the spectrum's
            // precursormass: (500.5 - 1.007276466621) * 2 = 998.985447.
            Assert.Equal(998.985447, first.Peptide.Sequence.Mass, 6);
            // The one-based pos 5 becomes index 4. Terminal mods at pos 1 and at pos 6 (the
            // sequence length) become NTerminal -1 and CTerminal 6.
            Assert.Equal(new[] {"Oxidation(M)@4", "Acetyl@-1", "Amidated@6"},
                         first.Peptide.Sequence.Modifications.Select(m => m.Description + "@" + m.Position));
        }

        [Fact]
        public void ACancelledReadGivesNoHits()
        {
            // The token is cancelled before reading starts, so no hits are read.
            Assert.Empty(Read(WriteFile("results.xml", GroupXml), new CancellationToken(true)));
        }

        [Fact]
        public void XmlWithoutWhiteSpaceBetweenElementsGivesTheSameHits()
        {
            // DisableFormatting drops the whitespace text nodes between elements, so this checks
            // that the reader doesn't depend on them.
            var compact = XDocument.Parse(GroupXml).ToString(SaveOptions.DisableFormatting);

            Assert.Equal(Read(WriteFile("indented.xml", GroupXml)).Select(Describe),
                         Read(WriteFile("compact.xml", compact)).Select(Describe));
        }

        [Fact]
        public void AGroupFileIsConvertedReadAndItsConvertedFileDeleted()
        {
            var before = ConverterOutputs();
            List<string> hits;
            using (var reader = new ProteinPilotReader(WriteFile("results.group", GroupXml), Group2XmlExe))
            {
                hits = reader.Read(CancellationToken.None).Select(Describe).ToList();
                // While the reader is open, its converted temporary file exists.
                Assert.NotEmpty(ConverterOutputs().Except(before));
            }

            Assert.Equal(Read(WriteFile("results.xml", GroupXml)).Select(Describe), hits);
            // Disposing the reader removes the converted file.
            Assert.Empty(ConverterOutputs().Except(before));
        }

        [Fact]
        public void AFailedConversionGivesTheConvertersErrorAndLeavesNoFile()
        {
            var before = ConverterOutputs();
            // The stub converter fails to load "not XML", writes "bad.group is not group XML" to
            // standard error and exits with 1.
            using (var reader = new ProteinPilotReader(WriteFile("bad.group", "not XML"), Group2XmlExe))
            {
                var e = Assert.Throws<InvalidOperationException>(() => reader.Read(CancellationToken.None));
                Assert.Contains("bad.group is not group XML", e.Message);
            }
            // The temporary output is removed even when conversion fails.
            Assert.Empty(ConverterOutputs().Except(before));
        }

        [Fact]
        public void AGroupFileWhoseConverterPrintsMoreThanAPipeHoldsIsStillConverted()
        {
            // The 5000 spectra make the stub converter print 5000 lines, more than a pipe buffer
            // holds. A process whose output pipe is full blocks until the pipe is read. The
            // 30-second token turns such a hang into a failed check instead of a stuck test.
            var spectra = Enumerable.Range(1, 5000).Select(i => "<SPECTRUM xml:id='1.1." + i + ".1' elution='1' precursormass='1' />");
            using (var cancellation = new CancellationTokenSource(TimeSpan.FromSeconds(30)))
            using (var reader = new ProteinPilotReader(WriteFile("large.group", "<GROUP>" + string.Concat(spectra) + "</GROUP>"), Group2XmlExe))
            {
                // These spectra have no MATCH elements, so no hits are expected.
                Assert.Empty(reader.Read(cancellation.Token));
                Assert.False(cancellation.IsCancellationRequested);
            }
        }

        /// <summary>
        /// The first case has a SEARCH without xml:id; the second has a negative elution. Both must
        /// be refused with InvalidOperationException.
        /// </summary>
        [Theory]
        [InlineData("<GROUP><SEARCH><PARAMETERS><PEAKLIST originalfilename='a.wiff' /></PARAMETERS></SEARCH></GROUP>")]
        [InlineData("<GROUP><SPECTRUM xml:id='1.1.1.1' elution='-1' precursormass='1' /></GROUP>")]
        public void AMissingIdOrElutionIsRefused(string xml)
        {
            Assert.Throws<InvalidOperationException>(() => Read(WriteFile("bad.xml", xml)));
        }
    }
}
