/*
 * Builds the static-loads form on the project object. Each field gets a lambda that reads a
 * project property and one that writes it. Labels name US or metric units according to the
 * project's Units, and the Converter's factors go with the fields that have units. Headings split
 * the fields into four groups, and demo mode turns the finished form read-only.
 */
using Renledex;

namespace SolmeVan
{
	/// <summary>
	/// The static loads on the culvert: soil, earth pressure, surcharge, wearing surface, water
	/// and additional uniform loads. In demo mode the loads are shown and can't be changed.
	/// </summary>
	public class frmStaticLoads : frmFieldDialog
	{
		public frmStaticLoads() : base("frmStaticLoads", "Static Loads", true) { }

		/// <summary>
		/// Must be set before the fields are built: AddFields reads its Units at once, so a null
		/// project throws there.
		/// </summary>
		public CulvertProject CulvertDataObject { get; set; }
		/// <summary>
		/// Read only at the end of AddFields, so it has to be set before the form builds its
		/// fields.
		/// </summary>
		public bool DemoMode { get; set; }

		protected override void AddFields()
		{
			CulvertProject cp = CulvertDataObject;
			var cv = new Converter(cp.Units == UnitTypes.US);
			string density = ", " + cv.kcf_kgm3 + ":", length = ", " + cv.ft_m + ":", pressure = ", " + cv.psf_kPa + ":";
			// A factor a thousand times the psf one, passed with the three pressure fields whose
			// labels show psf or kPa.
			double ksf = 1000 * cv.psf_to_kPa;

			AddHeading("Soil and earth pressure");
			AddNumber("Soil unit weight" + density, () => cp.SoilDensity, v => cp.SoilDensity = (float)v, cv.kcf_to_kgm3);
			AddChoice("Earth pressure:", () => cp.EarthPressureType, v => cp.EarthPressureType = v);
			// No factor is passed for the two coefficients, since they are ratios with no unit.
			AddNumber("Lateral pressure coefficient, maximum:", () => cp.LateralPressureCoefficientMax, v => cp.LateralPressureCoefficientMax = (float)v);
			AddNumber("Lateral pressure coefficient, minimum:", () => cp.LateralPressureCoefficientMin, v => cp.LateralPressureCoefficientMin = (float)v);
			// The fluid pressure labels name their own unit instead of using the density suffix.
			AddNumber("Equivalent fluid pressure, maximum, " + cv.pcf_kgm3 + ":", () => cp.SoilEquivalentFluidPressureMax, v => cp.SoilEquivalentFluidPressureMax = (float)v, cv.pcf_to_kgm3, 1);
			AddNumber("Equivalent fluid pressure, minimum, " + cv.pcf_kgm3 + ":", () => cp.SoilEquivalentFluidPressureMin, v => cp.SoilEquivalentFluidPressureMin = (float)v, cv.pcf_to_kgm3, 1);
			AddNumber("Surcharge depth" + length, () => cp.SurchargeDepth, v => cp.SurchargeDepth = (float)v, cv.ft_to_m);
			AddCheck("Apply live load surcharge without live load", () => cp.ApplyLSwithoutLL, v => cp.ApplyLSwithoutLL = v);

			AddHeading("Dead loads");
			AddNumber("Future wearing surface unit weight" + density, () => cp.FutureWearingSurface, v => cp.FutureWearingSurface = (float)v, cv.kcf_to_kgm3);
			AddNumber("Added uniform dead load" + pressure, () => cp.AddedUniformDeadLoad, v => cp.AddedUniformDeadLoad = (float)v, ksf, 1);

			AddHeading("Water");
			AddChoice("Water pressure:", () => cp.WaterPressure, v => cp.WaterPressure = v);
			// Unlike the fields above, the two heads take the value without a cast to float.
			AddNumber("Interior pressure head" + length, () => cp.InteriorPressureHead, v => cp.InteriorPressureHead = v, cv.ft_to_m);
			AddNumber("Exterior pressure head" + length, () => cp.ExteriorPressureHead, v => cp.ExteriorPressureHead = v, cv.ft_to_m);
			AddCheck("Check buoyancy", () => cp.BuoyancyCheck, v => cp.BuoyancyCheck = v);

			AddHeading("Additional uniform loads");
			AddCheck("Include additional vertical load", () => cp.IncludeAdditionalVerticalLoad, v => cp.IncludeAdditionalVerticalLoad = v);
			AddChoice("Vertical load type:", () => cp.AdditionalVerticalLoadType, v => cp.AdditionalVerticalLoadType = v);
			AddNumber("Vertical load" + pressure, () => cp.AdditionalVerticalLoadMagnitude, v => cp.AdditionalVerticalLoadMagnitude = v, ksf, 1, false);
			AddCheck("Include additional horizontal load", () => cp.IncludeAdditionalHorizontalLoad, v => cp.IncludeAdditionalHorizontalLoad = v);
			AddChoice("Horizontal load type:", () => cp.AdditionalHorizontalLoadType, v => cp.AdditionalHorizontalLoadType = v);
			AddNumber("Horizontal load" + pressure, () => cp.AdditionalHorizontalLoadMagnitude, v => cp.AdditionalHorizontalLoadMagnitude = v, ksf, 1, false);

			// Comes after every Add call, so the form is made read-only only once all its fields
			// exist.
			if (DemoMode) ReadOnly();
		}
	}
}
