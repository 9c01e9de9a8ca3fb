/*
 * Computes effective depths to reinforcement (Ds) and shear depths (Dv) for the members of a box
 * culvert at numbered critical sections. SetDsForCriticalSection first loads the member thickness,
 * phi factor and a base rDs into gv.AnalysisModel and gv.Analysis. It then dispatches on the
 * member number to a SetDs_ helper, which calls a CalculateDs_ routine and stores the result in
 * gv.CriticleSec.rDsCritSec. The SetDv_ methods read the rMemberThick and rDs left by that first
 * step, so they depend on it having run for the same member. RecalculateDsAtDvLocation repeats the
 * Ds dispatch at an arbitrary location and returns the value instead of storing it; every haunch
 * adjustment adds a linear taper that equals the haunch depth at the wall centerline offset and
 * falls to zero at the haunch end.
 */
using System;

namespace SolmeVan.Critical_Sections
{
	/// <summary>
	/// Member numbers used in every dispatch below: 1 exterior wall, 2 and 5 top slabs, 3 and 6
	/// interior walls, 4 and 7 bottom slabs. Critical section 2 is the one measured to the
	/// interior-face cover.
	/// </summary>
	public static class DepthToReinforcemnt
	{
		/// <summary>
		/// The model fields are written before the section value so that later Dv calls for this
		/// member see the matching thickness and rDs. A member number outside 1 to 7 changes
		/// neither the model fields nor rDsCritSec.
		/// </summary>
		public static void SetDsForCriticalSection(int iCurrMem, int iCritSec, CulvertProject CP, ref GlobalVariables gv)
		{
			// Sets the gv.AnalysisModel.rDs property and gv AnalysisModel.rMemberThick property, and gv.Analysis.rPhiFactor
			SetDsInAnalysisModel(CP, ref gv, iCurrMem, iCritSec);

			// Determines if corner bars are needed in exterior walls and extterior slabs
			bool includeBottomCornerBars = CP.CulvertDesignType != CulvertDesignTypes.Three_Sided
				&& CP.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided
				&& CP.IncludeBottomCornerBars;
			// Unlike the bottom flag, the top corner bar flag is taken from the project as it
			// stands for every design type, three-sided ones included.
			bool includeTopCornerBars = (bool)CP.IncludeTopCornerBars;

			// Sets the gv.CriticleSec.rDsCritSec given the iCurrMem, iCritSec indexes
			if (iCurrMem == 1)
				SetDs_ExtWalls(CP.ReinforcementType, iCurrMem, iCritSec, CP.Reinforcement.SpecType, CP.ClearHeight, includeBottomCornerBars, includeTopCornerBars, ref gv);
			else if (iCurrMem == 2)
				SetDs_ExtTopSlab(CP, iCurrMem, iCritSec, includeTopCornerBars, ref gv);
			else if (iCurrMem == 3 || iCurrMem == 6)
				SetDs_IntWalls(CP.ReinforcementType, iCurrMem, iCritSec, CP.Reinforcement.SpecType, ref gv);
			else if (iCurrMem == 4)
				SetDs_ExtBottomSlab(CP, iCurrMem, iCritSec, includeBottomCornerBars, ref gv);
			else if (iCurrMem == 5)
				SetDs_IntTopSlab(CP, iCurrMem, iCritSec, ref gv);
			else if (iCurrMem == 7)
				SetDs_IntBottomSlab(CP, iCurrMem, iCritSec, ref gv);
		}

		/// <summary>
		/// The stored moment location of the section is passed on as the position along the slab,
		/// so any haunch taper is evaluated at that point. Haunch depth counts here when the
		/// project setting is All or Flexure; the shear-side methods test All or Shear instead.
		/// </summary>
		private static void SetDs_ExtTopSlab(CulvertProject oCulvertData, int iCurrMem, int iCritSec, bool includeTopCornerBars, ref GlobalVariables gv)
		{
			// Find the rCritSecLocMom for the critical section
			int index = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			double rCritSecLocMom = gv.CriticleSec.rCritSecLocMom[index];
			// Use haunches for specific critical sections
			bool includeHaunches = oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.All
				|| oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.Flexure;
			// calculate Ds for critical section
			double rDsCritSec = CalculateDs_ExtTopSlab(rCritSecLocMom, iCritSec, includeHaunches, oCulvertData, includeTopCornerBars, gv);
			// set Ds in gv
			int index2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			// Both index computations use the same arguments, so the result goes back into the
			// slot the location was read from.
			gv.CriticleSec.rDsCritSec[index2] = rDsCritSec;
		}

		/// <summary>
		/// Same read, compute and store pattern as the exterior top slab. The interior wall
		/// thickness is passed as the wall whose half thickness sets where the top haunch starts.
		/// </summary>
		private static void SetDs_IntTopSlab(CulvertProject oCulvertData, int iCurrMem, int iCritSec, ref GlobalVariables gv)
		{
			// Find the rCritSecLocMom for the critical section
			int index = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			double rCritSecLocMom = gv.CriticleSec.rCritSecLocMom[index];
			// Use haunches for specific critical sections
			bool includeHaunches = oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.All
				|| oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.Flexure;
			// calculate Ds for critical section
			double rDsCritSec = CalculateDs_IntTopSlab(oCulvertData.ReinforcementType, oCulvertData.Reinforcement.SpecType, rCritSecLocMom, iCritSec, includeHaunches, oCulvertData.TopHaunchX, oCulvertData.TopHaunchY, gv.AnalysisModel.rCalcIntThick, gv.AnalysisModel.rCalcTopThick, gv.Conc.rCoverTop, gv.Conc.rCoverIntTop, gv.Steel.hafbar, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
			// set Ds in gv
			int index2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			gv.CriticleSec.rDsCritSec[index2] = rDsCritSec;
		}

		/// <summary>
		/// Passes the bottom slab thickness, both bottom covers, rFishBot, the box count and the
		/// bottom corner flag. CalculateDs_ExtBottomSlab picks the governing bar and haunch origin
		/// from these.
		/// </summary>
		private static void SetDs_ExtBottomSlab(CulvertProject oCulvertData, int iCurrMem, int iCritSec, bool includeBottomCornerBars, ref GlobalVariables gv)
		{
			// Find the rCritSecLocMom for the critical section
			int index = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			double rCritSecLocMom = gv.CriticleSec.rCritSecLocMom[index];
			// Use haunches for specific critical sections
			bool includeHaunches = oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.All
				|| oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.Flexure;
			double rDsCritSec = 0;
			// calculate Ds for critical section
			rDsCritSec = CalculateDs_ExtBottomSlab(oCulvertData.ReinforcementType, rCritSecLocMom, iCritSec, oCulvertData.NumberOfBoxes, includeHaunches, oCulvertData.Reinforcement.SpecType, gv.AnalysisModel.rCalcBotThick, gv.Conc.rCoverBot, gv.Conc.rCoverIntBot, gv.Steel.hafbar, gv.AnalysisModel.rFishBot, oCulvertData.ClearSpan, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, gv.AnalysisModel.rCalcExtThick, gv.AnalysisModel.rCalcIntThick, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList, includeBottomCornerBars);
			// set Ds in gv
			int index2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			gv.CriticleSec.rDsCritSec[index2] = rDsCritSec;
		}

		/// <summary>
		/// The exterior wall thickness is passed as the haunch origin for the interior bottom slab,
		/// matching what RecalculateDsAtDvLocation passes for the same routine.
		/// </summary>
		private static void SetDs_IntBottomSlab(CulvertProject oCulvertData, int iCurrMem, int iCritSec, ref GlobalVariables gv)
		{
			// Find the rCritSecLocMom for the critical section
			int index = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			double rCritSecLocMom = gv.CriticleSec.rCritSecLocMom[index];
			// Use haunches for specific critical sections
			bool includeHaunches = oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.All
				|| oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.Flexure;
			// calculate Ds for critical section
			double rDsCritSec = CalculateDs_IntBottomSlab(rCritSecLocMom, iCritSec, includeHaunches, oCulvertData.Reinforcement.SpecType, oCulvertData.ReinforcementType, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, gv.AnalysisModel.rCalcExtThick, gv.Steel.hafbar, gv.Conc.rCoverIntBot, gv.Conc.rCoverBot, gv.AnalysisModel.rCalcBotThick, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
			// set Ds in gv
			int index2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			gv.CriticleSec.rDsCritSec[index2] = rDsCritSec;
		}

		/// <summary>
		/// The master size and spacing lists are passed by ref because CalculateDs_ExtWalls may
		/// write defaults into slot 6. Such a write changes the shared gv.Steel lists for every
		/// later call.
		/// </summary>
		private static void SetDs_ExtWalls(ReinforcementTypes ReinfType, int iCurrMem, int iCritSec, string ReinfSpec, double ClearHeight, bool includeBottomCornerBars, bool includeTopCornerBars, ref GlobalVariables gv)
		{
			double rDsCritSec = CalculateDs_ExtWalls(ReinfType, iCritSec, ReinfSpec, gv.AnalysisModel.rCalcExtThick, gv.Conc.rCoverExt, gv.Conc.rCoverInt, gv.Steel.hafbar, ClearHeight, includeBottomCornerBars, includeTopCornerBars, ref gv.Steel.iMasterRebarSizeList, ref gv.Steel.rMasterRebarSpacingList);
			int index = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			gv.CriticleSec.rDsCritSec[index] = rDsCritSec;
		}

		/// <summary>
		/// Interior walls take their bar from slot 8 of the master lists for every section.
		/// iCritSec only picks where the value is stored, so all sections of members 3 and 6 get
		/// the same Ds.
		/// </summary>
		private static void SetDs_IntWalls(ReinforcementTypes ReinfType, int iCurrMem, int iCritSec, string ReinfSpec, ref GlobalVariables gv)
		{
			double rDsCritSec = CalculateDs_IntWalls(gv.AnalysisModel.rCalcIntThick, gv.Conc.rCoverInt, gv.Steel.hafbar, ReinfType, ReinfSpec, gv.Steel.iMasterRebarSizeList[8], gv.Steel.rMasterRebarSpacingList[8]);
			int index = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
			gv.CriticleSec.rDsCritSec[index] = rDsCritSec;
		}

		/// <summary>
		/// Each member type gets its calculated thickness, the phi factor from its own PM diagram
		/// setting, and a base rDs of thickness minus cover. For example, a top slab 12 thick with
		/// rCoverTop 2 gives rDs 10. No bar size enters this base value.
		/// </summary>
		private static void SetDsInAnalysisModel(CulvertProject oCulvertData, ref GlobalVariables gv, int iCurrMem, int iCritSec)
		{
			// Section 2 of a slab is measured to the interior-face cover (rCoverIntTop here);
			// every other section uses the outer cover.
			if (iCurrMem == 2 || iCurrMem == 5)  // top slab
			{
				gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcTopThick;
				gv.Analysis.rPhiFactor = oCulvertData.PMDiagramSlabs;
				if (iCritSec == 2)
					gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverIntTop;
				else
					gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverTop;
			}
			else if (iCurrMem == 4 || iCurrMem == 7) // bottom slab
			{
				gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcBotThick;
				gv.Analysis.rPhiFactor = oCulvertData.PMDiagramSlabs;
				if (iCritSec == 2)
					gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverIntBot;
				else
					gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverBot;
			}
			else if (iCurrMem == 1) // exterior wall
			{
				// For the exterior wall, section 2 uses the interior cover rCoverInt and all other
				// sections the exterior cover rCoverExt.
				gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcExtThick;
				gv.Analysis.rPhiFactor = oCulvertData.PMDiagramExteriorWalls;
				if (iCritSec == 2)
					gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
				else
					gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverExt;
			}
			else if (iCurrMem == 3 || iCurrMem == 6) // interior wall
			{
				// Interior walls use rCoverInt for every section, consistent with SetDs_IntWalls
				// ignoring the section number.
				gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcIntThick;
				gv.Analysis.rPhiFactor = oCulvertData.PMDiagramInteriorWalls;
				gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
			}
		}

		/// <summary>
		/// Returns Dv for a bottom slab at the given location. It relies on rMemberThick and rDs
		/// already set for a bottom slab by SetDsInAnalysisModel. The base depth is the member
		/// thickness plus rFishBot, before any haunch is added.
		/// </summary>
		public static double SetDv_BottomSlabs(double location, double Adv, CulvertProject oCulvertData, ref GlobalVariables gv, int iCurrMem, int iCritSec)
		{
			// Set the initial Dv for the main section of the tapered wall
			Double dvWasTapered = gv.AnalysisModel.rMemberThick + gv.AnalysisModel.rFishBot;
			Double dv = dvWasTapered;

			//For Settlement Rod Barrels, dv's applied at the wall face. Findthe dv at the face.
			if (oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.All || oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.Shear)
			{
				// The haunch taper is considered only for sections 1 and 4 of any bottom slab and
				// for every section of member 7; other sections keep the base depth.
				if(iCritSec == 1 || iCritSec == 4 || iCurrMem == 7)
				{
					//  Settlement Rod Barrels: Bottom Haunches don't extend to the interior wall of top slab and there is no Top Haunch
					//  Pullout Unit Span Slabs: Bottom Haunches extend to the interior wall and there is no Top Haunch
					if ((iCurrMem == 4 && iCritSec == 4 && oCulvertData.NumberOfBoxes > 1) || iCurrMem == 7)
					{
						// The taper applies only short of the haunch end. Location counts from the
						// wall centerline, which is why half the wall thickness is subtracted
						// below. A zero BottomHaunchX leaves the slope at zero, so the full
						// BottomHaunchY is added everywhere inside the range.
						if (location < (oCulvertData.BottomHaunchX + oCulvertData.InteriorWallThickness / 2))
						{
							double dBottomHaunchSlope = 0;
							if (oCulvertData.BottomHaunchX != 0)
							{
								dBottomHaunchSlope = oCulvertData.BottomHaunchY / oCulvertData.BottomHaunchX;
							}
							double topHaunchLocation = location - (oCulvertData.InteriorWallThickness / 2);
							// Example: wall 12, BottomHaunchX 12, BottomHaunchY 6, location 9
							// gives slope 0.5 and offset 3, so 6 − 1.5 = 4.5 is added.
							dvWasTapered += -dBottomHaunchSlope * topHaunchLocation + oCulvertData.BottomHaunchY;
						}
					}
					else
					{
						if (location < (oCulvertData.BottomHaunchX + oCulvertData.ExteriorWallThickness / 2))
						{
							double dBottomHaunchSlope = 0;
							if (oCulvertData.BottomHaunchX != 0)
							{
								dBottomHaunchSlope = oCulvertData.BottomHaunchY / oCulvertData.BottomHaunchX;
							}
							double topHaunchLocation = location - (oCulvertData.ExteriorWallThickness / 2);
							dvWasTapered += -dBottomHaunchSlope * topHaunchLocation + oCulvertData.BottomHaunchY;
						}
					}
				}
			}
			// Takes the larger of 0.9 rDs and 0.72 times the possibly tapered depth. For example,
			// rDs 10 and depth 12 give max(9, 8.64) = 9.
			dv = Math.Max(0.9 * gv.AnalysisModel.rDs, 0.72 * dvWasTapered);
			// Only a positive Adv can raise dv further. With rDs 10 and Adv 1, rDs − Adv/2 = 9.5
			// replaces 9.
			if (Adv > 0)
				dv = Math.Max(gv.AnalysisModel.rDs - Adv / 2, dv); // Eq 5.8.2.9
			return dv;
		}

		/// <summary>
		/// Top-slab version of SetDv_BottomSlabs. The base depth is the thickness alone, with no
		/// rFishBot term, and it relies on SetDsInAnalysisModel having set a top slab.
		/// </summary>
		public static double SetDv_TopSlabs(int iCurrMem, int iCritSec, double location, double Adv, CulvertProject oCulvertData, ref GlobalVariables gv)
		{
			// Set the initial Dv for the main section of the tapered wall
			Double dvWasTapered = gv.AnalysisModel.rMemberThick;
			Double dv = dvWasTapered;

			Double rDsTrue = gv.AnalysisModel.rDs;

			//For Three Side Structures dv's applied at the wall face. Findthe dv at the face.
			if (oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.All || oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.Shear)
			{
				// Section 2 never gets a taper. Otherwise sections 1 and 4 of either top slab, and
				// every remaining section of member 5, do.
				if (iCritSec != 2 && (iCritSec == 1 || iCritSec == 4 || iCurrMem == 5))
				{
					//	Settlement Rod Barrels: Top Haunches don't extend to the interior wall of top slab and there is no Top Haunch
					//	Pullout Unit Span Slabs: Top Haunches extend to the interior wall and there is no Top Haunch
					if ((iCurrMem == 2 && iCritSec == 4 && oCulvertData.NumberOfBoxes > 1) || iCurrMem == 5)
					{
						if (location < (oCulvertData.TopHaunchX + oCulvertData.InteriorWallThickness / 2))
						{
							double dTopHaunchSlope = 0;
							if (oCulvertData.TopHaunchX != 0)
							{
								dTopHaunchSlope = oCulvertData.TopHaunchY / oCulvertData.TopHaunchX;
							}
							double topHaunchLocation = location - (oCulvertData.InteriorWallThickness / 2);
							// Same linear taper as the bottom slab: TopHaunchY at the wall face
							// offset, falling to zero at TopHaunchX beyond it.
							dvWasTapered += -dTopHaunchSlope * topHaunchLocation + oCulvertData.TopHaunchY;
						}
					}
					else
					{
						if (location < (oCulvertData.TopHaunchX + oCulvertData.ExteriorWallThickness / 2))
						{
							double dTopHaunchSlope = 0;
							if (oCulvertData.TopHaunchX != 0)
							{
								dTopHaunchSlope = oCulvertData.TopHaunchY / oCulvertData.TopHaunchX;
							}
							double topHaunchLocation = location - (oCulvertData.ExteriorWallThickness / 2);
							dvWasTapered += -dTopHaunchSlope * topHaunchLocation + oCulvertData.TopHaunchY;
						}
					}
				}
			}
			// Same 0.9 rDs against 0.72 depth rule as the bottom slabs, using the rDs captured
			// before any taper.
			dv = Math.Max(0.9 * rDsTrue, 0.72 * dvWasTapered);
			if (Adv > 0)
				dv = Math.Max(rDsTrue - Adv / 2, dv); // Eq 5.8.2.9
			return dv;
		}

		/// <summary>
		/// Walls use no haunch or location: dv comes from the model thickness and rDs set for the
		/// current wall. Here any nonzero Adv, negative included, enters the comparison, unlike the
		/// slab versions which test Adv &gt; 0.
		/// </summary>
		public static double SetDv_Walls(double Adv, ref GlobalVariables gv)
		{
			var dv = gv.AnalysisModel.rMemberThick;
			dv = Math.Max(0.9 * gv.AnalysisModel.rDs, 0.72 * dv);
			if (Adv != 0)
				dv = Math.Max(gv.AnalysisModel.rDs - Adv / 2, dv);  //  Eq 5.8.2.9
			return dv;
		}

		/// <summary>
		/// Fills one Dv per member type from thickness and cover. When haunches count for shear, it
		/// then replaces only the top and bottom slab values according to where the shear critical
		/// section is taken. Wall values are never haunch-adjusted.
		/// </summary>
		public static void CalculateDv(out double rDvExt, out double rDvTop, out double rDvInt, out double rDvBot, SpecificationTypes Specification, HaunchDepthForCriticalSections UseHaunches, ShearCriticalSectionLocations CSlocation,
			double TopHaunchX, double TopHaunchY, double CoverInteriorTop,
			double BottomHaunchX, double BottomHaunchY, double CoverInteriorBottom,
			double rCalcExtThick, double rCalcTopThick, double rCalcBotThick, double rCalcIntThk, double rCoverTop, double rCoverExt, double rCoverInt, double rCoverBot)
		{
			FindDvForEachMember(out rDvExt, out rDvTop, out rDvInt, out rDvBot, Specification, rCalcExtThick, rCalcTopThick, rCalcIntThk, rCalcBotThick, rCoverExt, rCoverTop, rCoverInt, rCoverBot);
			if (UseHaunches == HaunchDepthForCriticalSections.All || UseHaunches == HaunchDepthForCriticalSections.Shear)
			{
				// dvBeyondSupport searches for the point one dv from the face, using the exterior
				// wall thickness for both slabs. FaceOfSupport uses the full haunch depth
				// directly. Any other location setting keeps the base values from
				// FindDvForEachMember.
				if (CSlocation == ShearCriticalSectionLocations.dvBeyondSupport)
				{
					// Dv from 5.8.2.9 for Haunches
					rDvTop = SolveForDv(rCalcExtThick, rCalcTopThick, TopHaunchX, TopHaunchY, CoverInteriorTop);
					rDvBot = SolveForDv(rCalcExtThick, rCalcBotThick, BottomHaunchX, BottomHaunchY, CoverInteriorBottom);
				}
				else if (CSlocation == ShearCriticalSectionLocations.FaceOfSupport)
				{
					// The shear is checked at the face of a support.  Dv is calculated similarly to that for the Perform3D interface.
					rDvTop = DvAtFaceOfSupport(rCalcTopThick, TopHaunchY, CoverInteriorTop);
					rDvBot = DvAtFaceOfSupport(rCalcBotThick, BottomHaunchY, CoverInteriorBottom);
				}
			}
		}
		/// <summary>
		/// Mirrors SetDsForCriticalSection's dispatch but evaluates Ds at a caller-supplied
		/// location and returns it without touching gv.CriticleSec. Haunch depth here follows the
		/// shear setting (All or Shear).
		/// </summary>
		public static double RecalculateDsAtDvLocation(double location, CulvertProject oCulvertData, GlobalVariables gv, int iCurrMem, int iCritSec)
		{
			// Corner bar flags are derived exactly as in SetDsForCriticalSection, so both paths
			// choose the same outer bars.
			var includeHaunches = oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.All || oCulvertData.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.Shear;
			// Determines if corner bars are needed in exterior walls and extterior slabs
			bool includeBottomCornerBars = oCulvertData.CulvertDesignType != CulvertDesignTypes.Three_Sided
				&& oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided
				&& oCulvertData.IncludeBottomCornerBars;
			bool includeTopCornerBars = (bool)oCulvertData.IncludeTopCornerBars;

			// Members 3 and 6 give the same interior-wall value. Any member number not matched
			// here, 7 or otherwise, falls through to the interior bottom slab routine.
			if (iCurrMem == 1)
				return CalculateDs_ExtWalls(oCulvertData.ReinforcementType, iCritSec, oCulvertData.Reinforcement.SpecType, gv.AnalysisModel.rCalcExtThick, gv.Conc.rCoverExt, gv.Conc.rCoverInt, gv.Steel.hafbar, oCulvertData.ClearHeight, includeBottomCornerBars, includeTopCornerBars, ref gv.Steel.iMasterRebarSizeList, ref gv.Steel.rMasterRebarSpacingList);
			else if (iCurrMem == 2)
				return CalculateDs_ExtTopSlab(location, iCritSec, includeHaunches, oCulvertData, includeTopCornerBars, gv);
			else if (iCurrMem == 3)
				return CalculateDs_IntWalls(gv.AnalysisModel.rCalcIntThick, gv.Conc.rCoverInt, gv.Steel.hafbar, oCulvertData.ReinforcementType, oCulvertData.Reinforcement.SpecType, gv.Steel.iMasterRebarSizeList[8], gv.Steel.rMasterRebarSpacingList[8]);
			else if (iCurrMem == 4)
			{
				// Section 3 of member 4 is evaluated with the interior bottom slab routine, whose
				// haunch is measured from the exterior wall. Other sections of member 4 go through
				// CalculateDs_ExtBottomSlab.
				if (iCritSec == 3)
					return CalculateDs_IntBottomSlab(location, iCritSec, includeHaunches, oCulvertData.Reinforcement.SpecType, oCulvertData.ReinforcementType, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, gv.AnalysisModel.rCalcExtThick, gv.Steel.hafbar, gv.Conc.rCoverIntBot, gv.Conc.rCoverBot, gv.AnalysisModel.rCalcBotThick, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
				else
					return CalculateDs_ExtBottomSlab(oCulvertData.ReinforcementType, location, iCritSec, oCulvertData.NumberOfBoxes, includeHaunches, oCulvertData.Reinforcement.SpecType, gv.AnalysisModel.rCalcBotThick, gv.Conc.rCoverBot, gv.Conc.rCoverIntBot, gv.Steel.hafbar, gv.AnalysisModel.rFishBot, oCulvertData.ClearSpan, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, gv.AnalysisModel.rCalcExtThick, gv.AnalysisModel.rCalcIntThick, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList, includeBottomCornerBars);
			}
			else if (iCurrMem == 5)
				return CalculateDs_IntTopSlab(oCulvertData.ReinforcementType, oCulvertData.Reinforcement.SpecType, location, iCritSec, includeHaunches, oCulvertData.TopHaunchX, oCulvertData.TopHaunchY, gv.AnalysisModel.rCalcIntThick, gv.AnalysisModel.rCalcTopThick, gv.Conc.rCoverTop, gv.Conc.rCoverIntTop, gv.Steel.hafbar, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
			else if (iCurrMem == 6)
				return CalculateDs_IntWalls(gv.AnalysisModel.rCalcIntThick, gv.Conc.rCoverInt, gv.Steel.hafbar, oCulvertData.ReinforcementType, oCulvertData.Reinforcement.SpecType, gv.Steel.iMasterRebarSizeList[8], gv.Steel.rMasterRebarSpacingList[8]);
			else
				return CalculateDs_IntBottomSlab(location, iCritSec, includeHaunches, oCulvertData.Reinforcement.SpecType, oCulvertData.ReinforcementType, oCulvertData.BottomHaunchX, oCulvertData.BottomHaunchY, gv.AnalysisModel.rCalcExtThick, gv.Steel.hafbar, gv.Conc.rCoverIntBot, gv.Conc.rCoverBot, gv.AnalysisModel.rCalcBotThick, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
		}

		/// <summary>
		/// The STND, AREMA and CHBDC specifications take Dv as thickness minus cover for each
		/// member type. Every other specification takes the larger of 0.9 times that and 0.72 times
		/// the thickness.
		/// </summary>
		private static void FindDvForEachMember(out double rDvExt, out double rDvTop, out double rDvInt, out double rDvBot, SpecificationTypes spec, double rCalcExtThick, double rCalcTopThick, double rCalcIntThick, double rCalcBotThick, double rCoverExt, double rCoverTop, double rCoverInt, double rCoverBot)
		{
			if (CulvertProject.IsSpecificationSTND(spec) || CulvertProject.IsSpecificationAREMA(spec) || CulvertProject.IsSpecificationCHBDC(spec))
			{
				rDvExt = rCalcExtThick - rCoverExt;
				rDvTop = rCalcTopThick - rCoverTop;
				rDvInt = rCalcIntThick - rCoverInt;
				rDvBot = rCalcBotThick - rCoverBot;
			}
			else
			{
				// Example: thickness 12, cover 2 gives max(0.9 × 10, 0.72 × 12) = max(9, 8.64) =
				// 9.
				rDvExt = Math.Max(0.9 * (rCalcExtThick - rCoverExt), 0.72 * rCalcExtThick);
				rDvTop = Math.Max(0.9 * (rCalcTopThick - rCoverTop), 0.72 * rCalcTopThick);
				rDvInt = Math.Max(0.9 * (rCalcIntThick - rCoverInt), 0.72 * rCalcIntThick);
				rDvBot = Math.Max(0.9 * (rCalcBotThick - rCoverBot), 0.72 * rCalcBotThick);
			}
		}

		/// <summary>
		/// Bisects for the distance from the wall face, measured along the haunch, where the dv
		/// location (half the wall plus that distance) equals the member depth there (slab plus
		/// haunch depth). That depth then feeds the usual 0.9 d against 0.72 h rule.
		/// </summary>
		private static double SolveForDv(double WallThk, double SlabThk, double hx, double hy, double cover)
		{
			//This an iterative solution for the distance from the wall face to the Dv location.
			//see 5.8.2.9 and CED 171r-f3 comment 309b for explanation of the terms.

			if (SlabThk == 0)
				return 0.9 * (SlabThk - cover); // This should not normally be reached, but return a usable value.
			// The search starts at the haunch midpoint, and the first step is half the haunch
			// length.
			double dh = hx / 2, distFaceToCenterOfHaunch = hx / 2;
			double distFaceToDvLocation = WallThk / 2 + distFaceToCenterOfHaunch;
			double distFaceToDepthLocation = SlabThk + HaunchDepthAtLocation(hx, hy, distFaceToCenterOfHaunch);

			int counter = 0;
			// The loop runs until the two distances agree within 0.01.
			while (Math.Abs(distFaceToDvLocation - distFaceToDepthLocation) > 0.01 || dh < 1E-10)
			{
				// The step halves on each pass. The point moves toward the face when the dv
				// location lies beyond the depth, and away from it otherwise.
				dh = dh / 2;
				if (distFaceToDvLocation > distFaceToDepthLocation)
					distFaceToCenterOfHaunch = distFaceToCenterOfHaunch - dh;
				else
					distFaceToCenterOfHaunch = distFaceToCenterOfHaunch + dh;

				distFaceToDvLocation = WallThk / 2 + distFaceToCenterOfHaunch;
				distFaceToDepthLocation = SlabThk + HaunchDepthAtLocation(hx, hy, distFaceToCenterOfHaunch);

				counter++;
				// After 16 passes without convergence it returns 0.9 × (SlabThk − cover) without
				// the 0.72 comparison.
				if (counter > 15)
					return 0.9 * (SlabThk - cover); // ~0.01 should be close enough
			}
			// Example: SlabThk 12, cover 2, converged depth 15 gives max(9, 10.8) = 10.8.
			double dv = Math.Max(0.9 * (SlabThk - cover), 0.72 * distFaceToDepthLocation);
			return dv;
		}

		/// <summary>
		/// Uses the full haunch depth at the face with no search. Example: SlabThk 12, hy 6, cover
		/// 2 gives max(0.9 × 10, 0.72 × 18) = 12.96.
		/// </summary>
		private static double DvAtFaceOfSupport(double SlabThk, double hy, double cover)
		{
			// duh -v for distance from face of support
			var duh = 0.9 * (SlabThk - cover);    // d-v
			var ha = 0.72 * (SlabThk + hy);			// h-a
			return Math.Max(duh, ha);
		}
		/// <summary>
		/// Depth of a straight haunch at distance loc from the face: hy at loc 0, falling to zero
		/// at loc hx. Example: hx 12, hy 6, loc 3 gives m 0.5, y −4.5, result 4.5.
		/// </summary>
		private static double HaunchDepthAtLocation(double hx, double hy, double loc)
		{
			var m = hy / hx;
			var b = -hy;
			var y = m * loc + b;
			return -y;
		}

		// Ds calcs
		private static double CalculateDs_ExtTopSlab(double location, int CriticalSection, bool IncludeHaunches, CulvertProject oCulvertData, bool includeTopCornerBars, GlobalVariables gv)
		{
			// Slot 0 of the master size list is the top corner bar and slot 2 the top outer bar;
			// slot 1 is used for the interior-face section 2. rbCritThkSec collects the value that
			// the haunch step may still raise.
			string ReinfSpec = oCulvertData.Reinforcement.SpecType;
			var rbCritThkSec = 0.0;
			if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
			{
				// Sections 1 and 4 sit at the walls, so the outer bar there is the corner bar when
				// top corner bars are used and slot 2 otherwise.
				if (CriticalSection == 1 || CriticalSection == 4)
				{
					var cornerbar = 0.0;
					if (includeTopCornerBars)
						cornerbar = ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[0], ReinfSpec);
					else
						cornerbar = ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[2], ReinfSpec);
					// Depth is thickness − cover + hafbar − half the bar diameter. For example, 12
					// − 2 + hafbar − 0.25 for a 0.5 diameter bar.
					rbCritThkSec = gv.AnalysisModel.rCalcTopThick - gv.Conc.rCoverTop + gv.Steel.hafbar - cornerbar / 2;
				}
				else if (CriticalSection == 2)
					return gv.AnalysisModel.rCalcTopThick - gv.Conc.rCoverIntTop + gv.Steel.hafbar - ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[1], ReinfSpec) / 2;
				else if (CriticalSection == 3)
					return gv.AnalysisModel.rCalcTopThick - gv.Conc.rCoverTop + gv.Steel.hafbar - ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[2], ReinfSpec) / 2;
				else
				{
					// Sections other than 1 to 4 depend on span. At ClearSpan 5 or more a zero
					// slot 2 size leaves plain thickness minus cover; otherwise slot 2 is used.
					// Shorter spans use slot 0.
					if (oCulvertData.ClearSpan >= 5)
					{
						if (gv.Steel.iMasterRebarSizeList[2] == 0)
							rbCritThkSec = gv.AnalysisModel.rCalcTopThick - gv.Conc.rCoverTop;
						else
							rbCritThkSec = gv.AnalysisModel.rCalcTopThick - gv.Conc.rCoverTop + gv.Steel.hafbar - ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[2], ReinfSpec) / 2;
					}
					else
						rbCritThkSec = gv.AnalysisModel.rCalcTopThick - gv.Conc.rCoverTop + gv.Steel.hafbar - ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[0], ReinfSpec) / 2;
				}
			}
			else    // Using Mesh instead of bars
			{
				// Every mesh section falls through to the haunch step below, while rebar sections
				// 2 and 3 have already returned.
				if (CriticalSection == 1 || CriticalSection == 4)
				{
					BarList barType = includeTopCornerBars ? BarList.A1 : BarList.A300;
					rbCritThkSec = CalculateDsForMesh(barType, gv.AnalysisModel.rCalcTopThick, gv.Conc.rCoverTop, oCulvertData.Reinforcement.SpecType, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList, gv.Steel.hafbar);
				}
				else if (CriticalSection == 2)
					rbCritThkSec = CalculateDsForMesh(BarList.A100, gv.AnalysisModel.rCalcTopThick, gv.Conc.rCoverIntTop, oCulvertData.Reinforcement.SpecType, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList, gv.Steel.hafbar);
				else if (CriticalSection == 3)
					rbCritThkSec = CalculateDsForMesh(BarList.A300, gv.AnalysisModel.rCalcTopThick, gv.Conc.rCoverTop, oCulvertData.Reinforcement.SpecType, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList, gv.Steel.hafbar);
				else
				{
					if (oCulvertData.ClearSpan >= 5)
					{
						if (gv.Steel.iMasterRebarSizeList[2] == 0)
							rbCritThkSec = gv.AnalysisModel.rCalcTopThick - gv.Conc.rCoverTop;
						else
							rbCritThkSec = CalculateDsForMesh(BarList.A300, gv.AnalysisModel.rCalcTopThick, gv.Conc.rCoverTop, oCulvertData.Reinforcement.SpecType, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList, gv.Steel.hafbar);
					}
					else
						rbCritThkSec = CalculateDsForMesh(BarList.A1, gv.AnalysisModel.rCalcTopThick, gv.Conc.rCoverTop, oCulvertData.Reinforcement.SpecType, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList, gv.Steel.hafbar);
				}
			}
			if (IncludeHaunches)
			{
				// For section 3 of a multi-box culvert the haunch is measured from the interior
				// wall face; everything else starts at the exterior wall face.
				if (CriticalSection == 3 && oCulvertData.NumberOfBoxes > 1)
				{
					if (location < oCulvertData.TopHaunchX + oCulvertData.InteriorWallThickness / 2)
					{
						double dTopHaunchSlope = 0;
						if (oCulvertData.TopHaunchX != 0)
						{
							dTopHaunchSlope = oCulvertData.TopHaunchY / oCulvertData.TopHaunchX;
						}
						double topHaunchLocation = location - oCulvertData.InteriorWallThickness / 2;
						rbCritThkSec = -dTopHaunchSlope * topHaunchLocation + oCulvertData.TopHaunchY + rbCritThkSec;
					}
				}
				else
				{
					if (location < oCulvertData.TopHaunchX + oCulvertData.ExteriorWallThickness / 2)
					{
						double dTopHaunchSlope = 0;
						if (oCulvertData.TopHaunchX != 0)
						{
							dTopHaunchSlope = oCulvertData.TopHaunchY / oCulvertData.TopHaunchX;
						}
						double topHaunchLocation = location - oCulvertData.ExteriorWallThickness / 2;
						rbCritThkSec = -dTopHaunchSlope * topHaunchLocation + oCulvertData.TopHaunchY + rbCritThkSec;
					}
				}
			}
			return rbCritThkSec;
		}

		/// <summary>
		/// Section 2 returns the interior-face depth with no haunch adjustment. Every other section
		/// starts from the outer bar (slot 2, or A300 for mesh) and may add the top haunch.
		/// </summary>
		private static double CalculateDs_IntTopSlab(ReinforcementTypes type, string spec, double location, int CriticalSection, bool IncludeHaunches, double TopHaunchX, double TopHaunchY, double InteriorWallThickness, double TopSlabThickness, double rCoverTop, double rCoverIntTop, double halfbar, int[] iMasterRebarSizeList, double[] rMasterRebarSpacingList)
		{
			double returnValue;
			if (type == ReinforcementTypes.Rebar)
			{
				if (CriticalSection == 2)
					return TopSlabThickness - rCoverIntTop + halfbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[1], spec) / 2;
				returnValue = TopSlabThickness - rCoverTop + halfbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[2], spec) / 2;
			}
			else
			{
				if (CriticalSection == 2)
					return CalculateDsForMesh(BarList.A100, TopSlabThickness, rCoverIntTop, spec, iMasterRebarSizeList, rMasterRebarSpacingList, halfbar);
				returnValue = CalculateDsForMesh(BarList.A300, TopSlabThickness, rCoverTop, spec, iMasterRebarSizeList, rMasterRebarSpacingList, halfbar);
			}

			// No location bound is checked here. The linear term is added at every location,
			// equalling TopHaunchY at half the interior wall thickness and reaching zero at
			// TopHaunchX beyond it.
			if (IncludeHaunches)
			{
				double dTopHaunchSlope = 0;
				if (TopHaunchX != 0)
				{
					dTopHaunchSlope = TopHaunchY / TopHaunchX;
				}
				double topHaunchLocation = location - InteriorWallThickness / 2;
				returnValue = -dTopHaunchSlope * topHaunchLocation + TopHaunchY + returnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// All three candidates are computed up front and the section number picks one: interior
		/// face (slot 4 or A200), outer mid-slab (slot 5 or A400), or outer corner.
		/// </summary>
		private static double CalculateDs_ExtBottomSlab(ReinforcementTypes type, double location, int CriticalSection, int nBoxes, bool IncludeHaunches, string spec, double rCalcBotThick, double rCoverBot, double rCoverIntBot, double halfbar, double rFishBot, double rClearSpan, double BottomHaunchX, double BottomHaunchY, double ExteriorWallThickness, double InteriorWallThickness, int[] iMasterRebarSizeList, double[] rMasterRebarSpacingList, bool includeBottomCornerBars)
		{
			double rbCritThkSec;
			double returnValue;
			double returnValue2;
			if (type == ReinforcementTypes.Rebar)
			{
				returnValue = rCalcBotThick - rCoverIntBot + halfbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[4], spec) / 2;
				returnValue2 = rCalcBotThick - rCoverBot + halfbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[5], spec) / 2;
				double ExtCornerBarDa = includeBottomCornerBars ? ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[3], spec) : ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[5], spec);
				// The corner value uses slot 3 when bottom corner bars are used, else slot 5. Only
				// this value adds rFishBot, so only sections other than 2 and 3 include it.
				rbCritThkSec = rCalcBotThick - rCoverBot + halfbar - ExtCornerBarDa / 2 + rFishBot;
			}
			else
			{
				returnValue = CalculateDsForMesh(BarList.A200, rCalcBotThick, rCoverIntBot, spec, iMasterRebarSizeList, rMasterRebarSpacingList, halfbar);
				returnValue2 = CalculateDsForMesh(BarList.A400, rCalcBotThick, rCoverBot, spec, iMasterRebarSizeList, rMasterRebarSpacingList, halfbar);
				BarList barType = includeBottomCornerBars ? BarList.A2 : BarList.A400;
				rbCritThkSec = CalculateDsForMesh(barType, rCalcBotThick, rCoverBot, spec, iMasterRebarSizeList, rMasterRebarSpacingList, halfbar) + rFishBot;
			}

			// Section 2 returns the interior-face value and section 3 the outer mid-slab value,
			// both without haunch. Other sections return the corner value with the optional
			// haunch.
			if (CriticalSection == 2)
				return returnValue;
			else if (CriticalSection == 3)
				return returnValue2;
			else
			{
				if (IncludeHaunches)
				{
					var ThkWall = (CriticalSection == 3 && nBoxes > 1) ? InteriorWallThickness : ExteriorWallThickness;
					// The bottom haunch adds BottomHaunchY at half the wall thickness and tapers
					// linearly to zero at BottomHaunchX beyond it; past that the corner value is
					// unchanged.
					if (location < (BottomHaunchX + ThkWall / 2))
					{
						double dBottomHaunchSlope = 0;
						if (BottomHaunchX != 0)
						{
							dBottomHaunchSlope = BottomHaunchY / BottomHaunchX;
						}
						double bottomHaunchLocation = location - ThkWall / 2;
						rbCritThkSec = -dBottomHaunchSlope * bottomHaunchLocation + BottomHaunchY + rbCritThkSec;
					}
				}
				return rbCritThkSec;
			}
		}

		/// <summary>
		/// Section 2 returns the interior-face depth from slot 4 (A200 for mesh) without haunch.
		/// Other sections start from slot 5 (A400) and may add the bottom haunch.
		/// </summary>
		private static double CalculateDs_IntBottomSlab(double location, int CriticalSection, bool IncludeHaunches, string spec, ReinforcementTypes ReinforcementType, double BottomHaunchX, double BottomHaunchY, double ExteriorWallThickness, double halfbar, double rCoverIntBot, double rCoverBot, double rCalcBotThick, int[] iMasterRebarSizeList, double[] rMasterRebarSpacingList)
		{
			double returnValue;
			if (ReinforcementType == ReinforcementTypes.Rebar)
			{
				if (CriticalSection == 2)
					return rCalcBotThick - rCoverIntBot + halfbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[4], spec) / 2;
				returnValue = rCalcBotThick - rCoverBot + halfbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[5], spec) / 2;
			}
			else
			{
				if (CriticalSection == 2)
					return CalculateDsForMesh(BarList.A200, rCalcBotThick, rCoverIntBot, spec, iMasterRebarSizeList, rMasterRebarSpacingList, halfbar);
				returnValue = CalculateDsForMesh(BarList.A400, rCalcBotThick, rCoverBot, spec, iMasterRebarSizeList, rMasterRebarSpacingList, halfbar);
			}
            // The haunch origin is half of the wall thickness passed in, which both callers supply
            // as the exterior wall thickness.
            if (IncludeHaunches)
            {
				if (location < (BottomHaunchX + ExteriorWallThickness / 2))
				{
					double dBottomHaunchSlope = 0;
					if (BottomHaunchX != 0)
					{
						dBottomHaunchSlope = BottomHaunchY / BottomHaunchX;
					}
					double bottomHaunchLocation = location - ExteriorWallThickness / 2;
					returnValue = -dBottomHaunchSlope * bottomHaunchLocation + BottomHaunchY + returnValue;
				}
            }
            return returnValue;
		}

		/// <summary>
		/// Slots 3 and 0 are the bottom and top corner bars, slot 6 the outside wall bar, and slot
		/// 7 the inside-face bar used for section 2 with interior cover.
		/// </summary>
		private static double CalculateDs_ExtWalls(ReinforcementTypes BarType, int CriticalSection, string spec, double rCalcExtThick, double rCoverExt, double rCoverInt, double hafbar, double ClearHeight, bool includeBottomCornerBars, bool includeTopCornerBars, ref int[] iMasterRebarSizeList, ref double[] rMasterRebarSpacingList)
		{
			if (BarType == ReinforcementTypes.Rebar)
			{
				if (CriticalSection == 1)
				{
					// At section 1 the outside bar is the bottom corner bar (slot 3) when bottom
					// corner bars are used, else slot 6. Section 4 does the same with the top
					// corner bar in slot 0.
					int OutsideRowBarSize = includeBottomCornerBars ? 3 : 6;
					return rCalcExtThick - rCoverExt + hafbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[OutsideRowBarSize], spec) / 2;
				}
				else if (CriticalSection == 4)
				{
					int OutsideRowBarSize = includeTopCornerBars ? 0 : 6;
					return rCalcExtThick - rCoverExt + hafbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[OutsideRowBarSize], spec) / 2;
				}
				else if (CriticalSection == 2)
				{
					return rCalcExtThick - rCoverInt + hafbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[7], spec) / 2;
				}
				else
				{
					// Mid-height sections of walls 6 or more high use slot 6. Lower walls use the
					// larger corner bar size minus one, passed to BarDiameter as BarSize − 1.
					if (ClearHeight >= 6)
					{
						if (iMasterRebarSizeList[6] == 0)
						{
							// A zero slot 6 size is replaced in the shared master lists
							// themselves, so later calls and other members see these values.
							iMasterRebarSizeList[6] = 4;
							rMasterRebarSpacingList[6] = 12;
						}
						return rCalcExtThick - rCoverExt + hafbar - ReinforcementLibrary.BarDiameter(iMasterRebarSizeList[6], spec) / 2;
					}
					else
					{
						int BarSize = iMasterRebarSizeList[0] > iMasterRebarSizeList[3] ? iMasterRebarSizeList[0] : iMasterRebarSizeList[3];
						return rCalcExtThick - rCoverExt + hafbar - ReinforcementLibrary.BarDiameter(BarSize - 1, spec) / 2;
					}
				}
			}
			else        // Bar type is wire mesh
			{
				// Mesh sections 1 and 4 choose between the corner sheet and B2 by the corner
				// flags. Any section not 1, 2 or 3 takes the final branch, so section 4 lands
				// there.
				if (CriticalSection == 1)
				{
					BarList barType = includeBottomCornerBars ? BarList.A2 : BarList.B2;
					return CalculateDsForMesh(barType, rCalcExtThick, rCoverExt, spec, iMasterRebarSizeList, rMasterRebarSpacingList, hafbar);
				}
				else if (CriticalSection == 2)
					return CalculateDsForMesh(BarList.B1, rCalcExtThick, rCoverInt, spec, iMasterRebarSizeList, rMasterRebarSpacingList, hafbar);
				else if (CriticalSection == 3)
				{
					if (ClearHeight >= 6)
					{
						if (iMasterRebarSizeList[6] == 0)
						{
							// As with rebar, a missing slot 6 size is filled with the mesh default
							// shown and written into the shared lists before B2 is evaluated.
							iMasterRebarSizeList[6] = 100;
							rMasterRebarSpacingList[6] = 6;
						}
						return CalculateDsForMesh(BarList.B2, rCalcExtThick, rCoverExt, spec, iMasterRebarSizeList, rMasterRebarSpacingList, hafbar);
					}
					else
					{
						// For lower walls the sheet tied to the larger of size slots 0 and 3 is
						// used.
						if (iMasterRebarSizeList[0] > iMasterRebarSizeList[3])
							return CalculateDsForMesh(BarList.A1, rCalcExtThick, rCoverExt, spec, iMasterRebarSizeList, rMasterRebarSpacingList, hafbar);
						else
							return CalculateDsForMesh(BarList.A2, rCalcExtThick, rCoverExt, spec, iMasterRebarSizeList, rMasterRebarSpacingList, hafbar);
					}
				}
				else
				{
					BarList barType = includeTopCornerBars ? BarList.A1 : BarList.B2;
					return CalculateDsForMesh(barType, rCalcExtThick, rCoverExt, spec, iMasterRebarSizeList, rMasterRebarSpacingList, hafbar);
				}
			}
		}

		/// <summary>
		/// Rebar depth is thickness − cover + hafbar − half the bar diameter. Mesh subtracts half
		/// the mesh diameter, or the full diameter when spacing exceeds 100.
		/// </summary>
		private static double CalculateDs_IntWalls(double rCalcIntThick, double rCoverInt, double hafbar, ReinforcementTypes ReinfType, string Spec, int barSize, double barSpacing)
		{
			if (ReinfType == ReinforcementTypes.Rebar)
			{

				return rCalcIntThick - rCoverInt + hafbar - ReinforcementLibrary.BarDiameter(barSize, Spec) / 2;
			}
			else
			{
				// Example: a mesh diameter of 0.4 subtracts 0.2 at spacing 100 or less and 0.4
				// above it. Unlike CalculateDsForMesh, no 1.2 factor is applied here.
				double dOdEffectPercent = 2;
				if (barSpacing > 100)
					dOdEffectPercent = 1;
				return rCalcIntThick - rCoverInt + hafbar - ReinforcementLibrary.MeshDiameter(barSize, Spec) / dOdEffectPercent;
			}
		}

		/// <summary>
		/// The BarList value, cast to int, indexes the spacing list directly, so the enum values
		/// must line up with the master list slots.
		/// </summary>
		private static double CalculateDsForMesh(BarList bar, double memberThick, double cover, string ReinfSpec, int[] iMasterRebarSizeList, double[] rMasterRebarSpacingList, double hafbar)
		{
			double percentMeshEffective = 2.0;
			if (rMasterRebarSpacingList[(int)bar] > 100)
			{
				// If the effective diameter is less than the Diameter / 2, 
				// the radius must be increased to account for the rectangular shape.
				// Therefore rebar diameter is decreased only for this calculation...
				percentMeshEffective = 1.0;
			}
			// Example: effective diameter 0.5 subtracts 0.25 at spacing 100 or less; above 100 it
			// becomes 0.5 × 1.2 / 1 = 0.6.
			var rebarDiam = ReinforcementLibrary.EffectiveMeshDiameter(bar, iMasterRebarSizeList, ReinfSpec);
			if (rMasterRebarSpacingList[(int)bar] > 100)
				rebarDiam *= 1.2;
			rebarDiam /= percentMeshEffective;
			// The result is thickness − cover + hafbar − the adjusted diameter, without the extra
			// halving used for rebar elsewhere.
			var Ds = memberThick - cover + hafbar - rebarDiam;

			return Ds;
		}

		/// <summary>
		/// Testing methods for performance and overload testing
		/// </summary>
		public static double TESTING_CalculateDs_IntTopSlab(ReinforcementTypes type, string spec, double location, int CriticalSection, bool IncludeHaunches, double TopHaunchX, double TopHaunchY, double InteriorWallThickness, double TopSlabThickness, double rCoverTop, double rCoverIntTop, double halfbar, int[] iMasterRebarSizeList, double[] rMasterRebarSpacingList)
			=> CalculateDs_IntTopSlab(type, spec, location, CriticalSection, IncludeHaunches, TopHaunchX, TopHaunchY, InteriorWallThickness, TopSlabThickness, rCoverTop, rCoverIntTop, halfbar, iMasterRebarSizeList, rMasterRebarSpacingList);

		/// <summary>
		/// Testing methods for performance and overload testing
		/// </summary>
		public static double TESTING_CalculateDs_IntBottomSlab(double location, int CriticalSection, bool IncludeHaunches, string spec, ReinforcementTypes ReinforcementType, double BottomHaunchX, double BottomHaunchY, double ExteriorWallThickness, double halfbar, double rCoverIntBot, double rCoverBot, double rCalcBotThick, int[] iMasterRebarSizeList, double[] rMasterRebarSpacingList)
			=> CalculateDs_IntBottomSlab(location, CriticalSection, IncludeHaunches, spec, ReinforcementType, BottomHaunchX, BottomHaunchY, ExteriorWallThickness, halfbar, rCoverIntBot, rCoverBot, rCalcBotThick, iMasterRebarSizeList, rMasterRebarSpacingList);

		/// <summary>
		/// Testing methods for performance and overload testing
		/// </summary>
		public static double TESTING_CalculateDs_IntWalls(double rCalcIntThick, double rCoverInt, double hafbar, ReinforcementTypes ReinfType, string Spec, int barSize, double barSpacing)
			=> CalculateDs_IntWalls(rCalcIntThick, rCoverInt, hafbar, ReinfType, Spec, barSize, barSpacing);

		/// <summary>
		/// Testing methods for performance and overload testing
		/// </summary>
		public static double TESTING_CalculateDsForMesh(BarList bar, double memberThick, double cover, string ReinfSpec, int[] iMasterRebarSizeList, double[] rMasterRebarSpacingList, double hafbar)
			=> CalculateDsForMesh(bar, memberThick, cover, ReinfSpec, iMasterRebarSizeList, rMasterRebarSpacingList, hafbar);
	}
}
