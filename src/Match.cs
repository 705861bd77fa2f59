/*
 * Holds one peptide match with its score, spectrum, search identifier and mass.
 */
using MsmsImportExport;

namespace ProteinPilotGroup2XmlReader
{
    public class Match
    {
        public PeptideSequence Peptide { get; set; }
        public double Score { get; set; }
        public Spectrum Spectrum { get; set; }
        public string SearchId { get; set; }
        public MassCharge Mass { get; set; }
    }
}
