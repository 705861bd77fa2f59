/*
 * Builds a run name from the wiff file name and a sample number.
 */
using System.Globalization;
using System;

namespace ProteinPilotGroup2XmlReader
{
    public class Search
    {
        public string WiffFileName { get; set; }
        public bool IsMultiSampleWiff { get; set; }

        /// <summary>
        /// sampleNumber is one-based: for a multi-sample file, sample 3 on X gives X_Sample2.
        /// </summary>
        public string GetProgenesisRunName(int sampleNumber)
        {
            return IsMultiSampleWiff ? String.Format(CultureInfo.InvariantCulture, "{0}_Sample{1}", WiffFileName, sampleNumber - 1) : WiffFileName;
        }
    }
}
