/*
 * Sizes the longitudinal distribution steel of a box culvert and counts its longitudinal bars,
 * checks fatigue steel at each member's critical sections, looks up the provided shear steel area
 * at a section, finds the zero-moment points of the top and bottom slabs, sums mesh steel area and
 * sets the live-load impact factor. Nearly every step reads and writes the shared gv state (Steel,
 * AnalysisModel, Conc, Fill, Load, Results, CriticleSec) instead of passing values, so results
 * depend on what earlier analysis steps left there. FatigueCheck writes member thickness and depth
 * into gv.AnalysisModel before each MemberFatigueCheck call and then copies gv.Steel.rAs, and
 * FindMeshAs reads the slot chosen by gv.Steel.k, so callers must set that state first.
 */
using System;
using System.Linq;
using Evvivex;

namespace SolmeVan
{
    /// <summary>
    /// Summary description for CCulvertAnalysis.
    /// </summary>
    public partial class CCulvertAnalysis
    {
        #region Private Methods
        /// <summary>
        /// Fills steel slots 9 through 12 of gv.Steel (required area, bar size, spacing) and
        /// derives the longitudinal bar count gv.Steel.iNC1Bars, part of which is moved into
        /// gv.Steel.iNCE1Bars when EpoxyTopC1Bars holds. The local c receives the spacing from each
        /// SelectSizeSpacing call, which also returns the bar size through gv.Steel.iCurrBarSize;
        /// both are copied out at once because the next call reuses them.
        /// </summary>
        void DistributionSteel(CulvertProject oCulvertData)
        {
            int a,b;
            double c = 0;

            // Slot 9 is sized only in design mode or when longitudinal steel is not user defined;
            // otherwise whatever size and spacing are in the lists are left as they are.
            if (oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode ||
                !oCulvertData.UserDefinedLongitudinalSteel)
            {
                if (oCulvertData.Agency == AgencyType.NYSDOT)
                {
                    //I6-Longitudinal - For new brick based NY culvert design the distribution steel in the top slab staring point of barrel will be the fixed
                    //0.2 in^2/maximum barrel unit length(barrel length). This will not change with span or clear height. Depending on material selected will
                    //use: #4 Bar @ 12" spacing or W6.0 @6" spacing. Will be the same for the bottom slab if fill height is less than 2'

                    gv.Steel.rAsCalc[9] = 0.2;
                    // Slot 12 gets this fixed area even when fill is 2 or more, but its size and
                    // spacing are set below only when fill is under 2.
                    gv.Steel.rAsCalc[12] = 0.2;

                    if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        gv.Steel.iMasterRebarSizeList[9] = 4;
                        gv.Steel.rMasterRebarSpacingList[9] = 12;
                    }
                    else
                    {
                        gv.Steel.iMasterRebarSizeList[9] = 1000;
                        gv.Steel.rMasterRebarSpacingList[9] = 6;
                    }

                    // This test reads gv.Fill.rFillDepth, while the epoxy test further down reads
                    // oCulvertData.FillDepth; both are compared against the same 2 ft threshold.
                    if (gv.Fill.rFillDepth < 2)
                    {
                        if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                        {
                            gv.Steel.iMasterRebarSizeList[12] = 4;
                            gv.Steel.rMasterRebarSpacingList[12] = 12;
                        }
                        else
                        {
                            gv.Steel.iMasterRebarSizeList[12] = 1000;
                            gv.Steel.rMasterRebarSpacingList[12] = 6;
                        }
                    }
                }
                else
                {
                    // Other agencies size slot 9 from its required area through SelectSizeSpacing,
                    // with no 0.2 floor applied to rAsCalc[9] here.
                    SelectSizeSpacing(oCulvertData, 9, ref c, ref gv.Steel.iCurrBarSize);
                    gv.Steel.rMasterRebarSpacingList[9] = c;
                    gv.Steel.iMasterRebarSizeList[9] = gv.Steel.iCurrBarSize;

                    // With shallow fill the bottom slab slot 12 copies the slot 9 bar size and
                    // spacing; with deeper fill slot 12 is left untouched.
                    if (gv.Fill.rFillDepth < 2)
                    {
                        gv.Steel.iMasterRebarSizeList[12] = gv.Steel.iMasterRebarSizeList[9];
                        gv.Steel.rMasterRebarSpacingList[12] = gv.Steel.rMasterRebarSpacingList[9];
                    }
                }
            }

            // Runs in every mode, so user-defined steel still gets a bar count. The span share is
            // counted twice for a full bottom slab and once for partial or no bottom slab.
            int numberOppositeSideBarOnPairedBox = 2;
            gv.Steel.iNCE1Bars = 0;
            if (oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                numberOppositeSideBarOnPairedBox = 1;

            // Overall width in feet: every clear span, one exterior wall thickness and each
            // interior wall, thicknesses converted from inches. Example: 2 boxes of 10 ft, 12 in
            // exterior and 10 in interior walls give 20 + 1 + 0.833 = 21.833.
            double clrSpan = oCulvertData.ClearSpan * oCulvertData.NumberOfBoxes
                + gv.AnalysisModel.rCalcExtThick / 12.0
                + (oCulvertData.NumberOfBoxes - 1) * (gv.AnalysisModel.rCalcIntThick / 12.0);
            a = (int)System.Math.Truncate(clrSpan);
            // Rounds up to the next whole foot when there is any fraction, so 21.833 becomes 22
            // while an exact 21.0 stays 21.
            if ((clrSpan - System.Math.Truncate(clrSpan)) > 0) a = (int)System.Math.Truncate(clrSpan) + 1;

            // Clear height plus half the top and half the bottom slab thickness; 6 ft with 12 in
            // slabs gives 6 + 0.5 + 0.5 = 7, which stays 7 because there is no fraction to round
            // up.
            double clrHeight = oCulvertData.ClearHeight
                + gv.AnalysisModel.rCalcTopThick / 2.0 / 12.0
                + gv.AnalysisModel.rCalcBotThick / 2.0 / 12.0;
            b = (int)System.Math.Truncate(clrHeight);
            if ((clrHeight - System.Math.Truncate(clrHeight)) > 0) b = (int)System.Math.Truncate(clrHeight) + 1;

            // Count in feet: span feet times 1 or 2, plus height feet times 4 for one box and 2
            // more for each extra box. Continuing the example with a full bottom slab: 22 * 2 + 7
            // * (4 + 2) = 86.
            gv.Steel.iNC1Bars = a * numberOppositeSideBarOnPairedBox + b * (4 + (oCulvertData.NumberOfBoxes - 1) * 2);

            // Converts feet to bars using the slot 9 spacing in inches: 86 * 12 / 12 = 86 at 12
            // in, 172 at 6 in; the int cast truncates. With no positive spacing the count stays in
            // feet.
            if (gv.Steel.rMasterRebarSpacingList[9] > 0)
                gv.Steel.iNC1Bars = (int)(gv.Steel.iNC1Bars * 12.0 / gv.Steel.rMasterRebarSpacingList[9]);

            // When this is false iNCE1Bars stays at the 0 set above and the subtraction below
            // changes nothing.
            if (EpoxyTopC1Bars(oCulvertData.FillDepth, oCulvertData.EpoxyType))
            {
                // Built from the clear span with the same expression as clrSpan, so it rounds to
                // the same value as a; the epoxy count is one span's worth of bars at the slot 9
                // spacing, e.g. 22 * 12 / 12 = 22.
                double clrHeightE = oCulvertData.ClearSpan * oCulvertData.NumberOfBoxes
                    + gv.AnalysisModel.rCalcExtThick / 12.0
                    + (oCulvertData.NumberOfBoxes - 1) * (gv.AnalysisModel.rCalcIntThick / 12.0);
                gv.Steel.iNCE1Bars = (int)System.Math.Truncate(clrHeightE);
                if ((clrHeightE - System.Math.Truncate(clrHeightE)) > 0) gv.Steel.iNCE1Bars = (int)System.Math.Truncate(clrHeightE) + 1;
                gv.Steel.iNCE1Bars = (int)(gv.Steel.iNCE1Bars * 12.0 / gv.Steel.rMasterRebarSpacingList[9]);
            }
            // Keeps plain and epoxy counts apart: from the example, 86 - 22 leaves 64 plain bars.
            gv.Steel.iNC1Bars -= gv.Steel.iNCE1Bars;

            // Slot 10 is sized under the same mode condition as slot 9, after the NYSDOT floor is
            // applied to its required area.
            if (oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode ||
                !oCulvertData.UserDefinedLongitudinalSteel)
            {
                if (oCulvertData.Agency == AgencyType.NYSDOT)
                {
                    // add a check to make sure a minimum of 0.2 in^2/ft 
                    if (gv.Steel.rAsCalc[10] < 0.2)
                        gv.Steel.rAsCalc[10] = 0.2;
                }

                SelectSizeSpacing(oCulvertData, 10, ref c, ref gv.Steel.iCurrBarSize);
                gv.Steel.rMasterRebarSpacingList[10] = c;
                gv.Steel.iMasterRebarSizeList[10] = gv.Steel.iCurrBarSize;
            }

            if (oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode ||
                !oCulvertData.UserDefinedLongitudinalSteel)
            {
                if (oCulvertData.Agency == AgencyType.NYSDOT)
                {
                    // NYSDOT floor for slot 11; when the bottom slab is not full this area is
                    // zeroed again below, so the floor only matters for a full bottom slab.
                    if (gv.Steel.rAsCalc[11] < 0.2)
                        gv.Steel.rAsCalc[11] = 0.2;
                }

                //if the bottom slab is FULL design the distribution steel
                //if the bottom slab is partial or none -> no bottom slab distribution is needed
                if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                {
                    SelectSizeSpacing(oCulvertData, 11, ref c, ref gv.Steel.iCurrBarSize);
                    gv.Steel.rMasterRebarSpacingList[11] = c;
                    gv.Steel.iMasterRebarSizeList[11] = gv.Steel.iCurrBarSize;
                }
                else
                {
                    // Without a full bottom slab only the required area is cleared; slot 11's size
                    // and spacing keep their previous values.
                    gv.Steel.rAsCalc[11] = 0;
                }
            }
        }

        /// <summary>
        /// True for All or AllTopSlab at any fill depth, and for TopBarsOnly only when fill depth
        /// is under 2; every other epoxy type gives false. Example: TopBarsOnly with 1.5 fill is
        /// true, with 2.0 fill false.
        /// </summary>
        bool EpoxyTopC1Bars(double FillDepth, BarEpoxyTypes epoxy)
        {
            if (epoxy == BarEpoxyTypes.All)
                return true;
            else if (epoxy == BarEpoxyTypes.AllTopSlab)
                return true;
            else
                if (FillDepth < 2 && epoxy == BarEpoxyTypes.TopBarsOnly)
                    return true;
                else
                    return false;
        }
        #endregion
        #region Fatigue Member Check

        /// <summary>
        /// Check Fatigue reinforcement based on either BELNETEC Stand Spec or LRFD
        /// </summary>
        /// <param name="oCulvertData">Culvert Data object</param>
        void FatigueCheck(CulvertProject oCulvertData)
        {
            int a, c;
            int iSec, fatIndex;
            double rSteelCover = 0;
            bool bResults;

            // Only member numbers 1 to 7 match a branch below; any other valid member number
            // passes through with nothing checked.
            for (a = 1; a <= gv.AnalysisModel.iTotMembers; a++)
            {
                // Invalid members are skipped before any shared state is changed for them.
                if (!ValidCurrentMember(a, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType)) continue;

                // c is the number of critical sections for this member; each section maps to its
                // slot in the flat critical-section arrays through IndexIntoCriticalSectionArray.
                c = NumberOfCriticalSections(a);

                // Top slab members are checked under every specification, unlike the bottom slab
                // and walls below, which are checked only for STND or AREMA.
                if (a == 2 || a == 5)			// top slab
                {
                    gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcTopThick;
                    for (iSec = 1; iSec <= c; iSec++)
                    {
                        fatIndex = IndexIntoCriticalSectionArray(a, iSec);

                        // Sections other than 2 take the effective depth from the top cover and
                        // pass the interior top cover; section 2 swaps the two. Example: 12 in
                        // slab with 2 in top cover gives rDs = 10.
                        if (iSec != 2)      // top	
                        {
                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverTop;
                            rSteelCover = gv.Conc.rCoverIntTop;
                        }
                        else                // layer 2 underneath
                        {
                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverIntTop;
                            rSteelCover = gv.Conc.rCoverTop;
                        }

                        // rMemberThick and rDs are set in shared state just above instead of being
                        // passed; on success gv.Steel.rAs becomes the fatigue steel for the
                        // section, and on failure the previous fatigueSteel value is kept.
                        bResults = MemberFatigueCheck(oCulvertData, rSteelCover, a, iSec);
                        if (bResults)
                            gv.Steel.fatigueSteel[fatIndex] = gv.Steel.rAs;

                    } // for iSec				
                }
                else if (a == 4 || a == 7)                  //bottom slab
                {
                    // Mirrors the top slab with bottom covers: sections other than 2 use the
                    // bottom cover for depth, section 2 uses the interior bottom cover, each
                    // passing the other cover.
                    gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcBotThick;
                    for (iSec = 1; iSec <= c; iSec++)
                    {
                        fatIndex = IndexIntoCriticalSectionArray(a, iSec);

                        if (iSec != 2)      // bottom      
                        {
                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverBot;
                            rSteelCover = gv.Conc.rCoverIntBot;
                        }
                        else                // layer 2 on top
                        {
                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverIntBot;
                            rSteelCover = gv.Conc.rCoverBot;
                        }

                        if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                        {
                            bResults = MemberFatigueCheck(oCulvertData, rSteelCover, a, iSec);
                            if (bResults)
                                gv.Steel.fatigueSteel[fatIndex] = gv.Steel.rAs;
                        }

                    } // for iSec				 
                }
                else if (a == 1)                // exterior wall
                {
                    // Exterior wall uses the exterior cover for depth on sections other than 2 and
                    // the interior cover on section 2, passing the opposite cover each time.
                    gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcExtThick;
                    for (iSec = 1; iSec <= c; iSec++)
                    {
                        fatIndex = IndexIntoCriticalSectionArray(a, iSec);

                        if (iSec != 2)      // exterior
                        {
                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverExt;
                            rSteelCover = gv.Conc.rCoverInt;
                        }
                        else                // interior
                        {
                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
                            rSteelCover = gv.Conc.rCoverExt;
                        }

                        if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                        {
                            bResults = MemberFatigueCheck(oCulvertData, rSteelCover, a, iSec);
                            if (bResults)
                                gv.Steel.fatigueSteel[fatIndex] = gv.Steel.rAs;
                        }

                    } // for iSec				 
                }
                else if (a == 3 || a == 6)              // interior wall
                {
                    gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcIntThick;
                    for (iSec = 1; iSec <= c; iSec++)
                    {
                        fatIndex = IndexIntoCriticalSectionArray(a, iSec);

                        // Interior walls use the interior cover both for depth and for the cover
                        // passed, on every section.
                        gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
                        rSteelCover = gv.Conc.rCoverInt;

                        if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                        {
                            bResults = MemberFatigueCheck(oCulvertData, rSteelCover, a, iSec);
                            if (bResults)
                                gv.Steel.fatigueSteel[fatIndex] = gv.Steel.rAs;
                        }

                    } // for iSec  
                }
            } // for a	: gv.AnalysisModel.iTotMembers		
        } // FatigueCheck

        #endregion

        #region Contraflexure Locs

        /// <summary>
        /// Scans an ascending array from index 0 while value exceeds the entry and returns the
        /// index of the last entry below value. Example: {0, 0.1, 0.2, 0.3} with 0.15 returns 1; a
        /// value at or below array[0] returns 0, and one above array[max_index] returns max_index.
        /// </summary>
        int FindArrayLowerBound(double[] array, double value, int max_index)
        {
            int i = 0;
            int lowerBound = 0;
            while (value > array[i])
            {
                i++;
                lowerBound = i - 1;
                if (i > max_index)
                {
                    break;
                }
            }
            return lowerBound;
        }

        /// <summary>
        /// Same scan, but returns the index of the first entry at or above value: 2 for the 0.15
        /// example, 0 when value is at or below array[0]. It stops at max_index without reading
        /// that entry, so larger values return max_index.
        /// </summary>
        int FindArrayUpperBound(double[] array, double value, int max_index)
        {
            int i = 0;
            int upperBound = 0;
            while (value > array[i])
            {
                i++;
                upperBound = i;
                if (i >= max_index)
                {
                    break;
                }
            }
            return upperBound;
        }
        #endregion

        #region AvProvd
        /// <summary>
        /// Returns the shear steel area of the zone covering a member's critical section, or 0 when
        /// no zone reaches it or the member has no case below. The shear location is measured from
        /// the member start for sections below 2 and from the far end otherwise, then reduced by
        /// half the thickness of the adjoining member before the zones are searched.
        /// </summary>
        double FindAvProvd(CulvertProject oCulvertData, int iMem, int iSec)
        {
            double rDistToCriticalSection;
            int index;
            double rAreaBar = 0;


            index = IndexIntoCriticalSectionArray(iMem, iSec);
            if (iSec < 2)
            {
                rDistToCriticalSection = gv.CriticleSec.rCritSecLocShr[index];
            }
            else
            {
                if (iMem == 1 || iMem == 3)
                {
                    // Walls (members 1 and 3) measure back from the design height, slabs from the
                    // design span, both scaled by 12 to match the section location. Example: 10 ft
                    // height and a section at 100 gives 120 - 100 = 20.
                    rDistToCriticalSection = gv.AnalysisModel.rDesignHeight * 12 - gv.CriticleSec.rCritSecLocShr[index];
                }
                else
                {
                    rDistToCriticalSection = gv.AnalysisModel.rDesignSpan * 12 - gv.CriticleSec.rCritSecLocShr[index];
                }
            }
            SHEARSTEELZONE shearSteelZone = default(SHEARSTEELZONE);

            int j = 0;

            switch (iMem)
            {
                case 1:
                    // Reduced by half the bottom slab thickness, e.g. 20 - 12 / 2 = 14, before
                    // comparing with the zone ends; a null zone list leaves the area at 0.
                    rDistToCriticalSection -= gv.AnalysisModel.rCalcBotThick / 2.0;												//exterior wall
                    if (oCulvertData.ShearSteelZonesExteriorWalls != null)
                    {
                        // Zones are scanned in list order and the first whose end distance, scaled
                        // by 12, passes the section wins, so the list has to run from nearest to
                        // farthest. Example: ends 2 and 5 with distance 30 give 24 (no) then 60
                        // (yes), the second zone's area.
                        for (j = 0; j < oCulvertData.ShearSteelZonesExteriorWalls.Count; j++)
                        {
                            shearSteelZone = ((SHEARSTEELZONE)(oCulvertData.ShearSteelZonesExteriorWalls[j]));
                            if (shearSteelZone.EndDistance * 12 > rDistToCriticalSection)
                            {
                                break;
                            }
                        }

                        // j reaches Count only when no zone passed the section, which gives zero
                        // area.
                        if (j < oCulvertData.ShearSteelZonesExteriorWalls.Count)
                        {
                            rAreaBar = shearSteelZone.Area;
                        }
                        else
                        {
                            rAreaBar = 0.0;
                        }
                    }
                    break;
                case 2:
                    // Exterior-cell slabs are reduced by half the exterior wall thickness;
                    // interior-cell slabs below use half the interior wall thickness.
                    rDistToCriticalSection -= gv.AnalysisModel.rCalcExtThick / 2.0;												//top slab ext cell
                    for (j = 0; j < oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count; j++)
                    {
                        shearSteelZone = ((SHEARSTEELZONE)(oCulvertData.ShearSteelZonesTopSlabExteriorCells[j]));
                        if (shearSteelZone.EndDistance * 12 > rDistToCriticalSection)
                        {
                            break;
                        }
                    }

                    if (j < oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count)
                    {
                        rAreaBar = shearSteelZone.Area;
                    }
                    else
                    {
                        rAreaBar = 0.0;
                    }
                    break;
                case 3:
                    rDistToCriticalSection -= gv.AnalysisModel.rCalcBotThick / 2.0;												//interior wall
                    if (oCulvertData.ShearSteelZonesInteriorWalls != null)
                    {
                        for (j = 0; j < oCulvertData.ShearSteelZonesInteriorWalls.Count; j++)
                        {
                            shearSteelZone = ((SHEARSTEELZONE)(oCulvertData.ShearSteelZonesInteriorWalls[j]));
                            if (shearSteelZone.EndDistance * 12 > rDistToCriticalSection)
                            {
                                break;
                            }
                        }

                        if (j < oCulvertData.ShearSteelZonesInteriorWalls.Count)
                        {
                            rAreaBar = shearSteelZone.Area;
                        }
                        else
                        {
                            rAreaBar = 0.0;
                        }
                    }
                    break;
                case 4:
                    rDistToCriticalSection -= gv.AnalysisModel.rCalcExtThick / 2.0;												//bottom slab ext cell
                    for (j = 0; j < oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count; j++)
                    {
                        shearSteelZone = ((SHEARSTEELZONE)(oCulvertData.ShearSteelZonesBottomSlabExteriorCells[j]));
                        if (shearSteelZone.EndDistance * 12 > rDistToCriticalSection)
                        {
                            break;
                        }
                    }

                    if (j < oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count)
                    {
                        rAreaBar = shearSteelZone.Area;
                    }
                    else
                    {
                        rAreaBar = 0.0;
                    }
                    break;
                case 5:
                    rDistToCriticalSection -= gv.AnalysisModel.rCalcIntThick / 2.0;												//top slab int cell
                    for (j = 0; j < oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count; j++)
                    {
                        shearSteelZone = ((SHEARSTEELZONE)(oCulvertData.ShearSteelZonesTopSlabInteriorCells[j]));
                        if (shearSteelZone.EndDistance * 12 > rDistToCriticalSection)
                        {
                            break;
                        }
                    }

                    if (j < oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count)
                    {
                        rAreaBar = shearSteelZone.Area;
                    }
                    else
                    {
                        rAreaBar = 0.0;
                    }
                    break;
                case 7:
                    rDistToCriticalSection -= gv.AnalysisModel.rCalcIntThick / 2.0;												//bottom slab int cell
                    for (j = 0; j < oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count; j++)
                    {
                        shearSteelZone = ((SHEARSTEELZONE)(oCulvertData.ShearSteelZonesBottomSlabInteriorCells[j]));
                        if (shearSteelZone.EndDistance * 12 > rDistToCriticalSection)
                        {
                            break;
                        }
                    }

                    if (j < oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count)
                    {
                        rAreaBar = shearSteelZone.Area;
                    }
                    else
                    {
                        rAreaBar = 0.0;
                    }
                    break;
            }
            // Member 6 has no case, so it returns the initial 0.
            return rAreaBar;
        }
        #endregion

        #region ContraFlexure Point

        /// <summary>
        /// Locates the zero-moment point of members 2 and 4 as a fraction of length in
        /// gv.Load.zerom2 and zerom4, then clears per-section results for all 28 critical sections
        /// of members 1 to 7.
        /// </summary>
        void FindContraflexurePoints(int nCells, DesignMethodTypes method)
        {

            // 0 means no zero point found; a found point is never 0, because interpolation lies
            // strictly past the start and an exact zero gives at least 0.2.
            gv.Load.zerom2 = 0;
            gv.Load.zerom4 = 0;

            for (int m = 2; m <= 4; m += 2)
            {
                // Tenth-point moments for member m start at index (m - 1) * 12, so member 2 reads
                // indices 12 to 16 and member 4 reads 36 to 40; only positions 0 to 0.4 of the
                // length are searched. n1 and n2 live in gv.CriticleSec and keep their last values
                // after the loop.
                for (gv.CriticleSec.n1 = 1; gv.CriticleSec.n1 <= 4; gv.CriticleSec.n1++)
                {
                    gv.CriticleSec.n2 = gv.CriticleSec.n1 + 1;
                    double Mn1 = gv.Results.rMnegSLDTenth[gv.CriticleSec.n1 - 1 + (m - 1) * 12];
                    double Mn2 = gv.Results.rMnegSLDTenth[gv.CriticleSec.n2 - 1 + (m - 1) * 12];
                    // Load factor design replaces the service moments read above with factored
                    // moments.
                    if (method == DesignMethodTypes.LoadFactor)
                    {
                        Mn1 = gv.Results.rMnegLFDTenth[gv.CriticleSec.n1 - 1 + (m - 1) * 12];
                        Mn2 = gv.Results.rMnegLFDTenth[gv.CriticleSec.n2 - 1 + (m - 1) * 12];
                    }
                    if (Mn1 * Mn2 < 0) {
                        //INTERPOLATE TO FIND ZERO MOMENT
                        gv.CriticleSec.fn1 = gv.CriticleSec.n1;
                        // Linear interpolation between points n1 and n2. Example: Mn1 = -30, Mn2 =
                        // 10 at n1 = 2 gives 30 / 40 = 0.75, plus 1, times 0.1 = 0.175 of the
                        // length.
                        if (m == 2) gv.Load.zerom2 = (-(Mn1 / (-Mn1 + Mn2)) + gv.CriticleSec.fn1 - 1) * 0.1;
                        if (m == 4) gv.Load.zerom4 = (-(Mn1 / (-Mn1 + Mn2)) + gv.CriticleSec.fn1 - 1) * 0.1;
                        break;
                    }
                    else if (Mn1 * Mn2 == 0)
                    {
                        // An exact zero at either point records point n2's position, even when the
                        // zero is at n1; the first pair found ends the search.
                        if (m == 2) gv.Load.zerom2 = gv.CriticleSec.n2 * 0.1;
                        if (m == 4) gv.Load.zerom4 = gv.CriticleSec.n2 * 0.1;
                        break;
                    }
                }
            }
            // If no sign change is found in the searched points, the location falls back to 0.15
            // of the length, except for a single cell.
            if (gv.Load.zerom2 == 0 && nCells != 1) gv.Load.zerom2 = 0.15;
            if (gv.Load.zerom4 == 0 && nCells != 1) gv.Load.zerom4 = 0.15;
            // When top and bottom are not designed independently a smaller top location is raised
            // to the bottom one, e.g. top 0.15 and bottom 0.175 set the top to 0.175. This runs
            // before the single-cell 0.5 fallback, so a single cell with no top zero but a found
            // bottom zero takes the bottom value instead of 0.5.
            if (gv.Analysis.uIndTopBotDesign == 0 && gv.Load.zerom2 < gv.Load.zerom4) gv.Load.zerom2 = gv.Load.zerom4;

            //VERY SPECIAL CASE FOR SINGLE CELL W/FIXED TOP SLABS :: TOP 
            if (gv.Load.zerom2 == 0 && nCells == 1) gv.Load.zerom2 = 0.5;
            //VERY SPECIAL CASE FOR SINGLE CELL W/FIXED TOP SLABS :: BOTTOM  
            if (gv.Load.zerom4 == 0 && nCells == 1) gv.Load.zerom4 = 0.5;

            for (int m = 1; m <= 7; m++)
            {
                for (int n = 1; n <= 4; n++)
                {
                    int index = IndexIntoCriticalSectionArray(m, n);
                    // rSteelAreaPerFt is cleared unless the flag is ANALYZ, in which case existing
                    // values survive; famp and famn are cleared in every case.
                    if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                    {
                        gv.Steel.rSteelAreaPerFt[index] = 0;
                    }
                    gv.Results.famp[index] = gv.Results.famn[index] = 0;
                }
            }
        }

        #endregion

        #region FindMeshAs
        /// <summary>
        /// Find mesh reinforcement based on BELNETEC or ACI
        /// </summary>
        /// <param name="spec">"BELNETEC" or "ACI" for area calculations</param>
        double FindMeshAs(string spec)
        {
            int iB, numBar;
            double rBarSpace;
            double rAs = 0.0;

            // gv.Steel.k is a 1-based slot number set by the caller; the area per foot sums that
            // slot, the slot 26 above it and the slot 13 above it, each as MeshArea / spacing * 12
            // and skipped when spacing is not positive.
            iB = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
            // A spacing above 100 is read as 100 plus the real spacing with two bars per spacing:
            // 106 means 6 in with numBar = 2. Only this first slot is read this way.
            if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100)
            {
                rBarSpace = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100;
                numBar = 2;
            }
            else
            {
                rBarSpace = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                numBar = 1;
            }
            // Example: if MeshArea returned 0.06, spacing 6 gives 0.06 / 6 * 12 = 0.12, and a
            // stored 106 gives 2 * 0.12 = 0.24.
            if (rBarSpace > 0) rAs = rAs + numBar * ReinforcementLibrary.MeshArea(iB, spec) / rBarSpace * 12;

            iB = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1 + 26];
            rBarSpace = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1 + 26];
            if (rBarSpace > 0) rAs = rAs + ReinforcementLibrary.MeshArea(iB, spec) / rBarSpace * 12;

            iB = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1 + 13];
            rBarSpace = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1 + 13];
            if (rBarSpace > 0) rAs = rAs + ReinforcementLibrary.MeshArea(iB, spec) / rBarSpace * 12;

            return rAs;
        }
        #endregion

        #region Calculate Impact Factor
        /// <summary>
        /// Sets the float field rImpactFactor from the design fill depth, specification and agency,
        /// or from the user's DLA percentage when overridden; nothing is returned.
        /// </summary>
        void ImpactFactor(CulvertProject oCulvertData)
        {
            if (!oCulvertData.Truck.DLA_override)
            {
                if (oCulvertData.IsSpecificationAREMA())
                {
                    // Falls linearly from 1.6 at 1.5 fill to 1.0 at 10 fill, held at 1.0 beyond
                    // that; shallower fill gives more than 1.6. Example: 5.75 fill gives 1.6 - 0.6
                    // * 0.5 = 1.3.
                    rImpactFactor = (float)(1.6 - 0.6 * ((gv.Fill.rDesignFillDepth - 1.5) / 8.5));
                    rImpactFactor = (float)System.Math.Max(rImpactFactor, 1.0);
                }
                else //standard and lrfd
                {
                    // Every non-AREMA specification, split at 2 ft of fill.
                    if (gv.Fill.rDesignFillDepth < 2.0)
                    {
                        if (oCulvertData.IsSpecificationLRFD())
                        {
                            // 1 + 0.33 * (1 - 0.125 * fill): 0 fill gives 1.33, 1 gives 1.289. The
                            // same formula serves deeper fill below, reaching 1.0 at 8 and held
                            // there after.
                            rImpactFactor = (float)(1 + (33.0 * (1 - 0.125 * gv.Fill.rDesignFillDepth)) / 100.0);
                            if (CMathLib.LESS_THAN(rImpactFactor, 1.0))
                                rImpactFactor = 1;
                        }
                        else
                        {
                            // Non-LRFD under 2 ft: NYSDOT takes 1.3 flat; others 1.3 up to 1 ft
                            // inclusive and 1.2 above.
                            if (oCulvertData.Agency == AgencyType.NYSDOT)
                            {
                                rImpactFactor = 1.3f;
                            }
                            else //standard and others
                            {
                                if (gv.Fill.rDesignFillDepth <= 1.0)
                                    rImpactFactor = 1.3f;
                                else
                                    rImpactFactor = 1.2f;
                            }
                        }
                    }
                    else
                    {
                        if (oCulvertData.IsSpecificationLRFD())
                        {
                            rImpactFactor = (float)(1.0 + (33.0 * (1 - 0.125 * gv.Fill.rDesignFillDepth)) / 100.0);

                            if (CMathLib.LESS_THAN(rImpactFactor, 1.0))
                                rImpactFactor = 1f;
                        }
                        else
                        {
                            // Non-LRFD at 2 ft or more starts at 1.0 and keeps it unless a rule
                            // below changes it.
                            rImpactFactor = 1.0f;

                            if (oCulvertData.Agency == AgencyType.NYSDOT)
                            {
                                // NYSDOT under 3 ft uses 1 + 50 / (span + 125), capped at 1.3: a
                                // span of 10 gives 1.370, capped to 1.3, while 100 gives 1.222.
                                // From 3 ft it stays 1.0.
                                if (gv.Fill.rDesignFillDepth < 3.0)
                                    rImpactFactor = 1.0f + 50.0f / ((float)gv.AnalysisModel.rDesignSpan + 125.0f);

                                if (CMathLib.GREATER_THAN(rImpactFactor, 1.3))
                                    rImpactFactor = 1.3f;

                            }
                            else //standard and others
                            {
                                // Exact equality: a fill of exactly 2.0 gets 1.2, anything above 2
                                // and below 3 gets 1.1, and 3 or more keeps 1.0.
                                if (gv.Fill.rDesignFillDepth == 2.0)
                                    rImpactFactor = 1.2f;
                                else if (gv.Fill.rDesignFillDepth < 3.0)
                                    rImpactFactor = 1.1f;
                            }
                        }
                    }
                }
            }
            else //dla_override
            {
                // The specified percentage is used directly, 33 giving 1.33, with no floor or cap
                // applied.
                rImpactFactor = 1.0f + (float)(oCulvertData.Truck.DLA_specify / 100.0);
            }
        }
        #endregion

    }
}
