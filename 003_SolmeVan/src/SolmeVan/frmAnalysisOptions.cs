/*
 * Edits the project's frame-analysis settings: foundation model, live load and critical sections.
 * Every getter and setter closes over CulvertDataObject, which must be set before the dialog
 * loads, because AddFields runs on Load and reads it at once.
 */
using Renledex;

namespace SolmeVan
{
	/// <summary>
	/// How the culvert is modelled and loaded in the frame analysis and where its sections are
	/// checked.
	/// </summary>
	public class frmAnalysisOptions : frmFieldDialog
	{
		public frmAnalysisOptions() : base("frmAnalysisOptions", "Analysis Options", true) { }

		public CulvertProject CulvertDataObject { get; set; }

		protected override void AddFields()
		{
			CulvertProject cp = CulvertDataObject;
			// The unit system is fixed when the fields are built and sets both the subgrade label
			// and its factor. In SI, a stored 0.1 shows as 27.1 at one decimal, and saving 27.1
			// stores 27.1 / 271.447, about 0.09983, so accepting without an edit can still round
			// the stored value.
			var cv = new Converter(cp.Units == UnitTypes.US);

			AddHeading("Model");
			// Enum choices list every value of the property's enum type, and an empty selection
			// leaves the stored value unchanged.
			AddChoice("Foundation model:", () => cp.FoundationModel, v => cp.FoundationModel = v);
			// lb/in³ held; 1 lb/in³ is 271.447 kN/m³
			AddNumber("Subgrade modulus, " + (cv.UseCustomaryUnits ? "pci" : "kN/m³") + ":", () => cp.SubgradeModulus, v => cp.SubgradeModulus = v, cv.UseCustomaryUnits ? 1 : 271.447, 1);
			// The field shows zero decimals and the setter casts to int, so a typed 3.7 is stored
			// as 3; negatives are refused by the default positive check.
			AddNumber("Number of spring supports:", () => cp.NumberOfSpringSupports, v => cp.NumberOfSpringSupports = (int)v, 1, 0);
			AddCheck("Use haunches in the analysis model", () => cp.UseHaunchesInAnalysisModel, v => cp.UseHaunchesInAnalysisModel = v);

			AddHeading("Live load");
			AddCheck("Neglect live load where the fill is more than 8 ft and the span", () => cp.NeglectLL.DepthsGreaterThan8FeetOrSpanLength, v => cp.NeglectLL.DepthsGreaterThan8FeetOrSpanLength = v);
			AddChoice("Limit live load distribution to the culvert length:", () => cp.LiveLoadDistributionLimit, v => cp.LiveLoadDistributionLimit = v);
			AddNumber("Axle increment for the moving load analysis:", () => cp.AxleIncrementForMovingLoadAnalysis, v => cp.AxleIncrementForMovingLoadAnalysis = (int)v, 1, 0);
			AddCheck("Include impact on the bottom slab", () => cp.IncludeImpactOnBottomSlab, v => cp.IncludeImpactOnBottomSlab = v);
			AddCheck("Always distribute wheel load", () => cp.AlwaysDistributeWheelLoad, v => cp.AlwaysDistributeWheelLoad = v);

			AddHeading("Sections");
			AddChoice("Flexure critical section:", () => cp.FlexureCriticalSectionLocation, v => cp.FlexureCriticalSectionLocation = v);
			AddChoice("Shear critical section:", () => cp.ShearCriticalSectionLocation, v => cp.ShearCriticalSectionLocation = v);
			AddCheck("Use the maximum moment with the maximum shear", () => cp.UseMaxMomentWithMaxShear, v => cp.UseMaxMomentWithMaxShear = v);
			AddCheck("Ignore axial thrust", () => cp.IgnoreAxialThrust, v => cp.IgnoreAxialThrust = v);
		}
	}
}
