// Stands in for the host program's SDK library (MsmsImportExport): the search-result types
// that the plug-in reads into and hands back.
using System;
using System.Collections.Generic;
using System.Threading;

namespace MsmsImportExport
{
    public interface IReadSearchResultsFile
    {
        IEnumerable<PeptideSearchHit> Read(CancellationToken cancellationState);
        double Progress { get; }
        event EventHandler ProgressUpdated;
    }

    public abstract class PeptideSearchHit
    {
        public ProteinInformation Protein { get; protected set; }
        public PeptideInformation Peptide { get; protected set; }
        public double Score { get; protected set; }
        public string RunName { get; protected set; }
        public TimeSpan Elution { get; protected set; }
        public MassCharge Mass { get; protected set; }
    }

    public class UntitledPeptideSearchHitWithExactRunName : PeptideSearchHit
    {
        public UntitledPeptideSearchHitWithExactRunName(ProteinInformation protein, PeptideInformation peptide, double score,
                                                        string runName, TimeSpan elution, MassCharge mass)
        {
            Protein = protein;
            Peptide = peptide;
            Score = score;
            RunName = runName;
            Elution = elution;
            Mass = mass;
        }
    }

    public class ProteinInformation
    {
        public ProteinInformation(string accession, string description, double monoisotopicNominalMass)
        {
            Accession = accession;
            Description = description;
            MonoisotopicNominalMass = monoisotopicNominalMass;
        }

        public string Accession { get; }
        public string Description { get; }
        public double MonoisotopicNominalMass { get; }
    }

    public class PeptideInformation
    {
        public PeptideInformation(char previousResidue, char nextResidue, PeptideSequence sequence)
        {
            Sequence = sequence;
        }

        public PeptideSequence Sequence { get; }
    }

    public class PeptideSequence
    {
        public PeptideSequence(string sequence, double mass)
        {
            Sequence = sequence;
            Mass = mass;
        }

        public string Sequence { get; }
        public double Mass { get; }
        public List<PeptideModification> Modifications { get; } = new List<PeptideModification>();

        /// <summary>Positions of terminal modifications, before the first and after the last residue index.</summary>
        public int NTerminal => -1;
        public int CTerminal => Sequence.Length;

        public void AddModifications(IEnumerable<PeptideModification> modifications)
        {
            Modifications.AddRange(modifications);
        }
    }

    public class PeptideModification
    {
        public PeptideModification(string description, int position)
        {
            Description = description;
            Position = position;
        }

        public string Description { get; }
        public int Position { get; }
    }

    public class MassCharge
    {
        private const double ProtonMass = 1.007276466621;

        public MassCharge(double mz, int charge)
        {
            Mz = mz;
            Charge = charge;
        }

        public double Mz { get; }
        public int Charge { get; }
        public double MolecularMass => (Mz - ProtonMass) * Charge;
    }
}
