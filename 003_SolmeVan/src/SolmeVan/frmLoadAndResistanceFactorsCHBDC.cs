/*
 * Edits the CSA S6 factors stored on the project in three groups: ultimate limit state, fatigue
 * limit state and material resistance. Every field is a plain number with factor 1, three decimals
 * and the positive check, so a stored 1.25 shows as 1.250. A negative or blank entry marks its
 * field and keeps the dialog open.
 */
namespace SolmeVan
{
	/// <summary>
	/// The CHBDC (CSA S6) load factors of the ultimate and fatigue limit states and the material
	/// resistance factors.
	/// </summary>
	public class frmLoadAndResistanceFactorsCHBDC : frmFieldDialog
	{
		public frmLoadAndResistanceFactorsCHBDC() : base("frmLoadAndResistanceFactorsCHBDC", "Load and Resistance Factors", true) { }

		public CulvertProject CulvertDataObject { get; set; }

		protected override void AddFields()
		{
			CulvertProject cp = CulvertDataObject;
			// AcceptValues runs every saver even after one fails, so when a bad entry keeps the
			// dialog open, every other field here has already been written.
			AddHeading("Load factors, ULS");
			// Each value is parsed as a double and narrowed to float on the way back.
			AddNumber("D (DC) maximum:", () => cp.m_rLoadFactorDCMaximumCHBDC, v => cp.m_rLoadFactorDCMaximumCHBDC = (float)v);
			AddNumber("D (DC) minimum:", () => cp.m_rLoadFactorDCMinimumCHBDC, v => cp.m_rLoadFactorDCMinimumCHBDC = (float)v);
			AddNumber("D (DW) maximum:", () => cp.m_rLoadFactorDWMaximumCHBDC, v => cp.m_rLoadFactorDWMaximumCHBDC = (float)v);
			AddNumber("D (DW) minimum:", () => cp.m_rLoadFactorDWMinimumCHBDC, v => cp.m_rLoadFactorDWMinimumCHBDC = (float)v);
			AddNumber("E (EH) maximum:", () => cp.m_rLoadFactorEHMaximumCHBDC, v => cp.m_rLoadFactorEHMaximumCHBDC = (float)v);
			AddNumber("E (EH) minimum:", () => cp.m_rLoadFactorEHMinimumCHBDC, v => cp.m_rLoadFactorEHMinimumCHBDC = (float)v);
			AddNumber("E (EV) maximum:", () => cp.m_rLoadFactorEVMaximumCHBDC, v => cp.m_rLoadFactorEVMaximumCHBDC = (float)v);
			AddNumber("E (EV) minimum:", () => cp.m_rLoadFactorEVMinimumCHBDC, v => cp.m_rLoadFactorEVMinimumCHBDC = (float)v);
			AddNumber("L (LL) maximum:", () => cp.m_rLoadFactorLLMaximumCHBDC, v => cp.m_rLoadFactorLLMaximumCHBDC = (float)v);
			AddNumber("W (WA) maximum:", () => cp.m_rLoadFactorWAMaximumCHBDC, v => cp.m_rLoadFactorWAMaximumCHBDC = (float)v);
			AddNumber("EQ:", () => cp.m_rLoadFactorEQCHBDC, v => cp.m_rLoadFactorEQCHBDC = (float)v);

			// The fatigue set has one factor per load, with no maximum/minimum pair and no EQ
			// entry.
			AddHeading("Load factors, FLS");
			AddNumber("D (DC):", () => cp.m_rLoadFactorDCFatigueCHBDC, v => cp.m_rLoadFactorDCFatigueCHBDC = (float)v);
			AddNumber("D (DW):", () => cp.m_rLoadFactorDWFatigueCHBDC, v => cp.m_rLoadFactorDWFatigueCHBDC = (float)v);
			AddNumber("E (EH):", () => cp.m_rLoadFactorEHFatigueCHBDC, v => cp.m_rLoadFactorEHFatigueCHBDC = (float)v);
			AddNumber("E (EV):", () => cp.m_rLoadFactorEVFatigueCHBDC, v => cp.m_rLoadFactorEVFatigueCHBDC = (float)v);
			AddNumber("L (LL):", () => cp.m_rLoadFactorLLFatigueCHBDC, v => cp.m_rLoadFactorLLFatigueCHBDC = (float)v);
			AddNumber("W (WA):", () => cp.m_rLoadFactorWAFatigueCHBDC, v => cp.m_rLoadFactorWAFatigueCHBDC = (float)v);

			AddHeading("Resistance factors");
			// phi c and phi s are stored as entered; beyond being non-negative, no range is
			// checked.
			AddNumber("Concrete (phi c):", () => cp.m_rResistanceFactorConcreteCHBDC, v => cp.m_rResistanceFactorConcreteCHBDC = (float)v);
			AddNumber("Reinforcing steel (phi s):", () => cp.m_rResistanceFactorSteelCHBDC, v => cp.m_rResistanceFactorSteelCHBDC = (float)v);
		}
	}
}
