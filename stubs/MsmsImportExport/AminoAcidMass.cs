// Stands in for the host program's SDK library (MsmsImportExport): nominal protein masses.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MsmsImportExport
{
    public static class AminoAcidMass
    {
        private const int WaterNominalMass = 18;

        private static readonly Dictionary<char, int> ResidueNominalMasses = new Dictionary<char, int>
        {
            {'G', 57}, {'A', 71}, {'S', 87}, {'P', 97}, {'V', 99}, {'T', 101}, {'C', 103}, {'L', 113}, {'I', 113}, {'N', 114},
            {'D', 115}, {'Q', 128}, {'K', 128}, {'E', 129}, {'M', 131}, {'H', 137}, {'F', 147}, {'R', 156}, {'Y', 163}, {'W', 186}
        };

        /// <summary>The residues' nominal monoisotopic masses plus water; ArgumentException for a letter that is no residue.</summary>
        public static double MonoisotopicNominalProteinMass(string sequence)
        {
            var mass = WaterNominalMass;
            foreach (var residue in sequence)
            {
                int residueMass;
                if (!ResidueNominalMasses.TryGetValue(residue, out residueMass))
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not an amino acid residue.", residue), nameof(sequence));
                mass += residueMass;
            }
            return mass;
        }
    }
}
