/*
 * Edits the LRFD load modifiers, load factors, resistance factors and rating factors of the
 * project handed in as CulvertDataObject. It must be set before the dialog loads, because
 * AddFields reads it then. Each field shows its value to three decimals and, on Recalculate or
 * Apply, parses it back, refuses negatives and narrows it to float.
 */
namespace SolmeVan
{
	/// <summary>
	/// The LRFD load modifiers, load factors, resistance factors and rating factors.
	/// </summary>
	public class frmLoadAndResistanceFactorsLRFD : frmFieldDialog
	{
		public frmLoadAndResistanceFactorsLRFD() : base("frmLoadAndResistanceFactorsLRFD", "Load and Resistance Factors", true) { }

		public CulvertProject CulvertDataObject { get; set; }

		protected override void AddFields()
		{
			CulvertProject cp = CulvertDataObject;
			AddHeading("Load modifiers (eta)");
			// Modifiers are only checked as non-negative numbers, so a typed 0 is accepted and
			// stored.
			AddNumber("Ductility:", () => cp.LoadModifierDuctility, v => cp.LoadModifierDuctility = (float)v);
			AddNumber("Redundancy, earth loads:", () => cp.LoadModifierRedundancy_Earth, v => cp.LoadModifierRedundancy_Earth = (float)v);
			AddNumber("Redundancy, other loads:", () => cp.LoadModifierRedundancy_nonEarth, v => cp.LoadModifierRedundancy_nonEarth = (float)v);
			AddNumber("Importance:", () => cp.LoadModifierImportance, v => cp.LoadModifierImportance = (float)v);

			AddHeading("Load factors (gamma)");
			// The maximum and minimum of each load are separate fields, each validated on its own.
			AddNumber("DC maximum:", () => cp.LoadFactorDCMaximum, v => cp.LoadFactorDCMaximum = (float)v);
			AddNumber("DC minimum:", () => cp.LoadFactorDCMinimum, v => cp.LoadFactorDCMinimum = (float)v);
			AddNumber("DW maximum:", () => cp.LoadFactorDWMaximum, v => cp.LoadFactorDWMaximum = (float)v);
			AddNumber("DW minimum:", () => cp.LoadFactorDWMinimum, v => cp.LoadFactorDWMinimum = (float)v);
			AddNumber("EH maximum:", () => cp.LoadFactorEHMaximum, v => cp.LoadFactorEHMaximum = (float)v);
			AddNumber("EH minimum:", () => cp.LoadFactorEHMinimum, v => cp.LoadFactorEHMinimum = (float)v);
			AddNumber("EV maximum:", () => cp.LoadFactorEVMaximum, v => cp.LoadFactorEVMaximum = (float)v);
			AddNumber("EV minimum:", () => cp.LoadFactorEVMinimum, v => cp.LoadFactorEVMinimum = (float)v);
			AddNumber("WA maximum:", () => cp.LoadFactorWAMaximum, v => cp.LoadFactorWAMaximum = (float)v);
			AddNumber("EQ:", () => cp.LoadFactorEQ, v => cp.LoadFactorEQ = (float)v);
			// Live load factors are given per strength limit state and for legal loads, not as a
			// maximum/minimum pair.
			AddNumber("LL, Strength I:", () => cp.LoadFactorStrengthILL, v => cp.LoadFactorStrengthILL = (float)v);
			AddNumber("LL, Strength II:", () => cp.LoadFactorStrengthIILL, v => cp.LoadFactorStrengthIILL = (float)v);
			AddNumber("LL, legal loads:", () => cp.LoadFactorLegal, v => cp.LoadFactorLegal = (float)v);

			AddHeading("Resistance factors (phi)");
			// These two properties are shared with the AREMA dialog, so a change here shows there
			// too.
			AddNumber("Flexure:", () => cp.ResistanceFactorMoment, v => cp.ResistanceFactorMoment = (float)v);
			AddNumber("Shear:", () => cp.ResistanceFactorShear, v => cp.ResistanceFactorShear = (float)v);
			AddNumber("P-M diagram, compression controlled:", () => cp.PMDiagramPhiFactorComp, v => cp.PMDiagramPhiFactorComp = (float)v);
			AddNumber("P-M diagram, tension controlled:", () => cp.PMDiagramPhiFactorTens, v => cp.PMDiagramPhiFactorTens = (float)v);

			AddHeading("Rating");
			// The rating factors are written in the same pass as all the others, so a bad entry
			// elsewhere keeps the dialog open but does not stop these from being stored.
			AddNumber("Condition factor:", () => cp.ConditionFactor, v => cp.ConditionFactor = (float)v);
			AddNumber("System factor:", () => cp.SystemFactor, v => cp.SystemFactor = (float)v);
		}
	}
}
