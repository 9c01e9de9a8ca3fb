/*
 * Computes, per foot of culvert length, the weight of each of 13 reinforcement schedule entries
 * and the concrete volume, using the project geometry and the steel and thickness values already
 * held in the shared gv state. Each method first normalizes the master spacing list in gv.Steel in
 * place, so any defaults it writes stay there for later callers. It then recomputes
 * gv.AnalysisModel.rTotOutWidth, fills rBarScheduleWeights, sums them into iWtBarsPerFt and stores
 * rConcVolumePerFt. When both end skews differ from 90, it also caches skew trigonometry.
 * CalculateConcBarTotals prices entries with bar weights; the two mesh methods use mesh weights
 * scaled by a type factor decoded from each spacing value.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        /// <summary>
        /// Add up the bar lengths
        /// Concrete volume/ft.
        /// </summary>
        private void CalculateConcBarTotals(CulvertProject culvertData)
        {
            // The spec type is passed to every weight lookup below, so all 13 entries are priced
            // from the same table.
            var specType = culvertData.Reinforcement.SpecType;

            // Normalizes all 13 master entries in place before any weight is computed. A zero
            // spacing becomes 12.0, so no entry divides by a zero spacing, and any size below 3 is
            // replaced by 1. Both replacements are written back to gv.Steel and persist after the
            // method returns.
            for (int c = 0; c < 13; c++)
            {
                if (gv.Steel.rMasterRebarSpacingList[c] == 0)
                    gv.Steel.rMasterRebarSpacingList[c] = 12.0;
                if (gv.Steel.iMasterRebarSizeList[c] < 3)
                    gv.Steel.iMasterRebarSizeList[c] = 1;
            }

            // Entries 0 and 3 use the sum of a horizontal and a vertical leg from legh/legv, which
            // must be filled before this call. Weight is size weight × leg length ÷ spacing × 2 ×
            // 12; legs of 30 and 20 at spacing 12 give weight × 50 ÷ 12 × 24 = 100 × weight.
            double barLength1 = gv.Steel.legh[0] + gv.Steel.legv[0];
            gv.Steel.rBarScheduleWeights[0] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[0], specType) * barLength1 /
                                          gv.Steel.rMasterRebarSpacingList[0] * 2.0 * 12.0;

            barLength1 = gv.Steel.legh[1] + gv.Steel.legv[1];
            gv.Steel.rBarScheduleWeights[3] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[3], specType) * barLength1 /
                                          gv.Steel.rMasterRebarSpacingList[3] * 2.0 * 12.0;

            // Outside width adds the clear spans, one interior wall between each pair of boxes,
            // and two exterior walls; ClearSpan is scaled by 12 to match the thickness units.
            // Example: span 10, 2 boxes, interior 8 and exterior 10 gives 240 + 8 + 20 = 268. The
            // volume and rTotOutWidthFt below reuse this value.
            gv.AnalysisModel.rTotOutWidth = culvertData.ClearSpan * culvertData.NumberOfBoxes * 12.0 +
                      gv.AnalysisModel.rCalcIntThick * (culvertData.NumberOfBoxes - 1.0) +
                      gv.AnalysisModel.rCalcExtThick * 2.0;
            // Entries 1, 2, 4 and 5 run the outside width less the exterior cover at each end (268
            // − 2 × 2 = 264). Each is weighted as weight ÷ spacing × length × 12, with no factor
            // of 2.
            var barLength3 = gv.AnalysisModel.rTotOutWidth - 2.0 * gv.Conc.rCoverExt;
            gv.Steel.rBarScheduleWeights[1] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[1], specType) /
                                          gv.Steel.rMasterRebarSpacingList[1] * barLength3 * 12.0;
            gv.Steel.rBarScheduleWeights[2] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[2], specType) /
                                          gv.Steel.rMasterRebarSpacingList[2] * barLength3 * 12.0;
            gv.Steel.rBarScheduleWeights[4] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[4], specType) /
                                          gv.Steel.rMasterRebarSpacingList[4] * barLength3 * 12.0;
            gv.Steel.rBarScheduleWeights[5] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[5], specType) /
                                          gv.Steel.rMasterRebarSpacingList[5] * barLength3 * 12.0;
            // barLength2 spans the full outside height less top and bottom cover; clear height 6,
            // slabs of 8 and covers of 2 give 72 + 8 + 8 − 2 − 2 = 84.
            var barLength2 = culvertData.ClearHeight * 12.0 + gv.AnalysisModel.rCalcTopThick + gv.AnalysisModel.rCalcBotThick - gv.Conc.rCoverTop -
                        gv.Conc.rCoverBot;
            // barLength4 is the clear height alone, and only cast-in-place culverts subtract the
            // top and bottom haunch depths from it.
            var barLength4 = culvertData.ClearHeight * 12.0;
            if (culvertData.CulvertType == CulvertTypes.CastInPlace)
                barLength4 = barLength4 - culvertData.TopHaunchY - culvertData.BottomHaunchY;
            // Entries 6 and 7 both carry a factor of 2.0; entry 6 uses the haunch-reduced length
            // and entry 7 the full height.
            gv.Steel.rBarScheduleWeights[6] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[6], specType) / gv.Steel.rMasterRebarSpacingList[6] *
                                          barLength4 * 2.0 * 12.0;
            gv.Steel.rBarScheduleWeights[7] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[7], specType) / gv.Steel.rMasterRebarSpacingList[7] *
                                          barLength2 * 2.0 * 12.0;
            // Entry 8 scales with the number of interior walls, NumberOfBoxes − 1, so a single-box
            // culvert gives it zero weight.
            gv.Steel.rBarScheduleWeights[8] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[8], specType) / gv.Steel.rMasterRebarSpacingList[8] *
                                          barLength2 * 2.0 * (culvertData.NumberOfBoxes - 1.0) * 12.0;

            // Entries 9 and 12 take their fixed counts from iNC1Bars and iNCE1Bars in gv.Steel
            // rather than from a spacing, so each weighs count × size weight × 12.
            var count1 = gv.Steel.iNC1Bars;
            gv.Steel.rBarScheduleWeights[9] = count1 * ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[9], specType) * 12.0;
            count1 = gv.Steel.iNCE1Bars;
            gv.Steel.rBarScheduleWeights[12] = count1 * ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[12], specType) * 12.0;
            // Counts for entries 10 and 11 come from the total clear span and are stored back to
            // gv.Steel: span × boxes ÷ spacing × 12, plus one, truncated toward zero. Example:
            // span 10, 2 boxes and spacing 12 give 10 × 2 ÷ 12 × 12 + 1 = 21.
            gv.Steel.iNC100Bars =
                (int) (culvertData.ClearSpan * culvertData.NumberOfBoxes / gv.Steel.rMasterRebarSpacingList[10] * 12.0 + 1.0);
            count1 = gv.Steel.iNC100Bars;
            gv.Steel.rBarScheduleWeights[10] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[10], specType) * count1 * 12.0;
            gv.Steel.iNC200Bars =
                (int) (culvertData.ClearSpan * culvertData.NumberOfBoxes / gv.Steel.rMasterRebarSpacingList[11] * 12.0 + 1.0);
            count1 = gv.Steel.iNC200Bars;
            gv.Steel.rBarScheduleWeights[11] = ReinforcementLibrary.BarWeight(gv.Steel.iMasterRebarSizeList[11], specType) * count1 * 12.0;

            // Each entry is rounded separately (add 0.5, then truncate, for non-negative weights)
            // before summing. So 2.5 counts as 3, while thirteen entries of 0.4 total 0.
            gv.Steel.iWtBarsPerFt = 0;
            for (int c = 0; c < 13; c++)
                gv.Steel.iWtBarsPerFt += (int) (gv.Steel.rBarScheduleWeights[c] + 0.5);

            // The bottom slab counts toward volume only with FullBottomSlab support; any other
            // support type multiplies its thickness by zero. The top slab and walls always count.
            double countd = 1.0;
            if (culvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                countd = 0.0;

            // Sums the section area: both slabs across the outside width, two exterior walls and
            // NumberOfBoxes − 1 interior walls over the clear height, plus TopHaunchY² +
            // BottomHaunchY² per box whatever the culvert type. Slabs 8/8, width 268, height 6,
            // walls 10/8, 2 boxes and haunches 6 give 4288 + 1440 + 576 + 144 = 6448.
            gv.Conc.rConcVolumePerFt = (gv.AnalysisModel.rCalcTopThick + gv.AnalysisModel.rCalcBotThick * countd) * gv.AnalysisModel.rTotOutWidth +
                             culvertData.ClearHeight * 12.0 * gv.AnalysisModel.rCalcExtThick * 2.0 +
                             culvertData.ClearHeight * 12.0 * gv.AnalysisModel.rCalcIntThick * (culvertData.NumberOfBoxes - 1.0) +
                             (culvertData.TopHaunchY * culvertData.TopHaunchY + culvertData.BottomHaunchY * culvertData.BottomHaunchY) *
                             culvertData.NumberOfBoxes;
            // The added bottom thickness contributes half of clear span × added thickness in each
            // box.
            gv.Conc.rConcVolumePerFt += culvertData.ClearSpan * 12.0 * culvertData.AddedThicknessForBottomSlab * culvertData.NumberOfBoxes / 2.0;
            // Dividing by 144 turns square inches into cubic feet per foot of length, and dividing
            // by 27 turns cubic feet into cubic yards; the example 6448 becomes about 1.66.
            gv.Conc.rConcVolumePerFt = gv.Conc.rConcVolumePerFt / 144.0 / 27.0;

            // Skew values are refreshed only when both end skews differ from exactly 90. If either
            // is 90, skewl, skewr, cotl, cotr, sinl, sinr and rTotOutWidthFt keep whatever values
            // they held before this call.
            if (gv.AnalysisModel.rLeftEndSkew != 90 && gv.AnalysisModel.rRightEndSkew != 90)
            {
                gv.AnalysisModel.skewl = gv.AnalysisModel.rLeftEndSkew;
                gv.AnalysisModel.skewr = gv.AnalysisModel.rRightEndSkew;
                // Converts in place from degrees to radians, so skewl and skewr end up holding
                // radians; 45 degrees becomes about 0.785.
                gv.AnalysisModel.skewl = gv.AnalysisModel.skewl * (Math.PI / 180.0);
                gv.AnalysisModel.skewr = gv.AnalysisModel.skewr * (Math.PI / 180.0);
                // The absolute values make both factors independent of skew direction: 45 and 135
                // degrees both give cot 1 and sin about 0.707. A skew of 0 makes Tan zero, and the
                // double division then yields positive infinity rather than an exception.
                gv.AnalysisModel.cotl = Math.Abs(1.0 / Math.Tan(gv.AnalysisModel.skewl));
                gv.AnalysisModel.cotr = Math.Abs(1.0 / Math.Tan(gv.AnalysisModel.skewr));
                gv.AnalysisModel.sinl = Math.Abs(Math.Sin(gv.AnalysisModel.skewl));
                gv.AnalysisModel.sinr = Math.Abs(Math.Sin(gv.AnalysisModel.skewr));
                // rTotOutWidthFt is written only inside this branch, converting the width just
                // computed to feet (268 becomes about 22.33).
                gv.AnalysisModel.rTotOutWidthFt = gv.AnalysisModel.rTotOutWidth / 12.0;
            }
        }

        /// <summary>
        /// Add up the bar lengths
        /// Concrete volume/ft.
        /// </summary>
        private void CalculateConcMeshTotals(CulvertProject culvertData)
        {
            // types holds a per-entry weight multiplier and spacings the effective spacing, both
            // decoded from the master list; neither outlives the call.
            var types = new int[13];
            var spacings = new double[13];
            var specType = culvertData.Reinforcement.SpecType;
            // A spacing above 100 means a doubled entry: 106 decodes to spacing 6 with type 2.
            // Spacings in (0, 100] give type 1. A zero or negative spacing is overwritten with 4.0
            // in gv.Steel and gets type 0, so it weighs nothing but still has a nonzero divisor.
            // Because of that write-back, a later call reads 4.0 and decodes type 1. Sizes are not
            // normalized here.
            for (int c = 0; c < 13; c++)
                if (gv.Steel.rMasterRebarSpacingList[c] > 100.0)
                {
                    spacings[c] = gv.Steel.rMasterRebarSpacingList[c] - 100.0;
                    types[c] = 2;
                }
                else if (gv.Steel.rMasterRebarSpacingList[c] > 0.0)
                {
                    spacings[c] = gv.Steel.rMasterRebarSpacingList[c];
                    types[c] = 1;
                }
                else
                {
                    gv.Steel.rMasterRebarSpacingList[c] = 4.0;
                    spacings[c] = gv.Steel.rMasterRebarSpacingList[c];
                    types[c] = 0;
                }

            var longLegLem1 = gv.Steel.legh[0] + gv.Steel.legv[0];
            // Uses the same geometry and formulas as CalculateConcBarTotals, with each mesh weight
            // multiplied by its type factor: 0 drops the entry, 2 doubles it.
            gv.Steel.rBarScheduleWeights[0] = types[0] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[0], specType) * longLegLem1 /
                                          spacings[0] * 2.0 * 12.0;
            longLegLem1 = gv.Steel.legh[1] + gv.Steel.legv[1];
            gv.Steel.rBarScheduleWeights[3] = types[3] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[3], specType) * longLegLem1 /
                                          spacings[3] * 2.0 * 12.0;
            gv.AnalysisModel.rTotOutWidth = culvertData.ClearSpan * culvertData.NumberOfBoxes * 12.0 +
                                      gv.AnalysisModel.rCalcIntThick * (culvertData.NumberOfBoxes - 1.0) +
                                      gv.AnalysisModel.rCalcExtThick * 2.0;
            var longLegLem4 = gv.AnalysisModel.rTotOutWidth - 2.0 * gv.Conc.rCoverExt;
            gv.Steel.rBarScheduleWeights[1] = types[1] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[1], specType) /
                                          spacings[1] * longLegLem4 * 12.0;
            gv.Steel.rBarScheduleWeights[2] = types[2] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[2], specType) /
                                          spacings[2] * longLegLem4 * 12.0;
            gv.Steel.rBarScheduleWeights[4] = types[4] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[4], specType) /
                                          spacings[4] * longLegLem4 * 12.0;
            gv.Steel.rBarScheduleWeights[5] = types[5] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[5], specType) /
                                          spacings[5] * longLegLem4 * 12.0;
            var longLegLem2 = culvertData.ClearHeight * 12.0 + gv.AnalysisModel.rCalcTopThick + gv.AnalysisModel.rCalcBotThick - gv.Conc.rCoverTop -
                        gv.Conc.rCoverBot;
            var longLegLem3 = culvertData.ClearHeight * 12.0;
            if (culvertData.CulvertType == CulvertTypes.CastInPlace)
                longLegLem3 = longLegLem3 - culvertData.TopHaunchY - culvertData.BottomHaunchY;
            gv.Steel.rBarScheduleWeights[6] = types[6] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[6], specType) /
                                          spacings[6] * longLegLem3 * 2.0 * 12.0;
            gv.Steel.rBarScheduleWeights[7] = types[7] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[7], specType) /
                                          spacings[7] * longLegLem2 * 2.0 * 12.0;
            gv.Steel.rBarScheduleWeights[8] = types[8] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[8], specType) /
                                          spacings[8] * longLegLem2 * 2.0 * (culvertData.NumberOfBoxes - 1.0) * 12.0;

            var countd1 = gv.Steel.iNC1Bars;
            gv.Steel.rBarScheduleWeights[9] = countd1 * types[9] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[9], specType) * 12.0;
            countd1 = gv.Steel.iNCE1Bars;
            gv.Steel.rBarScheduleWeights[12] = countd1 * types[12] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[12], specType) * 12.0;
            // The count uses the decoded spacing, so a master value of 112 counts as spacing 12. A
            // type-0 entry still gets a count from spacing 4 (span 10, 1 box: 10 ÷ 4 × 12 + 1 =
            // 31), even though its weight is zero.
            gv.Steel.iNC100Bars =
                (int) (culvertData.ClearSpan * culvertData.NumberOfBoxes / spacings[10] * 12.0 + 1.0);
            countd1 = gv.Steel.iNC100Bars;
            gv.Steel.rBarScheduleWeights[10] = types[10] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[10], specType) * countd1 * 12.0;
            gv.Steel.iNC200Bars =
                (int) (culvertData.ClearSpan * culvertData.NumberOfBoxes / spacings[11] * 12.0 + 1.0);
            countd1 = gv.Steel.iNC200Bars;
            gv.Steel.rBarScheduleWeights[11] = types[11] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[11], specType) * countd1 * 12.0;

            // Rounding and summing are the same as in CalculateConcBarTotals, so type factors
            // affect the total only through the individual weights.
            gv.Steel.iWtBarsPerFt = 0;
            for (int c = 0; c < 13; c++)
                gv.Steel.iWtBarsPerFt += (int) (gv.Steel.rBarScheduleWeights[c] + 0.5);

            // The concrete volume and skew values below repeat CalculateConcBarTotals exactly and
            // do not depend on the mesh types.
            double countd = 1.0;
            if (culvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                countd = 0.0;

            gv.Conc.rConcVolumePerFt = (gv.AnalysisModel.rCalcTopThick + gv.AnalysisModel.rCalcBotThick * countd) * gv.AnalysisModel.rTotOutWidth +
                             culvertData.ClearHeight * 12.0 * gv.AnalysisModel.rCalcExtThick * 2.0 +
                             culvertData.ClearHeight * 12.0 * gv.AnalysisModel.rCalcIntThick * (culvertData.NumberOfBoxes - 1.0) +
                             (culvertData.TopHaunchY * culvertData.TopHaunchY + culvertData.BottomHaunchY * culvertData.BottomHaunchY) *
                             culvertData.NumberOfBoxes;
            gv.Conc.rConcVolumePerFt += culvertData.ClearSpan * 12.0 * culvertData.AddedThicknessForBottomSlab * culvertData.NumberOfBoxes / 2.0;
            gv.Conc.rConcVolumePerFt = gv.Conc.rConcVolumePerFt / 144.0 / 27.0;

            if (gv.AnalysisModel.rLeftEndSkew != 90 && gv.AnalysisModel.rRightEndSkew != 90)
            {
                gv.AnalysisModel.skewl = gv.AnalysisModel.rLeftEndSkew;
                gv.AnalysisModel.skewr = gv.AnalysisModel.rRightEndSkew;
                gv.AnalysisModel.skewl = gv.AnalysisModel.skewl * (Math.PI / 180.0);
                gv.AnalysisModel.skewr = gv.AnalysisModel.skewr * (Math.PI / 180.0);
                gv.AnalysisModel.cotl = Math.Abs(1.0 / Math.Tan(gv.AnalysisModel.skewl));
                gv.AnalysisModel.cotr = Math.Abs(1.0 / Math.Tan(gv.AnalysisModel.skewr));
                gv.AnalysisModel.sinl = Math.Abs(Math.Sin(gv.AnalysisModel.skewl));
                gv.AnalysisModel.sinr = Math.Abs(Math.Sin(gv.AnalysisModel.skewr));
                gv.AnalysisModel.rTotOutWidthFt = gv.AnalysisModel.rTotOutWidth / 12.0;
            }
        }

        /// <summary>
        /// Add up the bar lengths 
        /// Concrete volume/ft.
        /// </summary>
        private void CalculateConcMeshTotals_new(CulvertProject culvertData)
        {
            // Follows CalculateConcMeshTotals step for step, with the same decoding, formulas,
            // stored fields and skew handling. In the shown code the only difference is that the
            // count holder countd1 is declared double.
            int[] types = new int[13];
            double[] spacings = new double[13];
            var specType = culvertData.Reinforcement.SpecType;
            // This decoding also writes 4.0 back into gv.Steel for non-positive spacings, which
            // changes how either mesh method decodes that entry on its next call.
            for (int c = 0; c < 13; c++)
                if (gv.Steel.rMasterRebarSpacingList[c] > 100.0)
                {
                    spacings[c] = gv.Steel.rMasterRebarSpacingList[c] - 100.0;
                    types[c] = 2;
                }
                else if (gv.Steel.rMasterRebarSpacingList[c] > 0.0)
                {
                    spacings[c] = gv.Steel.rMasterRebarSpacingList[c];
                    types[c] = 1;
                }
                else
                {
                    gv.Steel.rMasterRebarSpacingList[c] = 4.0;
                    spacings[c] = gv.Steel.rMasterRebarSpacingList[c];
                    types[c] = 0;
                }

            double longLengLem1 = gv.Steel.legh[0] + gv.Steel.legv[0];
            gv.Steel.rBarScheduleWeights[0] = types[0] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[0], specType) * longLengLem1 /
                                          spacings[0] * 2.0 * 12.0;
            longLengLem1 = gv.Steel.legh[1] + gv.Steel.legv[1];
            gv.Steel.rBarScheduleWeights[3] = types[3] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[3], specType) * longLengLem1 /
                                          spacings[3] * 2.0 * 12.0;
            // The width is recomputed here as well, because entries 1, 2, 4 and 5, the volume and
            // rTotOutWidthFt all read it.
            gv.AnalysisModel.rTotOutWidth = culvertData.ClearSpan * culvertData.NumberOfBoxes * 12.0 +
                                      gv.AnalysisModel.rCalcIntThick * (culvertData.NumberOfBoxes - 1.0) +
                                      gv.AnalysisModel.rCalcExtThick * 2.0;

            double longLengLem4 = gv.AnalysisModel.rTotOutWidth - 2.0 * gv.Conc.rCoverExt;
            gv.Steel.rBarScheduleWeights[1] = types[1] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[1], specType) /
                                          spacings[1] * longLengLem4 * 12.0;
            gv.Steel.rBarScheduleWeights[2] = types[2] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[2], specType) /
                                          spacings[2] * longLengLem4 * 12.0;
            gv.Steel.rBarScheduleWeights[4] = types[4] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[4], specType) /
                                          spacings[4] * longLengLem4 * 12.0;
            gv.Steel.rBarScheduleWeights[5] = types[5] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[5], specType) /
                                          spacings[5] * longLengLem4 * 12.0;
            double longLengLem2 = culvertData.ClearHeight * 12.0 + gv.AnalysisModel.rCalcTopThick + gv.AnalysisModel.rCalcBotThick - gv.Conc.rCoverTop -
                        gv.Conc.rCoverBot;
            double longLengLem3 = culvertData.ClearHeight * 12.0;
            if (culvertData.CulvertType == CulvertTypes.CastInPlace)
                longLengLem3 = longLengLem3 - culvertData.TopHaunchY - culvertData.BottomHaunchY;
            gv.Steel.rBarScheduleWeights[6] = types[6] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[6], specType) /
                                          spacings[6] * longLengLem3 * 2.0 * 12.0;
            gv.Steel.rBarScheduleWeights[7] = types[7] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[7], specType) /
                                          spacings[7] * longLengLem2 * 2.0 * 12.0;
            gv.Steel.rBarScheduleWeights[8] = types[8] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[8], specType) /
                                          spacings[8] * longLengLem2 * 2.0 * (culvertData.NumberOfBoxes - 1.0) * 12.0;
            // Since countd1 is a double, each count read from gv.Steel is converted to double
            // before it is multiplied.
            double countd1 = gv.Steel.iNC1Bars;
            gv.Steel.rBarScheduleWeights[9] = countd1 * types[9] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[9], specType) * 12.0;
            countd1 = gv.Steel.iNCE1Bars;

            // Entry 12 uses the iNCE1Bars count loaded just above, scaled by its own type factor.
            gv.Steel.rBarScheduleWeights[12] = countd1 * types[12] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[12], specType) *
                                           12.0;
            // Uses the same count rule as the other methods, based on the decoded spacing with 100
            // removed.
            gv.Steel.iNC100Bars =
                (int)(culvertData.ClearSpan * culvertData.NumberOfBoxes / spacings[10] * 12.0 + 1.0);
            countd1 = gv.Steel.iNC100Bars;
            gv.Steel.rBarScheduleWeights[10] = types[10] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[10], specType) * countd1 * 12.0;
            gv.Steel.iNC200Bars =
                (int)(culvertData.ClearSpan * culvertData.NumberOfBoxes / spacings[11] * 12.0 + 1.0);
            countd1 = gv.Steel.iNC200Bars;
            gv.Steel.rBarScheduleWeights[11] = types[11] * ReinforcementLibrary.MeshWeight(gv.Steel.iMasterRebarSizeList[11], specType) * countd1 * 12.0;
            // Each entry is rounded on its own before summing, as in the other two methods.
            gv.Steel.iWtBarsPerFt = 0;
            for (int c = 0; c < 13; c++)
                gv.Steel.iWtBarsPerFt += (int)(gv.Steel.rBarScheduleWeights[c] + 0.5);

            // Includes the bottom slab only for FullBottomSlab support, as elsewhere in the class.
            double countd = 1.0;
            if (culvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                countd = 0.0;

            // Uses the same section area as the other methods, haunches included per box for every
            // culvert type.
            gv.Conc.rConcVolumePerFt = (gv.AnalysisModel.rCalcTopThick + gv.AnalysisModel.rCalcBotThick * countd) * gv.AnalysisModel.rTotOutWidth +
                             culvertData.ClearHeight * 12.0 * gv.AnalysisModel.rCalcExtThick * 2.0 +
                             culvertData.ClearHeight * 12.0 * gv.AnalysisModel.rCalcIntThick * (culvertData.NumberOfBoxes - 1.0) +
                             (culvertData.TopHaunchY * culvertData.TopHaunchY + culvertData.BottomHaunchY * culvertData.BottomHaunchY) *
                             culvertData.NumberOfBoxes;
            gv.Conc.rConcVolumePerFt += culvertData.ClearSpan * 12.0 * culvertData.AddedThicknessForBottomSlab * culvertData.NumberOfBoxes / 2.0;
            gv.Conc.rConcVolumePerFt = gv.Conc.rConcVolumePerFt / 144.0 / 27.0;

            // If either skew is exactly 90, the cached skew values and rTotOutWidthFt are left
            // unchanged.
            if (gv.AnalysisModel.rLeftEndSkew != 90 && gv.AnalysisModel.rRightEndSkew != 90)
            {
                gv.AnalysisModel.skewl = gv.AnalysisModel.rLeftEndSkew;
                gv.AnalysisModel.skewr = gv.AnalysisModel.rRightEndSkew;
                gv.AnalysisModel.skewl = gv.AnalysisModel.skewl * (Math.PI / 180.0);
                gv.AnalysisModel.skewr = gv.AnalysisModel.skewr * (Math.PI / 180.0);
                gv.AnalysisModel.cotl = Math.Abs(1.0 / Math.Tan(gv.AnalysisModel.skewl));
                gv.AnalysisModel.cotr = Math.Abs(1.0 / Math.Tan(gv.AnalysisModel.skewr));
                gv.AnalysisModel.sinl = Math.Abs(Math.Sin(gv.AnalysisModel.skewl));
                gv.AnalysisModel.sinr = Math.Abs(Math.Sin(gv.AnalysisModel.skewr));
                gv.AnalysisModel.rTotOutWidthFt = gv.AnalysisModel.rTotOutWidth / 12.0;
            }
        }
    }
}
