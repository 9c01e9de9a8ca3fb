namespace SolmeVan
{
	/// <summary>
	/// How the bars are detailed: bar lengths from the M dimension, distribution steel and corner
	/// bars.
	/// </summary>
	public class frmDetailingOptions : frmFieldDialog
	{
		public frmDetailingOptions() : base("frmDetailingOptions", "Detailing Options", false) { }

		public CulvertProject CulvertDataObject { get; set; }

		protected override void AddFields()
		{
			CulvertProject cp = CulvertDataObject;
			AddCheck("Use the M dimension for bar lengths", () => cp.UseMdimensionForBarLengths, v => cp.UseMdimensionForBarLengths = v);
			AddCheck("Always include distribution steel", () => cp.AlwaysIncludeDistributionSteel, v => cp.AlwaysIncludeDistributionSteel = v);
			AddCheck("Include top corner bars", () => cp.IncludeTopCornerBars, v => cp.IncludeTopCornerBars = v);
			AddCheck("Include bottom corner bars", () => cp.IncludeBottomCornerBars, v => cp.IncludeBottomCornerBars = v);
		}
	}
}
