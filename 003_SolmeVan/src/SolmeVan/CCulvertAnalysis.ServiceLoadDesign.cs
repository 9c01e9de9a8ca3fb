/*
 * Designs each culvert member under service loads, one member and critical section at a time. For
 * each section it stages the moment, axial force, shear and effective depth in shared gv fields,
 * then calls CheckSlenderness, MemberServiceLoadDesign and CheckMinSteelSLD, which read those
 * fields. Members 2 and 5 use the top thickness, 4 and 7 the bottom, 1 the exterior and 3 and 6
 * the interior thickness. When rMemberThick comes back larger, the working thickness grows and
 * uMemberDepthChanged is set; when lessdt ends at its target count, the thickness is stepped back
 * toward its default while iDesignLoop is below 7. SetAnalysisLoopValues derives the loop flag,
 * design fill depth, span and height, SlendernessCalculations runs a cracked-section stress pass,
 * and TableLookup interpolates in a header-indexed table.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SolmeVan
{
	public partial class CCulvertAnalysis
	{
		private void ServiceLoadDesign(CulvertProject oCulvertData)
		{
			// Runs over every member number up to iTotMembers, skipping those ValidCurrentMember
			// rejects; a number outside 1 to 7 matches no branch and does nothing.
			for (int member = 1; member <= gv.AnalysisModel.iTotMembers; member = checked(member + 1))
			{
				if (ValidCurrentMember(member, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
				{
					// Each branch loops its section numbers from 1 up to this count.
					int sectionCount = NumberOfCriticalSections(member);
					if (member == 2 || member == 5)
					{
						// When uFixedTopThick is set and sFixityFlag is VAR, the top members are
						// skipped entirely, neither designed nor resized.
						if (gv.Analysis.uFixedTopThick != 0u && gv.AnalysisModel.sFixityFlag == "VAR")
						{
							continue;
						}
						// rMemberThick is the shared working thickness that the design calls read
						// and that is compared afterwards; it starts from the current top value.
						gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcTopThick;
						if (member == 2)
						{
							// lessdt is cleared only when member 2 starts, so member 5 begins with
							// whatever count member 2 left.
							gv.Analysis.lessdt = 0;
						}
						for (int section = 1; section <= sectionCount; section = checked(section + 1))
						{
							int index = IndexIntoCriticalSectionArray(member, section);
							// Section 2 takes its depth from rCoverIntTop and every other section
							// from rCoverTop; a thickness of 12 with cover 2 gives rDs 10.
							if (section == 1 || section == 3)
							{
								gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverTop;
							}
							if (section == 2)
							{
								gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverIntTop;
							}
							else
							{
								gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverTop;
							}
							// The stored axial force is negated on load, and shear is kept as is
							// at section 1, made absolute at section 2 and negated at section 3.
							gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
							gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
							gv.Results.rDesignShear = gv.Results.rVdesignSLD[index];
							if (section == 2)
							{
								gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignSLD[index]);
							}
							else if (section == 3)
							{
								gv.Results.rDesignShear = 0.0 - gv.Results.rVdesignSLD[index];
							}
							if (oCulvertData.CheckSlenderness)
							{
								CheckSlenderness(oCulvertData, member);
							}
							// MemberServiceLoadDesign reads the moment, axial force, shear and rDs
							// staged above; the minimum-steel check follows only when the fixity
							// flag is FIX.
							MemberServiceLoadDesign(oCulvertData.NumberOfBoxes, oCulvertData.ClearSpan, oCulvertData.LiveLoadDeflectionCriteria, member, section);
							if (gv.AnalysisModel.sFixityFlag == "FIX")
							{
								CheckMinSteelSLD(member, section, oCulvertData.DesignMethod);
							}
							// If rMemberThick came back larger than the working top thickness, the
							// larger value is adopted, the depth-changed flag is raised and lessdt
							// restarts from zero.
							if (gv.AnalysisModel.rCalcTopThick < gv.AnalysisModel.rMemberThick)
							{
								gv.AnalysisModel.rCalcTopThick = gv.AnalysisModel.rMemberThick;
								gv.Analysis.uMemberDepthChanged = 1u;
								gv.Analysis.lessdt = 0;
							}
						}
						// For member 2 the step-down below runs only when lessdt ends at 3 after
						// all its sections; member 5 always reaches the default clamp and then
						// stops.
						if (member == 2 && gv.Analysis.lessdt != 3)
						{
							continue;
						}
						// The working top thickness is never left below rDefaultTopThick.
						if (gv.AnalysisModel.rCalcTopThick < gv.AnalysisModel.rDefaultTopThick)
						{
							gv.AnalysisModel.rCalcTopThick = gv.AnalysisModel.rDefaultTopThick;
						}
						if (member == 5 || gv.AnalysisModel.rCalcTopThick <= gv.AnalysisModel.rDefaultTopThick)
						{
							continue;
						}
						// The step-down is allowed only while iDesignLoop is below 7: the
						// thickness drops by fac times rSlabThickInc, floored at the default. With
						// fac 1 and increment 1, 14 becomes 13; 12.5 with a default of 12 becomes
						// 12.
						if (gv.Analysis.iDesignLoop < 7)
						{
							gv.AnalysisModel.rCalcTopThick -= gv.AnalysisModel.fac * gv.AnalysisModel.rSlabThickInc;
							if (gv.AnalysisModel.rCalcTopThick < gv.AnalysisModel.rDefaultTopThick)
							{
								gv.AnalysisModel.rCalcTopThick = gv.AnalysisModel.rDefaultTopThick;
							}
							gv.Analysis.uMemberDepthChanged = 1u;
						}
					}
					// Members 4 and 7 follow the top-slab steps using the bottom thickness and
					// bottom covers.
					if (member == 4 || member == 7)
					{
						if (gv.Analysis.uFixedBotThick != 0u && gv.AnalysisModel.sFixityFlag == "VAR")
						{
							continue;
						}
						// Bottom members are designed only for FullBottomSlab support. For other
						// supports the loop values set the bottom thickness to zero.
						if (oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
						{
							continue;
						}
						// rFishBot reduces the added bottom thickness by half the ratio of bottom
						// thickness to rDesignSpan, which SetAnalysisLoopValues computes. Added 6,
						// thickness 12 and span 10 give 6 - 6 × 1.2 / 2 = 2.4.
						gv.AnalysisModel.rFishBot = oCulvertData.AddedThicknessForBottomSlab - oCulvertData.AddedThicknessForBottomSlab * (gv.AnalysisModel.rCalcBotThick / gv.AnalysisModel.rDesignSpan) / 2.0;
						gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcBotThick;
						if (member == 4)
						{
							gv.Analysis.lessdt = 0;
						}
						for (int section = 1; section <= sectionCount; section = checked(section + 1))
						{
							int index = IndexIntoCriticalSectionArray(member, section);
							// Sections 1 and 3 use rCoverBot and also set rDsBot as the depth plus
							// rFishBot; other sections use rCoverIntBot and leave rDsBot at its
							// previous value.
							if (section == 1 || section == 3)
							{
								gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverBot;
								gv.AnalysisModel.rDsBot = gv.AnalysisModel.rDs + gv.AnalysisModel.rFishBot;
							}
							else
							{
								gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverIntBot;
							}
							if (section == 1)
							{
								gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
								gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
								gv.Results.rDesignShear = gv.Results.rVdesignSLD[index];
							}
							else if (section == 2)
							{
								gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
								gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
								gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignSLD[index]);
							}
							else if (section == 3)
							{
								// Section 3 reads the rMnegSLDTenth, rPnegSLDTenth and
								// rVnegSLDTenth arrays instead; Math.Min keeps the moment at zero
								// or below, so a positive value becomes 0.
								gv.Results.rDesignMoment = Math.Min(0.0, gv.Results.rMnegSLDTenth[index]);
								gv.Results.rCorrAxialForce = -gv.Results.rPnegSLDTenth[index];
								gv.Results.rDesignShear = 0.0 - gv.Results.rVnegSLDTenth[index];
							}
							else if (section == 4)
							{
								// Section 4 negates the shear, as section 3 does, while section 1
								// keeps its sign and section 2 takes the absolute value.
								gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
								gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
								gv.Results.rDesignShear = 0.0 - gv.Results.rVdesignSLD[index];
							}
							if (oCulvertData.CheckSlenderness)
							{
								CheckSlenderness(oCulvertData, member);
							}
							MemberServiceLoadDesign(oCulvertData.NumberOfBoxes, oCulvertData.ClearSpan, oCulvertData.LiveLoadDeflectionCriteria, member, section);
							if (gv.AnalysisModel.sFixityFlag == "FIX")
							{
								CheckMinSteelSLD(member, section, oCulvertData.DesignMethod);
							}
							if (gv.AnalysisModel.rCalcBotThick < gv.AnalysisModel.rMemberThick)
							{
								gv.AnalysisModel.rCalcBotThick = gv.AnalysisModel.rMemberThick;
								gv.Analysis.uMemberDepthChanged = 1u;
								gv.Analysis.lessdt = 0;
							}
						}
						if (member == 4 && gv.Analysis.lessdt != 3)
						{
							continue;
						}
						// Unlike the top branch, there is no clamp to the default before this
						// test; member 7, and any thickness already at or below rDefaultBotThick,
						// stop here.
						if (member == 7 || gv.AnalysisModel.rCalcBotThick <= gv.AnalysisModel.rDefaultBotThick)
						{
							continue;
						}
						if (gv.Analysis.iDesignLoop < 7)
						{
							gv.AnalysisModel.rCalcBotThick -= gv.AnalysisModel.fac * gv.AnalysisModel.rSlabThickInc;
							if (gv.AnalysisModel.rCalcBotThick < gv.AnalysisModel.rDefaultBotThick)
							{
								gv.AnalysisModel.rCalcBotThick = gv.AnalysisModel.rDefaultBotThick;
							}
							gv.Analysis.uMemberDepthChanged = 1u;
						}
					}
					if (member == 1)
					{
						if (gv.Analysis.uFixedExtThick != 0u && gv.AnalysisModel.sFixityFlag == "VAR")
						{
							continue;
						}
						gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcExtThick;
						// Member 1 clears lessdt every time it starts.
						gv.Analysis.lessdt = 0;
						for (int section = 1; section <= sectionCount; section = checked(section + 1))
						{
							// tenthPoint is the 1-based tenth-point slot used to read
							// rMdlUnfTenth: 1, 6, 6 and 11 for sections 1 to 4.
							int tenthPoint = 0;
							int index = IndexIntoCriticalSectionArray(member, section);
							if (section == 2)
							{
								gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
							}
							else
							{
								// Section 2 uses rCoverInt and all other sections rCoverExt.
								gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverExt;
							}
							if (section == 1)
							{
								gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
								gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
								gv.Results.rDesignShear = gv.Results.rVdesignSLD[index];
								tenthPoint = 1;
							}
							else if (section == 2)
							{
								gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
								gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
								gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignSLD[index]);
								tenthPoint = 6;
							}
							else if (section == 3)
							{
								gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
								gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
								gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignSLD[index]);
								tenthPoint = 6;
							}
							else if (section == 4)
							{
								gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
								gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
								gv.Results.rDesignShear = 0.0 - gv.Results.rVdesignSLD[index];
								tenthPoint = 11;
							}
							// rBetad is the absolute ratio of the rMdlUnfTenth moment at that slot
							// to the design moment. Each member owns 11 slots, so member 1 section
							// 4 reads index 10 and member 3 section 3 reads 10 + 22 = 32. A zero
							// design moment gives an infinite or NaN ratio.
							gv.AnalysisModel.rBetad = Math.Abs(gv.Results.rMdlUnfTenth[checked(tenthPoint - 1 + (member - 1) * 11)] / gv.Results.rDesignMoment);
							if (oCulvertData.CheckSlenderness)
							{
								CheckSlenderness(oCulvertData, member);
							}
							MemberServiceLoadDesign(oCulvertData.NumberOfBoxes, oCulvertData.ClearSpan, oCulvertData.LiveLoadDeflectionCriteria, member, section);
							if (gv.AnalysisModel.sFixityFlag == "FIX")
							{
								CheckMinSteelSLD(member, section, oCulvertData.DesignMethod);
							}
							if (gv.AnalysisModel.rCalcExtThick < gv.AnalysisModel.rMemberThick)
							{
								gv.AnalysisModel.rCalcExtThick = gv.AnalysisModel.rMemberThick;
								gv.Analysis.uMemberDepthChanged = 1u;
								gv.Analysis.lessdt = 0;
							}
						}
						// The exterior wall is stepped down only when lessdt ends at 4, not at 3
						// as for the slabs and member 3.
						if (gv.Analysis.lessdt != 4)
						{
							continue;
						}
						if (gv.AnalysisModel.rCalcExtThick <= gv.AnalysisModel.rDefaultExtThick)
						{
							continue;
						}
						// Walls step by rWallThickInc rather than rSlabThickInc, with the same
						// loop limit and the same floor at the default.
						if (gv.Analysis.iDesignLoop < 7)
						{
							gv.AnalysisModel.rCalcExtThick -= gv.AnalysisModel.fac * gv.AnalysisModel.rWallThickInc;
							if (gv.AnalysisModel.rCalcExtThick < gv.AnalysisModel.rDefaultExtThick)
							{
								gv.AnalysisModel.rCalcExtThick = gv.AnalysisModel.rDefaultExtThick;
							}
							gv.Analysis.uMemberDepthChanged = 1u;
						}
					}
					if (member == 3 || member == 6)
					{
						// Interior walls are designed only for more than one box and only when
						// their thickness is not fixed under VAR. rDs uses rCoverInt for every
						// section and is recomputed whenever the thickness grows.
						if ((gv.Analysis.uFixedIntThick == 0u || gv.AnalysisModel.sFixityFlag != "VAR") && oCulvertData.NumberOfBoxes != 1)
						{
							gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcIntThick;
							gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
							gv.Analysis.lessdt = 0;
							for (int section = 1; section <= sectionCount; section = checked(section + 1))
							{
								int tenthPoint = 0;
								int index = IndexIntoCriticalSectionArray(member, section);
								if (section == 1)
								{
									gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
									gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
									gv.Results.rDesignShear = gv.Results.rVdesignSLD[index];
									tenthPoint = 1;
								}
								else if (section == 2)
								{
									gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
									gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
									gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignSLD[index]);
									tenthPoint = 6;
								}
								else if (section == 3)
								{
									gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
									gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
									gv.Results.rDesignShear = 0.0 - gv.Results.rVdesignSLD[index];
									tenthPoint = 11;
								}
								gv.AnalysisModel.rBetad = Math.Abs(gv.Results.rMdlUnfTenth[checked(tenthPoint - 1 + (member - 1) * 11)] / gv.Results.rDesignMoment);
								if (oCulvertData.CheckSlenderness)
								{
									CheckSlenderness(oCulvertData, member);
								}
								MemberServiceLoadDesign(oCulvertData.NumberOfBoxes, oCulvertData.ClearSpan, oCulvertData.LiveLoadDeflectionCriteria, member, section);
								if (gv.AnalysisModel.sFixityFlag == "FIX")
								{
									CheckMinSteelSLD(member, section, oCulvertData.DesignMethod);
								}
								if (gv.AnalysisModel.rCalcIntThick < gv.AnalysisModel.rMemberThick)
								{
									gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rMemberThick;
									gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
									gv.Analysis.uMemberDepthChanged = 1u;
									gv.Analysis.lessdt = 0;
								}
							}
							// Only member 3 can be stepped down, and only when lessdt ends at 3;
							// member 6 passes this test but is excluded by member != 6.
							if (member != 3 || gv.Analysis.lessdt == 3)
							{
								if (member != 6 && gv.AnalysisModel.rCalcIntThick > gv.AnalysisModel.rDefaultIntThick && gv.Analysis.iDesignLoop < 7)
								{
									gv.AnalysisModel.rCalcIntThick -= gv.AnalysisModel.fac * gv.AnalysisModel.rWallThickInc;
									if (gv.AnalysisModel.rCalcIntThick < gv.AnalysisModel.rDefaultIntThick)
									{
										gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rDefaultIntThick;
									}
									gv.Analysis.uMemberDepthChanged = 1u;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Prepares the per-pass values: it picks iMainLoopFlag and the design fill depth, clears
		/// uMemberDepthChanged, and converts the working thicknesses by dividing by 12.
		/// </summary>
		private void SetAnalysisLoopValues(int nCells, double ClearHeight, double ClearSpan, BottomSlabSupportTypes BottomSlabSupport)
		{
			// iMainLoopFlag starts at 1 with zero design fill. It becomes 2 when there is no
			// truck, the zero-fill stress check is off, or the fill depth reaches zfill. It
			// becomes 3 for the special truck, which overrides 2.
			gv.Fill.rDesignFillDepth = 0.0;
			gv.Analysis.iMainLoopFlag = 1;
			if (gv.Load.sTruckName == "NONE" || gv.Analysis.uCheckStressZeroFill == 0u)
			{
				gv.Analysis.iMainLoopFlag = 2;
			}
			if (gv.Fill.rFillDepth >= gv.Fill.zfill)
			{
				gv.Analysis.iMainLoopFlag = 2;
			}
			if (gv.Load.sTruckName == gv.Load.sSpecialTruckFlag)
			{
				gv.Analysis.iMainLoopFlag = 3;
				gv.Fill.rDesignFillDepth = gv.Fill.rFillDepthSpecialLL;
				gv.Analysis.iMainLoopFlag = 3;
			}
			// Cleared here so the design passes can report a thickness change by setting it to 1.
			gv.Analysis.uMemberDepthChanged = 0u;
			gv.AnalysisModel.rCalcTopThickFt = gv.AnalysisModel.rCalcTopThick / 12.0;
			// Only flag 2 takes the actual fill depth; flag 1 keeps zero and flag 3 keeps the
			// special fill depth, and any negative result is clamped to zero.
			if (gv.Analysis.iMainLoopFlag == 2)
			{
				gv.Fill.rDesignFillDepth = gv.Fill.rFillDepth;
			}
			if (gv.Fill.rDesignFillDepth < 0.0)
			{
				gv.Fill.rDesignFillDepth = 0.0;
			}
			gv.Analysis.iResetStorage = 0;
			// Without a full bottom slab the bottom thickness is zero, which also removes it from
			// the design height below.
			if (BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
			{
				gv.AnalysisModel.rCalcBotThick = 0.0;
			}
			gv.AnalysisModel.rCalcBotThickFt = gv.AnalysisModel.rCalcBotThick / 12.0;
			// Half thicknesses divide by 24, which is half of the /12 conversion; rCalcExtThickFt
			// is rebuilt as twice the half value.
			gv.AnalysisModel.rHalfCalcExtThick = gv.AnalysisModel.rCalcExtThick / 24.0;
			gv.AnalysisModel.rCalcExtThickFt = gv.AnalysisModel.rHalfCalcExtThick + gv.AnalysisModel.rHalfCalcExtThick;
			gv.AnalysisModel.rHalfCalcIntThick = gv.AnalysisModel.rCalcIntThick / 24.0;
			// With a single cell, both ends of the span use half the exterior thickness.
			if (nCells == 1)
			{
				gv.AnalysisModel.rHalfCalcIntThick = gv.AnalysisModel.rHalfCalcExtThick;
			}
			// Height adds half of the top plus bottom thickness: clear height 8 with 12 and 12
			// gives 8 + (1 + 1) × 0.5 = 9. Span adds half of each end wall: clear span 10,
			// exterior 12 and interior 10 give 10 + 0.5 + 0.4167 = 10.9167, and 11 with one cell.
			gv.AnalysisModel.rDesignHeight = ClearHeight + (gv.AnalysisModel.rCalcTopThickFt + gv.AnalysisModel.rCalcBotThickFt) * 0.5;
			gv.AnalysisModel.rDesignSpan = ClearSpan + gv.AnalysisModel.rHalfCalcExtThick + gv.AnalysisModel.rHalfCalcIntThick;
		}

		/// <summary>
		/// For each valid member and section, works out concrete stress, steel area and steel
		/// stress from the service moment and axial force, storing pcj and fsloc by section index.
		/// Member 1 checks four sections; every other member checks three.
		/// </summary>
		private void SlendernessCalculations(CulvertProject oCulvertData)
		{
			for (int member = 1; member <= gv.AnalysisModel.iTotMembers; member = checked(member + 1))
			{
				if (ValidCurrentMember(member, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
				{
					if (member == 2 || member == 5)
					{
						gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcTopThick;
					}
					if (member == 4 || member == 7)
					{
						gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcBotThick;
					}
					if (member == 1)
					{
						gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcExtThick;
					}
					if (member == 3 || member == 6)
					{
						gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcIntThick;
					}
					int sectionCount = 3;
					if (member == 1)
					{
						sectionCount = 4;
					}
					for (int section = 1; section <= sectionCount; section = checked(section + 1))
					{
						int index = IndexIntoCriticalSectionArray(member, section);
						gv.Results.rDesignMoment = gv.Results.rMdesignSLD[index];
						gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[index];
						// Section 4 reads its moment and axial force from slot 2 of the design
						// arrays rather than its own index, and member 1 section 3 uses sm31 and
						// sp31 instead.
						if (section == 4)
						{
							gv.Results.rDesignMoment = gv.Results.rMdesignSLD[2];
						}
						if (section == 4)
						{
							gv.Results.rCorrAxialForce = -gv.Results.rPdesignSLD[2];
						}
						if (member == 1 && section == 3)
						{
							gv.Results.rDesignMoment = gv.AnalysisModel.sm31;
						}
						if (member == 1 && section == 3)
						{
							gv.Results.rCorrAxialForce = 0.0 - gv.AnalysisModel.sp31;
						}
						if (oCulvertData.CheckSlenderness)
						{
							CheckSlenderness(oCulvertData, member);
						}
						// Section 2 uses the interior cover for its member group and other
						// sections the outer cover; members 3 and 6 use rCoverInt for every
						// section because no override matches them.
						double cover = gv.Conc.rCoverInt;
						if (member == 4 || member == 7)
						{
							cover = gv.Conc.rCoverIntBot;
						}
						if (member == 2 || member == 5)
						{
							cover = gv.Conc.rCoverIntTop;
						}
						if (section != 2)
						{
							if (member == 1)
							{
								cover = gv.Conc.rCoverExt;
							}
							if (member == 2 || member == 5)
							{
								cover = gv.Conc.rCoverTop;
							}
							if (member == 4 || member == 7)
							{
								cover = gv.Conc.rCoverBot;
							}
						}
						gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - cover;
						// fsloc starts at zero, so a section that never enters the cracked branch
						// records no steel stress.
						gv.Results.fsloc[index] = 0.0;
						// The moment is made positive and scaled by 12000, and the axial force by
						// 1000, before the stress formulas below.
						gv.Results.rDesignMoment = Math.Abs(gv.Results.rDesignMoment * 12000.0);
						gv.Results.rCorrAxialForce *= 1000.0;
						// On a 12-wide strip, rFcDesign is P/A plus M/(2h²), the extreme-fibre
						// stress; tension is rDs·M/(2h³) minus P/A.
						double thickCubed = gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick;
						double area = 12.0 * gv.AnalysisModel.rMemberThick;
						double axialStress = gv.Results.rCorrAxialForce / area;
						gv.CriticleSec.rFcDesign = axialStress + gv.AnalysisModel.rMemberThick * gv.Results.rDesignMoment / thickCubed / 2.0;
						double tension = gv.AnalysisModel.rDs * gv.Results.rDesignMoment / 2.0 / thickCubed - axialStress;
						// 0.19 is the steel area kept when tension is not positive.
						gv.Steel.rAs = 0.19;
						// A positive tension term sends the section through the cracked analysis:
						// the depth x is found as a root of c1x³ + c2x² + c3x + c4 = 0, with d1 to
						// d3 its derivative coefficients. c1 and c2 are not declared here, so they
						// are class members and keep their values after the call.
						if (tension > 0.0)
						{
							c1 = gv.Steel.rFaRebar * 2.0 / gv.Conc.rModularRatio;
							c2 = -(6.0 * gv.Steel.rFaRebar * gv.AnalysisModel.rDs / gv.Conc.rModularRatio);
							double c3 = -(gv.Results.rDesignMoment + gv.Results.rCorrAxialForce * (gv.AnalysisModel.rDs - gv.AnalysisModel.rMemberThick / 2.0));
							double c4 = -(c3 * gv.AnalysisModel.rDs);
							double d1 = 3.0 * c1;
							double d2 = 2.0 * c2;
							double d3 = c3;
							int iteration = 0;
							// Newton's method starts at x = 0.2·rDs and stops once a step moves x
							// by at most 0.01, or after 10 iterations with the latest estimate
							// left in x2.
							gv.Steel.x1 = 0.2 * gv.AnalysisModel.rDs;
							while (true)
							{
								iteration = checked(iteration + 1);
								double xSquared = gv.Steel.x1 * gv.Steel.x1;
								double xCubed = xSquared * gv.Steel.x1;
								double f = c1 * xCubed + c2 * xSquared + c3 * gv.Steel.x1 + c4;
								double df = d1 * xSquared + d2 * gv.Steel.x1 + d3;
								gv.Steel.x2 = gv.Steel.x1 - f / df;
								double change = Math.Abs(gv.Steel.x2 - gv.Steel.x1);
								if (change <= 0.01)
								{
									break;
								}
								if (iteration >= 10)
								{
									break;
								}
								gv.Steel.x1 = gv.Steel.x2;
							}
							// Concrete stress follows from linear strain: rFaRebar · x / (rDs − x)
							// / rModularRatio, so 20000 · 3 / 6 / 9 = 1111.1. rAs is the
							// compression force 0.5·fc·x·12 less the axial force, divided by
							// rFaRebar, and never negative.
							gv.CriticleSec.rFcDesign = gv.Steel.rFaRebar * gv.Steel.x2 / (gv.AnalysisModel.rDs - gv.Steel.x2) / gv.Conc.rModularRatio;
							gv.Steel.rAs = (0.5 * gv.CriticleSec.rFcDesign * gv.Steel.x2 * 12.0 - gv.Results.rCorrAxialForce) / gv.Steel.rFaRebar;
							if (gv.Steel.rAs < 0.0)
							{
								gv.Steel.rAs = 0.0;
							}
							// cj is 1 − x/(3·rDs), the lever-arm ratio of a triangular compression
							// block, so x 3 and rDs 9 give 0.889. fsloc scales rFaRebar by
							// required over provided steel area and equals rFaRebar when the two
							// match.
							gv.AnalysisModel.cj = 1.0 - gv.Steel.x2 / gv.AnalysisModel.rDs / 3.0;
							gv.Results.pcj[index] = gv.AnalysisModel.cj;
							gv.Results.fsloc[index] = gv.Steel.rFaRebar * gv.Steel.rAs / gv.Steel.rSteelAreaPerFt[index];
						}
					}
				}
			}
		}

		/// <summary>
		/// Bilinear interpolation: each of the two bracketing rows is first interpolated across
		/// columns, then the two results are interpolated across rows. FindArrayLowerBound and
		/// FindArrayUpperBound supply the bracketing header indices.
		/// </summary>
		private double TableLookup(double[,] table, double[] row_headers, double[] col_headers, double row_value, double col_value)
		{
			int rowLast = row_headers.Length - 1;
			int rowLower = FindArrayLowerBound(row_headers, row_value, rowLast);
			int rowUpper = FindArrayUpperBound(row_headers, row_value, rowLast);
			int colLast = col_headers.Length - 1;
			int colLower = FindArrayLowerBound(col_headers, col_value, colLast);
			int colUpper = FindArrayUpperBound(col_headers, col_value, colLast);
			double lowerValue;
			// A colUpper of 0 takes the lower column directly and a colLower of 10 takes column
			// 10, skipping the column step at those ends. Otherwise it is linear: headers 2 and 4,
			// value 3, entries 10 and 20 give 15.
			if (colUpper == 0)
			{
				lowerValue = table[rowLower, colLower];
			}
			else if (colLower == 10)
			{
				lowerValue = table[rowLower, 10];
			}
			else
			{
				lowerValue = table[rowLower, colLower] + (col_value - col_headers[colLower]) / (col_headers[colUpper] - col_headers[colLower]) * (table[rowLower, colUpper] - table[rowLower, colLower]);
			}
			double upperValue;
			if (colUpper == 0)
			{
				upperValue = table[rowUpper, colLower];
			}
			else if (colLower == 10)
			{
				upperValue = table[rowUpper, 10];
			}
			else
			{
				upperValue = table[rowUpper, colLower] + (col_value - col_headers[colLower]) / (col_headers[colUpper] - col_headers[colLower]) * (table[rowUpper, colUpper] - table[rowUpper, colLower]);
			}
			double result;
			// When both row values are equal the result is that value. This also covers rowLower
			// equal to rowUpper, where both come from the same row and the row step would divide
			// by zero.
			if (lowerValue != upperValue)
			{
				result = lowerValue + (row_value - row_headers[rowLower]) / (row_headers[rowUpper] - row_headers[rowLower]) * (upperValue - lowerValue);
			}
			else
			{
				result = lowerValue;
			}
			return result;
		}
	}
}
