/*
 * Turns reinforcement design results held in GlobalVariables into bar schedule figures for a box
 * culvert: single bar weights, feet-and-inch lengths, merged top and bottom slab steel, corner
 * steel choices and, above all, welded wire sheet lengths, quantities and weights.
 * CopyWireLengthsAndWeights is the main path. It sets concrete and steel constants on gv, runs the
 * development length and A1 bar length routines after pointing gv.Steel.k at a bar, and copies the
 * resulting leg arrays to the project. It then walks each bar mark to set its dimensions and
 * pushes lengths and weights into the matching sheet zones. The master size and spacing lists in
 * gv.Steel are shared state; the main loop indexes them by a mark's BarList value.
 */
using System;
using Renledex.Reinforcement.Mesh;

namespace SolmeVan.Reinforcement
{
    /// <summary>
    /// Stateless helpers; every result is written back through ref parameters or onto the passed
    /// project and bar objects.
    /// </summary>
    public static class General
    {

#region Public Methods

        /// <summary>
        /// Writes a rounded total weight to gv.Steel.iwt for the bar whose one-based index is
        /// gv.Steel.k. The bar size is read from iMasterRebarSizeList[k - 1], so k must be set
        /// before the call. Example: 3 ft 4 in with 10 bars, 1 set and 2 layers gives 40 * 10 * 1 *
        /// 2 = 800 inches of bar, multiplied by the per-unit weight for that size.
        /// </summary>
        public static void CalculateBarWeights(ref GlobalVariables gv, CulvertProject oCulvertData, int lfeet, int linch, int iNLayers, ref int nbars, ref int nsets)
        {
            if (nbars == 0) nbars = 0;
            // A set count of zero is treated as one set, so it does not zero out the weight.
            if (nsets == 0) nsets = 1;

            // Total bar length in inches across all bars, sets and layers; the feet are first
            // converted to inches.
            double calc = (lfeet * 12 + linch) * nbars * nsets * iNLayers;
            // Rebar and mesh read different weight tables but use the same size index; adding 0.5
            // before the int cast rounds a positive weight to the nearest whole unit.
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                gv.Steel.iwt = (int)(calc * ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType) + 0.5);
            else gv.Steel.iwt = (int)(calc * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType) + 0.5);
        }

        /// <summary>
        /// Splits a length in inches into whole feet and leftover inches. The inches round up once
        /// the fraction passes 0.1. Example: 40.2 in gives 3 ft and (int)(4.2 + 0.9) = 5 in, while
        /// 40.05 in gives 3 ft and 4 in. A remainder above 11.1 in yields linch = 12 and is not
        /// carried into lfeet.
        /// </summary>
        public static void ConvertLengthtoFeetInch(double barlng, ref int lfeet, ref int linch)
        {
            // The cast truncates toward zero, so for positive lengths this is the floor in feet.
            lfeet = (int)(barlng / 12);
            double wk = lfeet;
            linch = (int)(barlng - wk * 12 + 0.9);
        }

        /// <summary>
        /// If top and bottom slabs have the same design
        /// </summary>
        /// <param name="gv"></param>
        public static void SameDesignTopBotSlab(ref GlobalVariables gv)
        {
            // A zero flag means the top and bottom slabs share one design. In that case index 0 is
            // merged with index 3, 1 with 4 and 2 with 5; any other value leaves the arrays
            // untouched.
            if (gv.Analysis.uIndTopBotDesign == 0)
            {
                EquateBarMarks(0, 3, ref gv);
                EquateBarMarks(1, 4, ref gv);
                EquateBarMarks(2, 5, ref gv);
            }
        }

        /// <summary>
        /// Bar Mark 1: Area, dMin and dPlus value gets set to the maximum value of bar mark 1 and bar mark 2 values
        /// Bar Mark 2: All values, equate to bar mark 1 values
        /// </summary>
        /// <param name="bar1"></param>
        /// <param name="bar2"></param>
        /// <param name="gv"></param>
        public static void EquateBarMarks(int bar1, int bar2, ref GlobalVariables gv)
        {
            // All four factors are taken from whichever bar needs more steel. They are captured
            // before rAsCalc is overwritten below, because the comparison must see the original
            // areas. On a tie the strict greater-than picks bar2's factors.
            double tempMinDevLenFactor = gv.Steel.rAsCalc[bar1] > gv.Steel.rAsCalc[bar2] ? gv.Steel.fdm[bar1] : gv.Steel.fdm[bar2];
            double tempMaxDevLenFactor = gv.Steel.rAsCalc[bar1] > gv.Steel.rAsCalc[bar2] ? gv.Steel.fdp[bar1] : gv.Steel.fdp[bar2];
            double tempMinClassCDevLenFactor = gv.Steel.rAsCalc[bar1] > gv.Steel.rAsCalc[bar2] ? gv.Steel.fdl[bar1] : gv.Steel.fdl[bar2];
            double tempMaxClassCDevLenFactor = gv.Steel.rAsCalc[bar1] > gv.Steel.rAsCalc[bar2] ? gv.Steel.fll[bar1] : gv.Steel.fll[bar2];

            // Both bars end up with the larger required area. Example: 0.30 and 0.25 become 0.30
            // for both, with factors taken from bar1.
            gv.Steel.rAsCalc[bar1] = Math.Max(gv.Steel.rAsCalc[bar1], gv.Steel.rAsCalc[bar2]);
            gv.Steel.rAsCalc[bar2] = gv.Steel.rAsCalc[bar1];

            // Both indices receive the same factor set, so the pair is fully identical in area and
            // factors after the call.
            gv.Steel.fdm[bar1] = tempMinDevLenFactor;
            gv.Steel.fdp[bar1] = tempMaxDevLenFactor;
            gv.Steel.fdl[bar1] = tempMinClassCDevLenFactor;
            gv.Steel.fll[bar1] = tempMaxClassCDevLenFactor;

            gv.Steel.fdm[bar2] = tempMinDevLenFactor;
            gv.Steel.fdp[bar2] = tempMaxDevLenFactor;
            gv.Steel.fdl[bar2] = tempMinClassCDevLenFactor;
            gv.Steel.fll[bar2] = tempMaxClassCDevLenFactor;

        }

        /// <summary>
        /// Determine when bottom slab corners should be included for the critical section
        /// Only has an effect if Include Bottom Corner Bars is CHECKED
        /// </summary>
        /// <param name="culvertData"></param>
        /// <param name="criticalSecLocation"></param>
        /// <returns></returns>
        public static bool UseCornerSteelForBottomCriticalSection(CulvertProject culvertData, double criticalSecLocation, double slabThickness)
        {
            // With the option unchecked, corner steel is never used for the bottom critical
            // section.
            if (!culvertData.IncludeBottomCornerBars) return false;
            // The guard above has already confirmed IncludeBottomCornerBars is true, so this test
            // returns true for every call that reaches it.
            if (culvertData.WallJointLocation == WallJointLocations.Top || culvertData.WallJointLocation == WallJointLocations.None || culvertData.IncludeBottomCornerBars)
                return true;

            if (culvertData.WallJointLocation == WallJointLocations.Bottom) return false;

            double location = 0.5 * (culvertData.ClearHeight + slabThickness) + culvertData.WallJointLocationValue;
            if (location < criticalSecLocation)
                return false;

            return true;
        }

        /// <summary>
        /// Determine when top slab corners should be included for the critical section 
        /// Only has an effect if Include Top Corner Bars is CHECKED
        /// </summary>
        /// <param name="culvertData"></param>
        /// <param name="criticalSecLocation"></param>
        /// <returns></returns>
        public static bool UseCornerSteelForTopCriticalSection(CulvertProject culvertData, double criticalSecLocation, double slabThickness)
        {
            // Mirrors the bottom-slab check: with top corner bars unchecked, the answer is always
            // false.
            if (!culvertData.IncludeTopCornerBars) return false;
            // IncludeTopCornerBars is already true past the guard, so every call that reaches this
            // line returns true.
            if (culvertData.WallJointLocation == WallJointLocations.Bottom || culvertData.WallJointLocation == WallJointLocations.None || culvertData.IncludeTopCornerBars) return true;

            if (culvertData.WallJointLocation == WallJointLocations.Top) return false;

            double location = 0.5 * (culvertData.ClearHeight + slabThickness) - culvertData.WallJointLocationValue;
            if (location < criticalSecLocation)
                return false;

            return true;
        }

        /// <summary>
        /// Copy the lengths and weights in the gv to the CulvertProject, CSheetZone 
        /// </summary>
        /// <param name="oCulvertData"></param>
        /// <param name="Results"></param>
        /// <param name="gv"></param>
        /// <param name="CA"></param>
        public static void CopyWireLengthsAndWeights(ref CulvertProject oCulvertData, ResultsLibrary Results, ref GlobalVariables gv, CCulvertAnalysis CA)
        {
            //Better be up here before computeDevLength is called
            gv.Conc.rFcSqrt = Math.Sqrt(gv.Conc.rFc);
            // Computed once; the full-bottom-slab case decides throughout the loop whether a leg
            // appears at both slabs or only at the top.
            bool isFullSlabSupport = oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab;
            string sType = oCulvertData.Reinforcement.SpecType;
            // SteelYield and ConcreteDensity_Bot are multiplied by 1000 before they are stored on
            // gv.
            gv.Steel.rFyRebar = oCulvertData.SteelYield * 1000;
            gv.Conc.rConcUnitWt = oCulvertData.ConcreteDensity_Bot * 1000;

            if (oCulvertData.IsSpecificationLRFD7thorLater())
            {
                // For LRFD 7th edition or later, the density factor is 7.5 times the unit weight
                // divided by 1000, clamped to the range 0.75 to 1.0. Example: a density input of
                // 0.12 gives a unit weight of 120, so 7.5 * 120 / 1000 = 0.9. An input of 0.145
                // gives 1.0875, which is clamped to 1.0.
                gv.Conc.rConcDensModFactor = 7.5 * gv.Conc.rConcUnitWt / 1000;
                gv.Conc.rConcDensModFactor = Math.Max(gv.Conc.rConcDensModFactor, 0.75);
                gv.Conc.rConcDensModFactor = Math.Min(gv.Conc.rConcDensModFactor, 1.0);
            }
            else
            {
                gv.Conc.rConcDensModFactor = 1.0;
            }
            // Visits bar indices 1 through 12. gv.Steel.k is set first because
            // CalculateDevelopmentLength takes no bar index of its own. Entries with zero spacing
            // or zero size are skipped.
            for (int i = 1; i < 13; i++)
            {
                gv.Steel.k = i;
                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 0 && gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1] > 0)
                {
                    //Compute Development lengths for each bar type
                    Development.CalculateDevelopmentLength(oCulvertData, ref gv);
                }
            }

            //Compute Lengths of each type of bar
            if (gv.Analysis.sAnalysisDesignFlag == "ANALYZ" && oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
            {
                // In analysis mode without a full bottom slab, only bar 1 is sized. Otherwise bars
                // 1 and 4 both are.
                gv.Steel.k = 1;
                BarSchedule.ComputeLengthA1Bars(ref gv, oCulvertData, CA, Results);
            }
            else
            {
                gv.Steel.k = 1;
                BarSchedule.ComputeLengthA1Bars(ref gv, oCulvertData, CA, Results);
                gv.Steel.k = 4;
                BarSchedule.ComputeLengthA1Bars(ref gv, oCulvertData, CA, Results);
            }


            // The leg arrays are copied onto the project here because the loop below reads legh
            // and legv from oCulvertData, not from gv. The A1 length routine must therefore run
            // first.
            oCulvertData.legh = gv.Steel.legh;
            oCulvertData.legv = gv.Steel.legv;

            // Each bar mark is recomputed and then written back through UpdateBarMark at the end
            // of the iteration.
            for (int i = 0; i < oCulvertData.BarSchedule.Quantity; i++)
            {
                CBarMark oBar = oCulvertData.BarSchedule.GetBarMark(i);
                string Mark = oBar.Mark;
                BarList barMarkItem = ReinforcementLibrary.GetBarListItem(Mark);
                // Marks with no BarList entry are left as they are and are not written back.
                if (barMarkItem == BarList.Null)
                {
                    continue;
                }

                // Stays 0 for any mark not named in the branches below it, which makes adder and
                // nest weights for such marks zero.
                float pOverhang = 0;
                    if (barMarkItem == BarList.C1 || barMarkItem == BarList.C100 || barMarkItem == BarList.C200 || barMarkItem == BarList.CE1)  //For the top cross wires - should be same for top and bottom anyway 
                    {

                        // Cross wires run the culvert length in inches, less one inch.
                        oBar.Length = oCulvertData.Length * 12 - 1;
                        // Transverse cross-wire count is the total inside span divided by the
                        // spacing, rounded up. Example: a 10 ft span, 2 boxes and a 10 in interior
                        // wall give (10 + 10.833) * 12 = 250 in; at 4 in spacing that is 63 wires.
                        // The spacing used here is the value already on the bar mark, because
                        // spacing is refreshed from the master list only further down.
                        if (barMarkItem == BarList.C100 || barMarkItem == BarList.C200 || barMarkItem == BarList.CE1)
                            oBar.Quantity = (int)Math.Ceiling((oCulvertData.ClearSpan + (oCulvertData.NumberOfBoxes - 1) *
                                (oCulvertData.ClearSpan + oCulvertData.InteriorWallThickness / 12.0f)) * 12 /
                                oBar.Spacing);
                    }
                    else
                    {

                        //----------------A bars
                        if (oCulvertData.SheetCountInt == SheetCount.Single)
                        {
                            //Horizontal and Vertical Leg lengths are only known 
                            if (barMarkItem == BarList.A100 || barMarkItem == BarList.A200 || barMarkItem == BarList.B1 || barMarkItem == BarList.B3)
                            {
                                // Single interior sheet with the lap in the center: the horizontal
                                // run crosses the full inside span plus cover at both ends, and
                                // the splice is split between the two vertical legs.
                                if (oCulvertData.LapLocInt == LapLoc.LapInCenter)
                                {
                                    // Example: a 10 ft span with 2 in cover gives 120 + 4 = 124
                                    // in.
                                    oBar.HorizLegLength = oCulvertData.ClearSpan * 12 + oCulvertData.CoverInterior * 2;
                                    // Example: an 8 ft height with a 30 in splice and 2 in top and
                                    // bottom covers gives (96 + 30) / 2 + 2 = 65 in per leg, so
                                    // the total length is 65 * 2 + 124 = 254 in.
                                    if (isFullSlabSupport)
                                        oBar.VertLegLength = (oCulvertData.ClearHeight * 12 + (float)gv.Steel.rClassCSpliceLengths[(int)barMarkItem]) / 2.0f +
                                                             (oCulvertData.CoverInteriorTop + oCulvertData.CoverInteriorBottom) / 2;
                                    else
                                        oBar.VertLegLength = oCulvertData.ClearHeight * 12 + oCulvertData.CoverInteriorTop;
                                    oBar.Length = oBar.VertLegLength * 2 + oBar.HorizLegLength;
                                }
                                else
                                {
                                    // Lapping off center splits the splice across two horizontal
                                    // legs instead. With a full bottom slab the bar has two
                                    // horizontal legs; otherwise it has only one.
                                    oBar.HorizLegLength = (oCulvertData.ClearSpan * 12 + (float)gv.Steel.rClassCSpliceLengths[(int)barMarkItem]) / 2.0f + oCulvertData.CoverInterior;
                                    if (isFullSlabSupport)
                                    {
                                        oBar.VertLegLength = oCulvertData.ClearHeight * 12 + oCulvertData.CoverInteriorTop + oCulvertData.CoverInteriorBottom;
                                        oBar.Length = oBar.VertLegLength + oBar.HorizLegLength * 2;
                                    }
                                    else
                                    {
                                        oBar.VertLegLength = oCulvertData.ClearHeight * 12 + oCulvertData.CoverInteriorTop;
                                        oBar.Length = oBar.VertLegLength + oBar.HorizLegLength;
                                    }
                                }


                            }
                        }

                        else
                        {


                            // Multi-sheet interior bars. Off-center laps give straight A bars and
                            // legged B bars, while center laps put the splice into the A bars'
                            // vertical legs.
                            if (oCulvertData.LapLocInt != LapLoc.LapInCenter)  //7/3/2014 - TFS exception 154
                            {
                                if (barMarkItem == BarList.A100 || barMarkItem == BarList.A200)
                                {
                                    oBar.Length = oCulvertData.ClearSpan * 12 + oCulvertData.CoverInterior * 2;
                                    // A lap at one end replaces the two covers with a fixed 6 in.
                                    if (oCulvertData.LapLocInt == LapLoc.LapAtOneEnd)
                                        oBar.Length = oCulvertData.ClearSpan * 12 + 6;
                                }
                                else if (barMarkItem == BarList.B1 || barMarkItem == BarList.B3)
                                {
                                    // With a lap at one end, HorizLegLength is not reassigned, so
                                    // it keeps whatever value the bar mark already held.
                                    if (oCulvertData.LapLocInt != LapLoc.LapAtOneEnd)
                                        oBar.HorizLegLength = (float)gv.Steel.rClassCSpliceLengths[(int)barMarkItem] + oCulvertData.CoverInterior;
                                    if (isFullSlabSupport)
                                    {
                                        oBar.VertLegLength = oCulvertData.ClearHeight * 12 + oCulvertData.CoverInteriorTop + oCulvertData.CoverInteriorBottom;
                                        if (oCulvertData.LapLocInt == LapLoc.LapAtOneEnd)
                                            oBar.VertLegLength = oCulvertData.ClearHeight * 12 + 6;
                                        oBar.Length = oBar.HorizLegLength * 2 + oBar.VertLegLength;
                                    }
                                    else
                                    {
                                        oBar.VertLegLength = oCulvertData.ClearHeight * 12 + oCulvertData.CoverInteriorTop;
                                        if (oCulvertData.LapLocInt == LapLoc.LapAtOneEnd)
                                            oBar.VertLegLength += 6;
                                        oBar.Length = oBar.HorizLegLength + oBar.VertLegLength;
                                    }
                                }
                            }
                            else  //oCulvertData.LapLocInt == LapLoc.LapInCenter
                            {
                                // The splice plus the average cover forms each vertical leg, and
                                // the horizontal run spans the inside width.
                                if (barMarkItem == BarList.A100 || barMarkItem == BarList.A200)
                                {
                                    oBar.HorizLegLength = oCulvertData.ClearSpan * 12 + oCulvertData.CoverInterior * 2;
                                    oBar.VertLegLength = (float)gv.Steel.rClassCSpliceLengths[(int)barMarkItem] + (oCulvertData.CoverInteriorTop + oCulvertData.CoverInteriorBottom) / 2;
                                    oBar.Length = oBar.VertLegLength * 2 + oBar.HorizLegLength;

                                }
                                else if (barMarkItem == BarList.B1 || barMarkItem == BarList.B3)
                                {
                                    // B1 and B3 become straight bars here: full inside height plus
                                    // cover at each slab present.
                                    if (isFullSlabSupport)
                                        oBar.Length = oCulvertData.ClearHeight * 12 + oCulvertData.CoverInteriorTop + oCulvertData.CoverInteriorBottom;
                                    else
                                        oBar.Length = oCulvertData.ClearHeight * 12 + oCulvertData.CoverInteriorTop;
                                }
                            }
                        }

                        //-------------A' Bars
                        if (oCulvertData.SheetCountExt == SheetCount.Single)

                        {
                            // Single exterior sheet. The horizontal run spans every cell and
                            // interior wall, plus the exterior wall depth less cover on each side.
                            // Vertical runs include the slab depths less exterior cover.
                            if (barMarkItem == BarList.A300 || barMarkItem == BarList.A400 || barMarkItem == BarList.B2)
                            {
                                if (oCulvertData.LapLocExt == LapLoc.LapInCenter)
                                {
                                    oBar.HorizLegLength = (oCulvertData.ClearSpan + (oCulvertData.NumberOfBoxes - 1) * (oCulvertData.ClearSpan + oCulvertData.InteriorWallThickness / 12.0f)) * 12 + (oCulvertData.ExteriorWallThickness - oCulvertData.CoverExteriorWalls) * 2;
                                    if (isFullSlabSupport)
                                        oBar.VertLegLength = (oCulvertData.ClearHeight * 12 + (float)gv.Steel.rClassCSpliceLengths[(int)barMarkItem] +
                                                              oCulvertData.TopSlabThickness - oCulvertData.CoverExteriorTopSlab +
                                                              oCulvertData.BottomSlabThickness - oCulvertData.CoverExteriorBottomSlab) /
                                                             2.0f;
                                    else
                                    {
                                        oBar.VertLegLength = oCulvertData.ClearHeight * 12 + oCulvertData.TopSlabThickness - oCulvertData.CoverExteriorTopSlab;
                                    }
                                    oBar.Length = oBar.HorizLegLength + oBar.VertLegLength * 2;
                                }
                                else
                                {
                                    // Off-center lap: the splice is shared between two horizontal
                                    // legs, each reaching into one exterior wall.
                                    oBar.HorizLegLength = ((oCulvertData.ClearSpan + (oCulvertData.NumberOfBoxes - 1) * (oCulvertData.ClearSpan + oCulvertData.InteriorWallThickness / 12.0f)) * 12 + (float)gv.Steel.rClassCSpliceLengths[(int)barMarkItem]) / 2.0f + oCulvertData.ExteriorWallThickness - oCulvertData.CoverExteriorWalls;
                                    if (isFullSlabSupport)
                                    {
                                        oBar.VertLegLength = oCulvertData.ClearHeight * 12 + oCulvertData.TopSlabThickness - oCulvertData.CoverExteriorTopSlab +
                                                             oCulvertData.BottomSlabThickness - oCulvertData.CoverExteriorBottomSlab;
                                        oBar.Length = oBar.HorizLegLength * 2 + oBar.VertLegLength;
                                    }
                                    else
                                    {
                                        oBar.VertLegLength = oCulvertData.ClearHeight * 12 + oCulvertData.TopSlabThickness - oCulvertData.CoverExteriorTopSlab;
                                        oBar.Length = oBar.HorizLegLength + oBar.VertLegLength;
                                    }
                                }
                            }
                        }

                        else
                        {
                            // Multi-sheet exterior bars with laps at the corners: A300 and A400
                            // are straight, while B2, A1 and A2 borrow horizontal legs from the A1
                            // bar length results.
                            if (oCulvertData.LapLocExt == LapLoc.LapAtCorners)
                            {
                                if (barMarkItem == BarList.A300 || barMarkItem == BarList.A400)
                                    oBar.Length = (oCulvertData.ClearSpan + (oCulvertData.NumberOfBoxes - 1) * (oCulvertData.ClearSpan + oCulvertData.InteriorWallThickness / 12.0f)) * 12 +
                                                  (oCulvertData.ExteriorWallThickness - oCulvertData.CoverExteriorWalls) * 2;
                                else if (barMarkItem == BarList.B2 || barMarkItem == BarList.A1 || barMarkItem == BarList.A2)
                                {
                                    //legh array is for 'A' like bars since the horiz length usually occurs twice for them and vert length not..  the get bar mark dimensions in Design.Cs
                                    //undos this  
                                    oBar.VertLegLength = oCulvertData.ClearHeight * 12 + oCulvertData.TopSlabThickness - oCulvertData.CoverExteriorTopSlab + oCulvertData.BottomSlabThickness - oCulvertData.CoverExteriorBottomSlab;

                                    // legh holds one entry per sized A bar; taking the larger of
                                    // the first two keeps the leg long enough for either.
                                    oBar.HorizLegLength = Math.Max(oCulvertData.legh[0], oCulvertData.legh[1]);
                                    if (isFullSlabSupport)
                                        oBar.Length = oBar.VertLegLength + oBar.HorizLegLength * 2;
                                    else
                                        oBar.Length = oBar.VertLegLength + oBar.HorizLegLength;

                                }
                            }
                            else
                            {
                                // Other lap locations: the horizontal run is full width, and the
                                // vertical legs take the larger of the two computed vertical legs.
                                if (barMarkItem == BarList.A300 || barMarkItem == BarList.A400)
                                {
                                    oBar.HorizLegLength = (oCulvertData.ClearSpan + (oCulvertData.NumberOfBoxes - 1) * (oCulvertData.ClearSpan + oCulvertData.InteriorWallThickness / 12.0f)) * 12 + (oCulvertData.ExteriorWallThickness - oCulvertData.CoverExteriorWalls) * 2;
                                    oBar.VertLegLength = Math.Max(oCulvertData.legv[0], oCulvertData.legv[1]);
                                    oBar.Length = oBar.HorizLegLength + oBar.VertLegLength * 2;
                                }
                                else if (barMarkItem == BarList.B2 || barMarkItem == BarList.A1 || barMarkItem == BarList.A2) //if statement separate by choice
                                {
                                    // B2, A1 and A2 are straight here: full outside height less
                                    // exterior cover, covering the bottom slab only with full
                                    // support.
                                    if (isFullSlabSupport)
                                        oBar.Length = oCulvertData.ClearHeight * 12 + oCulvertData.TopSlabThickness + oCulvertData.BottomSlabThickness - oCulvertData.CoverExteriorTopSlab - oCulvertData.CoverExteriorBottomSlab;
                                    else
                                        oBar.Length = oCulvertData.ClearHeight * 12 + oCulvertData.TopSlabThickness - oCulvertData.CoverExteriorTopSlab;
                                }
                            }
                        }
                    }


                // The enum value of the mark doubles as its index into the master size and spacing
                // lists.
                oBar.Size = gv.Steel.iMasterRebarSizeList[(int)barMarkItem];
                // A spacing above 100 marks a doubled base mesh. Example: 104 becomes 4 in spacing
                // with 2 layers.
                if (gv.Steel.rMasterRebarSpacingList[(int)barMarkItem] > 100.0)
                {
                    //base mesh doubled
                    oBar.Spacing = (float)gv.Steel.rMasterRebarSpacingList[(int)barMarkItem] - 100;
                    oBar.NumberOfLayers = 2;
                }
                else
                {
                    // CE1 falls back to entry 9's spacing and size when its own are zero. The
                    // fallback is written into the shared master lists, so later readers see it
                    // too.
                    if (barMarkItem == BarList.CE1)
                    {
                        if (gv.Steel.rMasterRebarSpacingList[(int)barMarkItem] == 0)
                            gv.Steel.rMasterRebarSpacingList[(int)barMarkItem] = gv.Steel.rMasterRebarSpacingList[9];
                        if (gv.Steel.iMasterRebarSizeList[(int)barMarkItem] == 0)
                            gv.Steel.iMasterRebarSizeList[(int)barMarkItem] = gv.Steel.iMasterRebarSizeList[9];
                    }
                    oBar.Spacing = (float)gv.Steel.rMasterRebarSpacingList[(int)barMarkItem];
                    oBar.NumberOfLayers = 1;

                }
                // The master lists are read in three 13-entry blocks: base wires at the mark's
                // index, adders at +13 and nests at +26. A size or spacing of zero means that
                // block is absent.
                oBar.AdderSize = gv.Steel.iMasterRebarSizeList[(int)barMarkItem + 13];
                oBar.AdderSpacing = gv.Steel.rMasterRebarSpacingList[(int)barMarkItem + 13];
                oBar.NestSize = gv.Steel.iMasterRebarSizeList[(int)barMarkItem + 26];
                oBar.NestSpacing = gv.Steel.rMasterRebarSpacingList[(int)barMarkItem + 26];
                // Each tag is appended to the existing SheetsContributing text.
                if (oBar.NestSize > 0 && oBar.NestSpacing > 0)
                    oBar.SheetsContributing += " w/ nest";
                if (oBar.AdderSize > 0 && oBar.AdderSpacing > 0)
                    oBar.SheetsContributing += " w/ adder";
                oBar.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(barMarkItem, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                // pOverhang is the length used for adder and nest wires. A marks use the total
                // inside span, B marks the clear height and C marks the culvert length less one
                // inch, all in inches. B2 is caught by the first B test, so the second test only
                // adds A1 and A2.
                if (barMarkItem == BarList.A100 || barMarkItem == BarList.A200 || barMarkItem == BarList.A300 || barMarkItem == BarList.A400)
                    pOverhang = (oCulvertData.ClearSpan + (oCulvertData.NumberOfBoxes - 1) * (oCulvertData.ClearSpan + oCulvertData.InteriorWallThickness / 12.0f)) * 12;
                else if (barMarkItem == BarList.B1 || barMarkItem == BarList.B3 || barMarkItem == BarList.B2)
                    pOverhang = oCulvertData.ClearHeight * 12;
                else if (barMarkItem == BarList.A1 || barMarkItem == BarList.A2 || barMarkItem == BarList.B2)
                    pOverhang = oCulvertData.ClearHeight * 12;
                else if ((barMarkItem == BarList.C1 || barMarkItem == BarList.C100 || barMarkItem == BarList.C200 || barMarkItem == BarList.CE1))
                    pOverhang = oCulvertData.Length * 12 - 1;

                //Ok still looping through I just figured out the Mark and all the special dimensions
                //Now get the quantity for the weight
                foreach (GlobalVariables.Reinforcement.WWRSheetZone curSheetZone in gv.Steel.SheetList)
                {
                    // Strips the second character from marks containing E, so CE1 is matched
                    // against zones marked C1.
                    string wwrMark = oBar.Mark.Contains("E") ? oBar.Mark.Remove(1, 1) : oBar.Mark;
                    // Base zones: wires repeat along the culvert length. Example: 8 ft at 4 in
                    // spacing gives ceil(96 / 4) = 24 wires. Weight is rounded up to a whole unit.
                    // The zone receives this bar's length, weight and legs.
                    if (curSheetZone.Mark == wwrMark && curSheetZone.Class == GlobalVariables.Reinforcement.ShClass.Base)
                    {
                        oBar.Quantity = (int)Math.Ceiling(oCulvertData.Length * 12 / oBar.Spacing);
                        oBar.TotalWeight = (float)Math.Ceiling(ReinforcementLibrary.MeshWeight(oBar.Size, sType) * oBar.Length * oBar.NumberOfLayers * oBar.Quantity * oBar.NumberOfSets);
                        curSheetZone.Length = oBar.Length;
                        curSheetZone.Weight = oBar.TotalWeight;
                        curSheetZone.HLegLenth = oBar.HorizLegLength;
                        curSheetZone.VLegLenth = oBar.VertLegLength;
                    }
                    else if (curSheetZone.CrossMark == wwrMark)
                    {
                        // Cross wires are counted across the main zone's extent, so the count
                        // depends on the zone's own mark rather than the cross mark. A zone mark
                        // not listed below leaves the quantity, and therefore the weight, at zero.
                        int quantity = 0;

                        // A100/A200 zones count wires across the total inside span.
                        if (ReinforcementLibrary.IsMarkA100(curSheetZone.Mark) || ReinforcementLibrary.IsMarkA200(curSheetZone.Mark))
                            quantity = (int)Math.Ceiling((oCulvertData.ClearSpan +
                                            (oCulvertData.NumberOfBoxes - 1) * (oCulvertData.ClearSpan + oCulvertData.InteriorWallThickness / 12.0f))
                                           * 12 / oBar.Spacing);
                        else if (ReinforcementLibrary.IsMarkA300(curSheetZone.Mark) || ReinforcementLibrary.IsMarkA400(curSheetZone.Mark))
                            quantity = (int)Math.Ceiling((oCulvertData.ClearSpan + (oCulvertData.ExteriorWallThickness - oCulvertData.CoverExteriorWalls) * 2 +
                                            (oCulvertData.NumberOfBoxes - 1) *
                                            (oCulvertData.ClearSpan + oCulvertData.InteriorWallThickness / 12.0f)) * 12 / oBar.Spacing);
                        else if (ReinforcementLibrary.IsMarkB1(curSheetZone.Mark) || ReinforcementLibrary.IsMarkB3(curSheetZone.Mark))
                            quantity = (int)Math.Ceiling((oCulvertData.ClearHeight * 12 / oBar.Spacing)) * 2;
                        else if (ReinforcementLibrary.IsMarkB2(curSheetZone.Mark))
                            quantity = (int)Math.Ceiling((oCulvertData.ClearHeight * 12 +
                                                          oCulvertData.TopSlabThickness + oCulvertData.BottomSlabThickness -
                                                          oCulvertData.CoverExteriorTopSlab - oCulvertData.CoverExteriorBottomSlab) /
                                                         oBar.Spacing) * 2;
                        // When several zones match in the loop, the last match decides the bar's
                        // Quantity and TotalWeight.
                        oBar.Quantity = quantity;
                        oBar.TotalWeight = (float)Math.Ceiling(ReinforcementLibrary.MeshWeight(oBar.Size, sType) * oBar.Length * oBar.NumberOfLayers * quantity * oBar.NumberOfSets);
                        curSheetZone.CrossWireWeight = oBar.TotalWeight;
                    }
                    else if (oBar.AdderSize > 0 && oBar.AdderSpacing > 0 && curSheetZone.Mark == wwrMark && curSheetZone.Class == GlobalVariables.Reinforcement.ShClass.Adder)
                    {
                        // Adder wires are cut to pOverhang and repeat along the culvert length at
                        // the adder spacing. Their weight uses the adder size with the base bar's
                        // layers and sets.
                        curSheetZone.Length = pOverhang;
                        int qty = (int)Math.Ceiling(oCulvertData.Length * 12 / oBar.AdderSpacing);
                        curSheetZone.Weight = (float)Math.Ceiling(ReinforcementLibrary.MeshWeight(oBar.AdderSize, sType) * pOverhang * oBar.NumberOfLayers * qty * oBar.NumberOfSets);
                        // For A marks, the reported length is replaced by the A1 or A2 leg pair
                        // from legh/legv, index 0 for A1 and 1 otherwise. The weight above still
                        // uses pOverhang.
                        if (ReinforcementLibrary.IsMarkA(curSheetZone.Mark))
                        {
                            int barIndex = ReinforcementLibrary.IsMarkA1(curSheetZone.Mark) ? 0 : 1;
                            curSheetZone.HLegLenth = oCulvertData.legh[barIndex];
                            curSheetZone.VLegLenth = oCulvertData.legv[barIndex];
                            curSheetZone.Length = curSheetZone.HLegLenth + curSheetZone.VLegLenth;
                        }
                    }
                    else if (oBar.NestSize > 0 && oBar.NestSpacing > 0 && curSheetZone.Mark == wwrMark && curSheetZone.Class == GlobalVariables.Reinforcement.ShClass.Nested)
                    {
                        // Nested wires follow the same rules as adders, using the nest size and
                        // spacing.
                        curSheetZone.Length = pOverhang;
                        int qty = (int)Math.Ceiling(oCulvertData.Length * 12 / oBar.NestSpacing);
                        curSheetZone.Weight = (float)Math.Ceiling(ReinforcementLibrary.MeshWeight(oBar.NestSize, sType) * pOverhang * oBar.NumberOfLayers * qty * oBar.NumberOfSets);
                        if (ReinforcementLibrary.IsMarkA(curSheetZone.Mark))
                        {
                            int barIndex = ReinforcementLibrary.IsMarkA1(curSheetZone.Mark) ? 0 : 1;
                            curSheetZone.HLegLenth = oCulvertData.legh[barIndex];
                            curSheetZone.VLegLenth = oCulvertData.legv[barIndex];
                            curSheetZone.Length = curSheetZone.HLegLenth + curSheetZone.VLegLenth;
                        }
                    }


                }
                // Stores the recomputed dimensions, size, spacing, quantity and weight back into
                // the project's schedule.
                oCulvertData.BarSchedule.UpdateBarMark(oBar);
            }
    }


#endregion

    }
}
