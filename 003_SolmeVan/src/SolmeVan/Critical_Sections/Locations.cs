/*
 * Works out where flexure and shear are checked along each culvert member and records those
 * positions in gv.CriticleSec. FindCriticalSections picks one flexure routine and one shear
 * routine from the project's location options. The flexure routines fill the dn fields, which are
 * offsets divided by 12 × the design height or span. The shear routines fill the ds fields, which
 * are offsets multiplied by 10 / (12 × that length). StoreCriticalSectionLocations turns both back
 * into lengths per member, and SetCriticalSectionInterpolationData derives integer indices from
 * the ds values, so both must run after the location routines.
 */
using System;

namespace SolmeVan.Critical_Sections
{
	public static class Locations
	{
		/// <summary>
		/// The order is fixed: the flexure and shear branches write the dn and ds fields that the
		/// store step reads, and the interpolation step reads only ds values. A flexure option
		/// other than FaceOfSupport or DepthOfMember takes the end-of-haunch routine, and a shear
		/// option other than the three tested takes the dv-beyond-haunch routine.
		/// </summary>
		public static void FindCriticalSections(CulvertProject oCulvertData, ref GlobalVariables gv)
		{
			if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
			{
				Locations.FlexureCriticalSections_FaceOfSupport(oCulvertData.NumberOfBoxes, ref gv);
			}
			else if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.DepthOfMember)
			{
				Locations.FlexureCriticalSections_DepthOfMember(oCulvertData.NumberOfBoxes, oCulvertData.TopHaunchY, oCulvertData.BottomHaunchY, ref gv);
			}
			else
			{
				Locations.FlexureCriticalSections_EndOfHaunch(oCulvertData.NumberOfBoxes, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, oCulvertData.TopHaunchX, oCulvertData.TopHaunchY, ref gv);
			}
			if (oCulvertData.ShearCriticalSectionLocation == ShearCriticalSectionLocations.FaceOfSupport)
			{
				Locations.ShearCriticalSections_FaceOfSupport(oCulvertData.NumberOfBoxes, oCulvertData.BottomSlabSupport, ref gv);
			}
			else if (oCulvertData.ShearCriticalSectionLocation == ShearCriticalSectionLocations.dvBeyondSupport)
			{
				Locations.ShearCriticalSections_DvBeyondSupport(oCulvertData, ref gv);
			}
			else if (oCulvertData.ShearCriticalSectionLocation == ShearCriticalSectionLocations.EndOfHaunch)
			{
				Locations.ShearCriticalSections_EndOfHaunch(oCulvertData.NumberOfBoxes, oCulvertData.TopHaunchX, oCulvertData.TopHaunchY, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, ref gv);
			}
			else
			{
				Locations.ShearCriticalSections_DvBeyondHaunch(oCulvertData, oCulvertData.NumberOfBoxes, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, oCulvertData.TopHaunchX, oCulvertData.TopHaunchY, ref gv);
			}
			// The store step picks dn1–dn4 or dn5–dn12 by the same FlexureCriticalSectionLocation
			// test used above, so it reads the fields the chosen flexure routine filled.
			Locations.StoreCriticalSectionLocations(oCulvertData, ref gv);
			Locations.SetCriticalSectionInterpolationData(ref gv);
		}

		/// <summary>
		/// Sets only dn1–dn4, the fields the store step reads for this option; dn5–dn12 keep
		/// whatever they held before. Each is half a thickness divided by 12 × the member length,
		/// so the store step's multiply by length × 12 returns the half-thickness.
		/// </summary>
		private static void FlexureCriticalSections_FaceOfSupport(int nBoxes, ref GlobalVariables gv)
		{
			// Example: rCalcTopThick 8 and rDesignHeight 10 give 4 / 10 / 12 ≈ 0.0333, which the
			// store step turns back into 0.0333 × 10 × 12 = 4.
			gv.CriticleSec.dn1 = 0.5 * gv.AnalysisModel.rCalcTopThick / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.CriticleSec.dn2 = 0.5 * gv.AnalysisModel.rCalcBotThick / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.CriticleSec.dn3 = 0.5 * gv.AnalysisModel.rCalcExtThick / gv.AnalysisModel.rDesignSpan / 12.0;
			// With nBoxes of 1 or less the interior-support offset copies dn3; otherwise the
			// thickness ratio turns it into half the interior wall: extThick 10, intThick 12 and
			// span 10 give dn3 = 5/120 ≈ 0.0417 and dn4 = 0.05, stored as 6.
			gv.CriticleSec.dn4 = ((nBoxes <= 1) ? gv.CriticleSec.dn3 : (gv.CriticleSec.dn3 * (gv.AnalysisModel.rCalcIntThick / gv.AnalysisModel.rCalcExtThick)));
		}

		/// <summary>
		/// Each dn5–dn12 offset is half the supporting member's thickness plus the part of the
		/// haunch depth (TopHaunchY or BottomHaunchY) beyond half of another member's thickness,
		/// clamped at zero so a shallow haunch adds nothing. dn1–dn4 get plain half-thickness
		/// values as well.
		/// </summary>
		private static void FlexureCriticalSections_DepthOfMember(int nBoxes, double TopHaunchY, double BottomHaunchY, ref GlobalVariables gv)
		{
			// gv.Steel.x1 is scratch here: each step writes it and then takes max(x1, 0), and on
			// return it holds the last difference, BottomHaunchY minus half the interior wall
			// thickness.
			gv.Steel.x1 = TopHaunchY - 0.5 * gv.AnalysisModel.rCalcTopThick;
			double value = (gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0;
			double num = 0.5 * gv.AnalysisModel.rCalcIntThick;
			double num2 = 0.5 * gv.AnalysisModel.rCalcExtThick;
			// Example: TopHaunchY 6 and rCalcTopThick 8 leave 2; with rCalcExtThick 10 and span
			// 10, dn5 = (5 + 2) / 10 / 12 ≈ 0.0583, stored as 7.
			gv.CriticleSec.dn5 = (num2 + value) / gv.AnalysisModel.rDesignSpan / 12.0;
			// Top slab end at the interior support; a single box reuses dn5 instead.
			gv.CriticleSec.dn11 = ((nBoxes <= 1) ? gv.CriticleSec.dn5 : ((num + value) / gv.AnalysisModel.rDesignSpan / 12.0));
			gv.Steel.x1 = TopHaunchY - num2;
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			// Measured along the wall height, so the slab's half-thickness is the base and the
			// haunch excess is taken over half the exterior wall.
			gv.CriticleSec.dn6 = (0.5 * gv.AnalysisModel.rCalcTopThick + value) / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.Steel.x1 = TopHaunchY - num;
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			gv.CriticleSec.dn7 = (0.5 * gv.AnalysisModel.rCalcTopThick + value) / gv.AnalysisModel.rDesignHeight / 12.0;
			// The lower end of the exterior wall uses BottomHaunchY and the bottom slab's
			// half-thickness.
			gv.Steel.x1 = BottomHaunchY - num2;
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			gv.CriticleSec.dn8 = (0.5 * gv.AnalysisModel.rCalcBotThick + value) / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.Steel.x1 = BottomHaunchY - 0.5 * gv.AnalysisModel.rCalcBotThick;
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			gv.CriticleSec.dn9 = (num2 + value) / gv.AnalysisModel.rDesignSpan / 12.0;
			gv.CriticleSec.dn12 = ((nBoxes <= 1) ? gv.CriticleSec.dn9 : ((num + value) / gv.AnalysisModel.rDesignSpan / 12.0));
			gv.Steel.x1 = BottomHaunchY - num;
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			gv.CriticleSec.dn10 = (0.5 * gv.AnalysisModel.rCalcBotThick + value) / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.CriticleSec.dn1 = 0.5 * gv.AnalysisModel.rCalcTopThick / gv.AnalysisModel.rDesignHeight / 12.0;
			// Multiplying by rCalcBotThick / rCalcTopThick reduces dn2 to half the bottom
			// thickness over 12 × the height, matching the face-of-support value.
			gv.CriticleSec.dn2 = gv.CriticleSec.dn1 * (gv.AnalysisModel.rCalcBotThick / gv.AnalysisModel.rCalcTopThick);
			gv.CriticleSec.dn3 = num2 / gv.AnalysisModel.rDesignSpan / 12.0;
			gv.CriticleSec.dn4 = ((nBoxes <= 1) ? gv.CriticleSec.dn3 : (gv.CriticleSec.dn3 * (gv.AnalysisModel.rCalcIntThick / gv.AnalysisModel.rCalcExtThick)));
		}

		/// <summary>
		/// Same layout as the depth-of-member routine, but the haunch term is the full haunch depth
		/// when the X leg is no longer than the Y leg, and the depth less half a thickness
		/// otherwise, still clamped at zero. Here num is half the exterior wall and num2 half the
		/// interior wall, the reverse of the depth-of-member routine.
		/// </summary>
		private static void FlexureCriticalSections_EndOfHaunch(int nBoxes, double BottomHaunchX, double BottomHaunchY, double TopHaunchX, double TopHaunchY, ref GlobalVariables gv)
		{
			// Example: TopHaunchX 4, TopHaunchY 6 give x1 = 6; TopHaunchX 8, TopHaunchY 6 with
			// rCalcTopThick 8 give x1 = 6 − 4 = 2.
			gv.Steel.x1 = ((TopHaunchX <= TopHaunchY) ? TopHaunchY : (TopHaunchY - 0.5 * gv.AnalysisModel.rCalcTopThick));
			double value = (gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0;
			double num = 0.5 * gv.AnalysisModel.rCalcExtThick;
			double num2 = 0.5 * gv.AnalysisModel.rCalcIntThick;
			gv.CriticleSec.dn5 = (num + value) / gv.AnalysisModel.rDesignSpan / 12.0;
			gv.CriticleSec.dn11 = ((nBoxes <= 1) ? gv.CriticleSec.dn5 : ((num2 + value) / gv.AnalysisModel.rDesignSpan / 12.0));
			gv.Steel.x1 = ((TopHaunchX <= TopHaunchY) ? TopHaunchY : (TopHaunchY - num));
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			gv.CriticleSec.dn6 = (0.5 * gv.AnalysisModel.rCalcTopThick + value) / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.Steel.x1 = ((TopHaunchX <= TopHaunchY) ? TopHaunchY : (TopHaunchY - num2));
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			gv.CriticleSec.dn7 = (0.5 * gv.AnalysisModel.rCalcTopThick + value) / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.Steel.x1 = ((BottomHaunchX <= BottomHaunchY) ? BottomHaunchY : (BottomHaunchY - num));
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			gv.CriticleSec.dn8 = (0.5 * gv.AnalysisModel.rCalcBotThick + value) / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.Steel.x1 = ((BottomHaunchX <= BottomHaunchY) ? BottomHaunchY : (BottomHaunchY - 0.5 * gv.AnalysisModel.rCalcBotThick));
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			gv.CriticleSec.dn9 = (num + value) / gv.AnalysisModel.rDesignSpan / 12.0;
			gv.CriticleSec.dn12 = ((nBoxes <= 1) ? gv.CriticleSec.dn9 : ((num2 + value) / gv.AnalysisModel.rDesignSpan / 12.0));
			gv.Steel.x1 = ((BottomHaunchX <= BottomHaunchY) ? BottomHaunchY : (BottomHaunchY - num2));
			value = ((gv.Steel.x1 > 0.0) ? gv.Steel.x1 : 0.0);
			gv.CriticleSec.dn10 = (0.5 * gv.AnalysisModel.rCalcBotThick + value) / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.CriticleSec.dn1 = 0.5 * gv.AnalysisModel.rCalcTopThick / gv.AnalysisModel.rDesignHeight / 12.0;
			gv.CriticleSec.dn2 = gv.CriticleSec.dn1 * (gv.AnalysisModel.rCalcBotThick / gv.AnalysisModel.rCalcTopThick);
			gv.CriticleSec.dn3 = num / gv.AnalysisModel.rDesignSpan / 12.0;
			// Same one-box rule as the other flexure routines: nBoxes of 1 or less copies dn3.
			gv.CriticleSec.dn4 = ((nBoxes <= 1) ? gv.CriticleSec.dn3 : (gv.CriticleSec.dn3 * (gv.AnalysisModel.rCalcIntThick / gv.AnalysisModel.rCalcExtThick)));
		}

		/// <summary>
		/// Each ds is an offset from the member end multiplied by 10 / (12 × length); the store
		/// step divides by the same factor to recover it. The offsets here are plain
		/// half-thicknesses, so ds1/ds5, ds2/ds6, ds3/ds7 and ds4/ds8 come out pairwise equal.
		/// </summary>
		private static void ShearCriticalSections_FaceOfSupport(int nBoxes, BottomSlabSupportTypes BottomSlab, ref GlobalVariables gv)
		{
			// Example: rDesignHeight 10 gives num = 10/120; rCalcTopThick 8 then gives ds1 = 4 ×
			// 0.0833 ≈ 0.333.
			double num = 10.0 / gv.AnalysisModel.rDesignHeight / 12.0;
			double num2 = 10.0 / gv.AnalysisModel.rDesignSpan / 12.0;
			double num3 = 0.5 * gv.AnalysisModel.rCalcExtThick;
			double num4 = 0.5 * gv.AnalysisModel.rCalcIntThick;
			gv.CriticleSec.ds1 = 0.5 * gv.AnalysisModel.rCalcTopThick * num;
			// Any BottomSlabSupport other than FullBottomSlab puts the wall's lower shear section
			// at position 0.
			gv.CriticleSec.ds2 = ((BottomSlab != BottomSlabSupportTypes.FullBottomSlab) ? 0.0 : (0.5 * gv.AnalysisModel.rCalcBotThick * num));
			gv.CriticleSec.ds3 = num3 * num2;
			// Only nBoxes == 1 copies ds3; any other count, 0 included, uses the interior
			// half-thickness, whereas the flexure routines test nBoxes <= 1.
			gv.CriticleSec.ds4 = ((nBoxes != 1) ? (num4 * num2) : gv.CriticleSec.ds3);
			gv.CriticleSec.ds5 = 0.5 * gv.AnalysisModel.rCalcTopThick * num;
			gv.CriticleSec.ds6 = ((BottomSlab != BottomSlabSupportTypes.FullBottomSlab) ? 0.0 : (0.5 * gv.AnalysisModel.rCalcBotThick * num));
			gv.CriticleSec.ds7 = num3 * num2;
			gv.CriticleSec.ds8 = ((nBoxes != 1) ? (num4 * num2) : gv.CriticleSec.ds7);
		}

		/// <summary>
		/// Adds a dv from DepthToReinforcemnt.CalculateDv to each half-thickness. By their use
		/// below, the first out value shifts both exterior wall ends (ds1, ds2), the second the top
		/// slab (ds3, ds4), the third the interior wall (ds5, ds6) and the fourth the bottom slab
		/// (ds7, ds8).
		/// </summary>
		private static void ShearCriticalSections_DvBeyondSupport(CulvertProject oCulvertData, ref GlobalVariables gv)
		{
			double num;
			double num2;
			double num3;
			double num4;
			DepthToReinforcemnt.CalculateDv(out num, out num2, out num3, out num4, oCulvertData.Specification, oCulvertData.UseHaunchDepthAtCriticalSections, oCulvertData.ShearCriticalSectionLocation, oCulvertData.TopHaunchX, oCulvertData.TopHaunchY, oCulvertData.CoverInteriorTop, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, oCulvertData.CoverInteriorBottom, gv.AnalysisModel.rCalcExtThick, gv.AnalysisModel.rCalcTopThick, gv.AnalysisModel.rCalcBotThick, gv.AnalysisModel.rCalcIntThick, gv.Conc.rCoverTop, gv.Conc.rCoverExt, gv.Conc.rCoverInt, gv.Conc.rCoverBot);
			double num5 = 10.0 / gv.AnalysisModel.rDesignHeight / 12.0;
			double num6 = 10.0 / gv.AnalysisModel.rDesignSpan / 12.0;
			double num7 = 0.5 * gv.AnalysisModel.rCalcTopThick;
			double num8 = 0.5 * gv.AnalysisModel.rCalcBotThick;
			double num9 = 0.5 * gv.AnalysisModel.rCalcExtThick;
			double num10 = 0.5 * gv.AnalysisModel.rCalcIntThick;
			// Example: rCalcTopThick 8, first dv 6 and rDesignHeight 10 give (4 + 6) × 10/120 ≈
			// 0.833, which the store step divides back to 10.
			gv.CriticleSec.ds1 = (num7 + num) * num5;
			// Unless the bottom slab is FullBottomSlab, the wall's bottom shear section sits at the member
			// end, position 0.
			gv.CriticleSec.ds2 = ((oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab) ? 0.0 : ((num8 + num) * num5));
			gv.CriticleSec.ds3 = (num9 + num2) * num6;
			// A single box copies the exterior-end value; otherwise the interior wall's
			// half-thickness plus the same slab dv is used.
			gv.CriticleSec.ds4 = ((oCulvertData.NumberOfBoxes == 1) ? gv.CriticleSec.ds3 : ((num10 + num2) * num6));
			gv.CriticleSec.ds5 = (num7 + num3) * num5;
			gv.CriticleSec.ds6 = ((oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab) ? 0.0 : ((num8 + num3) * num5));
			gv.CriticleSec.ds7 = (num9 + num4) * num6;
			gv.CriticleSec.ds8 = ((oCulvertData.NumberOfBoxes == 1) ? gv.CriticleSec.ds7 : ((num10 + num4) * num6));
		}

		/// <summary>
		/// Offsets are half a thickness plus a haunch leg: wall sections add TopHaunchY or
		/// BottomHaunchY along the height, slab sections add TopHaunchX or BottomHaunchX along the
		/// span. There is no BottomSlabSupport test here, so ds2 and ds6 always include the bottom
		/// half-thickness and haunch.
		/// </summary>
		private static void ShearCriticalSections_EndOfHaunch(int nBoxes, double TopHaunchX, double TopHaunchY, double BottomHaunchX, double BottomHaunchY, ref GlobalVariables gv)
		{
			double num = 10.0 / gv.AnalysisModel.rDesignHeight / 12.0;
			double num2 = 10.0 / gv.AnalysisModel.rDesignSpan / 12.0;
			double num3 = 0.5 * gv.AnalysisModel.rCalcExtThick;
			double num4 = 0.5 * gv.AnalysisModel.rCalcIntThick;
			// Example: rCalcTopThick 8, TopHaunchY 6, rDesignHeight 10 give (4 + 6) × 10/120 ≈
			// 0.833.
			gv.CriticleSec.ds1 = (0.5 * gv.AnalysisModel.rCalcTopThick + TopHaunchY) * num;
			gv.CriticleSec.ds2 = (0.5 * gv.AnalysisModel.rCalcBotThick + BottomHaunchY) * num;
			gv.CriticleSec.ds3 = (0.5 * gv.AnalysisModel.rCalcExtThick + TopHaunchX) * num2;
			gv.CriticleSec.ds4 = (num4 + TopHaunchX) * num2;
			// ds4 is first computed for an interior support and then overwritten for a single box,
			// so this check must stay after that assignment.
			if (nBoxes == 1)
			{
				gv.CriticleSec.ds4 = gv.CriticleSec.ds3;
			}
			gv.CriticleSec.ds5 = (0.5 * gv.AnalysisModel.rCalcTopThick + TopHaunchY) * num;
			gv.CriticleSec.ds6 = (0.5 * gv.AnalysisModel.rCalcBotThick + BottomHaunchY) * num;
			gv.CriticleSec.ds7 = (0.5 * gv.AnalysisModel.rCalcExtThick + BottomHaunchX) * num2;
			gv.CriticleSec.ds8 = (num4 + BottomHaunchX) * num2;
			if (nBoxes == 1)
			{
				gv.CriticleSec.ds8 = gv.CriticleSec.ds7;
			}
		}

		/// <summary>
		/// Starts from the dv-beyond-support values and replaces only the sections that the haunch
		/// shape selects; any ds left alone keeps the earlier value, so that call must come first.
		/// </summary>
		private static void ShearCriticalSections_DvBeyondHaunch(CulvertProject oCulvertData, int nBoxes, double BottomHaunchX, double BottomHaunchY, double TopHaunchX, double TopHaunchY, ref GlobalVariables gv)
		{
			double value = 10.0 / gv.AnalysisModel.rDesignSpan / 12.0;
			double num = 10.0 / gv.AnalysisModel.rDesignHeight / 12.0;
			double num2 = 0.5 * gv.AnalysisModel.rCalcExtThick;
			double num3 = 0.5 * gv.AnalysisModel.rCalcIntThick;
			Locations.ShearCriticalSections_DvBeyondSupport(oCulvertData, ref gv);
			double num4;
			double num5;
			double num6;
			double num7;
			// Called with the same arguments as inside ShearCriticalSections_DvBeyondSupport, and
			// the four out values go to the same members as there.
			DepthToReinforcemnt.CalculateDv(out num4, out num5, out num6, out num7, oCulvertData.Specification, oCulvertData.UseHaunchDepthAtCriticalSections, oCulvertData.ShearCriticalSectionLocation, oCulvertData.TopHaunchX, oCulvertData.TopHaunchY, oCulvertData.CoverInteriorTop, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, oCulvertData.CoverInteriorBottom, gv.AnalysisModel.rCalcExtThick, gv.AnalysisModel.rCalcTopThick, gv.AnalysisModel.rCalcBotThick, gv.AnalysisModel.rCalcIntThick, gv.Conc.rCoverTop, gv.Conc.rCoverExt, gv.Conc.rCoverInt, gv.Conc.rCoverBot);
			// Wall sections move past the haunch only when its X leg is at least its Y leg:
			// TopHaunchX 6, TopHaunchY 4, rCalcTopThick 8, first dv 6 and height 10 give ds1 = (4
			// + 6 + 4) × 10/120 ≈ 1.167.
			if (TopHaunchX >= TopHaunchY)
			{
				gv.CriticleSec.ds1 = (0.5 * gv.AnalysisModel.rCalcTopThick + num4 + TopHaunchY) * num;
			}
			// No BottomSlabSupport test here, so this can replace the 0 the dv-beyond-support step
			// gives ds2 when the bottom slab is not FullBottomSlab.
			if (BottomHaunchX >= BottomHaunchY)
			{
				gv.CriticleSec.ds2 = (0.5 * gv.AnalysisModel.rCalcBotThick + num4 + BottomHaunchY) * num;
			}
			// Slab sections move only when the legs are exactly equal (floating-point equality),
			// so adding TopHaunchY equals adding the horizontal leg. Example: both legs 6,
			// rCalcExtThick 10, second dv 7, span 10 give ds3 = 18 × 10/120 = 1.5, stored as 18.
			if (TopHaunchX == TopHaunchY)
			{
				gv.CriticleSec.ds3 = (num2 + num5 + TopHaunchY) * value;
				gv.CriticleSec.ds4 = (num3 + num5 + TopHaunchY) * value;
			}
			// Re-applied because the block above may have set ds4 to the interior-support value
			// even for one box.
			if (nBoxes == 1)
			{
				gv.CriticleSec.ds4 = gv.CriticleSec.ds3;
			}
			if (TopHaunchX >= TopHaunchY)
			{
				gv.CriticleSec.ds5 = (0.5 * gv.AnalysisModel.rCalcTopThick + num6 + TopHaunchY) * num;
			}
			if (BottomHaunchX >= BottomHaunchY)
			{
				gv.CriticleSec.ds6 = (0.5 * gv.AnalysisModel.rCalcBotThick + num6 + BottomHaunchY) * num;
			}
			// Same exact-equality rule for the bottom slab, using the fourth dv value.
			if (BottomHaunchX == BottomHaunchY)
			{
				gv.CriticleSec.ds7 = (num2 + num7 + BottomHaunchY) * value;
				gv.CriticleSec.ds8 = (num3 + num7 + BottomHaunchY) * value;
			}
			if (nBoxes == 1)
			{
				gv.CriticleSec.ds8 = gv.CriticleSec.ds7;
			}
		}

		/// <summary>
		/// rMidWall and rMidSlab are half of 12 × the design height and span, the units the section
		/// offsets are stored in. Members 1 to iTotMembers are visited, those that
		/// CCulvertAnalysis.ValidCurrentMember rejects for the box count and design type are
		/// skipped, and only numbers 1–7 have a store routine.
		/// </summary>
		private static void StoreCriticalSectionLocations(CulvertProject oCulvertData, ref GlobalVariables gv)
		{
			double rMidWall = gv.AnalysisModel.rDesignHeight * 12.0 / 2.0;
			double rMidSlab = gv.AnalysisModel.rDesignSpan * 12.0 / 2.0;
			checked
			{
				for (int i = 1; i <= gv.AnalysisModel.iTotMembers; i++)
				{
					if (CCulvertAnalysis.ValidCurrentMember(i, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
					{
						switch (i)
						{
						case 1:
							Locations.StoreCriticalSectionLocation_ExteriorWall(oCulvertData, rMidWall, ref gv);
							break;
						case 2:
							Locations.StoreCriticalSectionLocation_ExteriorTopSlab(oCulvertData, rMidSlab, ref gv);
							break;
						case 3:
							Locations.StoreCriticalSectionLocation_InteriorWall(oCulvertData, rMidWall, ref gv);
							break;
						case 4:
							Locations.StoreCriticalSectionLocation_BottomSlab(oCulvertData, rMidSlab, ref gv);
							break;
						case 5:
							Locations.StoreCriticalSectionLocation_InteriorTopSlab(oCulvertData, rMidSlab, ref gv);
							break;
						case 6:
							Locations.StoreCriticalSectionLocation_MiddleInteriorWall(oCulvertData, rMidWall, ref gv);
							break;
						case 7:
							Locations.StoreCriticalSectionLocation_InteriorBottomSlab(oCulvertData, rMidSlab, ref gv);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Slot 1 takes the values computed with the bottom slab thickness (ds2, dn2 or dn8), slot
		/// 4 those with the top slab (ds1, dn1 or dn6), and slots 2 and 3 both hold the wall
		/// midpoint. Dividing ds by num undoes the 10 / (12 × height) scale.
		/// </summary>
		private static void StoreCriticalSectionLocation_ExteriorWall(CulvertProject oCulvertData, double rMidWall, ref GlobalVariables gv)
		{
			double num = 10.0 / gv.AnalysisModel.rDesignHeight / 12.0;
			int num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(1, 1);
			gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds2 / num;
			// Any flexure option other than FaceOfSupport reads dn8, which only the
			// depth-of-member and end-of-haunch routines fill.
			if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn2 * gv.AnalysisModel.rDesignHeight * 12.0;
			}
			else
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn8 * gv.AnalysisModel.rDesignHeight * 12.0;
			}
			checked
			{
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(1, 2);
				gv.CriticleSec.rCritSecLocMom[num2] = rMidWall;
				gv.CriticleSec.rCritSecLocShr[num2] = rMidWall;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(1, 3);
				gv.CriticleSec.rCritSecLocMom[num2] = rMidWall;
				gv.CriticleSec.rCritSecLocShr[num2] = rMidWall;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(1, 4);
				gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds1 / num;
				if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn1 * gv.AnalysisModel.rDesignHeight * 12.0;
				}
				else
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn6 * gv.AnalysisModel.rDesignHeight * 12.0;
				}
			}
		}

		/// <summary>
		/// Slot 1 uses the exterior-wall end values (ds3, dn3 or dn5) and slot 4 the
		/// interior-support values (ds4, dn4 or dn11); a single box makes these equal.
		/// </summary>
		private static void StoreCriticalSectionLocation_ExteriorTopSlab(CulvertProject oCulvertData, double rMidSlab, ref GlobalVariables gv)
		{
			double num = 10.0 / gv.AnalysisModel.rDesignSpan / 12.0;
			int num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(2, 1);
			gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds3 / num;
			if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn3 * gv.AnalysisModel.rDesignSpan * 12.0;
			}
			else
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn5 * gv.AnalysisModel.rDesignSpan * 12.0;
			}
			checked
			{
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(2, 2);
				gv.CriticleSec.rCritSecLocMom[num2] = rMidSlab;
				gv.CriticleSec.rCritSecLocShr[num2] = rMidSlab;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(2, 3);
				gv.CriticleSec.rCritSecLocMom[num2] = rMidSlab;
				gv.CriticleSec.rCritSecLocShr[num2] = rMidSlab;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(2, 4);
				gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds4 / num;
				if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn4 * gv.AnalysisModel.rDesignSpan * 12.0;
				}
				else
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn11 * gv.AnalysisModel.rDesignSpan * 12.0;
				}
			}
		}

		/// <summary>
		/// Only three slots are written: slot 1 with the bottom-slab-side values (ds6, dn2 or
		/// dn10), slot 2 at mid-height and slot 3 with the top-slab-side values (ds5, dn1 or dn7).
		/// </summary>
		private static void StoreCriticalSectionLocation_InteriorWall(CulvertProject oCulvertData, double rMidWall, ref GlobalVariables gv)
		{
			double num = 10.0 / gv.AnalysisModel.rDesignHeight / 12.0;
			int num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(3, 1);
			gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds6 / num;
			if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn2 * gv.AnalysisModel.rDesignHeight * 12.0;
			}
			else
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn10 * gv.AnalysisModel.rDesignHeight * 12.0;
			}
			checked
			{
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(3, 2);
				gv.CriticleSec.rCritSecLocMom[num2] = rMidWall;
				gv.CriticleSec.rCritSecLocShr[num2] = rMidWall;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(3, 3);
				gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds5 / num;
				if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn1 * gv.AnalysisModel.rDesignHeight * 12.0;
				}
				else
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn7 * gv.AnalysisModel.rDesignHeight * 12.0;
				}
			}
		}

		/// <summary>
		/// Slot 1 uses ds7 with dn3 or dn9 and slot 4 uses ds8 with dn4 or dn12; slots 2 and 3 hold
		/// the slab midpoint.
		/// </summary>
		private static void StoreCriticalSectionLocation_BottomSlab(CulvertProject oCulvertData, double rMidSlab, ref GlobalVariables gv)
		{
			double num = 10.0 / gv.AnalysisModel.rDesignSpan / 12.0;
			int num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(4, 1);
			gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds7 / num;
			if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn3 * gv.AnalysisModel.rDesignSpan * 12.0;
			}
			else
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn9 * gv.AnalysisModel.rDesignSpan * 12.0;
			}
			checked
			{
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(4, 2);
				gv.CriticleSec.rCritSecLocMom[num2] = rMidSlab;
				gv.CriticleSec.rCritSecLocShr[num2] = rMidSlab;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(4, 3);
				gv.CriticleSec.rCritSecLocMom[num2] = rMidSlab;
				gv.CriticleSec.rCritSecLocShr[num2] = rMidSlab;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(4, 4);
				gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds8 / num;
				if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn4 * gv.AnalysisModel.rDesignSpan * 12.0;
				}
				else
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn12 * gv.AnalysisModel.rDesignSpan * 12.0;
				}
			}
		}

		/// <summary>
		/// Slots 1 and 3 get the same interior-support values (ds4, dn4 or dn11), slot 2 the
		/// midpoint, and no fourth slot is written.
		/// </summary>
		private static void StoreCriticalSectionLocation_InteriorTopSlab(CulvertProject oCulvertData, double rMidSlab, ref GlobalVariables gv)
		{
			double num = 10.0 / gv.AnalysisModel.rDesignSpan / 12.0;
			int num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(5, 1);
			gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds4 / num;
			if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn4 * gv.AnalysisModel.rDesignSpan * 12.0;
			}
			else
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn11 * gv.AnalysisModel.rDesignSpan * 12.0;
			}
			checked
			{
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(5, 2);
				gv.CriticleSec.rCritSecLocShr[num2] = rMidSlab;
				gv.CriticleSec.rCritSecLocMom[num2] = rMidSlab;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(5, 3);
				gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds4 / num;
				if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn4 * gv.AnalysisModel.rDesignSpan * 12.0;
				}
				else
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn11 * gv.AnalysisModel.rDesignSpan * 12.0;
				}
			}
		}

		/// <summary>
		/// Writes the same values as the interior wall routine, under member index 6.
		/// </summary>
		private static void StoreCriticalSectionLocation_MiddleInteriorWall(CulvertProject oCulvertData, double rMidWall, ref GlobalVariables gv)
		{
			double num = 10.0 / gv.AnalysisModel.rDesignHeight / 12.0;
			int num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(6, 1);
			gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds6 / num;
			if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn2 * gv.AnalysisModel.rDesignHeight * 12.0;
			}
			else
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn10 * gv.AnalysisModel.rDesignHeight * 12.0;
			}
			checked
			{
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(6, 2);
				gv.CriticleSec.rCritSecLocMom[num2] = rMidWall;
				gv.CriticleSec.rCritSecLocShr[num2] = rMidWall;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(6, 3);
				gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds5 / num;
				if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn1 * gv.AnalysisModel.rDesignHeight * 12.0;
				}
				else
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn7 * gv.AnalysisModel.rDesignHeight * 12.0;
				}
			}
		}

		/// <summary>
		/// Slots 1 and 3 both get ds8 with dn4 or dn12, slot 2 the midpoint, and no fourth slot is
		/// written.
		/// </summary>
		private static void StoreCriticalSectionLocation_InteriorBottomSlab(CulvertProject oCulvertData, double rMidSlab, ref GlobalVariables gv)
		{
			double num = 10.0 / gv.AnalysisModel.rDesignSpan / 12.0;
			int num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(7, 1);
			gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds8 / num;
			if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn4 * gv.AnalysisModel.rDesignSpan * 12.0;
			}
			else
			{
				gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn12 * gv.AnalysisModel.rDesignSpan * 12.0;
			}
			checked
			{
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(7, 2);
				gv.CriticleSec.rCritSecLocMom[num2] = rMidSlab;
				gv.CriticleSec.rCritSecLocShr[num2] = rMidSlab;
				num2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(7, 3);
				gv.CriticleSec.rCritSecLocShr[num2] = gv.CriticleSec.ds8 / num;
				if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn4 * gv.AnalysisModel.rDesignSpan * 12.0;
				}
				else
				{
					gv.CriticleSec.rCritSecLocMom[num2] = gv.CriticleSec.dn12 * gv.AnalysisModel.rDesignSpan * 12.0;
				}
			}
		}

		/// <summary>
		/// Turns ds values into integer indices by truncation: ds1, ds4, ds5 and ds8 use (int)(12 −
		/// ds) with k one below, and ds2, ds3, ds6 and ds7 use (int)(ds + 1) with k one above. ds4
		/// and ds8 also feed n9 and n10 in the second form. Only n1 and k1 are clamped to at least
		/// 1, and in this checked block a value outside int range throws OverflowException.
		/// </summary>
		private static void SetCriticalSectionInterpolationData(ref GlobalVariables gv)
		{
			checked
			{
				// Example: ds1 ≈ 0.333 gives (int)11.667 = 11, so n1 = 11, k1 = 10 and later fn1 =
				// 1.
				gv.CriticleSec.n1 = (int)(12.0 - gv.CriticleSec.ds1);
				gv.CriticleSec.n1 = Math.Max(gv.CriticleSec.n1, 1);
				gv.CriticleSec.k1 = gv.CriticleSec.n1 - 1;
				gv.CriticleSec.k1 = Math.Max(gv.CriticleSec.k1, 1);
				// Example: ds2 = 0 (bottom slab not FullBottomSlab) gives n2 = 1, k2 = 2; ds2 =
				// 1.5 gives n2 = 2, k2 = 3.
				gv.CriticleSec.n2 = (int)(gv.CriticleSec.ds2 + 1.0);
				gv.CriticleSec.k2 = gv.CriticleSec.n2 + 1;
				gv.CriticleSec.n3 = (int)(gv.CriticleSec.ds3 + 1.0);
				gv.CriticleSec.k3 = gv.CriticleSec.n3 + 1;
				gv.CriticleSec.n4 = (int)(12.0 - gv.CriticleSec.ds4);
				gv.CriticleSec.k4 = gv.CriticleSec.n4 - 1;
				gv.CriticleSec.n5 = (int)(12.0 - gv.CriticleSec.ds5);
				gv.CriticleSec.k5 = gv.CriticleSec.n5 - 1;
				gv.CriticleSec.n6 = (int)(gv.CriticleSec.ds6 + 1.0);
				gv.CriticleSec.k6 = gv.CriticleSec.n6 + 1;
				gv.CriticleSec.n7 = (int)(gv.CriticleSec.ds7 + 1.0);
				gv.CriticleSec.k7 = gv.CriticleSec.n7 + 1;
				gv.CriticleSec.n8 = (int)(12.0 - gv.CriticleSec.ds8);
				gv.CriticleSec.k8 = gv.CriticleSec.n8 - 1;
				gv.CriticleSec.n9 = (int)(gv.CriticleSec.ds4 + 1.0);
				gv.CriticleSec.k9 = gv.CriticleSec.n9 + 1;
				gv.CriticleSec.n10 = (int)(gv.CriticleSec.ds8 + 1.0);
				gv.CriticleSec.k10 = gv.CriticleSec.n10 + 1;
				// fn = 12 − n for the (12 − ds) group, and fk = k − 1, which equals n, for the (ds
				// + 1) group.
				gv.CriticleSec.fn1 = 12 - gv.CriticleSec.n1;
				gv.CriticleSec.fk2 = gv.CriticleSec.k2 - 1;
				gv.CriticleSec.fk3 = gv.CriticleSec.k3 - 1;
				gv.CriticleSec.fn4 = 12 - gv.CriticleSec.n4;
				gv.CriticleSec.fn5 = 12 - gv.CriticleSec.n5;
				gv.CriticleSec.fk6 = gv.CriticleSec.k6 - 1;
				gv.CriticleSec.fk7 = gv.CriticleSec.k7 - 1;
				gv.CriticleSec.fn8 = 12 - gv.CriticleSec.n8;
				gv.CriticleSec.fk9 = gv.CriticleSec.k9 - 1;
				gv.CriticleSec.fk10 = gv.CriticleSec.k10 - 1;
			}
		}

		/// <summary>
		/// Exposes the private end-of-haunch shear routine; it sets only ds1–ds8, with no store or
		/// interpolation step afterward.
		/// </summary>
		public static void TESTING_ShearCriticalSections_EndOfHaunch(int nBoxes, double TopHaunchX, double TopHaunchY, double BottomHaunchX, double BottomHaunchY, ref GlobalVariables gv)
		{
			Locations.ShearCriticalSections_EndOfHaunch(nBoxes, TopHaunchX, TopHaunchY, BottomHaunchX, BottomHaunchY, ref gv);
		}

		/// <summary>
		/// Exposes the private face-of-support shear routine; as with the other wrapper, only the
		/// ds fields are written.
		/// </summary>
		public static void TESTING_ShearCriticalSections_FaceOfSupport(int nBoxes, BottomSlabSupportTypes BottomSlabSupport, ref GlobalVariables gv)
		{
			Locations.ShearCriticalSections_FaceOfSupport(nBoxes, BottomSlabSupport, ref gv);
		}
	}
}
