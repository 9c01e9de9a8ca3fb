/*
 * Holds five print flags, one per result window, and ties each to a check box with one lambda that
 * reads the flag and one that writes it back.
 */
namespace SolmeVan
{
	/// <summary>
	/// Which of the result windows are printed, in the order frmMain prints them.
	/// </summary>
	public class frmPrintOptions : frmFieldDialog
	{
		public frmPrintOptions() : base("frmPrintOptions", "Print Options", false) { }

		/// <summary>
		/// Every flag starts true, so unless a box is cleared through the dialog, all five windows
		/// stay selected for printing.
		/// </summary>
		public bool PrintMainView { get; set; } = true;
		public bool PrintRatingsSummary { get; set; } = true;
		public bool PrintReinforcementSummary { get; set; } = true;
		public bool PrintTextReport { get; set; } = true;
		public bool PrintResultsGraphs { get; set; } = true;

		protected override void AddFields()
		{
			AddCheck("Main view", () => PrintMainView, v => PrintMainView = v);
			AddCheck("Ratings summary", () => PrintRatingsSummary, v => PrintRatingsSummary = v);
			AddCheck("Reinforcement summary", () => PrintReinforcementSummary, v => PrintReinforcementSummary = v);
			AddCheck("Text report", () => PrintTextReport, v => PrintTextReport = v);
			AddCheck("Results graphs", () => PrintResultsGraphs, v => PrintResultsGraphs = v);
		}
	}
}
