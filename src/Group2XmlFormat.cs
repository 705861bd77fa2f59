/*
 * Names the elements and attributes of a group XML search-results document and reads an element's
 * xml:id. The three top-level element names are const strings because the reader compares them
 * with XmlReader.Name in switch case labels, and case labels must be constants. The other names
 * are XName values used for LINQ to XML lookups. GetElementId throws InvalidOperationException
 * when an element has no id, so every caller treats the id as mandatory.
 */
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ProteinPilotGroup2XmlReader
{
    internal static class Group2XmlFormat
    {
        // Element names
        internal const string SearchElement = "SEARCH";
        internal const string SpectrumElement = "SPECTRUM";
        internal const string ProteinElement = "PROTEIN";
        internal static readonly XName ParametersElement = "PARAMETERS";
        internal static readonly XName PeakListElement = "PEAKLIST";

        // Attribute and child element names
        internal static readonly XName OriginalFilenameAttribute = "originalfilename";
        internal static readonly XName SpectrumElutionTimeAttribute = "elution";
        internal static readonly XName SpectrumPrecursorMassAttribute = "precursormass";
        internal static readonly XName MatchElement = "MATCH";
        internal static readonly XName MatchChargeAttribute = "charge";
        internal static readonly XName MatchSequenceAttribute = "seq";
        internal static readonly XName MatchMzAttribute = "mz";
        internal static readonly XName MatchScoreAttribute = "score";
        internal static readonly XName MatchSearchIdAttribute = "searches";
        internal static readonly XName AminoAcidModificationElement = "MOD_FEATURE";
        internal static readonly XName TerminalModificationElement = "TERM_MOD_FEATURE";
        internal static readonly XName ModificationDescriptionAttribute = "mod";
        internal static readonly XName ModificationPositionAttribute = "pos";
        internal static readonly XName ProteinNameAttribute = "name";
        internal static readonly XName ProteinSequenceAttribute = "sequence";
        internal static readonly XName ProteinMatchElement = "PROTEIN2MATCH";
        internal static readonly XName ProteinMatchIdAttribute = "match_id";

        internal static string GetElementId(XElement element)
        {
            // The id is found by the attribute's serialized text, which for an xml:id attribute
            // begins with its prefixed name, so the first attribute whose text starts with
            // "xml:id" wins; only its Value is returned, without the name or quotes.
            var idAttribute = element.Attributes().FirstOrDefault(a => a.ToString().StartsWith("xml:id"));
            if (idAttribute == null)
                throw new System.InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "{0} is missing its required xml:id attribute.", element.Name));
            return idAttribute.Value;
        }
    }
}
