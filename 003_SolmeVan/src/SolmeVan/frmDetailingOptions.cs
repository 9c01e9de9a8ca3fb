using Renledex;

namespace SolmeVan
{
	/// <summary>
	/// How the bars are detailed: bar lengths from the M dimension, the extension past the point
	/// of contraflexure, distribution steel and corner bars.
	/// </summary>
	public class frmDetailingOptions : frmFieldDialog
	{
		public frmDetailingOptions() : base("frmDetailingOptions", "Detailing Options", false) { }

		public CulvertProject CulvertDataObject { get; set; }

		protected override void AddFields()
		{
			CulvertProject cp = CulvertDataObject;
			var cv = new Converter(cp.Units == UnitTypes.US);
			AddCheck("Use the M dimension for bar lengths", () => cp.UseMdimensionForBarLengths, v => cp.UseMdimensionForBarLengths = v);
			AddNumber("M dimension factor 1, " + cv.in_mm + ":", () => cp.Mdim_1factor, v => cp.Mdim_1factor = v, cv.in_to_mm, 2);
			AddNumber("Extension past contraflexure, " + cv.in_mm + ":", () => cp.Mdim_2factor, v => cp.Mdim_2factor = v, cv.in_to_mm, 2);
			AddCheck("Always include distribution steel", () => cp.AlwaysIncludeDistributionSteel, v => cp.AlwaysIncludeDistributionSteel = v);
			AddCheck("Include top corner bars", () => cp.IncludeTopCornerBars, v => cp.IncludeTopCornerBars = v);
			AddCheck("Include bottom corner bars", () => cp.IncludeBottomCornerBars, v => cp.IncludeBottomCornerBars = v);
		}
	}
}
