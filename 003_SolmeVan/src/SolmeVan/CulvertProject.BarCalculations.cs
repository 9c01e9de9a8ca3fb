/*
 * Scales load factors, rebuilds the longitudinal bar marks in BarSchedule once design is done,
 * builds fill-depth lists and truck-and-fill pairs, computes steel area per foot, works out an M
 * dimension from a contraflexure search, and formats lengths as feet-and-inches strings.
 * ArrangeBarsAfterDesign takes the "C1" mark out of BarSchedule and copies it into one mark per
 * slab and wall location, pricing each copy through CalculateAreaPerFtMesh(CBarMark) and
 * CalculateAreaProvided. CalculateMdimension calls BuildTruckAndFillPairs, which calls
 * BuildFillDepthArrayList; that path changes Trucks.AnalysisTrucks and replaces
 * Results.AnalysisFillDepths. The two string converters call each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Renledex.Reinforcement;
using Renledex.Reinforcement.Mesh;
using Evvivex;
using SolmeVan.Reinforcement;

namespace SolmeVan
{

    public partial class CulvertProject
    {
        /// <summary>
        /// Multiplies each maximum load factor by the multiplier for the current program mode, then
        /// resets the matching minimum so the minimum-to-maximum ratio stays the same. Each call
        /// multiplies the values it finds, so a second call compounds the scaling.
        /// </summary>
        public void ApplyLoadFactorMultipliers()
        {
            // Exact equality test: when both multipliers are exactly 1.0, nothing is changed.
            if (LoadFactorMultiplier_DesignMode != 1.0 || LoadFactorMultiplier_AnalysisMode != 1.0)
            {
                double nLoadFactorMult;
                // Design mode uses the design multiplier; every other ProgramOperation value uses
                // the analysis multiplier.
                if (ProgramOperation == ProgramOperationTypes.DesignMode)
                    nLoadFactorMult = LoadFactorMultiplier_DesignMode;
                else
                    nLoadFactorMult = LoadFactorMultiplier_AnalysisMode;

                // The ratio is taken before the maximum changes. Example: DC max 1.25, min 0.9,
                // multiplier 1.2 gives ratio 0.72, new max 1.5, new min 1.08. A zero maximum gives
                // ratio 0, so the minimum becomes 0.
                var dRatio = LoadFactorDCMaximum != 0 ? LoadFactorDCMinimum / LoadFactorDCMaximum : 0;
                LoadFactorDCMaximum *= (float)nLoadFactorMult;
                LoadFactorDCMinimum = (float)dRatio * LoadFactorDCMaximum;

                dRatio = LoadFactorDWMaximum != 0 ? LoadFactorDWMinimum / LoadFactorDWMaximum : 0;
                LoadFactorDWMaximum *= (float)nLoadFactorMult;
                LoadFactorDWMinimum = (float)dRatio * LoadFactorDWMaximum;

                dRatio = LoadFactorEVMaximum != 0 ? LoadFactorEVMinimum / LoadFactorEVMaximum : 0;
                LoadFactorEVMaximum *= (float)nLoadFactorMult;
                LoadFactorEVMinimum = (float)dRatio * LoadFactorEVMaximum;

                dRatio = LoadFactorEHMaximum != 0 ? LoadFactorEHMinimum / LoadFactorEHMaximum : 0;
                LoadFactorEHMaximum *= (float)nLoadFactorMult;
                LoadFactorEHMinimum = (float)dRatio * LoadFactorEHMaximum;

                // WA has no minimum here, so only its maximum is scaled.
                LoadFactorWAMaximum *= (float)nLoadFactorMult;

                // LoadFactorStrengthIILL is kept in the same proportion to LoadFactorStrengthILL.
                // Example: 1.75 and 1.35 with multiplier 2 become 3.5 and 2.7.
                dRatio = LoadFactorStrengthILL != 0 ? LoadFactorStrengthIILL / LoadFactorStrengthILL : 0;
                LoadFactorStrengthILL *= (float)nLoadFactorMult;
                LoadFactorStrengthIILL = (float)dRatio * LoadFactorStrengthILL;
            }
        }

        /// <summary>
        /// Removes the combined "C1" longitudinal mark and re-creates it as separate marks for slab
        /// faces, exterior wall faces and interior walls. When the slabs were designed together
        /// over a full bottom slab, it then splits the corner, outside-face and inside-face top
        /// marks into top and bottom halves. iMasterRebarSizeList is read only to add the " w/
        /// nest" and " w/ adder" labels.
        /// </summary>
        public void ArrangeBarsAfterDesign(int[] iMasterRebarSizeList, double[] rMasterRebarSpacingList)
        {
            bool bFound;

            // Overall width in feet: the clear spans plus the interior and exterior walls,
            // converted from inches. Example: 2 boxes, 10 ft clear span, 8 in interior wall, 10 in
            // exterior walls gives 20 + 0.667 + 1.667 = 22.33 ft.
            float spanLength = (float)NumberOfBoxes * ClearSpan + (float)(NumberOfBoxes - 1) * InteriorWallThickness / 12 + 2 * ExteriorWallThickness / 12;
            // Dividing a slab thickness in inches by 24 adds half of that slab in feet. Example: 6
            // ft clear height with two 12 in slabs gives 7 ft.
            float wallHeight = ClearHeight + BottomSlabThickness / 24 + TopSlabThickness / 24;

            // BarMark receives lookup results, barMark is the mark being built, and topBarMark is
            // the template whose size, spacing, length and weight per bar are copied into every
            // new mark.
            CBarMark BarMark = new CBarMark();
            CBarMark barMark = new CBarMark();
            CBarMark topBarMark = new CBarMark();
            // The C1 mark is fetched and then removed from the schedule. From here on topBarMark
            // exists only as a local template, and its Quantity and TotalWeight are reduced as
            // bars are handed out.
            bFound = BarSchedule.GetBarMark("C1", ref topBarMark);
            BarSchedule.RemoveBarMark(topBarMark);

            if (BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                // It IS a full bottom slab.
                // Are there outside top bars running the full length of structure?  If so, add the same number of bottom bars as there are top bars.
                // Else, compute the number of bottom bars required to cover the full web length.

                // As of version 2.5.5, add extra top bars only AFTER design, to avoid confusing the design routine.

                bFound = BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabOutsideFace, ref BarMark);
                // When outside-face longitudinal top bars already exist, the bottom slab gets the
                // same number of bars.
                if (bFound && BarMark.Quantity > 0)
                {
                    // Add more bars to the bottom slab
                    barMark.LocationType = BarLocationTypes.LongitudinalBottomSlabOutsideFace;
                    // Epoxy coating is decided per location, and the mark name follows it: "CE1"
                    // when coated, "C1" when not.
                    barMark.EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(barMark.LocationType, EpoxyType, FillDepth);
                    barMark.Quantity = BarMark.Quantity;
                    barMark.Length = topBarMark.Length;
                    barMark.Mark = barMark.EpoxyCoated ? "CE1" : "C1";
                    barMark.NumberOfSets = topBarMark.NumberOfSets;
                    barMark.Shape = BarShapeTypes.Straight;
                    barMark.Size = topBarMark.Size;
                    barMark.Spacing = topBarMark.Spacing;
                    barMark.SpliceLength = topBarMark.SpliceLength;
                    // The per-bar weight of the template is scaled to the new count. Example: 400
                    // for 40 bars is 10 per bar, so 12 bars weigh 120.
                    barMark.TotalWeight = topBarMark.TotalWeight / topBarMark.Quantity * barMark.Quantity;
                    barMark.AsRequired = topBarMark.AsRequired;
                    barMark.AdderSize = topBarMark.AdderSize;
                    barMark.AdderSpacing = topBarMark.AdderSpacing;
                    barMark.NestSize = topBarMark.NestSize;
                    barMark.NestSpacing = topBarMark.NestSpacing;
                    barMark.NumberOfLayers = topBarMark.NumberOfLayers;
                    // NumberOfLayers is set before this call because CalculateAreaPerFtMesh uses
                    // it for the base and nest areas.
                    barMark.AsProvided = (float)CalculateAreaPerFtMesh(barMark);
                    // A single exterior sheet lapped at the wires is labelled "L&R"; any other
                    // exterior sheet layout is labelled "Bot".
                    barMark.SheetsContributing = SheetCountExt == SheetCount.Single && LapLocExt == LapLoc.Wires ? "L&R" : "Bot";
                    barMark.FillDepth = topBarMark.FillDepth;
                    barMark.Truck = topBarMark.Truck;
                    BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, Trucks);

                    // Subtract the number of bars added from this mark
                    topBarMark.Quantity -= barMark.Quantity;
                    topBarMark.TotalWeight -= barMark.TotalWeight;
                }
                else
                {
                    // Add bars to the slabs
                    barMark.LocationType = BarLocationTypes.LongitudinalTopSlabOutsideFace;
                    // Bar count covering the width: ceiling of width over spacing, with spacing
                    // converted from inches to feet. Example: 22.33 ft at 6 in gives 44.67, so 45
                    // bars. The same count is used again for the bottom slab.
                    var tqty = (int)Math.Ceiling(spanLength / (topBarMark.Spacing / 12));
                    barMark.Quantity = tqty;
                    barMark.Length = topBarMark.Length;
                    barMark.EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(barMark.LocationType, EpoxyType, FillDepth);
                    barMark.Mark = barMark.EpoxyCoated ? "CE1" : "C1";
                    barMark.NumberOfSets = topBarMark.NumberOfSets;
                    barMark.Shape = BarShapeTypes.Straight;
                    barMark.Size = topBarMark.Size;
                    barMark.Spacing = topBarMark.Spacing;
                    barMark.SpliceLength = topBarMark.SpliceLength;
                    barMark.TotalWeight = topBarMark.TotalWeight / topBarMark.Quantity * barMark.Quantity;
                    barMark.AsRequired = topBarMark.AsRequired;
                    barMark.AdderSize = topBarMark.AdderSize;
                    barMark.AdderSpacing = topBarMark.AdderSpacing;
                    barMark.NestSize = topBarMark.NestSize;
                    barMark.NestSpacing = topBarMark.NestSpacing;
                    barMark.NumberOfLayers = topBarMark.NumberOfLayers;
                    barMark.AsProvided = (float)CalculateAreaPerFtMesh(barMark);
                    // The top-slab copy is labelled "Top" unless a single exterior sheet is lapped
                    // at the wires.
                    barMark.SheetsContributing = SheetCountExt == SheetCount.Single && LapLocExt == LapLoc.Wires ? "L&R" : "Top";
                    barMark.FillDepth = topBarMark.FillDepth;
                    barMark.Truck = topBarMark.Truck;
                    BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, Trucks);

                    // Subtract the number of bars added from this mark
                    topBarMark.Quantity -= barMark.Quantity;
                    topBarMark.TotalWeight -= barMark.TotalWeight;

                    // Now add to the bottom bars
                    barMark = new CBarMark
                    {
                        LocationType = BarLocationTypes.LongitudinalBottomSlabOutsideFace,
                        Quantity = tqty,
                        Length = topBarMark.Length,
                        EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(barMark.LocationType, EpoxyType, FillDepth),
                        Mark = barMark.EpoxyCoated ? "CE1" : "C1",
                        NumberOfSets = topBarMark.NumberOfSets,
                        Shape = BarShapeTypes.Straight,
                        Size = topBarMark.Size,
                        Spacing = topBarMark.Spacing,
                        SpliceLength = topBarMark.SpliceLength
                    };
                    // Inside the initializer above, barMark still refers to the top-slab mark.
                    // EpoxyCoated is therefore evaluated for that mark's LocationType, and Mark
                    // follows that mark's coating.
                    barMark.TotalWeight = topBarMark.TotalWeight / topBarMark.Quantity * barMark.Quantity;
                    barMark.AsRequired = topBarMark.AsRequired;
                    barMark.AdderSize = topBarMark.AdderSize;
                    barMark.AdderSpacing = topBarMark.AdderSpacing;
                    barMark.NestSize = topBarMark.NestSize;
                    barMark.NestSpacing = topBarMark.NestSpacing;
                    barMark.NumberOfLayers = topBarMark.NumberOfLayers;
                    barMark.AsProvided = (float)CalculateAreaPerFtMesh(barMark);
                    barMark.SheetsContributing = SheetCountExt == SheetCount.Single && LapLocExt == LapLoc.Wires ? "L&R" : "Bot";
                    barMark.FillDepth = topBarMark.FillDepth;
                    barMark.Truck = topBarMark.Truck;
                    BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, Trucks);
                    // Subtract the number of bars added from this mark
                    topBarMark.Quantity -= barMark.Quantity;
                    topBarMark.TotalWeight -= barMark.TotalWeight;
                }
            }
            else
            {
                // It is NOT a full bottom slab.
                // Are there outside top bars running the full length of structure?  If so, do nothing.
                // Else, compute the number of top bars required to cover the full web length.
                // As of version 2.5.5, do this only AFTER design, to avoid confusing the design routine.

                bFound = BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabOutsideFace, ref BarMark);
                // Without a full bottom slab, top bars are added only when none exist or the
                // existing count is zero or negative. Existing top bars are left unchanged.
                if (!bFound || BarMark.Quantity <= 0)
                {
                    // Add bars
                    barMark.LocationType = BarLocationTypes.LongitudinalTopSlabOutsideFace;
                    var tqty = (int)Math.Ceiling(spanLength / (topBarMark.Spacing / 12));
                    barMark.Quantity = tqty;
                    barMark.Length = topBarMark.Length;
                    barMark.EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(barMark.LocationType, EpoxyType, FillDepth);
                    barMark.Mark = barMark.EpoxyCoated ? "CE1" : "C1";
                    barMark.NumberOfSets = topBarMark.NumberOfSets;
                    barMark.Shape = BarShapeTypes.Straight;
                    barMark.Size = topBarMark.Size;
                    barMark.Spacing = topBarMark.Spacing;
                    barMark.SpliceLength = topBarMark.SpliceLength;
                    barMark.TotalWeight = topBarMark.TotalWeight / topBarMark.Quantity * barMark.Quantity;
                    barMark.AsRequired = topBarMark.AsRequired;
                    barMark.AdderSize = topBarMark.AdderSize;
                    barMark.AdderSpacing = topBarMark.AdderSpacing;
                    barMark.NestSize = topBarMark.NestSize;
                    barMark.NestSpacing = topBarMark.NestSpacing;
                    // This copy does not set NumberOfLayers, so the area uses whatever value a new
                    // CBarMark has.
                    barMark.AsProvided = (float)CalculateAreaPerFtMesh(barMark);
                    barMark.SheetsContributing = SheetCountExt == SheetCount.Single && LapLocExt == LapLoc.Wires ? "L&R" : "Top";
                    barMark.FillDepth = topBarMark.FillDepth;
                    barMark.Truck = topBarMark.Truck;
                    BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, Trucks);

                    // Subtract the number of bars added from this mark
                    topBarMark.Quantity -= barMark.Quantity;
                    topBarMark.TotalWeight -= barMark.TotalWeight;
                }
            }

            // Rows up one wall height at the template spacing, rounded up and then doubled.
            // Example: 7 ft at 12 in gives 7 × 2 = 14. This count is used for both exterior wall
            // faces.
            var tqty3 = (int)Math.Ceiling(wallHeight / (topBarMark.Spacing / 12)) * 2;
            // As with the slab marks, barMark inside this initializer is still the previous mark,
            // so EpoxyCoated and Mark come from it and not from the wall location.
            barMark = new CBarMark
            {
                LocationType = BarLocationTypes.LongitudinalExtWallOutsideFace,
                Quantity = tqty3,
                Length = topBarMark.Length,
                EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(barMark.LocationType, EpoxyType, FillDepth),
                Mark = barMark.EpoxyCoated ? "CE1" : "C1",
                NumberOfSets = topBarMark.NumberOfSets,
                Shape = BarShapeTypes.Straight,
                Size = topBarMark.Size,
                Spacing = topBarMark.Spacing,
                SpliceLength = topBarMark.SpliceLength
            };
            barMark.TotalWeight = topBarMark.TotalWeight / topBarMark.Quantity * barMark.Quantity;
            barMark.AsRequired = topBarMark.AsRequired;
            barMark.AdderSize = topBarMark.AdderSize;
            barMark.AdderSpacing = topBarMark.AdderSpacing;
            barMark.NestSize = topBarMark.NestSize;
            barMark.NestSpacing = topBarMark.NestSpacing;
            barMark.NumberOfLayers = topBarMark.NumberOfLayers;
            barMark.AsProvided = (float)CalculateAreaPerFtMesh(barMark);
            // && binds tighter than ||, so the label is "L&R" for a single sheet lapped at the
            // wires or for any double sheet, and "T&B" otherwise.
            barMark.SheetsContributing = SheetCountExt == SheetCount.Single && LapLocExt == LapLoc.Wires || SheetCountExt == SheetCount.Double ? "L&R" : "T&B";
            barMark.FillDepth = topBarMark.FillDepth;
            barMark.Truck = topBarMark.Truck;
            BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, Trucks);

            // Subtract the number of bars added from this mark
            topBarMark.Quantity -= barMark.Quantity;
            topBarMark.TotalWeight -= barMark.TotalWeight;

            barMark = new CBarMark
            {
                LocationType = BarLocationTypes.LongitudinalExtWallInsideFace,
                Quantity = tqty3,
                Length = topBarMark.Length,
                EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(barMark.LocationType, EpoxyType, FillDepth),
                Mark = barMark.EpoxyCoated ? "CE1" : "C1",
                NumberOfSets = topBarMark.NumberOfSets,
                Shape = BarShapeTypes.Straight,
                Size = topBarMark.Size,
                Spacing = topBarMark.Spacing,
                SpliceLength = topBarMark.SpliceLength
            };
            barMark.TotalWeight = topBarMark.TotalWeight / topBarMark.Quantity * barMark.Quantity;
            barMark.AsRequired = topBarMark.AsRequired;
            barMark.AdderSize = topBarMark.AdderSize;
            barMark.AdderSpacing = topBarMark.AdderSpacing;
            barMark.NestSize = topBarMark.NestSize;
            barMark.NestSpacing = topBarMark.NestSpacing;
            barMark.NumberOfLayers = topBarMark.NumberOfLayers;
            barMark.AsProvided = (float)CalculateAreaPerFtMesh(barMark);
            // The inside face uses the interior sheet settings (SheetCountInt, LapLocInt) instead
            // of the exterior ones.
            barMark.SheetsContributing = SheetCountInt == SheetCount.Single && LapLocInt == LapLoc.Wires || SheetCountInt == SheetCount.Double ? "L&R" : "T&B";
            barMark.FillDepth = topBarMark.FillDepth;
            barMark.Truck = topBarMark.Truck;
            BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, Trucks);

            // Subtract the number of bars added from this mark
            topBarMark.Quantity -= barMark.Quantity;
            topBarMark.TotalWeight -= barMark.TotalWeight;

            // Interior walls get the wall count once per interior wall. Their TotalWeight is
            // whatever remains on the template after the earlier subtractions, not a per-bar
            // scaling, and the template is not reduced afterwards.
            if (NumberOfBoxes > 1)
            {
                // Add internal walls
                barMark = new CBarMark
                {
                    LocationType = BarLocationTypes.LongitudinalIntWall,
                    Quantity = tqty3 * (NumberOfBoxes - 1),
                    Length = topBarMark.Length,
                    EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(barMark.LocationType, EpoxyType, FillDepth),
                    Mark = barMark.EpoxyCoated ? "CE1" : "C1",
                    NumberOfSets = topBarMark.NumberOfSets,
                    Shape = BarShapeTypes.Straight,
                    Size = topBarMark.Size,
                    Spacing = topBarMark.Spacing,
                    SpliceLength = topBarMark.SpliceLength,
                    TotalWeight = topBarMark.TotalWeight,
                    AsRequired = topBarMark.AsRequired,
                    AdderSize = topBarMark.AdderSize,
                    AdderSpacing = topBarMark.AdderSpacing,
                    NestSize = topBarMark.NestSize,
                    NestSpacing = topBarMark.NestSpacing
                };
                barMark.AsProvided = (float)CalculateAreaPerFtMesh(barMark);
                barMark.SheetsContributing = "L&R";
                barMark.FillDepth = topBarMark.FillDepth;
                barMark.Truck = topBarMark.Truck;
                BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, Trucks);
            }

            // When one set of cage marks served both slabs, each top mark found with more than one
            // bar is split between the top slab and the bottom slab.
            if (!IndividualTopAndBottomSlabDesign && BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                // If we greated a single set of cage marks for design, split them into two groups of bars
                var cornerMark = new CBarMark();
                bFound = BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar, ref cornerMark);
                // Both halves use integer division, so an odd count loses a bar. Example: 7
                // becomes 3 bottom and 3 top; weights are halved exactly.
                if (bFound && cornerMark.Quantity > 1)
                {
                    // The epoxy flag is evaluated for the top mark's location, and the "AE2" or
                    // "A2" name follows the top mark's existing coating.
                    var cornerBotMark = new CBarMark
                    {
                        LocationType = BarLocationTypes.CornerBottomBar,
                        Quantity = cornerMark.Quantity / 2,
                        CenterLength = cornerMark.CenterLength,
                        HorizLegLength = cornerMark.HorizLegLength,
                        VertLegLength = cornerMark.VertLegLength,
                        Length = cornerMark.Length,
                        EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(cornerMark.LocationType, EpoxyType, FillDepth),
                        Mark = cornerMark.EpoxyCoated ? "AE2" : "A2",
                        NumberOfSets = cornerMark.NumberOfSets,
                        Shape = cornerMark.Shape,
                        Size = cornerMark.Size,
                        Spacing = cornerMark.Spacing,
                        SpliceLength = cornerMark.SpliceLength,
                        TotalWeight = cornerMark.TotalWeight / 2,
                        AsRequired = cornerMark.AsRequired,
                        AdderSize = cornerMark.AdderSize,
                        AdderSpacing = cornerMark.AdderSpacing,
                        NestSize = cornerMark.NestSize,
                        NestSpacing = cornerMark.NestSpacing
                    };

                    cornerBotMark.AsProvided = (float)CalculateAreaPerFtMesh(cornerBotMark);
                    cornerBotMark.SheetsContributing = SheetCountExt == SheetCount.Single && LapLocExt == LapLoc.Wires ? "L&R" : "Bot";
                    // Nest and adder labels are appended when the master size list has a non-zero
                    // size at the A2 nest or adder index. Example: "Bot w/ nest w/ adder".
                    cornerBotMark.SheetsContributing += iMasterRebarSizeList[(int)BarList.A2_Nest] != 0 ? " w/ nest" : "";
                    cornerBotMark.SheetsContributing += iMasterRebarSizeList[(int)BarList.A2_Adder] != 0 ? " w/ adder" : "";
                    cornerBotMark.FillDepth = cornerMark.FillDepth;
                    // Truck comes from barMark, the last longitudinal mark built above, which
                    // copied it from the C1 template.
                    cornerBotMark.Truck = barMark.Truck;
                    BarSchedule.AddUniqueBarMark(cornerBotMark, Trucks);

                    // Update the corner top bars so that they only include half of the total
                    cornerMark.Quantity /= 2;
                    cornerMark.TotalWeight /= 2;
                    cornerMark.Truck = barMark.Truck;
                    // The stored top mark is replaced with the halved quantity and weight, so the
                    // two halves together make up the split mark.
                    BarSchedule.UpdateBarMark(cornerMark);
                }

                var barOne = new CBarMark();
                bFound = BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace, ref barOne);
                // Same split as the corner bars, for the outside slab face; the bottom half is
                // named "AE400" or "A400".
                if (bFound && barOne.Quantity > 1)
                {
                    var barOneBot = new CBarMark
                    {
                        LocationType = BarLocationTypes.BottomSlabOutsideFace,
                        Quantity = barOne.Quantity / 2,
                        CenterLength = barOne.CenterLength,
                        HorizLegLength = barOne.HorizLegLength,
                        VertLegLength = barOne.VertLegLength,
                        Length = barOne.Length,
                        EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(barOne.LocationType, EpoxyType, FillDepth),
                        Mark = barOne.EpoxyCoated ? "AE400" : "A400",
                        NumberOfSets = barOne.NumberOfSets,
                        Shape = barOne.Shape,
                        Size = barOne.Size,
                        Spacing = barOne.Spacing,
                        SpliceLength = barOne.SpliceLength,
                        TotalWeight = barOne.TotalWeight / 2,
                        AsRequired = barOne.AsRequired,
                        AdderSize = barOne.AdderSize,
                        AdderSpacing = barOne.AdderSpacing,
                        NestSize = barOne.NestSize,
                        NestSpacing = barOne.NestSpacing
                    };

                    barOneBot.AsProvided = (float)CalculateAreaPerFtMesh(barOneBot);
                    // The outside-face bottom half uses the exterior sheet settings, like the
                    // corner bars.
                    barOneBot.SheetsContributing = SheetCountExt == SheetCount.Single && LapLocExt == LapLoc.Wires ? "L&R" : "Bot";
                    barOneBot.SheetsContributing += iMasterRebarSizeList[(int)BarList.A400_Nest] != 0 ? " w/ nest" : "";
                    barOneBot.SheetsContributing += iMasterRebarSizeList[(int)BarList.A400_Adder] != 0 ? " w/ adder" : "";
                    barOneBot.FillDepth = barOne.FillDepth;
                    barOneBot.Truck = barMark.Truck;
                    BarSchedule.AddUniqueBarMark(barOneBot, Trucks);

                    // Update the top bars so that they only include half of the total
                    barOne.Quantity /= 2;
                    barOne.TotalWeight /= 2;
                    barOne.Truck = barMark.Truck;
                    BarSchedule.UpdateBarMark(barOne);
                }

                var barTwo = new CBarMark();
                bFound = BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace, ref barTwo);
                // Same split for the inside slab face; the bottom half is named "AE200" or "A200".
                if (bFound && barTwo.Quantity > 1)
                {
                    var barTwoBot = new CBarMark
                    {
                        LocationType = BarLocationTypes.BottomSlabInsideFace,
                        Quantity = barTwo.Quantity / 2,
                        CenterLength = barTwo.CenterLength,
                        HorizLegLength = barTwo.HorizLegLength,
                        VertLegLength = barTwo.VertLegLength,
                        Length = barTwo.Length,
                        EpoxyCoated = SolmeVan.Reinforcement.BarSchedule.EpoxyBarMark(barTwo.LocationType, EpoxyType, FillDepth),
                        Mark = barTwo.EpoxyCoated ? "AE200" : "A200",
                        NumberOfSets = barTwo.NumberOfSets,
                        Shape = barTwo.Shape,
                        Size = barTwo.Size,
                        Spacing = barTwo.Spacing,
                        SpliceLength = barTwo.SpliceLength,
                        TotalWeight = barTwo.TotalWeight / 2,
                        AsRequired = barTwo.AsRequired,
                        AdderSize = barTwo.AdderSize,
                        AdderSpacing = barTwo.AdderSpacing,
                        NestSize = barTwo.NestSize,
                        NestSpacing = barTwo.NestSpacing
                    };

                    barTwoBot.AsProvided = (float)CalculateAreaPerFtMesh(barTwoBot);
                    // The inside face uses the interior sheet settings for its label.
                    barTwoBot.SheetsContributing = SheetCountInt == SheetCount.Single && LapLocInt == LapLoc.Wires ? "L&R" : "Bot";
                    barTwoBot.SheetsContributing += iMasterRebarSizeList[(int)BarList.A200_Nest] != 0 ? " w/ nest" : "";
                    barTwoBot.SheetsContributing += iMasterRebarSizeList[(int)BarList.A200_Adder] != 0 ? " w/ adder" : "";
                    barTwoBot.FillDepth = barTwo.FillDepth;
                    barTwoBot.Truck = barMark.Truck;
                    BarSchedule.AddUniqueBarMark(barTwoBot, Trucks);

                    // Update the top bars so that they only include half of the total
                    barTwo.Quantity /= 2;
                    barTwo.TotalWeight /= 2;
                    barTwo.Truck = barMark.Truck;
                    BarSchedule.UpdateBarMark(barTwo);
                }
            }
        }

        /// <summary>
        /// Builds the fill depths to analyse. With a range and a positive increment, it steps from
        /// MinFillDepth, inserts 1.99 just before reaching 2.0, and clamps the last step so
        /// MaxFillDepth is included. Example: min 1, max 3, step 0.5 gives 1, 1.5, 1.99, 2, 2.5, 3.
        /// If MinFillDepth exceeds MaxFillDepth the list is empty.
        /// </summary>
        public ArrayList BuildFillDepthArrayList()
        {
            ArrayList a_al_Fill = new ArrayList();
            a_al_Fill.Clear();
            if (this.UseRangeOfFillDepths && this.FillDepthIncrement > 0)
            {
                float dFill = this.MinFillDepth;
                while (dFill <= this.MaxFillDepth)
                {
                    a_al_Fill.Add(dFill);
                    // At or past the maximum, the step just moves dFill beyond MaxFillDepth so the
                    // loop ends.
                    if (dFill >= this.MaxFillDepth)
                    {
                        dFill += this.FillDepthIncrement;
                    }
                    else
                    {
                        // Insert a special case for between 1.99 and 2.0 feet
                        if (dFill < 1.99f && this.MaxFillDepth >= 2 && dFill + this.FillDepthIncrement > 1.99f)
                        {
                            // 1.99 is added only when the next step would pass it and the range
                            // reaches 2.0. If a step lands exactly on 1.99, that value comes from
                            // the normal step instead.
                            a_al_Fill.Add(1.99f);
                        }
                        // Example of the clamp: max 2.8, step 0.5; after 2.5 the step gives 3.0,
                        // which is clamped to 2.8, so 2.8 is the last entry.
                        dFill += this.FillDepthIncrement;

                        // See if adding the last shrank bumped us over.
                        if (dFill > this.MaxFillDepth)
                            dFill = this.MaxFillDepth;
                    }
                }
            }
            else
                if (this.UseRangeOfFillDepths)
                a_al_Fill.Add(this.MinFillDepth);
            else
                a_al_Fill.Add(FillDepth);
            // Without a range the single FillDepth is used. With a range but no positive
            // increment, only MinFillDepth is used.
            return a_al_Fill;
        }

        /// <summary>
        /// Pairs each included analysis truck with every fill depth, keyed 0, 1, 2… in truck-major
        /// order. Example: trucks A and B with fills 1, 1.99, 2 give keys 0–2 for A and 3–5 for B.
        /// It also rewrites Results.AnalysisFillDepths and can remove or add the "Zero" truck in
        /// Trucks.AnalysisTrucks.
        /// </summary>
        public Dictionary<int, TruckAndFill> BuildTruckAndFillPairs(ref ResultsLibrary Results)
        {
            Dictionary<int, TruckAndFill> dl_TruckFillList = new Dictionary<int, TruckAndFill>();

            // Get the ArrayList of fill depths.
            ArrayList a_al_Fill = this.BuildFillDepthArrayList();
            // Store the list for future use
            Results.AnalysisFillDepths = new List<float>();

            foreach (float dFill in a_al_Fill)
                Results.AnalysisFillDepths.Add(dFill);

            int iTruckDepthPairsCount;
            iTruckDepthPairsCount = 0;

            // Remove the Zero truck if we have more than truck selected for analysis.
            if (Trucks.AnalysisTrucks.Count > 1)
            {
                // The "Zero" entry is removed whenever more than one truck is listed, even if the
                // others are later excluded from analysis.
                if (Trucks.AnalysisTrucks.ContainsKey("Zero"))
                    Trucks.AnalysisTrucks.Remove("Zero");
            }

            // Always scan the trucks in this order for compatibility.
            foreach (KeyValuePair<string, CTruck> tpair in Trucks.AnalysisTrucks)
            {
                // Trucks with IncludeInAnalysis false add no pairs.
                if (tpair.Value.IncludeInAnalysis == true)
                {
                    foreach (float dFill in a_al_Fill)
                    {
                        TruckAndFill truckAndFill = new TruckAndFill
                        {
                            FillDepth = dFill,
                            TruckName = tpair.Key
                        };
                        dl_TruckFillList.Add(iTruckDepthPairsCount, truckAndFill);
                        iTruckDepthPairsCount += 1;
                    }
                }
            }

            // In the improbable but possible event that all the trucks were removed from the
            // analysis, put the Zero truck in.
            if (dl_TruckFillList.Count == 0)
            {
                // If no pairs were built, the zero truck is added and the scan is repeated. The
                // result can still be empty if the fill list is empty or no truck is included.
                Trucks.AddZeroTruck();
                foreach (KeyValuePair<string, CTruck> tpair in Trucks.AnalysisTrucks)
                {
                    if (tpair.Value.IncludeInAnalysis == true)
                    {
                        foreach (float dFill in a_al_Fill)
                        {
                            TruckAndFill truckAndFill = new TruckAndFill
                            {
                                FillDepth = dFill,
                                TruckName = tpair.Key
                            };
                            dl_TruckFillList.Add(iTruckDepthPairsCount, truckAndFill);
                            iTruckDepthPairsCount += 1;
                        }
                    }
                }
            }

            return dl_TruckFillList;
        }

        /// <summary>
        /// Sums the steel area per foot of the base bars, the adder and the nest for one bar
        /// location. In the master lists the adder sits 13 entries after the base index and the
        /// nest 26 after. Each spacing is decoded by ConvertMeshSpacing, so a stored spacing above
        /// 100 means two layers.
        /// </summary>
        public double CalculateAreaPerFtMesh(BarList BarLocation, int[] SizeList, double[] SpacingList)
        {
            double dSpacing = 0f;

            // Base Location
            ConvertMeshSpacing(SpacingList[(int)BarLocation], out var dS1, out var iL1);
            dSpacing += CalculateAreaProvided(SizeList[(int)BarLocation], dS1, iL1, Reinforcement.SpecType);

            // Adder
            if (SizeList[(int)BarLocation + 13] != 0)
            {
                ConvertMeshSpacing(SpacingList[(int)BarLocation + 13], out var dS2, out var iL2);
                dSpacing += CalculateAreaProvided(SizeList[(int)BarLocation + 13], dS2, iL2, Reinforcement.SpecType);
            }

            // Nest
            if (SizeList[(int)BarLocation + 26] != 0)
            {
                ConvertMeshSpacing(SpacingList[(int)BarLocation + 26], out var dS3, out var iL3);
                dSpacing += CalculateAreaProvided(SizeList[(int)BarLocation + 26], dS3, iL3, Reinforcement.SpecType);
            }

            return dSpacing;
        }

        /// <summary>
        /// Same sum, read from a CBarMark. The adder is always counted as one layer, while the base
        /// and nest use the mark's NumberOfLayers.
        /// </summary>
        public double CalculateAreaPerFtMesh(CBarMark barMark)
        {
            double dSpacing = 0f;

            // Base Location
            dSpacing += CalculateAreaProvided(barMark.Size, barMark.Spacing, barMark.NumberOfLayers, Reinforcement.SpecType);

            // Adder
            if (barMark.AdderSize != 0)
            {
                dSpacing += CalculateAreaProvided(barMark.AdderSize, barMark.AdderSpacing, 1, Reinforcement.SpecType);
            }

            // Nest
            if (barMark.NestSize != 0)
            {
                dSpacing += CalculateAreaProvided(barMark.NestSize, barMark.NestSpacing, barMark.NumberOfLayers, Reinforcement.SpecType);
            }

            return dSpacing;
        }

        /// <summary>
        /// Area per foot from bar size and spacing. Size or spacing of 0 returns 0 before any
        /// division. Rebar uses one bar's area and ignores layers; mesh multiplies the wire area by
        /// the layer count. The area is then divided by spacing and multiplied by 12. Example: 0.31
        /// at 6 gives 0.62; mesh 0.04 × 2 layers at 4 gives 0.24.
        /// </summary>
        public float CalculateAreaProvided(int Size, float Spacing, int iNumOfLayers, string spec)
        {
            float dArea = 0;

            if (Size == 0 || Spacing == 0)
                return 0;
            if (m_eReinforcementType == ReinforcementTypes.Rebar)
                dArea = (float)ReinforcementLibrary.BarArea(Size, spec);
            else
                dArea = (float)ReinforcementLibrary.MeshArea(Size, spec) * iNumOfLayers;

            dArea = dArea / Spacing * 12;
            return dArea;
        }

        /// <summary>
        /// Chooses a rebar or mesh diameter from the library, following the same reinforcement type
        /// switch as the area.
        /// </summary>
        public float CalculateDiameter(int Size, string spec)
        {
            float dArea = 0;

            if (m_eReinforcementType == ReinforcementTypes.Rebar)
                dArea = (float)ReinforcementLibrary.BarDiameter(Size, spec);
            else
                dArea = (float)ReinforcementLibrary.MeshDiameter(Size, Reinforcement.SpecType);
            return dArea;
        }

        /// <summary>
        /// Casts the double spacing to float and delegates to the float overload.
        /// </summary>
        public float CalculateAreaProvided(int Size, double Spacing, int iNumOfLayers, string spec)
        {
            return CalculateAreaProvided(Size, (float)Spacing, iNumOfLayers, Reinforcement.SpecType);
        }

        /// <summary>
        /// Computes the moment capacity of the mark, finds how far out the moment envelope reaches
        /// that capacity, or where it crosses the axis, over the stored truck/fill results, then
        /// adds the exterior-wall offset and a tail. The result is in feet; contraflexure returns
        /// the value before the tail is added.
        /// </summary>
        public double CalculateMdimension(CBarMark BarMark, CCulvertAnalysis culvertAnalysis, ResultsLibrary ResultsLib, out bool FoundContraflexure, out double contraflexure, bool UseContraflexure)
        {
            FoundContraflexure = false;

            // get area of steel provided
            double area = CalculateAreaProvided(BarMark.Size, BarMark.Spacing, BarMark.NumberOfLayers, Reinforcement.SpecType);
            // get diameter of rebar
            double diam = CalculateDiameter(BarMark.Size, Reinforcement.SpecType) * BarMark.NumberOfLayers;
            if (BarMark.NumberOfLayers > 1)
                diam += CalculateDiameter(BarMark.Size, Reinforcement.SpecType);

            // get top slab depth
            var depth = culvertAnalysis.gv.AnalysisModel.rCalcTopThick - CoverExteriorTopSlab - diam / 2;
            if (BarMark.Mark == "A400" || BarMark.Mark == "AE400")
                depth = culvertAnalysis.gv.AnalysisModel.rCalcBotThick - CoverExteriorBottomSlab - diam / 2;

            // calculate moment
            double dMn = 0;
            // With no steel area the capacity stays 0.
            if (area > 0)
            {
                if (IsSpecificationLRFD())
                {
                    // Modification of Eqn 5.7.2.1-1
                    var dBeta1 = ConcreteStrength_Bot <= 4 ? 0.85 : ConcreteStrength_Bot >= 8 ? 0.65 : 0.85 - 0.05 * (ConcreteStrength_Bot - 4); // BELNETEC 5.7.2.2
                    // Compression depth over a 12-unit strip. Example: As 0.62, fy 60, f'c 4,
                    // beta1 0.85 gives 37.2 / 34.68 = 1.073; times beta1 gives a = 0.912. With
                    // depth 8, the unfactored branch gives 0.62 × 60 × (8 − 0.456) / 12 ≈ 23.4.
                    var dAs_fs_div = area * SteelYield / (0.85 * dBeta1 * ConcreteStrength_Bot * 12); // C5.7.2.1
                    var dAs_fy_a = dBeta1 * dAs_fs_div;
                    // As provided, steel yield, diameter of rebar, steel depth, these are average values
                    if (UseLRFDEq12_10_4_2_4a_1)
                        dMn = culvertAnalysis.gv.AnalysisModel.rPhiMoment * area * SteelYield * (depth - 0.5 * dAs_fy_a) / 12;
                    else
                        dMn = area * SteelYield * (depth - 0.5 * dAs_fy_a) / 12;
                }
                else if (this.IsSpecificationCHBDC())
                {
                    // The CHBDC branch with the flag set uses alpha1 times the concrete resistance
                    // factor for the compression block and applies the steel resistance factor
                    // directly. Without the flag it uses the same rPhiMoment form as the final
                    // branch.
                    if (UseLRFDEq12_10_4_2_4a_1)
                    {
                        var dAlphaXphic = culvertAnalysis.gv.AnalysisModel.rAlpha1 * m_rResistanceFactorConcreteCHBDC;
                        var dAs_fs_div = area * m_rResistanceFactorSteelCHBDC * SteelYield / (dAlphaXphic * ConcreteStrength_Bot * 12);
                        dMn = area * m_rResistanceFactorSteelCHBDC * SteelYield * (depth - .5 * dAs_fs_div) / 12;
                    }
                    else
                    {
                        var dAs_fs_div = area * SteelYield / 0.85 / ConcreteStrength_Bot / 12;
                        dMn = culvertAnalysis.gv.AnalysisModel.rPhiMoment * area * SteelYield * (depth - 0.5 * dAs_fs_div) / 12;
                    }
                }
                else
                {
                    var dAs_fs_div = area * SteelYield / 0.85 / ConcreteStrength_Bot / 12;
                    dMn = culvertAnalysis.gv.AnalysisModel.rPhiMoment * area * SteelYield * (depth - 0.5 * dAs_fs_div) / 12;
                }
                // Whichever branch ran, its result is multiplied by ResistanceFactorMoment as
                // well.
                dMn *= ResistanceFactorMoment;
            }

            // search through each foot of culvert to find first +/- contraflexure point
            var dContraflexure = 0.0;
            double dStartPoint, dSpan, dLength;
            // The span runs to wall centrelines in feet: clear span plus half an exterior wall,
            // plus half of either the exterior wall (one box) or an interior wall. Example: 10 ft,
            // 12 in exterior, 8 in interior, 2 boxes gives 10.83 ft, so each tenth is 1.083 ft.
            dStartPoint = ClearSpan + 0.5 * (culvertAnalysis.gv.AnalysisModel.rCalcExtThick / 12);
            dStartPoint += NumberOfBoxes == 1 ? 0.5 * (culvertAnalysis.gv.AnalysisModel.rCalcExtThick / 12) : 0.5 * (culvertAnalysis.gv.AnalysisModel.rCalcIntThick / 12);
            dSpan = dStartPoint;
            dLength = dSpan / 10;

            // Build an array of fills and truck names we will be iterating over.  Store this
            // for future use elsewhere if we need these.
            Dictionary<int, TruckAndFill> tlst;
            // Beyond returning the pairs, this call changes Trucks.AnalysisTrucks and
            // ResultsLib.AnalysisFillDepths.
            tlst = BuildTruckAndFillPairs(ref ResultsLib);

            foreach (KeyValuePair<int, TruckAndFill> pair in tlst)
            {
                var rResultsRec = new ResultsLibrary.LoadComboArrays();
                // Pairs with no stored tenth-point results are skipped.
                if (ResultsLib.DoesLoadCombo10thPointsContainKey(pair.Value.TruckName, pair.Value.FillDepth))
                {
                    ResultsLib.RetrieveDictionaryEntry(pair.Value.TruckName, (double)pair.Value.FillDepth, out rResultsRec);
                    // In contraflexure mode the first pair whose envelope crossing is found ends
                    // the search. Pairs with no crossing are passed over.
                    if (UseContraflexure && WhereDoesTheEnvelopeCrossXaxis(BarMark, rResultsRec, dLength, out var dCont))
                    {
                        if (dCont > dContraflexure)
                        {
                            dContraflexure = dCont;
                            FoundContraflexure = true;
                        }
                        break;
                    }
                    else if (!UseContraflexure)
                    {
                        // look for the first truck where contraflexure OCCURS.
                        for (var f = 1; f < 11; f++)
                        {
                            // Traditionally, we only looked at extreme points of live load.  Now we're going
                            // to mix DC, DW, LL, and IM as if they were in the same cage.

                            // look at L/2 (GH) +/- contraflexure
                            var iLFDLocation = BarMark.LocationType == BarLocationTypes.BottomSlabOutsideFace ? 36 : 12;
                            // The bottom-slab outside face reads the tenth-point array from offset
                            // 36, all other marks from offset 12. Segment f runs between points
                            // f−1 and f.
                            var dMax = rResultsRec.rMnegLFDTenth[f + iLFDLocation];
                            var dMin = rResultsRec.rMnegLFDTenth[f - 1 + iLFDLocation];
                            // Checks whether −dMn lies inside this segment with values rising
                            // along it; the first segment found ends the scan for this pair.
                            if (dMin <= -dMn && -dMn <= dMax)
                            {
                                var sl = (dMax - dMin) / dLength;
                                var ycep = dMax - sl * (f * dLength);
                                // Straight-line interpolation. Example: tenth 1 ft, f = 3, values
                                // −30 and −20, dMn 25: slope 10, intercept −50, so the crossing is
                                // at 2.5 ft. The largest such value over all pairs is kept.
                                var dContLocal = (-dMn - ycep) / sl;
                                if (dContLocal > dContraflexure)
                                {
                                    dContraflexure = dContLocal;
                                    FoundContraflexure = false;
                                }
                                break;
                            }
                        }
                    }
                }
            }

            // add in half-depth of exterior wall
            // all moments are calculated at center of soffit
            var dHalfExterior = (0.5 * culvertAnalysis.gv.AnalysisModel.rCalcExtThick - CoverExteriorWalls) / 12.0;

            dContraflexure += dHalfExterior;
            contraflexure = dContraflexure;

            // Mesh adds the mark's splice length in feet; other reinforcement adds Mdim_2factor in
            // feet.
            if (ReinforcementType == ReinforcementTypes.Mesh)
                return dContraflexure + BarMark.SpliceLength / 12;
            return dContraflexure + Mdim_2factor / 12;
        }

        /// <summary>
        /// Formats decimal feet as feet-inches. Below 1 ft only inches are shown. Example: 5.5
        /// gives 5'-6". A remainder of .99 or more rounds up to the next foot with 0", so 3.995
        /// gives 4'-0". Any smaller remainder is under 11.88 in, so it never rounds to 12".
        /// </summary>
        public string ConvertDecimalFeetToFeetInchesString(float rLength)
        {
            //' Given a rLength in decimal feet, returns a string representing rLength in feet and inches.
            //' Supports length increments based on 1/16th of an inch.
            var str = "";
            if (rLength < 1.0)
                str = ConvertDecimalInchesToInchesString(rLength * 12);
            else
            {
                var ft = (int)rLength;
                rLength = rLength - ft;
                if (rLength >= .99)
                {
                    ft += 1;
                    str = '0' + "\"";
                }
                else
                    str = ConvertDecimalInchesToInchesString(rLength * 12);

                str = ft + "'" + "-" + str;
            }
            return str;
        }

        /// <summary>
        /// Rounds the fraction to the nearest 1/16 in, using midpoints at odd 32nds. Example: 7.3
        /// gives 7 5/16". Values of 12 or more go to the feet formatter, whose remainder is always
        /// under 12, so the two calls end after one round trip.
        /// </summary>
        public string ConvertDecimalInchesToInchesString(float rLength)
        {
            // '  Given a rLength in decimal inches, and returns a string representing rLength, in inches.
            // '  Supports length increments based on 1/16th of an inch.
            string str;
            if (rLength >= 12.0)
                str = ConvertDecimalFeetToFeetInchesString(rLength / 12);
            else
            {
                var iInch = (int)rLength;
                rLength = rLength - iInch;
                if (rLength < 0.03125)
                    str = "";
                else if (rLength < 0.09375)
                    str = " 1/16";
                else if (rLength < 0.15625)
                    str = " 1/8";
                else if (rLength < 0.21875)
                    str = " 3/16";
                else if (rLength < 0.28125)
                    str = " 1/4";
                else if (rLength < 0.34375)
                    str = " 5/16";
                else if (rLength < 0.40625)
                    str = " 3/8";
                else if (rLength < 0.46875)
                    str = " 7/16";
                else if (rLength < 0.53125)
                    str = " 1/2";
                else if (rLength < 0.59375)
                    str = " 9/16";
                else if (rLength < 0.65625)
                    str = " 5/8";
                else if (rLength < 0.71875)
                    str = " 11/16";
                else if (rLength < 0.78125)
                    str = " 3/4";
                else if (rLength < 0.84375)
                    str = " 13/16";
                else if (rLength < 0.90625)
                    str = " 7/8";
                else if (rLength < 0.96875)
                    str = " 15/16";
                else
                {
                    // A fraction of 31/32 or more rounds up to the next whole inch. Example: 11.98
                    // gives 12".
                    str = "";
                    iInch += 1;
                }

                // Below one inch, a fraction prints alone with its leading space, such as " 1/2"";
                // a zero fraction prints as 0".
                if (iInch == 0 && str != "")
                    str += '"';
                else
                    str = iInch + str + "\"";
            }
            return str;
        }

        public void ConvertMeshSpacing(double StoredSpacing, out double ActualSpacing, out int NumOfLayers)
        {
            // decodes the "spacing" variable, bars that are spaced closer then specified by setting stored as StoredSpacing + 100.
            //     if decoded StoredSpacing > 100, spacing = spacing - 100, and NumOfLayers = 2
            if (StoredSpacing > 100.0)
            {
                // Example: a stored 104 decodes to spacing 4 with two layers. Exactly 100 stays
                // 100 with one layer.
                ActualSpacing = StoredSpacing - 100;
                NumOfLayers = 2;
            }
            else
            {
                ActualSpacing = StoredSpacing;
                NumOfLayers = 1;
            }
        }
    }
}
