/*
 * Holds a spectrum's precursor mass, elution time and sample number.
 */
using System;

namespace ProteinPilotGroup2XmlReader
{
    public class Spectrum
    {
        public double PrecursorMass { get; set; }
        public TimeSpan Elution { get; set; }
        public int SampleNumber { get; set; }
    }
}
