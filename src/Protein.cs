/*
 * Pairs protein information with a match identifier held as text.
 */
using MsmsImportExport;

namespace ProteinPilotGroup2XmlReader
{
    public class Protein
    {
        public ProteinInformation ProteinInfo { get; set; }
        public string MatchId { get; set; }
    }
}
