/*
 * Computes live-load envelopes for a box culvert frame. MovingLoadAnalysisCulvert turns a design
 * truck into sets of wheel or axle loads. The set depends on the specification family, on fill
 * depth against a threshold and on traffic direction, and it may merge overlapping axle footprints
 * through the CombineAxles routines. LaneLoadAnalysisCulvert picks the lane count for the uniform
 * lane load. The point, distributed and lane routines then step these loads across the top slab
 * and run one static frame solve per placement. The Store methods widen the 7-by-11 envelope
 * arrays and record the truck that set each new extreme, all kept as instance state across calls.
 */
using Evvivex;
using SolmeVan;
using SAC2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SpecificationTypes = SolmeVan.SpecificationTypes;
using TruckTypes = Evvivex.TruckTypes;

namespace MovingLoads
{
    /// <summary>
    /// Marked Serializable, so its public result fields, recorded trucks and factor tables are
    /// carried along when it is serialized. Callers read the results from the public fields after
    /// the analysis methods return. The methods themselves hand back only a status flag, plus the
    /// reported multiple presence factor through an out argument.
    /// </summary>
    [Serializable()]
    public class CMovingLoadAnalysis
    {
        /// <summary>
        /// Fills the three multiple presence factor tables, which are indexed by the number of
        /// loaded lanes from 1 to 4. Slot 0 is a zero placeholder so that a lane count can index a
        /// table directly. Most indexing sites clamp the count with Math.Min(n, 4), because a count
        /// above 4 would fall outside the five slots.
        /// </summary>
        public CMovingLoadAnalysis()
        {
            // The horizontal movement trackers start at zero. StoreResultsCulvert and
            // StoreResultsLaneLoadCulvert keep the signed sway of largest magnitude, but only for
            // single-box culverts on pinned supports without a bottom slab.
            m_rMaxHorizMoveTruck = 0.0F;
            m_rMaxHorizMoveLane = 0.0F;
            // LRFD table: one loaded lane gets 1.2, falling to 0.65 at four lanes.
            // MovingLoadAnalysisCulvert rewrites slot 1, and in some branches slots 1 to 4, with a
            // user override or with 1.2. Those writes stay on this instance and are seen by later
            // calls.
            m_rLRFD_MPF[0] = 0.0F;
            m_rLRFD_MPF[1] = 1.2F;
            m_rLRFD_MPF[2] = 1.0F;
            m_rLRFD_MPF[3] = 0.85F;
            m_rLRFD_MPF[4] = 0.65F;

            // Table used by the non-LRFD, non-CSA branches of both analyses; one and two lanes
            // share 1.0.
            m_rSTND_MPF[0] = 0.0F;
            m_rSTND_MPF[1] = 1.0F;
            m_rSTND_MPF[2] = 1.0F;
            m_rSTND_MPF[3] = 0.9F;
            m_rSTND_MPF[4] = 0.75F;

            // Table read whenever IsSpecificationCHBDC is true. Unlike the LRFD table, no other
            // code in this class writes to it after construction.
            m_rCHBDC_MPF[0] = 0.0F;
            m_rCHBDC_MPF[1] = 1.0F;
            m_rCHBDC_MPF[2] = 0.9F;
            m_rCHBDC_MPF[3] = 0.8F;
            m_rCHBDC_MPF[4] = 0.7F;
        }

        /// <summary>
        /// Working set of moving trucks. MovingLoadAnalysisCulvert clears and refills it for each
        /// case, and the point and distributed routines walk it. The last truck in it is appended
        /// to oAnalysis.oDisplayTrucks. After a call it still holds the final case's trucks.
        /// </summary>
        public CMovingTrucks oMovingTrucks = new CMovingTrucks();

        /// <summary>
        /// Lane load intensity for the governing lane count: lane load times lane count times MPF,
        /// divided by the distribution width. LaneLoadAnalysisCulvert writes it and
        /// LaneLoadMovingAnalysisCulvert reads it, so the lane routine must run after it is set.
        /// </summary>
        public float m_rAppliedLaneLoad;
        /// <summary>
        /// Bottom slab pressure applied at the placement that set a new extreme for positive or
        /// negative moment, shear or deflection. Each is written next to the matching truck
        /// snapshot.
        /// </summary>
        public float m_rBotSlabLoadMaxDefl;
        public float m_rBotSlabLoadNegMom;
        public float m_rBotSlabLoadNegShr;
        public float m_rBotSlabLoadPosMom;
        public float m_rBotSlabLoadPosShr;
        /// <summary>
        /// Distribution widths from the last case. m_rDistWidth is the governing width.
        /// m_rDistWidthNeg is set only by the second pass of the shallow-fill perpendicular LRFD
        /// path and is zeroed in most other branches. m_rDistWidthLane comes from the lane load
        /// routine.
        /// </summary>
        public float m_rDistWidth;
        public float m_rDistWidthLane;
        public float m_rDistWidthNeg;
        /// <summary>
        /// Largest midspan deflection found during a moving load run. MovingLoadAnalysisCulvert
        /// resets it to zero and StoreDeflections raises it.
        /// </summary>
        public float m_rMaxDeflCulvert;
        public float m_rMaxHorizMoveLane;
        public float m_rMaxHorizMoveTruck;
        /// <summary>
        /// Overall extremes for elements 2 and 5 across all truck placements.
        /// MovingLoadAnalysisCulvert starts the positive ones at -1e6 and the negative ones at
        /// +1e6, so the first real result replaces them.
        /// </summary>
        public float m_rMaxNegCulvertMom;
        /// <summary>
        /// Correlated values: the element-2 moment or shear taken from m_rTempCulvertM or
        /// m_rTempCulvertV, at segment 0 or 5, for the placement that produced a new extreme. Both
        /// shear correlations read segment 5.
        /// </summary>
        public float m_rMaxNegCulvertMomCorr;
        public float m_rMaxNegCulvertShr;
        public float m_rMaxNegCulvertShrCorr;
        public float m_rMaxPosCulvertMom;
        public float m_rMaxPosCulvertMomCorr;
        public float m_rMaxPosCulvertShr;
        public float m_rMaxPosCulvertShrCorr;
        /// <summary>
        /// Snapshots of the placement that set each extreme. Each holds the truck's axles with
        /// rAxlePosition set to their position on the culvert, plus the lane count. A snapshot is
        /// cleared and rebuilt every time a new extreme is found.
        /// </summary>
        public CMovingTruck m_oTruckMaxDefl = new CMovingTruck();
        public CMovingTruck m_oTruckNegMom = new CMovingTruck();
        public CMovingTruck m_oTruckNegShr = new CMovingTruck();
        public CMovingTruck m_oTruckPosMom = new CMovingTruck();
        public CMovingTruck m_oTruckPosShr = new CMovingTruck();
        /// <summary>
        /// Deflection slots. Index 1 holds the largest absolute midspan deflection from truck
        /// placements. The lane load routine adds positive single-cell deflections into index 0 and
        /// negative ones into index 1. ResetData zeroes all eleven slots.
        /// </summary>
        public float[] m_rDeflCulvert = new float[11];
        /// <summary>
        /// Envelope arrays indexed [element 0-6, segment 0-10], matching the 77 values
        /// StoreIntermediateResults returns in the order element × 11 + segment. M arrays hold
        /// moments scaled by 12, V arrays hold shears, and P arrays hold axial forces with the sign
        /// reversed. Pos arrays keep the largest value seen and Neg arrays the smallest.
        /// </summary>
        public float[,] m_rMNegCulvert = new float[7, 11];
        public float[,] m_rMPosCulvert = new float[7, 11];
        public float[,] m_rPNegCulvert = new float[7, 11];
        public float[,] m_rPPosCulvert = new float[7, 11];
        /// <summary>
        /// Raw moments and shears of the most recent static solve, taken before any sign flip.
        /// StoreResultsCulvert replaces both arrays on each call, and the snapshot code reads its
        /// correlated values from them.
        /// </summary>
        public float[,] m_rTempCulvertM = new float[7, 11];
        public float[,] m_rTempCulvertV = new float[7, 11];
        public float[,] m_rVNegCulvert = new float[7, 11];
        public float[,] m_rVPosCulvert = new float[7, 11];

        protected float[] m_rCHBDC_MPF = new float[5];
        /// <summary>
        /// Protected and mutable. MovingLoadAnalysisCulvert writes override or default values into
        /// slots of m_rLRFD_MPF before building trucks. It then passes the array itself to the
        /// analysis routines, which index it by each truck's lane count.
        /// </summary>
        protected float[] m_rLRFD_MPF = new float[5];
        protected float[] m_rSTND_MPF = new float[5];

        /// <summary>
        /// Scratch collection for the deep-fill perpendicular path of later LRFD editions. It holds
        /// one truck with the real axles, so their longitudinal footprints can be merged before the
        /// wheel lines are built.
        /// </summary>
        private CMovingTrucks oMovingTrucksPerp = new CMovingTrucks();

        /// <summary>
        /// Frame solver behind every placement. ThreeD_Frame_Static_Analysis runs once per load
        /// position, and RemoveTensionSprings also uses the solver to rebuild the model.
        /// </summary>
        private StructuralAnalysisCore SAC = new StructuralAnalysisCore();

        /// <summary>
        /// Merges axles of a moving truck whose load footprints overlap, choosing the algorithm
        /// from the combination method and the lane setting. Axle locations must already be set,
        /// because the merge routines compare rAxleLocation. A method not handled below, such as
        /// DoNotCombine, leaves the truck unchanged.
        /// </summary>
        public void CombineTruckAxles(ref CMovingTruck Truck, LiveLoadDistributionCombinationMethods method, LoadCombinationMethod Lanes,
            float rFillDepth, float rFillSlope, float rTreadDimension, ref List<int> axleCombinations, double clearSpan, float gageWidth, bool DistributeThroughSlab, bool limitDistribution, double maxDistributionLimit)
        {
            if (method == LiveLoadDistributionCombinationMethods.CombineMaxOf2Distributions)
            {
                // Pairwise merging. For adjacent lanes only two original axles can join, tracked
                // through axleCombinations. The literal false is passed for slab distribution, so
                // this path adds no 0.06 × span term whatever the caller's DistributeThroughSlab
                // says. Any other lane setting uses the same-lane routine, which merges pairs when
                // the gage fits in the spread.
                if (Lanes == LoadCombinationMethod.AdjacentLanes)
                    CombineAxles_byDistance_Only2AxlesCombine(ref Truck, rFillDepth, rFillSlope, rTreadDimension, ref axleCombinations, clearSpan, false, limitDistribution, maxDistributionLimit);
                else CombineAxles_SameLane_Only2AxlesCombine(ref Truck, rFillDepth, rFillSlope, rTreadDimension, gageWidth, clearSpan);
            }
            else if (method == LiveLoadDistributionCombinationMethods.CombineAllOverlappingDistributions)
            {
                // Merge every overlapping footprint. When AreAxlesSymmetric is true, contiguous
                // runs collapse to one axle at the average location. Otherwise pairs are merged
                // nearest first by recursion, each merged axle sitting at its pair's midpoint.
                if (Truck.AreAxlesSymmetric())
                    CombineAxles_ByClusters(ref Truck, rFillDepth, rFillSlope, rTreadDimension);
                else
                    CombineAxles_byDistance(ref Truck, rFillDepth, rFillSlope, rTreadDimension);
            }
        }

        /// <summary>
        /// Repeatedly merges the closest adjacent pair while that pair's spacing is within the
        /// spread limit fill × slope + tread. Each merge replaces two axles with one and recurses,
        /// so the truck shrinks until the closest remaining pair is too far apart. Only the closest
        /// pair is tested, so a wider pair is not merged once the closest one fails.
        /// </summary>
        private void CombineAxles_byDistance(ref CMovingTruck Truck, float rFillDepth, float rFillSlope, float rTreadDimension)
        {
            // 1e4 serves as the starting distance; any real spacing smaller than that replaces it.
            // Locations fall with index, since axle 0 is farthest forward, so low minus high is
            // the positive gap between neighbors.
            double rLowestDist = 1e+04, rAxleLowAdj, rAxleHighAdj;
            int iLowLoc = 0;
            bool bLocFound = false;

            for (int iAxleLoc = 0; iAxleLoc < Truck.AxleCount - 1; iAxleLoc++)
            {
                rAxleLowAdj = Truck.GetAxle(iAxleLoc).rAxleLocation;
                rAxleHighAdj = Truck.GetAxle(iAxleLoc + 1).rAxleLocation;
                // A strictly smaller gap takes over. With fewer than two axles the loop does not
                // run, bLocFound stays false and the truck is left as it is.
                if ((rAxleLowAdj - rAxleHighAdj) < rLowestDist)
                {
                    iLowLoc = iAxleLoc;
                    rLowestDist = rAxleLowAdj - rAxleHighAdj;
                    bLocFound = true;
                }
                else if (Math.Abs((rAxleLowAdj - rAxleHighAdj) - rLowestDist) < 1.0e-6)
                {
                    // Ties within 1e-6 go to the pair whose first axle has the smaller location.
                    // That is the later pair, because locations decrease with index. Example:
                    // locations 8, 4, 0 give two gaps of 4, and the pair starting at index 1 is
                    // chosen.
                    if (Truck.GetAxle(iLowLoc).rAxleLocation > Truck.GetAxle(iAxleLoc).rAxleLocation)
                    {
                        iLowLoc = iAxleLoc;
                        rLowestDist = rAxleLowAdj - rAxleHighAdj;
                        bLocFound = true;
                    }
                }
            }

            if (bLocFound)
            {
                MOVINGAXLE TruckAxleLow = Truck.GetAxle(iLowLoc);
                MOVINGAXLE TruckAxleHigh = Truck.GetAxle(iLowLoc + 1);
                // The test uses the high axle's rAxleDistanceAdj, its spacing from the axle before
                // it. Example: fill 3, slope 1.15 and tread 0.83 give a limit of 4.28, so a 4.0
                // spacing merges and a 14.0 spacing stops the process.
                if (TruckAxleHigh.rAxleDistanceAdj <= (rFillDepth * rFillSlope + rTreadDimension))
                {
                    MOVINGAXLE TruckAxleCombined = new MOVINGAXLE();
                    // The combined weight is the sum of both axles. rAxleWeightUnmod is set to
                    // that same sum of rAxleWeight values, not to a sum of the two unmodified
                    // weights.
                    TruckAxleCombined.rAxleWeight = TruckAxleCombined.rAxleWeightUnmod = TruckAxleLow.rAxleWeight + TruckAxleHigh.rAxleWeight;
                    // The footprint runs from the outer half of one axle's footprint, across the
                    // spacing, to the outer half of the other's. Example: two 4.28 footprints 4.0
                    // apart give 2.14 + 2.14 + 4.0 = 8.28.
                    TruckAxleCombined.rAxleLengthDist = TruckAxleLow.rAxleLengthDist / 2 + TruckAxleHigh.rAxleLengthDist / 2 + TruckAxleHigh.rAxleDistanceAdj;
                    // The location is the plain midpoint of the two axles, whatever their weights.
                    // Example: locations 18 and 14 give 16.
                    TruckAxleCombined.rAxleLocation = (float)(TruckAxleHigh.rAxleLocation + (TruckAxleLow.rAxleLocation - TruckAxleHigh.rAxleLocation) * 0.5);
                    TruckAxleCombined.rAxleOverlapIntensity = TruckAxleLow.rAxleOverlapIntensity + TruckAxleHigh.rAxleOverlapIntensity;

                    // The branches differ only in how the neighbors' spacings are rebuilt. After
                    // the merge, each remaining axle's rAxleDistanceAdj is still its distance to
                    // the axle in front. A two-axle truck simply keeps the combined axle.
                    if (Truck.AxleCount == 2)
                    {
                        Truck.SetAxle(TruckAxleCombined, iLowLoc);
                        Truck.RemoveAxle(iLowLoc + 1);
                    }
                    else if (iLowLoc == 0)
                    {
                        // First pair merged in a longer truck. The old axle 2 is read before slot
                        // 0 is overwritten, and its spacing is rebuilt from the combined midpoint.
                        // Index 1 is then removed, so the old axle 2 moves to index 1.
                        MOVINGAXLE TruckAxleNext = Truck.GetAxle(iLowLoc + 2);
                        Truck.SetAxle(TruckAxleCombined, iLowLoc);
                        TruckAxleLow = Truck.GetAxle(iLowLoc + 2);
                        // Example: locations 18, 14, 0 with spacings 0, 4, 14 merge at 16. Axle 2
                        // then gets |16 − 14| + 14 = 16, which equals 16 − 0.
                        TruckAxleLow.rAxleDistanceAdj = Math.Abs(TruckAxleCombined.rAxleLocation - TruckAxleHigh.rAxleLocation) + TruckAxleNext.rAxleDistanceAdj;
                        Truck.SetAxle(TruckAxleLow, iLowLoc + 2);
                        Truck.RemoveAxle(iLowLoc + 1);
                    }
                    else if (iLowLoc + 1 == Truck.AxleCount - 1)
                    {
                        // Last pair merged: the combined axle's spacing is measured from the axle
                        // in front of it, and no axle follows that needs updating.
                        TruckAxleCombined.rAxleDistanceAdj = Truck.GetAxle(iLowLoc - 1).rAxleLocation - TruckAxleCombined.rAxleLocation;
                        Truck.SetAxle(TruckAxleCombined, iLowLoc);
                        Truck.RemoveAxle(iLowLoc + 1);
                    }
                    else
                    {
                        // Middle pair. The combined axle's spacing is the low axle's old spacing
                        // plus the half gap to the midpoint. The axle after the pair gets its
                        // distance to the midpoint and is written into the high axle's slot. The
                        // old copy at iLowLoc + 2 is then removed.
                        TruckAxleCombined.rAxleDistanceAdj = Math.Abs(TruckAxleLow.rAxleLocation - TruckAxleCombined.rAxleLocation) + TruckAxleLow.rAxleDistanceAdj;
                        Truck.SetAxle(TruckAxleCombined, iLowLoc);
                        TruckAxleLow = Truck.GetAxle(iLowLoc + 2);
                        TruckAxleLow.rAxleDistanceAdj = Math.Abs(TruckAxleLow.rAxleLocation - TruckAxleCombined.rAxleLocation);
                        Truck.SetAxle(TruckAxleLow, iLowLoc + 1);
                        Truck.RemoveAxle(iLowLoc + 2);
                    }

                    // Each recursive call searches the shortened truck afresh. Recursion ends when
                    // no pair exists or the closest pair exceeds the limit, so the depth is at
                    // most the axle count minus one.
                    CombineAxles_byDistance(ref Truck, rFillDepth, rFillSlope, rTreadDimension);
                }
            }
        }

        /// <summary>
        /// Merges overlapping neighbors by scanning from axle 0. The first adjacent pair within
        /// fill × slope + tread is merged, then the scan restarts from the front. The while loop
        /// ends after a full pass with no merge. The merge arithmetic is the same as in
        /// CombineAxles_byDistance.
        /// </summary>
        private void CombineAxles_LeftToRight(ref CMovingTruck Truck, float rFillDepth, float rFillSlope, float rTreadDimension)
        {
            bool bCombined = true;
            while (bCombined)
            {
                bCombined = false;
                for (int iAxleLoc = 0; iAxleLoc < Truck.AxleCount - 1; iAxleLoc++)
                {
                    MOVINGAXLE TruckAxleLow = Truck.GetAxle(iAxleLoc);
                    MOVINGAXLE TruckAxleHigh = Truck.GetAxle(iAxleLoc + 1);
                    var rLimit = rFillDepth * rFillSlope + rTreadDimension;
                    // Same spacing test as the other routines: the following axle's spacing
                    // against the spread limit.
                    if (TruckAxleHigh.rAxleDistanceAdj <= rLimit)
                    {
                        MOVINGAXLE TruckAxleCombined = new MOVINGAXLE();
                        TruckAxleCombined.rAxleWeight = TruckAxleCombined.rAxleWeightUnmod = TruckAxleLow.rAxleWeight + TruckAxleHigh.rAxleWeight;
                        TruckAxleCombined.rAxleLengthDist = TruckAxleLow.rAxleLengthDist / 2 + TruckAxleHigh.rAxleLengthDist / 2 + TruckAxleHigh.rAxleDistanceAdj;
                        TruckAxleCombined.rAxleLocation = (float)(TruckAxleHigh.rAxleLocation + (TruckAxleLow.rAxleLocation - TruckAxleHigh.rAxleLocation) * 0.5);
                        TruckAxleCombined.rAxleOverlapIntensity = TruckAxleLow.rAxleOverlapIntensity + TruckAxleHigh.rAxleOverlapIntensity;

                        if (Truck.AxleCount == 2)
                        {
                            Truck.SetAxle(TruckAxleCombined, iAxleLoc);
                            Truck.RemoveAxle(iAxleLoc + 1);
                        }
                        else if (iAxleLoc == 0)
                        {
                            // The axle after the pair is read before slot iAxleLoc is overwritten,
                            // so its rebuilt spacing can include the old gap.
                            var TruckAxleNext = Truck.GetAxle(iAxleLoc + 2);
                            Truck.SetAxle(TruckAxleCombined, iAxleLoc);
                            TruckAxleLow = Truck.GetAxle(iAxleLoc + 2);
                            TruckAxleLow.rAxleDistanceAdj = Math.Abs(TruckAxleCombined.rAxleLocation - TruckAxleHigh.rAxleLocation) + TruckAxleNext.rAxleDistanceAdj;
                            Truck.SetAxle(TruckAxleLow, iAxleLoc + 2);
                            Truck.RemoveAxle(iAxleLoc + 1);
                        }
                        else if (iAxleLoc + 1 == Truck.AxleCount - 1)
                        {
                            TruckAxleCombined.rAxleDistanceAdj = Truck.GetAxle(iAxleLoc - 1).rAxleLocation - TruckAxleCombined.rAxleLocation;
                            Truck.SetAxle(TruckAxleCombined, iAxleLoc);
                            Truck.RemoveAxle(iAxleLoc + 1);
                        }
                        else
                        {
                            TruckAxleCombined.rAxleDistanceAdj = Math.Abs(TruckAxleLow.rAxleLocation - TruckAxleCombined.rAxleLocation) + TruckAxleLow.rAxleDistanceAdj;
                            Truck.SetAxle(TruckAxleCombined, iAxleLoc);
                            TruckAxleLow = Truck.GetAxle(iAxleLoc + 2);
                            TruckAxleLow.rAxleDistanceAdj = Math.Abs(TruckAxleLow.rAxleLocation - TruckAxleCombined.rAxleLocation);
                            Truck.SetAxle(TruckAxleLow, iAxleLoc + 1);
                            Truck.RemoveAxle(iAxleLoc + 2);
                        }

                        // Indices shift after a removal, so the for loop is abandoned. bCombined
                        // makes the while loop start a fresh scan from axle 0.
                        bCombined = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Collapses runs of consecutive overlapping axles into one axle each, repeating until no
        /// adjacent pair has a spacing within fill × slope + tread. Each pass of the while loop
        /// handles only the first run found from the front. The loop exits through the break when a
        /// pass finds no pair at all.
        /// </summary>
        private void CombineAxles_ByClusters(ref CMovingTruck Truck, float rFillDepth, float rFillSlope, float rTreadDimension)
        {
            while (true)
            {
                List<int> combinedAxles = new List<int>();
                double combinedLocation = 0;
                bool foundAxlePair = false;
                int axle = 0;
                // Collects the indices of the first run. Each pair within the limit adds both
                // axles once. The first gap after a run ends the scan, while gaps before any run
                // are skipped.
                for (; axle < Truck.AxleCount - 1; axle++)
                {
                    var curAxle = Truck.GetAxle(axle);
                    var nextAxle = Truck.GetAxle(axle + 1);
                    var maxDistance = rFillDepth * rFillSlope + rTreadDimension;
                    if (nextAxle.rAxleDistanceAdj <= maxDistance)
                    {
                        foundAxlePair = true;
                        if (!combinedAxles.Contains(axle))
                        {
                            combinedAxles.Add(axle);
                            combinedLocation += curAxle.rAxleLocation;
                        }
                        if (!combinedAxles.Contains(axle + 1))
                        {
                            combinedAxles.Add(axle + 1);
                            combinedLocation += nextAxle.rAxleLocation;
                        }
                    }
                    else if (foundAxlePair) break;
                }

                // No overlapping pair anywhere, so the truck is final.
                if (!foundAxlePair) break;

                int combinedCnt = combinedAxles.Count;
                // The location is the plain average of the members' locations. Example: axles at
                // 8, 4 and 0 give 4.
                combinedLocation /= combinedAxles.Count();
                var combinedAxle = new MOVINGAXLE();
                combinedAxle.rAxleLocation = (float)combinedLocation;
                // Footprint length is half of the first and last members' footprints plus the
                // spacings inside the run, which the loop below adds for every member except the
                // first. Example: three 4.28 footprints spaced 4 apart give 2.14 + 2.14 + 4 + 4 =
                // 12.28.
                combinedAxle.rAxleLengthDist += Truck.GetAxle(combinedAxles[0]).rAxleLengthDist / 2;
                combinedAxle.rAxleLengthDist += Truck.GetAxle(combinedAxles[combinedCnt - 1]).rAxleLengthDist / 2;
                foreach (int axleNum in combinedAxles)
                {
                    var curAxle = Truck.GetAxle(axleNum);
                    combinedAxle.rAxleWeight += curAxle.rAxleWeight;
                    combinedAxle.rAxleWeightUnmod += curAxle.rAxleWeight;
                    combinedAxle.rAxleOverlapIntensity += curAxle.rAxleOverlapIntensity;
                    // The first member's spacing points to an axle outside the run, so it is left
                    // out of the length.
                    if (axleNum != combinedAxles[0])
                        combinedAxle.rAxleLengthDist += curAxle.rAxleDistanceAdj;
                }
                // A run that does not start at axle 0 takes its spacing from the axle in front of
                // it. A run at the front keeps the new axle's default spacing.
                if (combinedAxles[0] > 0)
                    combinedAxle.rAxleDistanceAdj = Truck.GetAxle(combinedAxles[0] - 1).rAxleLocation - combinedAxle.rAxleLocation;
                // Removal goes from the highest index down, so the earlier entries of
                // combinedAxles still point at the right axles. The combined axle is then inserted
                // where the run began.
                for (int i = combinedCnt - 1; i >= 0; i--)
                {
                    Truck.RemoveAxle(combinedAxles[i]);
                }
                Truck.InsertAxle(combinedAxle, combinedAxles[0]);
            }
        }


        /// <summary>
        /// Nearest-first pairwise merge in which each resulting axle holds at most two original
        /// axles. axleCombinations parallels the truck's axles: positive entries are unmerged, -1
        /// marks a merged axle, and entries are removed in step with the axles. The spread limit
        /// may include 0.06 × clearSpan and may be capped by limit.
        /// </summary>
        public void CombineAxles_byDistance_Only2AxlesCombine(ref CMovingTruck Truck, float rFillDepth, float rFillSlope, float rTreadDimension,
            ref List<int> axleCombinations, double clearSpan, bool DistributeThroughSlab, bool limitDistribution, double limit)
        {
            double rLowestDist = 1e+04, rAxleLowAdj, rAxleHighAdj;
            int iLowLoc = 0;
            bool bLocFound = false;

            for (int iAxleLoc = 0; iAxleLoc < Truck.AxleCount - 1; iAxleLoc++)
            {
                // Only pairs of two unmerged axles are candidates, so an axle marked -1 is not
                // merged again. The list needs at least as many entries as the truck has axles.
                if (axleCombinations[iAxleLoc] > 0 && axleCombinations[iAxleLoc + 1] > 0)
                {
                    rAxleLowAdj = Truck.GetAxle(iAxleLoc).rAxleLocation;
                    rAxleHighAdj = Truck.GetAxle(iAxleLoc + 1).rAxleLocation;
                    if ((rAxleLowAdj - rAxleHighAdj) < rLowestDist)
                    {
                        iLowLoc = iAxleLoc;
                        rLowestDist = rAxleLowAdj - rAxleHighAdj;
                        bLocFound = true;
                    }
                    else if ((rAxleLowAdj - rAxleHighAdj) == rLowestDist)
                    {
                        // Exact ties move to the later pair, whose first axle has the lower
                        // location.
                        if (Truck.GetAxle(iLowLoc).rAxleLocation > Truck.GetAxle(iAxleLoc).rAxleLocation)
                        {
                            iLowLoc = iAxleLoc;
                            rLowestDist = rAxleLowAdj - rAxleHighAdj;
                            bLocFound = true;
                        }
                    }
                }
            }

            if (bLocFound)
            {
                MOVINGAXLE TruckAxleLow = Truck.GetAxle(iLowLoc);
                MOVINGAXLE TruckAxleHigh = Truck.GetAxle(iLowLoc + 1);
                // The limit grows with slab distribution and is capped when limitDistribution is
                // set. Example: 3 × 1.15 + 0.83 = 4.28; adding slab distribution with span 10
                // gives 4.88; a cap of 4.5 then gives 4.5.
                double check = rFillDepth * rFillSlope + rTreadDimension;
                if (DistributeThroughSlab) check += 0.06f * clearSpan;
                if (limitDistribution)
                    check = Math.Min(check, limit);

                if (TruckAxleHigh.rAxleDistanceAdj <= check)
                {
                    MOVINGAXLE TruckAxleCombined = new MOVINGAXLE();
                    TruckAxleCombined.rAxleWeight = TruckAxleCombined.rAxleWeightUnmod = TruckAxleLow.rAxleWeight + TruckAxleHigh.rAxleWeight;
                    TruckAxleCombined.rAxleLengthDist = TruckAxleLow.rAxleLengthDist / 2 + TruckAxleHigh.rAxleLengthDist / 2 + TruckAxleHigh.rAxleDistanceAdj;
                    TruckAxleCombined.rAxleLocation = (float)(TruckAxleHigh.rAxleLocation + (TruckAxleLow.rAxleLocation - TruckAxleHigh.rAxleLocation) * 0.5);
                    TruckAxleCombined.rAxleOverlapIntensity = TruckAxleLow.rAxleOverlapIntensity + TruckAxleHigh.rAxleOverlapIntensity;

                    if (Truck.AxleCount == 2)
                    {
                        Truck.SetAxle(TruckAxleCombined, iLowLoc);
                        Truck.RemoveAxle(iLowLoc + 1);
                        // Two-axle truck: the surviving entry is marked -1 and the second entry is
                        // dropped, keeping the list the same length as the truck.
                        axleCombinations[iLowLoc] = -1;
                        axleCombinations.RemoveAt(iLowLoc + 1);
                    }
                    else if (iLowLoc == 0)
                    {
                        MOVINGAXLE TruckAxleNext = Truck.GetAxle(iLowLoc + 2);
                        Truck.SetAxle(TruckAxleCombined, iLowLoc);
                        TruckAxleLow = Truck.GetAxle(iLowLoc + 2);
                        TruckAxleLow.rAxleDistanceAdj = Math.Abs(TruckAxleCombined.rAxleLocation - TruckAxleHigh.rAxleLocation) + TruckAxleNext.rAxleDistanceAdj;
                        Truck.SetAxle(TruckAxleLow, iLowLoc + 2);
                        Truck.RemoveAxle(iLowLoc + 1);
                        // Both merged entries are marked, then one is dropped. Index 0 stays -1,
                        // and the entry for the old axle 2 moves to index 1 together with the
                        // axle.
                        axleCombinations[iLowLoc] = -1;
                        axleCombinations[iLowLoc + 1] = -1;
                        axleCombinations.RemoveAt(iLowLoc + 1);
                    }
                    else if (iLowLoc + 1 == Truck.AxleCount - 1)
                    {
                        TruckAxleCombined.rAxleDistanceAdj = Truck.GetAxle(iLowLoc - 1).rAxleLocation - TruckAxleCombined.rAxleLocation;
                        Truck.SetAxle(TruckAxleCombined, iLowLoc);
                        Truck.RemoveAxle(iLowLoc + 1);
                        axleCombinations[iLowLoc] = -1;
                        axleCombinations.RemoveAt(iLowLoc + 1);
                    }
                    else
                    {
                        TruckAxleCombined.rAxleDistanceAdj = Math.Abs(TruckAxleLow.rAxleLocation - TruckAxleCombined.rAxleLocation) + TruckAxleLow.rAxleDistanceAdj;
                        Truck.SetAxle(TruckAxleCombined, iLowLoc);
                        TruckAxleLow = Truck.GetAxle(iLowLoc + 2);
                        TruckAxleLow.rAxleDistanceAdj = Math.Abs(TruckAxleLow.rAxleLocation - TruckAxleCombined.rAxleLocation);
                        Truck.SetAxle(TruckAxleLow, iLowLoc + 1);
                        Truck.RemoveAxle(iLowLoc + 2);
                        axleCombinations[iLowLoc] = -1;
                        axleCombinations[iLowLoc + 1] = -1;
                        // The removal is at iLowLoc rather than iLowLoc + 1. Both entries are -1,
                        // so the one left at iLowLoc still marks the merged axle, and the rest
                        // shift with the truck.
                        axleCombinations.RemoveAt(iLowLoc);
                    }

                    // Recurses on the shortened truck and list, and stops once no unmerged pair
                    // lies within the limit.
                    CombineAxles_byDistance_Only2AxlesCombine(ref Truck, rFillDepth, rFillSlope, rTreadDimension, ref axleCombinations, clearSpan, DistributeThroughSlab, limitDistribution, limit);
                }
            }
        }

        /// <summary>
        /// Merges axles two at a time when the gage fits within the spread fill × slope + tread +
        /// 0.06 × span; otherwise the truck is untouched. No per-pair spacing check is made, and
        /// rAxleOverlapIntensity is not set on the merged axles.
        /// </summary>
        private void CombineAxles_SameLane_Only2AxlesCombine(ref CMovingTruck Truck, float rFillDepth, float rFillSlope, float rTreadWidth, float GageWidth, double ClearSpan)
        {
            if (GageWidth <= rFillDepth * rFillSlope + rTreadWidth + 0.06f * ClearSpan)
            {
                // The index advances after each merge while the count drops by one, so pairs
                // (0,1), (2,3) and so on are merged. Example: four axles become two; with three
                // axles the last one stays single.
                for (int iAxleLoc = 0; iAxleLoc < Truck.AxleCount - 1; iAxleLoc++)
                {
                    MOVINGAXLE TruckAxleLow = Truck.GetAxle(iAxleLoc);
                    MOVINGAXLE TruckAxleHigh = Truck.GetAxle(iAxleLoc + 1);

                    MOVINGAXLE TruckAxleCombined = new MOVINGAXLE();
                    TruckAxleCombined.rAxleWeight = TruckAxleCombined.rAxleWeightUnmod = TruckAxleLow.rAxleWeight + TruckAxleHigh.rAxleWeight;
                    TruckAxleCombined.rAxleLengthDist = TruckAxleLow.rAxleLengthDist / 2 + TruckAxleHigh.rAxleLengthDist / 2 + TruckAxleHigh.rAxleDistanceAdj;
                    TruckAxleCombined.rAxleLocation = (float)(TruckAxleHigh.rAxleLocation + (TruckAxleLow.rAxleLocation - TruckAxleHigh.rAxleLocation) * 0.5);

                    // Same neighbor-spacing rebuild as the other pair merges. With four axles, the
                    // second merge falls into the last-pair case.
                    if (Truck.AxleCount == 2)
                    {
                        Truck.SetAxle(TruckAxleCombined, iAxleLoc);
                        Truck.RemoveAxle(iAxleLoc + 1);
                    }
                    else if (iAxleLoc == 0)
                    {
                        MOVINGAXLE TruckAxleNext = Truck.GetAxle(iAxleLoc + 2);
                        Truck.SetAxle(TruckAxleCombined, iAxleLoc);
                        TruckAxleLow = Truck.GetAxle(iAxleLoc + 2);
                        TruckAxleLow.rAxleDistanceAdj = Math.Abs(TruckAxleCombined.rAxleLocation - TruckAxleHigh.rAxleLocation) + TruckAxleNext.rAxleDistanceAdj;
                        Truck.SetAxle(TruckAxleLow, iAxleLoc + 2);
                        Truck.RemoveAxle(iAxleLoc + 1);
                    }
                    else if (iAxleLoc + 1 == Truck.AxleCount - 1)
                    {
                        TruckAxleCombined.rAxleDistanceAdj = Truck.GetAxle(iAxleLoc - 1).rAxleLocation - TruckAxleCombined.rAxleLocation;
                        Truck.SetAxle(TruckAxleCombined, iAxleLoc);
                        Truck.RemoveAxle(iAxleLoc + 1);
                    }
                    else
                    {
                        TruckAxleCombined.rAxleDistanceAdj = Math.Abs(TruckAxleLow.rAxleLocation - TruckAxleCombined.rAxleLocation) + TruckAxleLow.rAxleDistanceAdj;
                        Truck.SetAxle(TruckAxleCombined, iAxleLoc);
                        TruckAxleLow = Truck.GetAxle(iAxleLoc + 2);
                        TruckAxleLow.rAxleDistanceAdj = Math.Abs(TruckAxleLow.rAxleLocation - TruckAxleCombined.rAxleLocation);
                        Truck.SetAxle(TruckAxleLow, iAxleLoc + 1);
                        Truck.RemoveAxle(iAxleLoc + 2);
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Chooses how many lanes to load with the uniform lane load, picking the count that gives
        /// the highest intensity per unit width. It stores that intensity in m_rAppliedLaneLoad and
        /// the matching width in m_rDistWidthLane, then runs the stepped lane analysis. The method
        /// ends with return true.
        /// </summary>
        public bool LaneLoadAnalysisCulvert(InputData CulvertInputs, AnalysisModel CulvertModel, CulvertProject oCulvertData,
                CCulvertAnalysis oAnalysis, CTruck oTruck, float rSkewFactor, float rFillDepth, float rLaneWidth, float rLaneSep, TrafficDirectionTypes eTrafficDir,
                int nElems, int nCells, int nNodes, Dictionary<MemberType, List<int>> MemberLocations)
        {
            int iNLanes, iDesignLane;
            float rMaxLoad, rDistributionWidth;

            // LRFD specifications use m_rLRFD_MPF and, for several editions, add 0.06 × clear span
            // to the distribution width. The else branch uses m_rSTND_MPF and has no span term.
            if (oCulvertData.IsSpecificationLRFD())
            {
                // Parallel traffic: the lane count is bounded by the culvert length in the traffic
                // direction.
                if (eTrafficDir == TrafficDirectionTypes.Parallel)
                {
                    if (oCulvertData.Truck.Type == TruckTypes.Permit)
                    {
                        iNLanes = 1;
                    }
                    else
                    {
                        // The 8th and 9th editions load a single lane in the parallel case.
                        if (oCulvertData.Specification == SpecificationTypes.LRFD8thEdition || oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
                        {
                            iNLanes = 1;
                        }
                        else
                        {
                            // When the distribution limit option covers all fills or fills above
                            // the threshold, the lane count follows the centerline length;
                            // otherwise up to four lanes are tried.
                            if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                            {
                                // Lanes that fit the centerline length, rounded half away from
                                // zero and clamped to 1..4. Example: 30 / 12 = 2.5 rounds to 3.
                                iNLanes = (int)Math.Round(oAnalysis.gv.AnalysisModel.rCLLength / rLaneWidth, 0, MidpointRounding.AwayFromZero);
                                iNLanes = Math.Max(iNLanes, 1);
                                iNLanes = Math.Min(iNLanes, 4);
                            }
                            else
                            {
                                iNLanes = 4;
                            }
                        }
                    }

                    // rMaxLoad holds the best intensity so far, starting at 0 so the first
                    // positive value wins. iDesignLane stays 1 if no count gives a positive
                    // intensity.
                    rMaxLoad = 0.0F;
                    iDesignLane = 1;
                    for (int iLane = 1; iLane <= iNLanes; iLane++)
                    {
                        // For the agency checked here, fills under 2.0 spread over whole lane
                        // widths. Deeper fills spread across wheel gages and lane separations, but
                        // never over less than the lane widths.
                        if (oCulvertData.Agency == AgencyType.NYSDOT)
                        {
                            if (rFillDepth < 2.0f)
                            {
                                rDistributionWidth = rLaneWidth * iLane;
                            }
                            else
                            {
                                // Example: fill 4, slope 1.15, tread 20 (÷12 = 1.67), gage 6, two
                                // lanes, separation 4: 4.6 + 1.67 + 12 + 4 = 22.27. Taking the
                                // larger of that and 24 gives 24.
                                rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + oTruck.TreadWidth / 12.0f + oTruck.GageWidth * iLane + (iLane - 1) * rLaneSep;
                                rDistributionWidth = Math.Max(rDistributionWidth, rLaneWidth * iLane);
                            }
                        }
                        else
                        {
                            // The listed newer LRFD editions add 0.06 × clear span to the fill
                            // spread plus lane widths.
                            if (oCulvertData.Specification == SpecificationTypes.LRFD2013Interims || oCulvertData.Specification == SpecificationTypes.LRFD7thEdition || oCulvertData.Specification == SpecificationTypes.LRFD8thEdition || oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
                                rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + 0.06f * oCulvertData.ClearSpan + iLane * rLaneWidth;
                            else
                                rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + iLane * rLaneWidth;
                        }

                        // Intensity per unit width for this lane count. Example: lane load 0.64,
                        // fill 4, slope 1.15, span 10, lane width 12. One lane gives 0.64 × 1.2 /
                        // 17.2 = 0.0447 and two lanes give 1.28 × 1.0 / 29.2 = 0.0438, so one lane
                        // governs.
                        m_rAppliedLaneLoad = oTruck.LaneLoad * iLane * m_rLRFD_MPF[Math.Min(iLane, 4)] / rDistributionWidth;
                        // Only a strictly greater intensity, by the CMathLib comparison, replaces
                        // the best, so a tie keeps the lower lane count.
                        if (CMathLib.GREATER_THAN(m_rAppliedLaneLoad, rMaxLoad))
                        {
                            iDesignLane = iLane;
                            rMaxLoad = m_rAppliedLaneLoad;
                        }
                    }

                    // The width is recomputed for the governing count with the same formula,
                    // because the loop left rDistributionWidth at the value for the last count
                    // tried.
                    if (oCulvertData.Agency == AgencyType.NYSDOT)
                    {
                        if (rFillDepth < 2.0f)
                        {
                            rDistributionWidth = rLaneWidth * iDesignLane;
                        }
                        else
                        {
                            rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + oTruck.TreadWidth / 12.0f + oTruck.GageWidth * iDesignLane + (iDesignLane - 1) * rLaneSep;
                            rDistributionWidth = Math.Max(rDistributionWidth, rLaneWidth * iDesignLane);
                        }
                    }
                    else
                    {
                        if (oCulvertData.Specification == SpecificationTypes.LRFD2013Interims || oCulvertData.Specification == SpecificationTypes.LRFD7thEdition || oCulvertData.Specification == SpecificationTypes.LRFD8thEdition || oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
                            rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + 0.06f * oCulvertData.ClearSpan + iDesignLane * rLaneWidth;
                        else
                            rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + iDesignLane * rLaneWidth;
                    }

                    m_rDistWidthLane = rDistributionWidth;
                    // Final lane load for the governing count. The unclamped index stays in range
                    // because this branch limits the lane count to 4.
                    m_rAppliedLaneLoad = oTruck.LaneLoad * iDesignLane * m_rLRFD_MPF[iDesignLane] / rDistributionWidth;
                }
                else
                {
                    // Perpendicular traffic: the lane count comes from the design span or from the
                    // user's maximum.
                    if (oCulvertData.Truck.Type == TruckTypes.Permit)
                    {
                        iNLanes = 1;
                    }
                    else
                    {
                        // With DesignMaxNumberOfLanes, as many lanes as fit the design span;
                        // otherwise the stored MaxNumberOfLanes.
                        if (oCulvertData.DesignMaxNumberOfLanes)
                        {
                            // Rounded lanes across the design span: at least 1 and not capped at
                            // 4. The MPF index below clamps with Math.Min instead.
                            iNLanes = (int)Math.Round(oAnalysis.gv.AnalysisModel.rDesignSpan / rLaneWidth, 0, MidpointRounding.AwayFromZero);
                            iNLanes = Math.Max(iNLanes, 1);
                        }
                        else
                        {
                            // User-specified count. The loop runs for 1..MaxNumberOfLanes, so a
                            // count of 0 or less leaves iDesignLane at 1 and sizes the width for
                            // one lane.
                            iNLanes = oCulvertData.MaxNumberOfLanes;
                        }
                    }

                    rMaxLoad = 0.0F;
                    iDesignLane = 1;
                    for (int iLane = 1; iLane <= iNLanes; iLane++)
                    {
                        // The index is clamped, so more than four lanes still use the four-lane
                        // factor.
                        int index = Math.Min(iLane, 4);

                        if (oCulvertData.Agency == AgencyType.NYSDOT)
                        {
                            if (rFillDepth < 2.0f)
                            {
                                rDistributionWidth = rLaneWidth * iLane;
                            }
                            else
                            {
                                rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + oTruck.TreadWidth / 12.0f + oTruck.GageWidth * iLane + (iLane - 1) * rLaneSep;
                                rDistributionWidth = Math.Max(rDistributionWidth, rLaneWidth * iLane);
                            }
                        }
                        else
                        {
                            if (oCulvertData.Specification == SpecificationTypes.LRFD2013Interims || oCulvertData.Specification == SpecificationTypes.LRFD7thEdition || oCulvertData.Specification == SpecificationTypes.LRFD8thEdition || oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
                                rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + 0.06f * oCulvertData.ClearSpan + iLane * rLaneWidth;
                            else
                                rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + iLane * rLaneWidth;
                        }

                        m_rAppliedLaneLoad = oTruck.LaneLoad * iLane * m_rLRFD_MPF[index] / rDistributionWidth;
                        if (CMathLib.GREATER_THAN(m_rAppliedLaneLoad, rMaxLoad))
                        {
                            rMaxLoad = m_rAppliedLaneLoad;
                            iDesignLane = iLane;
                        }
                    }

                    if (oCulvertData.Agency == AgencyType.NYSDOT)
                    {
                        if (rFillDepth < 2.0f)
                        {
                            rDistributionWidth = rLaneWidth * iDesignLane;
                        }
                        else
                        {
                            rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + oTruck.TreadWidth / 12.0f + oTruck.GageWidth * iDesignLane + (iDesignLane - 1) * rLaneSep;
                            rDistributionWidth = Math.Max(rDistributionWidth, rLaneWidth * iDesignLane);
                        }
                    }
                    else
                    {
                        if (oCulvertData.Specification == SpecificationTypes.LRFD2013Interims || oCulvertData.Specification == SpecificationTypes.LRFD7thEdition || oCulvertData.Specification == SpecificationTypes.LRFD8thEdition || oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
                            rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + 0.06f * oCulvertData.ClearSpan + iDesignLane * rLaneWidth;
                        else
                            rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + iDesignLane * rLaneWidth;
                    }

                    m_rDistWidthLane = rDistributionWidth;
                    // Final intensity for the governing count, with the MPF index clamped to 4.
                    m_rAppliedLaneLoad = oTruck.LaneLoad * iDesignLane * m_rLRFD_MPF[Math.Min(iDesignLane, 4)] / rDistributionWidth;
                }
            }
            else
            {
                if (eTrafficDir == TrafficDirectionTypes.Parallel)
                {
                    // AREMA loads one track, and its width replaces the lane width for the rest of
                    // this method.
                    if (oCulvertData.IsSpecificationAREMA())
                    {
                        iNLanes = 1;
                        rLaneWidth = oCulvertData.TrackWidth;
                    }
                    else if (oCulvertData.Truck.Type == TruckTypes.Permit)
                    {
                        iNLanes = 1;
                    }
                    else
                    {
                        if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                        {
                            iNLanes = (int)Math.Round(oAnalysis.gv.AnalysisModel.rCLLength / rLaneWidth, 0, MidpointRounding.AwayFromZero);
                            iNLanes = Math.Max(iNLanes, 1);
                            iNLanes = Math.Min(iNLanes, 4);
                        }
                        else
                        {
                            iNLanes = 4;
                        }
                    }

                    rMaxLoad = 0.0F;
                    iDesignLane = 1;

                    for (int iLane = 1; iLane <= iNLanes; iLane++)
                    {
                        // The non-LRFD width has no span term: fill spread plus lane widths.
                        rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + iLane * rLaneWidth;
                        m_rAppliedLaneLoad = oTruck.LaneLoad * iLane * m_rSTND_MPF[Math.Min(iLane, 4)] / rDistributionWidth;
                        if (CMathLib.GREATER_THAN(m_rAppliedLaneLoad, rMaxLoad))
                        {
                            iDesignLane = iLane;
                            rMaxLoad = m_rAppliedLaneLoad;
                        }
                    }

                    // Width for the governing count. The MPF index on the following line needs no
                    // clamp, because every route above leaves the lane count between 1 and 4.
                    rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + iDesignLane * rLaneWidth;
                    m_rDistWidthLane = rDistributionWidth;
                    m_rAppliedLaneLoad = oTruck.LaneLoad * iDesignLane * m_rSTND_MPF[iDesignLane] / rDistributionWidth;
                }
                else
                {
                    if (oCulvertData.Truck.Type == TruckTypes.Permit)
                    {
                        iNLanes = 1;
                    }
                    else
                    {
                        // Same lane-count rules as the perpendicular LRFD branch.
                        if (oCulvertData.DesignMaxNumberOfLanes)
                        {
                            iNLanes = (int)Math.Round(oAnalysis.gv.AnalysisModel.rDesignSpan / rLaneWidth, 0, MidpointRounding.AwayFromZero);
                            iNLanes = Math.Max(iNLanes, 1);
                        }
                        else
                        {
                            iNLanes = oCulvertData.MaxNumberOfLanes;
                        }
                    }

                    rMaxLoad = 0.0F;
                    iDesignLane = 1;
                    for (int iLane = 1; iLane <= iNLanes; iLane++)
                    {
                        rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + iLane * rLaneWidth;
                        m_rAppliedLaneLoad = oTruck.LaneLoad * iLane * m_rSTND_MPF[Math.Min(iLane, 4)] / rDistributionWidth;
                        if (CMathLib.GREATER_THAN(m_rAppliedLaneLoad, rMaxLoad))
                        {
                            rMaxLoad = m_rAppliedLaneLoad;
                            iDesignLane = iLane;
                        }
                    }

                    rDistributionWidth = rFillDepth * oCulvertData.SlopeFactor + iDesignLane * rLaneWidth;
                    int index = Math.Min(iDesignLane, 4);

                    m_rDistWidthLane = rDistributionWidth;
                    m_rAppliedLaneLoad = oTruck.LaneLoad * iDesignLane * m_rSTND_MPF[index] / rDistributionWidth;
                }
            }

            // Runs the stepped lane analysis with the intensity just stored.
            // AxleIncrementForMovingLoadAnalysis sets the number of steps per box.
            LaneLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oCulvertData, oAnalysis, oCulvertData.AxleIncrementForMovingLoadAnalysis, nElems, nCells, nNodes, MemberLocations);

            return true;
        }

        /// <summary>
        /// Walks a lane-load patch one increment long across the top slab, running one static solve
        /// per step and passing each result to StoreResultsLaneLoadCulvert. That method adds only
        /// same-sign contributions, so the sum over all patches reproduces the worst pattern of
        /// loaded and unloaded segments.
        /// </summary>
        public void LaneLoadMovingAnalysisCulvert(InputData CulvertInputs, AnalysisModel CulvertModel, CulvertProject oCulvertData,
            CCulvertAnalysis oAnalysis, int iNLaneIncrements, int nElems, int nCells, int nNodes,
            Dictionary<MemberType, List<int>> MemberLocations)
        {
            float rDistributedLoad, rIncrementSize, rStartLocation;
            ArrayList alLaneLocations = new ArrayList();

            // Increment length is the design span divided by the steps per box. The step count
            // must be positive.
            rIncrementSize = (float)oAnalysis.gv.AnalysisModel.rDesignSpan / iNLaneIncrements;
            rStartLocation = 0.0f;
            // no axle weight for lane load
            rDistributedLoad = m_rAppliedLaneLoad * rIncrementSize;

            // Runs steps × boxes patches, which tile the whole culvert length. Example: span 10,
            // 10 steps and 2 boxes give 20 patches of length 1 from 0 to 20.
            for (int iStartLocation = 0; iStartLocation < iNLaneIncrements * oCulvertData.NumberOfBoxes; iStartLocation++)
            {
                // Each step starts from freshly allocated load structures, so only this patch is
                // loaded in the solve.
                var Analysis = new AnalysisStaticLoads();
                Analysis = SolmeVan.Culvert_Loads.General.AllocateInitialDataStructures(CulvertInputs);

                // LoadIndex counts the trapezoidal load slots used in this load structure,
                // starting at zero for each fresh structure.
                int LoadIndex = 0;
                // Downward patch from rStartLocation to one increment later. Equal start and end
                // magnitudes make the trapezoid uniform, scaled by 1/12 like the other member
                // loads here. A zero intensity places nothing.
                if (m_rAppliedLaneLoad != 0)
                    DetermineLoadPlacementOnVariableMembers_topElems_local(CulvertInputs, rStartLocation, rStartLocation + rIncrementSize,
                    -m_rAppliedLaneLoad / 12.0, -m_rAppliedLaneLoad / 12.0, MemberLocations, ref Analysis, ref LoadIndex);

                // lane load uses all elements supported by flexible foundation model, so no changes are needed
                // however, these elements are the only ones subjected to lane loads
                if (oCulvertData.FoundationModel != FoundationModels.Flexible)
                {
                    // Bottom slab load: the patch force, intensity × increment, spread evenly over
                    // the whole culvert length, span × boxes. Example: 0.05 × 1 over a length of
                    // 20 gives 0.0025 before the 1/12 scaling.
                    var bottomSlabLocations = MemberLocations[MemberType.BottomSlab];
                    // Every bottom slab member gets the same added uniform value.
                    foreach (int Member in bottomSlabLocations)
                        Analysis.mem.@global.Uniform[Member, 1] += rDistributedLoad / ((float)oAnalysis.gv.AnalysisModel.rDesignSpan * oCulvertData.NumberOfBoxes) / 12.0;
                }
                // The patch advances after it is placed, so the first patch starts at 0.
                rStartLocation += rIncrementSize;

                bool bPostTension = false;
                if (oAnalysis.gv.Analysis.bDeflectionCheckReqd)
                    bPostTension = true;

                var oAnalysisResults = new StaticOutput();
                // Solves the frame for this patch alone.
                oAnalysisResults = SAC.ThreeD_Frame_Static_Analysis(CulvertInputs, Analysis, CulvertModel);
                ResultsStorageTypes eResultsStorage = ResultsStorageTypes.Both;
                // Storage mode Both, so positive and negative parts are both accumulated.
                StoreResultsLaneLoadCulvert(CulvertInputs, Analysis, oAnalysisResults, oCulvertData, oAnalysis, oCulvertData.BottomSlabSupport, eResultsStorage, nElems, nCells, MemberLocations);
            }
        }

        /// <summary>
        /// Builds the truck load representation for the case set by fill depth, specification
        /// family and traffic direction, fills oMovingTrucks and runs the point or distributed
        /// stepping analysis. Fill below LL_ParadigmShift uses fixed width formulas. Deeper fill
        /// spreads wheels through the soil, compares lane and overlap cases to find the governing
        /// intensity, and may merge footprints. outMPF reports the first truck's factor, and the
        /// method ends with return true.
        /// </summary>
        public bool MovingLoadAnalysisCulvert(InputData CulvertInputs, AnalysisModel CulvertModel, CulvertProject oCulvertData,
                     CCulvertAnalysis oAnalysis, CTruck oTruck, float rFillDepth, float rImpact, float rLaneSep, float rSkewFactor, TrafficDirectionTypes eTrafficDir,
                     int nElems, int nCells, int nNodes, List<int> WallJointNodes, Dictionary<MemberType, List<int>> MemberLocations, LoadCombinationMethod LoadCombo, ref bool LoadOverlap, ref SolmeVan.ResultsLibrary ResultsLib,
                     out double outMPF)
        {
            // A non-positive threshold is replaced by 2.0 and written back to the project data, so
            // later calls also see 2.0.
            if (oCulvertData.LL_ParadigmShift <= 0)
                oCulvertData.LL_ParadigmShift = 2.0;
            // outMPF starts at 0. Each branch then sets it from its table, using the first truck's
            // lane count.
            outMPF = 0.0;
            int iNLanes, iStartLoc, iLane, iLoadedLanes, iEccentrictiyLoc, iDesignLane, iAxleLoc;
            float rIncrementSize, rMaxDummyLoad, rMaxOverlapLoad, rMaxLoad, rQ;
            float rLongitudinalAxleDistLength = 0.0f;
            float rTransverseAxleDistLength = 0.0f;
            float rTreadWidth, rTreadLength, rDistributionWidth, rTruckLoad, rTruckWt, rTreadAreaTruck, rLaneFactor;
            float tempD;
            MOVINGAXLE TruckAxle;
            Evvivex.AXLE Axle, NFAxle;
            CMovingTruck oMovingTruck, oTruck3;
            bool PosMomCheckReqd = false;
            bool NegMomCheckReqd = false;
            bool MaxDeflCheckReqd;
            bool DesignOverlapWithDifferentWheelLoads = false;

            // Initializing variables for storing max moments in culvert
            m_rMaxPosCulvertMom = -1.0e+6f;
            // The extremes are reset here so StoreResultsCulvert flags a new maximum on the first
            // placement of this run. The envelope arrays are not reset here; ResetData does that.
            m_rMaxNegCulvertMom = +1.0e+6f;
            m_rMaxPosCulvertShr = -1.0e+6f;
            m_rMaxNegCulvertShr = +1.0e+6f;
            // Bottom slab loads for the snapshots start at zero and stay zero if no placement sets
            // a flag.
            m_rMaxDeflCulvert = 0.0f;
            m_rBotSlabLoadPosMom = 0.0f;
            m_rBotSlabLoadNegMom = 0.0f;
            m_rBotSlabLoadPosShr = 0.0f;
            m_rBotSlabLoadNegShr = 0.0f;
            m_rBotSlabLoadMaxDefl = 0.0f;

            // Calculate the tread length and width
            rTreadLength = oTruck.TreadLength / 12.0f;
            // Tread dimensions are scaled by 1/12 so they combine with fill depths and axle
            // spacings.
            rTreadWidth = oTruck.TreadWidth / 12.0f;

            // This procedure defines the method of live load distribution based on the fill depth and also the
            // method of load application.
            if (CMathLib.LESS_THAN((double)rFillDepth, oCulvertData.LL_ParadigmShift))
            {
                // This method is applied when the fill depth is less than the live load distribution threshold.
                if (oCulvertData.IsSpecificationLRFD() || oCulvertData.Specification == SpecificationTypes.CSA_S6_06)
                {
                    // Shallow fill, parallel traffic: one lane, with the wheel load spread over 4
                    // + 0.06 × clear span, then multiplied by the skew factor. Example: span 10
                    // gives 4.6.
                    if (eTrafficDir == TrafficDirectionTypes.Parallel)
                    {
                        // Set local variables according to user inputs
                        iNLanes = 1;
                        // option to use manually entered multiple presence factor
                        rMaxLoad = 4.0F + 0.06f * oCulvertData.ClearSpan;
                        // Writes slot 1 of the LRFD table. The CHBDC paths below read their own
                        // table and are not affected by this write.
                        if (oCulvertData.Truck.OverrideMPF)
                            m_rLRFD_MPF[iNLanes] = (float)oCulvertData.Truck.MPF;
                        else
                            m_rLRFD_MPF[iNLanes] = 1.2f;

                        // Calculate live load distribution
                        rMaxLoad = rMaxLoad * rSkewFactor;
                        // The width is capped by the centerline length when the limit option
                        // covers shallow fills.
                        if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsLessThan2ft)
                            rMaxLoad = Math.Min(rMaxLoad, (float)oAnalysis.gv.AnalysisModel.rCLLength);
                        m_rDistWidth = rMaxLoad;
                        m_rDistWidthNeg = 0.0F;

                        // Concentrated wheel loads: each axle becomes one wheel of half its
                        // weight, times MPF and impact, divided by the width, and is applied as a
                        // point load.
                        if (!oCulvertData.AlwaysDistributeWheelLoad)
                        {
                            oMovingTrucks.Clear();
                            // Positive Condition: Front > Rear, "forward" movement
                            oMovingTruck = new CMovingTruck();
                            // The forward truck keeps the design truck's axle order and spacings.
                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                            {
                                TruckAxle = new MOVINGAXLE();
                                Axle = oTruck.GetAxle(iAxleLoc);

                                // rAxleWeight is the top slab point load per unit width.
                                // rAxleWeightUnmod keeps the plain wheel weight, which
                                // PointLoadMovingAnalysisCulvert later spreads over the bottom
                                // slab with the MPF.
                                if (oCulvertData.IsSpecificationCHBDC())
                                    TruckAxle.rAxleWeight = Axle.rAxleWeight / 2 * m_rCHBDC_MPF[iNLanes] * rImpact / rMaxLoad;
                                else
                                    TruckAxle.rAxleWeight = Axle.rAxleWeight / 2 * m_rLRFD_MPF[iNLanes] * rImpact / rMaxLoad;
                                TruckAxle.rAxleDistanceAdj = Axle.rAxleDistanceAdj;
                                // Impact reaches the bottom slab share only when
                                // IncludeImpactOnBottomSlab is set. MPF and width are applied
                                // later, in the point routine.
                                if (oCulvertData.IncludeImpactOnBottomSlab)
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * rImpact / 2;
                                else
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight / 2;
                                // Footprint length and pressure stay zero, which marks these as
                                // point-load axles.
                                TruckAxle.rAxleLengthDist = TruckAxle.rAxleWeightDist = 0.0f;
                                oMovingTruck.AddAxle(TruckAxle);
                            }
                            oMovingTruck.NumberOfLanes = iNLanes;
                            AddAxleLocations(oMovingTruck);
                            oMovingTrucks.Add(oMovingTruck);

                            // Negative Condition: Rear > Front, "reverse" movement
                            oMovingTruck = new CMovingTruck();
                            // Reverse truck: the axles in reverse order. Each reversed axle takes
                            // the spacing of the next axle in the original order, so spacings
                            // still measure to the axle in front. Example: spacings 0, 14, 4
                            // become 0, 4, 14.
                            for (iAxleLoc = oTruck.AxleCount - 1; iAxleLoc >= 0; iAxleLoc--)
                            {
                                TruckAxle = new MOVINGAXLE();
                                Axle = oTruck.GetAxle(iAxleLoc);

                                if (oCulvertData.IsSpecificationCHBDC())
                                    TruckAxle.rAxleWeight = Axle.rAxleWeight / 2 * m_rCHBDC_MPF[iNLanes] * rImpact / rMaxLoad;
                                else
                                    TruckAxle.rAxleWeight = Axle.rAxleWeight / 2 * m_rLRFD_MPF[iNLanes] * rImpact / rMaxLoad;
                                if (iAxleLoc == oTruck.AxleCount - 1)
                                {
                                    TruckAxle.rAxleDistanceAdj = 0.0f;
                                }
                                else
                                {
                                    NFAxle = oTruck.GetAxle(iAxleLoc + 1);
                                    TruckAxle.rAxleDistanceAdj = NFAxle.rAxleDistanceAdj;
                                }
                                if (oCulvertData.IncludeImpactOnBottomSlab)
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * rImpact / 2;
                                else
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight / 2;
                                TruckAxle.rAxleLengthDist = TruckAxle.rAxleWeightDist = 0.0f;
                                oMovingTruck.AddAxle(TruckAxle);
                            }
                            oMovingTruck.NumberOfLanes = iNLanes;
                            AddAxleLocations(oMovingTruck);
                            oMovingTrucks.Add(oMovingTruck);
                            // get live load factor

                            float[] mpf;
                            // The same table goes to the analysis, so the bottom slab gets the
                            // factor matching the one built into the axle loads.
                            if (oCulvertData.IsSpecificationCHBDC())
                                mpf = m_rCHBDC_MPF;
                            else
                                mpf = m_rLRFD_MPF;
                            // The reported MPF comes from the first truck; both trucks here carry
                            // one lane.
                            outMPF = mpf[oMovingTrucks.Item(0).NumberOfLanes];

                            // rMaxLoad is passed as the width over which bottom slab loads are
                            // spread.
                            PointLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis,
                                oCulvertData.AxleIncrementForMovingLoadAnalysis, rMaxLoad, mpf, ResultsStorageTypes.Both,
                                nCells, MemberLocations, WallJointNodes, ref ResultsLib);
                        }
                        else
                        {
                            // Distributed variant: each wheel spreads longitudinally over rQ =
                            // fill × slope + tread length, so its load becomes a pressure over
                            // rMaxLoad × rQ.
                            rQ = rFillDepth * oCulvertData.SlopeFactor + rTreadLength;
                            oMovingTrucks.Clear();
                            // Positive Condition: Front > Rear, "forward" movement
                            oMovingTruck = new CMovingTruck();

                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                            {
                                TruckAxle = new MOVINGAXLE();
                                Axle = oTruck.GetAxle(iAxleLoc);
                                // A zero area gives a zero pressure instead of a division by zero.
                                if (CMathLib.EQUAL_TO_ZERO(rMaxLoad * rQ))
                                    TruckAxle.rAxleWeightDist = 0.0f;
                                else
                                {
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        TruckAxle.rAxleWeightDist = Axle.rAxleWeight / 2 * m_rCHBDC_MPF[iNLanes] * rImpact / (rMaxLoad * rQ);
                                    else
                                        TruckAxle.rAxleWeightDist = Axle.rAxleWeight / 2 * m_rLRFD_MPF[iNLanes] * rImpact / (rMaxLoad * rQ);
                                }

                                // rQ is stored as the footprint length; the distributed routine
                                // centers a patch of that length on the axle.
                                TruckAxle.rAxleLengthDist = rQ;
                                // Here rAxleWeightUnmod is a line load: wheel weight per unit of
                                // footprint length.
                                if (CMathLib.EQUAL_TO_ZERO(rQ))
                                {
                                    TruckAxle.rAxleWeightUnmod = 0.0f;
                                }
                                else
                                {
                                    if (oCulvertData.IncludeImpactOnBottomSlab)
                                        TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight / 2 * rImpact / rQ;
                                    else
                                        TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight / 2 / rQ;
                                }
                                TruckAxle.rAxleDistanceAdj = Axle.rAxleDistanceAdj;
                                TruckAxle.rAxleWeight = 0.0f;
                                oMovingTruck.AddAxle(TruckAxle);
                            }
                            oMovingTruck.NumberOfLanes = iNLanes;
                            AddAxleLocations(oMovingTruck);
                            oMovingTrucks.Add(oMovingTruck);

                            // Negative Condition: Rear > Front, "reverse" movement
                            oMovingTruck = new CMovingTruck();

                            for (iAxleLoc = oTruck.AxleCount - 1; iAxleLoc >= 0; iAxleLoc--)
                            {
                                TruckAxle = new MOVINGAXLE();
                                Axle = oTruck.GetAxle(iAxleLoc);

                                if (oCulvertData.IsSpecificationCHBDC())
                                    TruckAxle.rAxleWeightDist = Axle.rAxleWeight / 2 * m_rCHBDC_MPF[iNLanes] * rImpact / (rMaxLoad * rQ);
                                else
                                    TruckAxle.rAxleWeightDist = Axle.rAxleWeight / 2 * m_rLRFD_MPF[iNLanes] * rImpact / (rMaxLoad * rQ);
                                // The reverse truck uses the same footprint and pressures, in
                                // reversed axle order.
                                TruckAxle.rAxleLengthDist = rQ;
                                if (oCulvertData.IncludeImpactOnBottomSlab)
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight / 2 * rImpact / rQ;
                                else
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight / 2 / rQ;
                                if (iAxleLoc == oTruck.AxleCount - 1)
                                {
                                    TruckAxle.rAxleDistanceAdj = 0.0f;
                                }
                                else
                                {
                                    NFAxle = oTruck.GetAxle(iAxleLoc + 1);
                                    TruckAxle.rAxleDistanceAdj = NFAxle.rAxleDistanceAdj;
                                }
                                TruckAxle.rAxleWeight = 0.0f;
                                oMovingTruck.AddAxle(TruckAxle);
                            }
                            oMovingTruck.NumberOfLanes = iNLanes;
                            AddAxleLocations(oMovingTruck);
                            oMovingTrucks.Add(oMovingTruck);

                            float[] mpf;
                            if (oCulvertData.IsSpecificationCHBDC())
                                mpf = m_rCHBDC_MPF;
                            else
                                mpf = m_rLRFD_MPF;
                            outMPF = mpf[oMovingTrucks.Item(0).NumberOfLanes];

                            // rMaxLoad is the width over which the bottom slab load is spread.
                            DistributedLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis,
                                oCulvertData.AxleIncrementForMovingLoadAnalysis, rFillDepth,
                                oCulvertData.SlopeFactor, oTruck.GageWidth, -1.0f, rMaxLoad, rTreadWidth, rTreadLength, mpf,
                                ResultsStorageTypes.Both, TrafficDirectionTypes.Parallel, MemberLocations, WallJointNodes, ref ResultsLib);
                        }

                        // Saving the last truck to use with the display
                        oTruck3 = new CMovingTruck();
                        // Only the last truck of the set goes to the display list. The freshly
                        // created CMovingTruck is immediately replaced by the reference taken from
                        // the collection.
                        oTruck3 = oMovingTrucks.Item(oMovingTrucks.Count - 1);
                        oAnalysis.oDisplayTrucks.Add(oTruck3);
                    }
                    else
                    {
                        // Shallow fill, perpendicular traffic. An override sets all four LRFD
                        // slots. Without one, only slot 1 is reset to 1.2, so slots 2 to 4 keep
                        // any override written by an earlier call on this instance.
                        if (oCulvertData.Truck.OverrideMPF)
                        {
                            m_rLRFD_MPF[1] = (float)oCulvertData.Truck.MPF;
                            m_rLRFD_MPF[2] = (float)oCulvertData.Truck.MPF;
                            m_rLRFD_MPF[3] = (float)oCulvertData.Truck.MPF;
                            m_rLRFD_MPF[4] = (float)oCulvertData.Truck.MPF;
                        }
                        else
                        {
                            m_rLRFD_MPF[1] = 1.2f;
                        }

                        // Lane count: permit trucks use one lane. A design maximum fits
                        // wheel-plus-separation widths into the span. Otherwise the user's maximum
                        // is used.
                        if (oCulvertData.Truck.Type == TruckTypes.Permit)
                        {
                            iNLanes = 1;
                        }
                        else if (oCulvertData.DesignMaxNumberOfLanes)
                        {
                            rDistributionWidth = oTruck.GageWidth + rLaneSep;
                            // Example: span 20, gage 6, separation 4: 20 / 10 = 2 lanes.
                            iNLanes = (int)Math.Round(oAnalysis.gv.AnalysisModel.rDesignSpan / rDistributionWidth, 0, MidpointRounding.AwayFromZero);
                            // A span shorter than the lane separation allows only one lane.
                            // Otherwise at least two lanes are loaded, even when rounding gives
                            // fewer.
                            if (CMathLib.LESS_THAN((float)oAnalysis.gv.AnalysisModel.rDesignSpan, rLaneSep))
                            {
                                iNLanes = 1;
                            }
                            else
                            {
                                if (iNLanes < 2)
                                    iNLanes = 2;
                            }
                        }
                        else
                        {
                            iNLanes = oCulvertData.MaxNumberOfLanes;
                        }

                        // Two passes with different longitudinal widths. The pass index is cast to
                        // ResultsStorageTypes, so the enum's first two values decide what each
                        // pass stores.
                        for (iStartLoc = 0; iStartLoc <= 1; iStartLoc++)
                        {
                            // Example: clear span 10 gives 2.1666667 + 5.5 = 7.67 for pass 0 and 4
                            // + 2.5 = 6.5 for pass 1. Each is capped by the centerline length when
                            // the shallow-fill limit applies.
                            if (iStartLoc == 0)
                            {
                                // This portion is for checking the positive moment on the cell
                                rQ = 2.1666667f + 0.55f * oCulvertData.ClearSpan;
                                if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsLessThan2ft)
                                    rQ = Math.Min(rQ, (float)oAnalysis.gv.AnalysisModel.rCLLength);
                                // Pass 0 keeps its width in m_rDistWidth and pass 1 in
                                // m_rDistWidthNeg.
                                m_rDistWidth = rQ;
                            }
                            else
                            {
                                // This portion is for checking the negative moment on the cell
                                rQ = 4.0f + 0.25f * oCulvertData.ClearSpan;
                                if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsLessThan2ft)
                                    rQ = Math.Min(rQ, (float)oAnalysis.gv.AnalysisModel.rCLLength);
                                m_rDistWidthNeg = rQ;
                            }
                            // The heaviest group of consecutive axles that fits in rQ, as load per
                            // unit length, halved on the next line for one wheel line.
                            rTruckLoad = CalculateDistributedAxleLoad(oTruck, rQ);
                            rTruckLoad /= 2;

                            if (!oCulvertData.AlwaysDistributeWheelLoad)
                            {
                                oMovingTrucks.Clear();
                                // One truck per lane count from 1 to iNLanes, each with two wheels
                                // per lane. Counts above 4 use the four-lane MPF.
                                for (iLane = 1; iLane <= iNLanes; iLane++)
                                {
                                    oMovingTruck = new CMovingTruck();
                                    iLoadedLanes = iLane;
                                    iLoadedLanes = Math.Min(iLoadedLanes, 4);
                                    for (iAxleLoc = 0; iAxleLoc < iLane * 2; iAxleLoc++)
                                    {
                                        TruckAxle = new MOVINGAXLE();
                                        if (oCulvertData.IsSpecificationCHBDC())
                                            TruckAxle.rAxleWeight = rTruckLoad * m_rCHBDC_MPF[iLoadedLanes] * rImpact;
                                        else
                                            TruckAxle.rAxleWeight = rTruckLoad * m_rLRFD_MPF[iLoadedLanes] * rImpact;
                                        // Multiplying by rQ turns the per-length wheel load back
                                        // into a force for the bottom slab. The point routine
                                        // later divides it again by rQ times the culvert length.
                                        if (oCulvertData.IncludeImpactOnBottomSlab)
                                            TruckAxle.rAxleWeightUnmod = rTruckLoad * rImpact * rQ;
                                        else
                                            TruckAxle.rAxleWeightUnmod = rTruckLoad * rQ;
                                        TruckAxle.rAxleLengthDist = TruckAxle.rAxleWeightDist = 0.0f;
                                        // Wheel spacings across the culvert: odd wheels sit one
                                        // gage from the previous wheel, and even wheels one lane
                                        // separation away. Example: gage 6 and separation 4 give
                                        // spacings 0, 6, 4, 6 and, after AddAxleLocations, wheels
                                        // at 16, 10, 6, 0.
                                        if (iAxleLoc == 0)
                                            TruckAxle.rAxleDistanceAdj = 0.0f;
                                        else
                                        {
                                            Math.DivRem(iAxleLoc, 2, out iEccentrictiyLoc);
                                            if (iEccentrictiyLoc == 0)
                                                TruckAxle.rAxleDistanceAdj = rLaneSep;
                                            else
                                                TruckAxle.rAxleDistanceAdj = oTruck.GageWidth;
                                        }
                                        oMovingTruck.AddAxle(TruckAxle);
                                    }
                                    // NumberOfLanes, capped at 4, selects the MPF slot when the
                                    // bottom slab load is computed.
                                    oMovingTruck.NumberOfLanes = iLoadedLanes;
                                    AddAxleLocations(oMovingTruck);
                                    oMovingTrucks.Add(oMovingTruck);
                                }

                                float[] mpf;
                                if (oCulvertData.IsSpecificationCHBDC())
                                    mpf = m_rCHBDC_MPF;
                                else
                                    mpf = m_rLRFD_MPF;
                                outMPF = mpf[oMovingTrucks.Item(0).NumberOfLanes];
                                // rQ is passed as the bottom slab spread width for this pass.
                                PointLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis, oCulvertData.AxleIncrementForMovingLoadAnalysis,
                                    rQ, mpf, (ResultsStorageTypes)iStartLoc, nCells, MemberLocations, WallJointNodes, ref ResultsLib);
                            }
                            else
                            {
                                // Distributed variant: each wheel also spreads transversely over
                                // fill × slope + tread width.
                                rMaxLoad = rFillDepth * oCulvertData.SlopeFactor + rTreadWidth;
                                oMovingTrucks.Clear();
                                for (iLane = 1; iLane <= iNLanes; iLane++)
                                {
                                    oMovingTruck = new CMovingTruck();
                                    iLoadedLanes = iLane;
                                    iLoadedLanes = Math.Min(iLoadedLanes, 4);
                                    for (iAxleLoc = 0; iAxleLoc < iLane * 2; iAxleLoc++)
                                    {
                                        TruckAxle = new MOVINGAXLE();
                                        // The wheel pressure is the per-length load divided by the
                                        // transverse spread. The unmodified load is scaled by rQ /
                                        // rMaxLoad.
                                        if (oCulvertData.IsSpecificationCHBDC())
                                            TruckAxle.rAxleWeightDist = rTruckLoad * m_rCHBDC_MPF[iLoadedLanes] * rImpact / rMaxLoad;
                                        else
                                            TruckAxle.rAxleWeightDist = rTruckLoad * m_rLRFD_MPF[iLoadedLanes] * rImpact / rMaxLoad;
                                        TruckAxle.rAxleLengthDist = rMaxLoad;
                                        if (oCulvertData.IncludeImpactOnBottomSlab)
                                            TruckAxle.rAxleWeightUnmod = rTruckLoad * rImpact * rQ / rMaxLoad;
                                        else
                                            TruckAxle.rAxleWeightUnmod = rTruckLoad * rQ / rMaxLoad;
                                        TruckAxle.rAxleWeight = 0.0f;
                                        if (iAxleLoc == 0)
                                            TruckAxle.rAxleDistanceAdj = 0.0f;
                                        else
                                        {
                                            Math.DivRem(iAxleLoc, 2, out iEccentrictiyLoc);
                                            if (iEccentrictiyLoc == 0)
                                                TruckAxle.rAxleDistanceAdj = rLaneSep;
                                            else
                                                TruckAxle.rAxleDistanceAdj = oTruck.GageWidth;
                                        }
                                        oMovingTruck.AddAxle(TruckAxle);
                                    }
                                    oMovingTruck.NumberOfLanes = iLoadedLanes;
                                    AddAxleLocations(oMovingTruck);
                                    oMovingTrucks.Add(oMovingTruck);
                                }

                                float[] mpf;
                                if (oCulvertData.IsSpecificationCHBDC())
                                    mpf = m_rCHBDC_MPF;
                                else
                                    mpf = m_rLRFD_MPF;
                                outMPF = mpf[oMovingTrucks.Item(0).NumberOfLanes];

                                DistributedLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis, oCulvertData.AxleIncrementForMovingLoadAnalysis,
                                    rFillDepth, oCulvertData.SlopeFactor, oTruck.GageWidth, rLaneSep, rQ, rTreadWidth, rTreadLength, mpf,
                                    (ResultsStorageTypes)iStartLoc, TrafficDirectionTypes.Perpendicular, MemberLocations, WallJointNodes, ref ResultsLib);
                            }

                            // The display list receives the last truck of each pass, so this
                            // branch adds two trucks.
                            oTruck3 = new CMovingTruck();
                            oTruck3 = oMovingTrucks.Item(oMovingTrucks.Count - 1);
                            oAnalysis.oDisplayTrucks.Add(oTruck3);
                        }
                    }
                }
                else
                {
                    // Other specifications, shallow fill, parallel traffic. The width is 4 + 0.06
                    // × design span, times skew, capped by the centerline length and, for STND and
                    // AREMA, also by 7.0. Example: span 12 gives 4.72.
                    if (eTrafficDir == TrafficDirectionTypes.Parallel)
                    {
                        // Set local variables according to user inputs
                        iNLanes = 1;

                        // Calculate live load distribution
                        rMaxLoad = 4.0f + 0.06f * (float)oAnalysis.gv.AnalysisModel.rDesignSpan;
                        rMaxLoad = rMaxLoad * rSkewFactor;
                        rMaxLoad = Math.Min(rMaxLoad, (float)oAnalysis.gv.AnalysisModel.rCLLength);
                        if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                            rMaxLoad = Math.Min(rMaxLoad, 7.0f);
                        m_rDistWidth = rMaxLoad;
                        m_rDistWidthNeg = 0.0F;

                        oMovingTrucks.Clear();
                        // Positive Condition: Front > Rear, "forward" movement
                        oMovingTruck = new CMovingTruck();

                        for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                        {
                            TruckAxle = new MOVINGAXLE();
                            Axle = oTruck.GetAxle(iAxleLoc);
                            // Point load per unit width from half the axle, using the STND table.
                            TruckAxle.rAxleWeight = Axle.rAxleWeight / 2 * m_rSTND_MPF[iNLanes] * rImpact / rMaxLoad;
                            if (oCulvertData.IncludeImpactOnBottomSlab)
                                TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * rImpact / 2;
                            else
                                TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight / 2;
                            TruckAxle.rAxleDistanceAdj = Axle.rAxleDistanceAdj;
                            TruckAxle.rAxleLengthDist = TruckAxle.rAxleWeightDist = 0.0f;
                            oMovingTruck.AddAxle(TruckAxle);
                        }
                        oMovingTruck.NumberOfLanes = iNLanes;
                        AddAxleLocations(oMovingTruck);
                        oMovingTrucks.Add(oMovingTruck);

                        // Negative Condition: Rear > Front, "reverse" movement
                        oMovingTruck = new CMovingTruck();

                        for (iAxleLoc = oTruck.AxleCount - 1; iAxleLoc >= 0; iAxleLoc--)
                        {
                            TruckAxle = new MOVINGAXLE();
                            Axle = oTruck.GetAxle(iAxleLoc);

                            TruckAxle.rAxleWeight = Axle.rAxleWeight / 2 * m_rSTND_MPF[iNLanes] * rImpact / rMaxLoad;
                            if (oCulvertData.IncludeImpactOnBottomSlab)
                                TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * rImpact / 2;
                            else
                                TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight / 2;
                            if (iAxleLoc == oTruck.AxleCount - 1)
                            {
                                TruckAxle.rAxleDistanceAdj = 0.0f;
                            }
                            else
                            {
                                NFAxle = oTruck.GetAxle(iAxleLoc + 1);
                                TruckAxle.rAxleDistanceAdj = NFAxle.rAxleDistanceAdj;
                            }
                            TruckAxle.rAxleLengthDist = TruckAxle.rAxleWeightDist = 0.0f;
                            oMovingTruck.AddAxle(TruckAxle);
                        }
                        oMovingTruck.NumberOfLanes = iNLanes;
                        AddAxleLocations(oMovingTruck);
                        oMovingTrucks.Add(oMovingTruck);
                        // get live load factor
                        outMPF = m_rSTND_MPF[oMovingTrucks.Item(0).NumberOfLanes];

                        // Runs the point analysis with rMaxLoad as the bottom slab width.
                        PointLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis,
                            oCulvertData.AxleIncrementForMovingLoadAnalysis, rMaxLoad, m_rSTND_MPF, ResultsStorageTypes.Both,
                            nCells, MemberLocations, WallJointNodes, ref ResultsLib);
                    }
                    else
                    {
                        // Same lane-count rules as the LRFD perpendicular case.
                        if (oCulvertData.Truck.Type == TruckTypes.Permit)
                        {
                            iNLanes = 1;
                        }
                        else if (oCulvertData.DesignMaxNumberOfLanes)
                        {
                            rDistributionWidth = oTruck.GageWidth + rLaneSep;
                            iNLanes = (int)Math.Round(oAnalysis.gv.AnalysisModel.rDesignSpan / rDistributionWidth, 0, MidpointRounding.AwayFromZero);


                            if (CMathLib.LESS_THAN((float)oAnalysis.gv.AnalysisModel.rDesignSpan, rLaneSep))
                            {
                                iNLanes = 1;
                            }
                            else
                            {
                                if (iNLanes < 2)
                                    iNLanes = 2;
                            }
                        }
                        else
                        {
                            iNLanes = oCulvertData.MaxNumberOfLanes;
                        }

                        // Longitudinal width 8S / (S + 2), capped by the centerline length.
                        // Example: S = 10 gives 80 / 12 = 6.67.
                        rQ = 8.0f * (float)oAnalysis.gv.AnalysisModel.rDesignSpan / ((float)oAnalysis.gv.AnalysisModel.rDesignSpan + 2.0f);
                        rQ = Math.Min(rQ, (float)oAnalysis.gv.AnalysisModel.rCLLength);
                        m_rDistWidth = rQ;
                        m_rDistWidthNeg = 0.0F;

                        // Per-length load of the heaviest axle group within rQ.
                        rTruckLoad = CalculateDistributedAxleLoad(oTruck, rQ);
                        rTruckLoad /= 2;   // BELNETEC STD requires that we use one wheel along an axle due to 
                        // the assumed distribution down to the distribution width beyond tire
                        oMovingTrucks.Clear();
                        for (iLane = 1; iLane <= iNLanes; iLane++)
                        {
                            oMovingTruck = new CMovingTruck();
                            iLoadedLanes = iLane;
                            iLoadedLanes = Math.Min(iLoadedLanes, 4);
                            // Wheel lines alternate gage and lane separation, as in the LRFD
                            // perpendicular case.
                            for (iAxleLoc = 0; iAxleLoc < iLane * 2; iAxleLoc++)
                            {
                                TruckAxle = new MOVINGAXLE();
                                // Point load per unit width for one wheel line, with the STND
                                // factor for this lane count.
                                TruckAxle.rAxleWeight = rTruckLoad * m_rSTND_MPF[iLoadedLanes] * rImpact;
                                if (oCulvertData.IncludeImpactOnBottomSlab)
                                    TruckAxle.rAxleWeightUnmod = rTruckLoad * rImpact * rQ;
                                else
                                    TruckAxle.rAxleWeightUnmod = rTruckLoad * rQ;
                                TruckAxle.rAxleLengthDist = TruckAxle.rAxleWeightDist = 0.0f;
                                if (iAxleLoc == 0)
                                    TruckAxle.rAxleDistanceAdj = 0.0f;
                                else
                                {
                                    Math.DivRem(iAxleLoc, 2, out iEccentrictiyLoc);
                                    if (iEccentrictiyLoc == 0)
                                        TruckAxle.rAxleDistanceAdj = rLaneSep;
                                    else
                                        TruckAxle.rAxleDistanceAdj = oTruck.GageWidth;
                                }
                                oMovingTruck.AddAxle(TruckAxle);
                            }
                            oMovingTruck.NumberOfLanes = iLoadedLanes;
                            AddAxleLocations(oMovingTruck);
                            oMovingTrucks.Add(oMovingTruck);
                        }
                        // get live load factor
                        outMPF = m_rSTND_MPF[oMovingTrucks.Item(0).NumberOfLanes];

                        // A single storage pass keeping both signs, with rQ as the bottom slab
                        // width.
                        PointLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis, oCulvertData.AxleIncrementForMovingLoadAnalysis,
                            rQ, m_rSTND_MPF, ResultsStorageTypes.Both, nCells, MemberLocations, WallJointNodes, ref ResultsLib);
                    }

                    // Saving the last truck to use with the display
                    oTruck3 = new CMovingTruck();
                    oTruck3 = oMovingTrucks.Item(oMovingTrucks.Count - 1);
                    oAnalysis.oDisplayTrucks.Add(oTruck3);
                }
            }
            else
            {
                // This method is applied when the fill depth is at or above the live load distribution threshold.
                float gageWidth;

                // Deep fill, LRFD or CHBDC: wheel loads spread through the fill. When
                // IsSpecificationLRFD5th is true, for the 6th edition, or for CHBDC, the lane-case
                // comparison below is used; the other editions use the overlap-intensity method.
                if (oCulvertData.IsSpecificationLRFD() || oCulvertData.IsSpecificationCHBDC())
                {
                    if (eTrafficDir == TrafficDirectionTypes.Parallel)
                    {
                        if (oCulvertData.IsSpecificationLRFD5th()
                        || oCulvertData.Specification == SpecificationTypes.LRFD6thEdition
                        || oCulvertData.IsSpecificationCHBDC())
                        {
                            // Longitudinal footprint of one wheel: fill spread plus tread length.
                            rQ = rFillDepth * oCulvertData.SlopeFactor + rTreadLength;

                            bool OverlapCheck;
                            // Overlap of consecutive axle footprints decides whether the whole
                            // truck is smeared into a single axle below.
                            // rLongitudinalAxleDistLength receives the total axle spread.
                            if (oCulvertData.LongitudinalAxleDistribution == LiveLoadDistributionCombinationMethods.DoNotCombine)
                                OverlapCheck = false;
                            else
                            {
                                OverlapCheck = CheckOverlap(oTruck, rQ, ref rLongitudinalAxleDistLength);
                                NegMomCheckReqd = OverlapCheck;
                            }
                            NegMomCheckReqd = OverlapCheck;

                            // Determine the maximum truck wheel weight (default truck axle weights are the same, but to be generic, the max truck wheel weight is calculated)
                            rTruckLoad = 0.0f;
                            // The heaviest axle is used in every candidate intensity.
                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                            {
                                Axle = oTruck.GetAxle(iAxleLoc);
                                rTruckLoad = Math.Max(Axle.rAxleWeight, rTruckLoad);
                            }

                            // iStartLoc is reused as the lane count of the candidate being tested.
                            iStartLoc = 1;
                            // Candidate 1: one lane, both wheels of an axle inside one spread of
                            // fill × slope + gage + tread width.
                            rMaxOverlapLoad = rFillDepth * oCulvertData.SlopeFactor + oTruck.GageWidth + rTreadWidth;

                            // CHBDC has a formula to determine the impact factor
                            if (oCulvertData.IsSpecificationCHBDC())
                                rMaxDummyLoad = rTruckLoad * m_rCHBDC_MPF[iStartLoc] * rImpact / rMaxOverlapLoad;
                            else
                                rMaxDummyLoad = rTruckLoad * m_rLRFD_MPF[iStartLoc] * rImpact / rMaxOverlapLoad;
                            iDesignLane = iStartLoc;
                            PosMomCheckReqd = false;

                            // An override replaces slot 1 and skips the multi-lane comparison,
                            // leaving the one-lane case.
                            if (oCulvertData.Truck.OverrideMPF)
                                m_rLRFD_MPF[iStartLoc] = (float)oCulvertData.Truck.MPF;
                            else
                            {
                                m_rLRFD_MPF[1] = 1.2f;

                                // Trucks that are not permits compare multi-lane arrangements, and
                                // the largest intensity sets the design case.
                                if (oCulvertData.Truck.Type != TruckTypes.Permit)
                                {
                                    // Check 2 axles with 1 lane loaded
                                    iStartLoc = 2;
                                    // The width spans two wheels of adjacent trucks one lane
                                    // separation apart, so the load is one axle's worth, two
                                    // half-axle wheels, with the two-lane factor. Example: spread
                                    // 3.45, separation 4, tread 1.67 give 9.12, and a 32 axle
                                    // gives 32 / 9.12 = 3.51. That beats one lane's 32 × 1.2 /
                                    // 11.12 = 3.45 with gage 6.
                                    tempD = rFillDepth * oCulvertData.SlopeFactor + rLaneSep + rTreadWidth;
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        rIncrementSize = rTruckLoad * m_rCHBDC_MPF[iStartLoc] * rImpact / tempD;
                                    else
                                        rIncrementSize = rTruckLoad * m_rLRFD_MPF[iStartLoc] * rImpact / tempD;
                                    // A candidate replaces the best only when strictly larger by
                                    // CMathLib, so ties favor the earlier case.
                                    if (CMathLib.GREATER_THAN(rIncrementSize, rMaxDummyLoad))
                                    {
                                        rMaxDummyLoad = rIncrementSize;
                                        rMaxOverlapLoad = tempD;
                                        iDesignLane = iStartLoc;
                                        // This flag marks the adjacent-wheel case. Later the
                                        // weight multiplier drops to one lane while the MPF slot
                                        // stays 2, and the gage passed on is 0.
                                        PosMomCheckReqd = true;
                                    }

                                    // Check 2 axles with 2 lanes loaded
                                    iStartLoc = 2;
                                    // Two full trucks: four wheels across two gages plus a
                                    // separation, carrying two axles. Example: 3.45 + 12 + 4 +
                                    // 1.67 = 21.12, giving 64 / 21.12 = 3.03.
                                    tempD = rFillDepth * oCulvertData.SlopeFactor + 2.0f * oTruck.GageWidth + rLaneSep + rTreadWidth;
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        rIncrementSize = rTruckLoad * 2.0f * m_rCHBDC_MPF[iStartLoc] * rImpact / tempD;
                                    else
                                        rIncrementSize = rTruckLoad * 2.0f * m_rLRFD_MPF[iStartLoc] * rImpact / tempD;
                                    if (CMathLib.GREATER_THAN(rIncrementSize, rMaxDummyLoad))
                                    {
                                        rMaxDummyLoad = rIncrementSize;
                                        rMaxOverlapLoad = tempD;
                                        iDesignLane = iStartLoc;
                                        PosMomCheckReqd = false;
                                    }

                                    iStartLoc = 3;
                                    // Three and four trucks extend the pattern, each adding one
                                    // gage and one separation.
                                    tempD = rFillDepth * oCulvertData.SlopeFactor + 3.0f * oTruck.GageWidth + 2.0f * rLaneSep + rTreadWidth;
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        rIncrementSize = rTruckLoad * 3.0f * m_rCHBDC_MPF[iStartLoc] * rImpact / tempD;
                                    else
                                        rIncrementSize = rTruckLoad * 3.0f * m_rLRFD_MPF[iStartLoc] * rImpact / tempD;
                                    if (CMathLib.GREATER_THAN(rIncrementSize, rMaxDummyLoad))
                                    {
                                        rMaxDummyLoad = rIncrementSize;
                                        rMaxOverlapLoad = tempD;
                                        iDesignLane = iStartLoc;
                                        PosMomCheckReqd = false;
                                    }

                                    iStartLoc = 4;
                                    tempD = rFillDepth * oCulvertData.SlopeFactor + 4.0f * oTruck.GageWidth + 3.0f * rLaneSep + rTreadWidth;
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        rIncrementSize = (rTruckLoad * 4.0f * m_rCHBDC_MPF[iStartLoc] * rImpact / tempD);
                                    else
                                        rIncrementSize = (rTruckLoad * 4.0f * m_rLRFD_MPF[iStartLoc] * rImpact / tempD);
                                    if (CMathLib.GREATER_THAN(rIncrementSize, rMaxDummyLoad))
                                    {
                                        rMaxDummyLoad = rIncrementSize;
                                        rMaxOverlapLoad = tempD;
                                        iDesignLane = iStartLoc;
                                        PosMomCheckReqd = false;
                                    }
                                }
                            }

                            // Governing spread, capped by the centerline length when the limit
                            // option covers deep fills.
                            rMaxLoad = rMaxOverlapLoad;
                            if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                                rMaxLoad = Math.Min(rMaxLoad, (float)oAnalysis.gv.AnalysisModel.rCLLength);
                            // iStartLoc now holds the governing lane count and indexes the MPF
                            // table below. iNLanes multiplies the weights and is reduced to 1 for
                            // the adjacent-wheel case.
                            iStartLoc = iDesignLane;
                            iNLanes = iStartLoc;
                            m_rDistWidth = rMaxLoad;
                            m_rDistWidthNeg = 0.0F;

                            if (PosMomCheckReqd)
                                iNLanes = 1;
                            oMovingTrucks.Clear();
                            oMovingTruck = new CMovingTruck();
                            // Overlapping axles: the whole truck becomes one axle carrying its
                            // total weight over rQ plus the total axle spread.
                            if (NegMomCheckReqd)
                            {
                                rTruckWt = 0.0f;
                                for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                                {
                                    Axle = oTruck.GetAxle(iAxleLoc);
                                    rTruckWt += Axle.rAxleWeight;
                                }

                                // Example: rQ 4.28 with axle spacings of 14 and 14 gives a 32.28
                                // footprint.
                                rQ = rQ + rLongitudinalAxleDistLength;
                                TruckAxle = new MOVINGAXLE();
                                // Pressure over spread width × footprint length. The unmodified
                                // value is load per footprint length, without MPF.
                                if (oCulvertData.IsSpecificationCHBDC())
                                    TruckAxle.rAxleWeightDist = rTruckWt * iNLanes * m_rCHBDC_MPF[iStartLoc] * rImpact / (rMaxLoad * rQ);
                                else
                                    TruckAxle.rAxleWeightDist = rTruckWt * iNLanes * m_rLRFD_MPF[iStartLoc] * rImpact / (rMaxLoad * rQ);
                                TruckAxle.rAxleLengthDist = rQ;
                                if (oCulvertData.IncludeImpactOnBottomSlab)
                                    TruckAxle.rAxleWeightUnmod = rTruckWt * iNLanes * rImpact / rQ;
                                else
                                    TruckAxle.rAxleWeightUnmod = rTruckWt * iNLanes / rQ;
                                TruckAxle.rAxleDistanceAdj = 0.0f;
                                TruckAxle.rAxleWeight = 0.0f;
                                oMovingTruck.AddAxle(TruckAxle);
                                oMovingTruck.NumberOfLanes = iStartLoc;
                                AddAxleLocations(oMovingTruck);
                                oMovingTrucks.Add(oMovingTruck);
                            }
                            else
                            {
                                // Separate axles: forward and reverse trucks, each axle with its
                                // own footprint of length rQ.
                                for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    Axle = oTruck.GetAxle(iAxleLoc);
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        TruckAxle.rAxleWeightDist = Axle.rAxleWeight * iNLanes * m_rCHBDC_MPF[iStartLoc] * rImpact / (rMaxLoad * rQ);
                                    else
                                        TruckAxle.rAxleWeightDist = Axle.rAxleWeight * iNLanes * m_rLRFD_MPF[iStartLoc] * rImpact / (rMaxLoad * rQ);
                                    TruckAxle.rAxleLengthDist = rQ;
                                    if (oCulvertData.IncludeImpactOnBottomSlab)
                                        TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * iNLanes * rImpact / rQ;
                                    else
                                        TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * iNLanes / rQ;
                                    TruckAxle.rAxleDistanceAdj = Axle.rAxleDistanceAdj;
                                    TruckAxle.rAxleWeight = 0.0f;
                                    oMovingTruck.AddAxle(TruckAxle);
                                }
                                oMovingTruck.NumberOfLanes = iStartLoc;
                                AddAxleLocations(oMovingTruck);
                                oMovingTrucks.Add(oMovingTruck);

                                // Negative Condition: Rear > Front, "reverse" movement
                                oMovingTruck = new CMovingTruck();

                                // The reverse copy takes its spacings from the next original axle,
                                // as in the other reverse builds.
                                for (iAxleLoc = oTruck.AxleCount - 1; iAxleLoc >= 0; iAxleLoc--)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    Axle = oTruck.GetAxle(iAxleLoc);
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        TruckAxle.rAxleWeightDist = Axle.rAxleWeight * iNLanes * m_rCHBDC_MPF[iStartLoc] * rImpact / (rMaxLoad * rQ);
                                    else
                                        TruckAxle.rAxleWeightDist = Axle.rAxleWeight * iNLanes * m_rLRFD_MPF[iStartLoc] * rImpact / (rMaxLoad * rQ);
                                    TruckAxle.rAxleLengthDist = rQ;
                                    if (oCulvertData.IncludeImpactOnBottomSlab)
                                        TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * iNLanes * rImpact / rQ;
                                    else
                                        TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * iNLanes / rQ;
                                    if (iAxleLoc == oTruck.AxleCount - 1)
                                    {
                                        TruckAxle.rAxleDistanceAdj = 0.0f;
                                    }
                                    else
                                    {
                                        NFAxle = oTruck.GetAxle(iAxleLoc + 1);
                                        TruckAxle.rAxleDistanceAdj = NFAxle.rAxleDistanceAdj;
                                    }
                                    TruckAxle.rAxleWeight = 0.0f;
                                    oMovingTruck.AddAxle(TruckAxle);
                                }
                                oMovingTruck.NumberOfLanes = iStartLoc;
                                AddAxleLocations(oMovingTruck);
                                oMovingTrucks.Add(oMovingTruck);
                            }
                        }
                        else
                        {
                            // Other LRFD editions: axle intensities are computed per axle weight
                            // and kept in rAppliedBottomLoadDict as [transverse overlap,
                            // intensity]. Axles of equal weight share one entry.
                            rQ = rFillDepth * oCulvertData.SlopeFactor + rTreadLength;

                            var rAppliedBottomLoadDict = new Dictionary<float, double[]>();

                            rTruckLoad = 0.0f;
                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                            {
                                Axle = oTruck.GetAxle(iAxleLoc);
                                rTruckLoad = Math.Max(Axle.rAxleWeight, rTruckLoad);
                                double[] overlapIntensityArray = new double[] { 0, 0 };
                                // Keyed by float weight, and duplicates are skipped, so each
                                // distinct weight has exactly one entry.
                                if (!rAppliedBottomLoadDict.ContainsKey(Axle.rAxleWeight))
                                    rAppliedBottomLoadDict.Add(Axle.rAxleWeight, overlapIntensityArray);
                            }

                            // Defaults to one lane. The flag is set when the wheels of an axle do
                            // not overlap.
                            DesignOverlapWithDifferentWheelLoads = false;
                            iNLanes = 1;

                            if (oCulvertData.Truck.OverrideMPF)
                                m_rLRFD_MPF[iNLanes] = (float)oCulvertData.Truck.MPF;
                            else
                                m_rLRFD_MPF[iNLanes] = 1.2f;
                            // When the gage fits within the spread, the two wheels of an axle
                            // overlap and share one width that includes the gage.
                            if (oTruck.GageWidth <= rFillDepth * oCulvertData.SlopeFactor + rTreadWidth + 0.06f * oCulvertData.ClearSpan)
                            {
                                rMaxOverlapLoad = rFillDepth * oCulvertData.SlopeFactor + oTruck.GageWidth + rTreadWidth + 0.06f * oCulvertData.ClearSpan;

                                if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                                    rMaxOverlapLoad = Math.Min(rMaxOverlapLoad, (float)oAnalysis.gv.AnalysisModel.rCLLength);

                                float rMaxAxleIntensity = 0.0f;
                                for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                                {
                                    var TruckAxleWt = oTruck.GetAxle(iAxleLoc).rAxleWeight;
                                    // Intensity for the whole axle over the combined width.
                                    // Example: 32 × 1.2 / (3.45 + 6 + 1.67 + 0.6) = 38.4 / 11.72 =
                                    // 3.28.
                                    rMaxDummyLoad = TruckAxleWt * m_rLRFD_MPF[iNLanes] * rImpact / rMaxOverlapLoad;
                                    if (rMaxDummyLoad > rMaxAxleIntensity)
                                        rMaxAxleIntensity = rMaxDummyLoad;

                                    double[] overlapIntensityArray = new double[] { 0, rMaxDummyLoad };

                                    // Removing and then adding replaces the entry for this weight.
                                    rAppliedBottomLoadDict.Remove(oTruck.GetAxle(iAxleLoc).rAxleWeight);
                                    if (!rAppliedBottomLoadDict.ContainsKey(oTruck.GetAxle(iAxleLoc).rAxleWeight))
                                        rAppliedBottomLoadDict.Add(oTruck.GetAxle(iAxleLoc).rAxleWeight, overlapIntensityArray);
                                }
                                // The heaviest axle intensity becomes the benchmark for the
                                // two-lane cases.
                                rMaxDummyLoad = rMaxAxleIntensity;

                                // LoadOverlap is a ref flag for the caller, and this method only
                                // ever sets it to true.
                                LoadOverlap = true;
                            }
                            else
                            {
                                // The wheels do not overlap: each wheel gets its own width without
                                // the gage, and the intensity uses half the axle.
                                rMaxOverlapLoad = rFillDepth * oCulvertData.SlopeFactor + rTreadWidth + 0.06f * oCulvertData.ClearSpan;

                                if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                                    rMaxOverlapLoad = Math.Min(rMaxOverlapLoad, (float)oAnalysis.gv.AnalysisModel.rCLLength);

                                // This flag later halves the lane factor for the bottom slab load
                                // and sends a gage of 0 to the analysis.
                                DesignOverlapWithDifferentWheelLoads = true;

                                float rMaxAxleIntensity = 0.0f;
                                for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                                {
                                    var TruckAxleWt = oTruck.GetAxle(iAxleLoc).rAxleWeight;
                                    rMaxDummyLoad = TruckAxleWt / 2 * m_rLRFD_MPF[iNLanes] * rImpact / rMaxOverlapLoad;
                                    if (rMaxDummyLoad > rMaxAxleIntensity)
                                        rMaxAxleIntensity = rMaxDummyLoad;
                                    double[] overlapIntensityArray = new double[] { 0, rMaxDummyLoad };
                                    rAppliedBottomLoadDict.Remove(oTruck.GetAxle(iAxleLoc).rAxleWeight);
                                    if (!rAppliedBottomLoadDict.ContainsKey(oTruck.GetAxle(iAxleLoc).rAxleWeight))
                                        rAppliedBottomLoadDict.Add(oTruck.GetAxle(iAxleLoc).rAxleWeight, overlapIntensityArray);
                                }

                                rMaxDummyLoad = rMaxAxleIntensity;
                            }

                            iDesignLane = iNLanes;
                            PosMomCheckReqd = false;

                            // Before the 8th edition, trucks that are not permits and have no
                            // override also try two lanes whose adjacent wheels overlap across the
                            // lane separation.
                            if (!oCulvertData.IsSpecificationLRFD8thorLater())
                            {
                                if (oCulvertData.Truck.Type != TruckTypes.Permit && !oCulvertData.Truck.OverrideMPF)
                                {
                                    iNLanes = 2;
                                    // Adjacent wheels of neighboring trucks overlap when the
                                    // separation fits within fill × slope + tread width.
                                    if (rLaneSep <= rFillDepth * oCulvertData.SlopeFactor + rTreadWidth)
                                    {
                                        rMaxLoad = rFillDepth * oCulvertData.SlopeFactor + rTreadWidth + 0.06f * oCulvertData.ClearSpan;
                                        if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                                            rMaxLoad = Math.Min(rMaxLoad, (float)oAnalysis.gv.AnalysisModel.rCLLength);

                                        // The transverse overlap is how far the spread exceeds the
                                        // lane separation.
                                        double rTransverseOverlap = rMaxLoad - rLaneSep;
                                        float rMaxAxleIntensity = 0.0f;
                                        var rAppliedBottomLoadDictTemp = new Dictionary<float, double[]>();

                                        for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                                        {
                                            var TruckAxleWt = oTruck.GetAxle(iAxleLoc).rAxleWeight;

                                            if (oCulvertData.TransverseAxleDistribution == LiveLoadDistributionCombinationMethods.DoNotCombine)
                                            {
                                                // Without combining, two overlapping wheels double a
                                                // wheel's intensity. For an overlap below 1, the
                                                // result is blended between the doubled and single
                                                // values. Example: 2.0 with overlap 0.4 gives 0.8 +
                                                // 0.6 = 1.4.
                                                rIncrementSize = 2 * (TruckAxleWt / 2 * rImpact * m_rLRFD_MPF[iNLanes] / rMaxLoad);
                                                if (0 <= rTransverseOverlap && rTransverseOverlap < 1)
                                                    rIncrementSize = (float)(rIncrementSize * rTransverseOverlap + (rIncrementSize / 2.0) * (1 - rTransverseOverlap));
                                            }
                                            else
                                            {
                                                // With combining, one axle's weight, two wheels,
                                                // spreads over a width that includes the separation.
                                                tempD = rFillDepth * oCulvertData.SlopeFactor + rTreadWidth + 0.06f * oCulvertData.ClearSpan + rLaneSep;
                                                rIncrementSize = TruckAxleWt * rImpact * m_rLRFD_MPF[iNLanes] / tempD;
                                            }

                                            // The overlap and intensity are stored per weight for
                                            // the lookup made after the trucks are built.
                                            double[] overlapIntensityArray = new double[] { rTransverseOverlap, rIncrementSize };
                                            rAppliedBottomLoadDictTemp.Remove(oTruck.GetAxle(iAxleLoc).rAxleWeight);
                                            rAppliedBottomLoadDictTemp.Add(oTruck.GetAxle(iAxleLoc).rAxleWeight, overlapIntensityArray);
                                            if (rIncrementSize > rMaxAxleIntensity)
                                                rMaxAxleIntensity = rIncrementSize;
                                        }

                                        // The two-lane case takes over only if its largest axle
                                        // intensity exceeds the current benchmark, and its
                                        // dictionary then replaces the working one.
                                        if (CMathLib.GREATER_THAN(rMaxAxleIntensity, rMaxDummyLoad))
                                        {
                                            rMaxDummyLoad = rMaxAxleIntensity;
                                            rMaxOverlapLoad = rMaxLoad;
                                            iDesignLane = iNLanes;
                                            PosMomCheckReqd = true;
                                            DesignOverlapWithDifferentWheelLoads = false;
                                            // DeepCopy gives the working dictionary arrays of its
                                            // own, separate from the temporary dictionary.
                                            rAppliedBottomLoadDict = CopyExtensions.DeepCopy(rAppliedBottomLoadDictTemp);
                                        }

                                        LoadOverlap = true;
                                    }

                                    // Second two-lane case: both the separation and the gage fit,
                                    // so all four wheels of two trucks overlap, and the width adds
                                    // a gage.
                                    if (rLaneSep <= rFillDepth * oCulvertData.SlopeFactor + rTreadWidth
                                        && oTruck.GageWidth <= rFillDepth * oCulvertData.SlopeFactor + rTreadWidth + 0.06f * oCulvertData.ClearSpan)
                                    {
                                        if (oTruck.GageWidth <= rFillDepth * oCulvertData.SlopeFactor + rTreadWidth + 0.06f * oCulvertData.ClearSpan)
                                        {
                                            rMaxLoad = rFillDepth * oCulvertData.SlopeFactor + oTruck.GageWidth + rTreadWidth + 0.06f * oCulvertData.ClearSpan;
                                            if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                                                rMaxLoad = Math.Min(rMaxLoad, (float)oAnalysis.gv.AnalysisModel.rCLLength);

                                            // The overlap beyond the separation and one gage.
                                            double rTransverseOverlap = rMaxLoad - rLaneSep - oTruck.GageWidth;
                                            float rMaxAxleIntensity = 0.0f;

                                            var rAppliedBottomLoadDictTemp = new Dictionary<float, double[]>();

                                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                                            {
                                                var TruckAxleWt = oTruck.GetAxle(iAxleLoc).rAxleWeight;
                                                if (oCulvertData.TransverseAxleDistribution == LiveLoadDistributionCombinationMethods.DoNotCombine)
                                                {
                                                    // Uses the full axle weight, unlike the half-axle
                                                    // wheel in the previous case.
                                                    rIncrementSize = 2 * (TruckAxleWt * rImpact * m_rLRFD_MPF[iNLanes] / rMaxLoad);
                                                    if (0 <= rTransverseOverlap && rTransverseOverlap < 1)
                                                        rIncrementSize = (float)(rIncrementSize * rTransverseOverlap + (rIncrementSize / 2.0) * (1 - rTransverseOverlap));
                                                }
                                                else
                                                {
                                                    // The combined width spans two gages and the
                                                    // separation.
                                                    tempD = rFillDepth * oCulvertData.SlopeFactor + rTreadWidth + 0.06f * oCulvertData.ClearSpan + rLaneSep + oTruck.GageWidth * 2.0f;
                                                    rIncrementSize = TruckAxleWt * rImpact * m_rLRFD_MPF[iNLanes] / tempD;
                                                }

                                                double[] overlapIntensityArray = new double[] { rTransverseOverlap, rIncrementSize };
                                                rAppliedBottomLoadDictTemp.Remove(oTruck.GetAxle(iAxleLoc).rAxleWeight);
                                                rAppliedBottomLoadDictTemp.Add(oTruck.GetAxle(iAxleLoc).rAxleWeight, overlapIntensityArray);
                                                if (rIncrementSize > rMaxAxleIntensity)
                                                    rMaxAxleIntensity = rIncrementSize;
                                            }

                                            // Same replacement rule as the first two-lane case.
                                            if (CMathLib.GREATER_THAN(rMaxAxleIntensity, rMaxDummyLoad))
                                            {
                                                rMaxDummyLoad = rMaxAxleIntensity;
                                                rMaxOverlapLoad = rMaxLoad;
                                                iDesignLane = iNLanes;
                                                PosMomCheckReqd = true;
                                                DesignOverlapWithDifferentWheelLoads = false;
                                                rAppliedBottomLoadDict = CopyExtensions.DeepCopy(rAppliedBottomLoadDictTemp);
                                            }
                                        }
                                    }
                                }
                            }

                            // Appropriate the design case
                            rMaxLoad = rMaxOverlapLoad;
                            // iDesignLane is 1 or 2 at this point.
                            iNLanes = iDesignLane;
                            // rLaneFactor scales bottom slab loads. It becomes 1 for the
                            // adjacent-wheel case and is halved when only single wheels carry the
                            // load.
                            rLaneFactor = iNLanes;
                            m_rDistWidth = rMaxLoad;
                            m_rDistWidthNeg = 0.0F;

                            if (PosMomCheckReqd)
                                rLaneFactor = 1.0f;
                            if (DesignOverlapWithDifferentWheelLoads)
                                rLaneFactor /= 2.0f;

                            // Forward and reverse trucks with the actual axle weights and
                            // footprint length rQ, with locations already set.
                            SetUpMovingTrucks(ref oMovingTrucks, oTruck, rQ, iNLanes);

                            MaxDeflCheckReqd = false;
                            // Runs once for the forward truck and once for the reverse one.
                            for (int iBookMethod = 0; iBookMethod < oMovingTrucks.Count; iBookMethod++)
                            {
                                oMovingTruck = oMovingTrucks.Item(iBookMethod);

                                // Numbering the axles 1..n marks all of them unmerged for the
                                // two-axle combination routine.
                                var combinationTrucks = new List<int>();
                                for (iAxleLoc = 0; iAxleLoc < oMovingTruck.AxleCount; iAxleLoc++)
                                {
                                    combinationTrucks.Add(iAxleLoc + 1);
                                    TruckAxle = oMovingTruck.GetAxle(iAxleLoc);
                                    // Each axle looks up the intensity stored for its weight.
                                    // SetUpMovingTrucks copies weights from the same design truck,
                                    // so every weight has an entry.
                                    TruckAxle.rAxleOverlapIntensity = (float)rAppliedBottomLoadDict[TruckAxle.rAxleWeight][1];
                                    oMovingTruck.SetAxle(TruckAxle, iAxleLoc);
                                }

                                // The footprint cap applies when the limit option covers deep
                                // fills, and its value is the centerline length.
                                var overlapAxlesCombined = oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft;
                                // Merges overlapping longitudinal footprints with the
                                // adjacent-lane pairwise rule, adding the merged axles'
                                // intensities.
                                CombineTruckAxles(ref oMovingTruck, oCulvertData.LongitudinalAxleDistribution, LoadCombinationMethod.AdjacentLanes, rFillDepth, oCulvertData.SlopeFactor, rTreadLength, ref combinationTrucks, oCulvertData.ClearSpan, oTruck.GageWidth, false, overlapAxlesCombined, oAnalysis.gv.AnalysisModel.rCLLength);

                                for (iAxleLoc = 0; iAxleLoc < oMovingTruck.AxleCount; iAxleLoc++)
                                {
                                    TruckAxle = oMovingTruck.GetAxle(iAxleLoc);
                                    // The intensity becomes a pressure over the footprint length.
                                    // Example: two axles of intensity 2.0 merged over 8.28 give
                                    // 4.0 / 8.28 = 0.48.
                                    TruckAxle.rAxleOverlapIntensity = TruckAxle.rAxleOverlapIntensity / TruckAxle.rAxleLengthDist;
                                    TruckAxle.rAxleWeightDist = TruckAxle.rAxleOverlapIntensity;
                                    // Bottom load per length is weight × lane factor over the
                                    // footprint length, with impact when IncludeImpactOnBottomSlab
                                    // is set.
                                    if (oCulvertData.IncludeImpactOnBottomSlab)
                                        TruckAxle.rAxleWeightUnmod = TruckAxle.rAxleWeight * rLaneFactor * rImpact / TruckAxle.rAxleLengthDist;
                                    else
                                        TruckAxle.rAxleWeightUnmod = TruckAxle.rAxleWeight * rLaneFactor / TruckAxle.rAxleLengthDist;
                                    // Zeroing rAxleWeight leaves only the distributed pressure,
                                    // which is what the distributed routine reads.
                                    TruckAxle.rAxleWeight = 0.0f;
                                    oMovingTruck.SetAxle(TruckAxle, iAxleLoc);
                                }

                                // Locations are recomputed because merging changed the spacings.
                                AddAxleLocations(oMovingTruck);
                            }
                        }

                        // The gage sent to the analysis is 0 for the adjacent-wheel and
                        // single-wheel cases.
                        if (PosMomCheckReqd || DesignOverlapWithDifferentWheelLoads)
                            gageWidth = 0.0f;
                        else
                            gageWidth = oTruck.GageWidth;

                        float[] mpf;
                        if (oCulvertData.IsSpecificationCHBDC())
                            mpf = m_rCHBDC_MPF;
                        else
                            mpf = m_rLRFD_MPF;
                        // The reported factor uses the first truck's lane count.
                        outMPF = mpf[oMovingTrucks.Item(0).NumberOfLanes];

                        // Parallel deep-fill analysis, with rMaxLoad as the bottom spread width.
                        DistributedLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis, oCulvertData.AxleIncrementForMovingLoadAnalysis,
                            rFillDepth, oCulvertData.SlopeFactor, gageWidth, rLaneSep,
                            rMaxLoad, rTreadWidth, rTreadLength, mpf,
                            ResultsStorageTypes.Both, TrafficDirectionTypes.Parallel, MemberLocations, WallJointNodes, ref ResultsLib);
                    }
                    else
                    {
                        // Deep fill, perpendicular traffic, for the 5th and 6th editions and
                        // CHBDC: wheel lines across the span, each footprint rMaxLoad wide.
                        if (oCulvertData.IsSpecificationLRFD5th()
                        || oCulvertData.Specification == SpecificationTypes.LRFD6thEdition
                        || oCulvertData.IsSpecificationCHBDC())
                        {
                            // Perturbed Wheel Method of NCHRP Report 620

                            rMaxLoad = rFillDepth * oCulvertData.SlopeFactor + rTreadWidth;
                            // An override sets all four LRFD slots; otherwise only slot 1 is
                            // reset.
                            if (oCulvertData.Truck.OverrideMPF)
                            {
                                m_rLRFD_MPF[1] = (float)oCulvertData.Truck.MPF;
                                m_rLRFD_MPF[2] = (float)oCulvertData.Truck.MPF;
                                m_rLRFD_MPF[3] = (float)oCulvertData.Truck.MPF;
                                m_rLRFD_MPF[4] = (float)oCulvertData.Truck.MPF;
                            }
                            else
                                m_rLRFD_MPF[1] = 1.2f;
                            // Set local variables according to user inputs
                            if (oCulvertData.Truck.Type == TruckTypes.Permit)
                            {
                                iNLanes = 1;
                            }
                            else
                            {
                                // Same lane-count rules as the shallow perpendicular case.
                                if (oCulvertData.DesignMaxNumberOfLanes)
                                {
                                    rDistributionWidth = oTruck.GageWidth + rLaneSep;
                                    iNLanes = (int)Math.Round(oAnalysis.gv.AnalysisModel.rDesignSpan / rDistributionWidth, 0, MidpointRounding.AwayFromZero);
                                    if (CMathLib.LESS_THAN((float)oAnalysis.gv.AnalysisModel.rDesignSpan, rLaneSep))
                                    {
                                        iNLanes = 1;
                                    }
                                    else
                                    {
                                        if (iNLanes < 2)
                                            iNLanes = 2;
                                    }
                                }
                                else
                                {
                                    iNLanes = oCulvertData.MaxNumberOfLanes;
                                }
                            }

                            // rTruckWt and rTreadAreaTruck describe the whole truck as a single
                            // footprint.
                            rTruckWt = 0.0f;
                            // Whole-truck footprint: wheel spread plus all axle spacings.
                            rTreadAreaTruck = rFillDepth * oCulvertData.SlopeFactor + rTreadLength;
                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                            {
                                Axle = oTruck.GetAxle(iAxleLoc);
                                rTruckWt += Axle.rAxleWeight;
                                rTreadAreaTruck += Axle.rAxleDistanceAdj;
                            }

                            rTruckLoad = 0.0f;
                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                            {
                                Axle = oTruck.GetAxle(iAxleLoc);
                                rTruckLoad = Math.Max(rTruckLoad, Axle.rAxleWeight);
                            }

                            rQ = rFillDepth * oCulvertData.SlopeFactor + rTreadLength;

                            if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                                rQ = Math.Min(rQ, (float)oAnalysis.gv.AnalysisModel.rCLLength);

                            // The whole-truck pressure replaces the single-axle one when it is
                            // larger. Example: axles 8, 32 and 32 spaced 14 and 14 give 72 / 32.28
                            // = 2.23, against 32 / 4.28 = 7.48, so the single axle governs.
                            if (CMathLib.GREATER_THAN(rTruckWt / rTreadAreaTruck, rTruckLoad / rQ))
                            {
                                rTruckLoad = rTruckWt;
                                rQ = rTreadAreaTruck;
                            }

                            // Halved to a wheel load.
                            rTruckLoad /= 2;
                            m_rDistWidth = rQ;
                            m_rDistWidthNeg = 0.0f;
                            oMovingTrucks.Clear();
                            for (iLane = 1; iLane <= iNLanes; iLane++)
                            {
                                oMovingTruck = new CMovingTruck();
                                iLoadedLanes = iLane;
                                iLoadedLanes = Math.Min(iLoadedLanes, 4);
                                // Two wheels per lane, with spacings alternating gage and
                                // separation.
                                for (iAxleLoc = 0; iAxleLoc < iLane * 2; iAxleLoc++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    // Pressure per wheel, over a footprint rQ long and rMaxLoad
                                    // wide.
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        TruckAxle.rAxleWeightDist = rTruckLoad * m_rCHBDC_MPF[iLoadedLanes] * rImpact / (rQ * rMaxLoad);
                                    else
                                        TruckAxle.rAxleWeightDist = rTruckLoad * m_rLRFD_MPF[iLoadedLanes] * rImpact / (rQ * rMaxLoad);
                                    // rAxleLengthDist holds the transverse spread rMaxLoad,
                                    // because these wheel lines are stepped across the span.
                                    TruckAxle.rAxleLengthDist = rMaxLoad;
                                    if (oCulvertData.IncludeImpactOnBottomSlab)
                                        TruckAxle.rAxleWeightUnmod = rTruckLoad * rImpact / rMaxLoad;
                                    else
                                        TruckAxle.rAxleWeightUnmod = rTruckLoad / rMaxLoad;
                                    TruckAxle.rAxleWeight = 0.0f;
                                    if (iAxleLoc == 0)
                                        TruckAxle.rAxleDistanceAdj = 0.0f;
                                    else
                                    {
                                        Math.DivRem(iAxleLoc, 2, out iEccentrictiyLoc);
                                        if (iEccentrictiyLoc == 0)
                                            TruckAxle.rAxleDistanceAdj = rLaneSep;
                                        else
                                            TruckAxle.rAxleDistanceAdj = oTruck.GageWidth;
                                    }
                                    oMovingTruck.AddAxle(TruckAxle);
                                }
                                oMovingTruck.NumberOfLanes = iLoadedLanes;
                                // Locations must be set before the overlap check and any merge.
                                AddAxleLocations(oMovingTruck);
                                // This section tests whether the wheel distributions overlap and concatenates them into one wheel location
                                bool OverlapCheck;
                                // Wheel footprints overlap when any wheel spacing is less than the
                                // spread width. All wheels of this lane truck then become one
                                // patch.
                                if (oCulvertData.TransverseAxleDistribution == LiveLoadDistributionCombinationMethods.DoNotCombine)
                                    OverlapCheck = false;
                                else
                                {
                                    // rTransverseAxleDistLength receives the sum of the wheel
                                    // spacings.
                                    OverlapCheck = CheckOverlap(oMovingTruck, rMaxLoad, ref rTransverseAxleDistLength);
                                    NegMomCheckReqd = OverlapCheck;
                                }
                                NegMomCheckReqd = OverlapCheck;
                                if (NegMomCheckReqd)
                                {
                                    // Recovers the total wheel weight by multiplying the
                                    // unmodified per-width loads back by rMaxLoad, and removing
                                    // impact if it was included.
                                    rTruckWt = 0.0f;
                                    for (iAxleLoc = 0; iAxleLoc < oMovingTruck.AxleCount; iAxleLoc++)
                                    {
                                        TruckAxle = oMovingTruck.GetAxle(iAxleLoc);
                                        if (oCulvertData.IncludeImpactOnBottomSlab)
                                            rTruckWt += TruckAxle.rAxleWeightUnmod * rMaxLoad / rImpact;
                                        else
                                            rTruckWt += TruckAxle.rAxleWeightUnmod * rMaxLoad;
                                    }
                                    // Patch length: total wheel spread plus one footprint width.
                                    // Example: spacings 6, 4, 6 with a 5.12 footprint give 21.12.
                                    rTransverseAxleDistLength += rMaxLoad;
                                    // Replaces all wheels with the single patch axle.
                                    oMovingTruck.ClearAxles();
                                    TruckAxle = new MOVINGAXLE();
                                    // Pressure over the merged length and the longitudinal length
                                    // rQ.
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        TruckAxle.rAxleWeightDist = rTruckWt * m_rCHBDC_MPF[iLoadedLanes] * rImpact / (rTransverseAxleDistLength * rQ);
                                    else
                                        TruckAxle.rAxleWeightDist = rTruckWt * m_rLRFD_MPF[iLoadedLanes] * rImpact / (rTransverseAxleDistLength * rQ);
                                    TruckAxle.rAxleLengthDist = rTransverseAxleDistLength;
                                    if (oCulvertData.IncludeImpactOnBottomSlab)
                                        TruckAxle.rAxleWeightUnmod = rTruckWt * rImpact / rTransverseAxleDistLength;
                                    else
                                        TruckAxle.rAxleWeightUnmod = rTruckWt / rTransverseAxleDistLength;
                                    TruckAxle.rAxleDistanceAdj = 0.0f;
                                    TruckAxle.rAxleWeight = 0.0f;
                                    oMovingTruck.AddAxle(TruckAxle);
                                    oMovingTruck.NumberOfLanes = iLoadedLanes;
                                    AddAxleLocations(oMovingTruck);
                                }
                                oMovingTrucks.Add(oMovingTruck);
                            }
                        }
                        else
                        {
                            // Perturbed Wheel Method of NCHRP Report 620

                            rMaxLoad = rFillDepth * oCulvertData.SlopeFactor + rTreadWidth;
                            // Other editions, perpendicular traffic: the governing axle is found
                            // first by merging longitudinal footprints, then the wheel lines are
                            // built.
                            if (oCulvertData.Truck.OverrideMPF)
                            {
                                m_rLRFD_MPF[1] = (float)oCulvertData.Truck.MPF;
                                m_rLRFD_MPF[2] = (float)oCulvertData.Truck.MPF;
                                m_rLRFD_MPF[3] = (float)oCulvertData.Truck.MPF;
                                m_rLRFD_MPF[4] = (float)oCulvertData.Truck.MPF;
                            }
                            else
                                m_rLRFD_MPF[1] = 1.2f;
                            // Set local variables according to user inputs
                            if (oCulvertData.Truck.Type == TruckTypes.Permit)
                            {
                                iNLanes = 1;
                            }
                            else
                            {
                                if (oCulvertData.DesignMaxNumberOfLanes)
                                {
                                    rDistributionWidth = oTruck.GageWidth + rLaneSep;
                                    iNLanes = (int)Math.Round(oAnalysis.gv.AnalysisModel.rDesignSpan / rDistributionWidth, 0, MidpointRounding.AwayFromZero);
                                    if (CMathLib.LESS_THAN((float)oAnalysis.gv.AnalysisModel.rDesignSpan, rLaneSep))
                                    {
                                        iNLanes = 1;
                                    }
                                    else
                                    {
                                        if (iNLanes < 2)
                                            iNLanes = 2;
                                    }
                                }
                                else
                                {
                                    iNLanes = oCulvertData.MaxNumberOfLanes;
                                }
                            }

                            // Calculate the longitudinal distribution length
                            rQ = rFillDepth * oCulvertData.SlopeFactor + rTreadLength + 0.06f * oCulvertData.ClearSpan;
                            // This footprint length includes 0.06 × clear span.
                            oMovingTrucksPerp.Clear();

                            oMovingTruck = new CMovingTruck();
                            // One truck holding the real axles, each with footprint rQ.
                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                            {
                                TruckAxle = new MOVINGAXLE();
                                Axle = oTruck.GetAxle(iAxleLoc);
                                TruckAxle.rAxleWeight = Axle.rAxleWeight;
                                TruckAxle.rAxleLengthDist = rQ;
                                TruckAxle.rAxleDistanceAdj = Axle.rAxleDistanceAdj;
                                oMovingTruck.AddAxle(TruckAxle);
                            }
                            // The scratch set holds only this truck, so the loop below runs once.
                            oMovingTrucksPerp.Add(oMovingTruck);

                            MaxDeflCheckReqd = false;
                            rIncrementSize = rMaxDummyLoad = 0.0f;
                            for (int iBookMethod = 0; iBookMethod < oMovingTrucksPerp.Count; iBookMethod++)
                            {
                                oMovingTruck = oMovingTrucksPerp.Item(iBookMethod);
                                // Locations are set from the rear so the combination routine can
                                // compare them.
                                SetAxleLocations(ref oMovingTruck);

                                var combinationTrucks = new List<int>();
                                for (iAxleLoc = 0; iAxleLoc < oMovingTruck.AxleCount; iAxleLoc++) combinationTrucks.Add(iAxleLoc + 1);
                                var overlapAxlesCombined = (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft);
                                // The merge uses TransverseAxleDistribution with slab distribution
                                // on, so the limit gains 0.06 × span, capped at the centerline
                                // length when the limit option applies.
                                CombineTruckAxles(ref oMovingTruck, oCulvertData.TransverseAxleDistribution, LoadCombinationMethod.AdjacentLanes, rFillDepth, oCulvertData.SlopeFactor, rTreadLength, ref combinationTrucks, oCulvertData.ClearSpan, oTruck.GageWidth, true, overlapAxlesCombined, oAnalysis.gv.AnalysisModel.rCLLength);

                                for (iAxleLoc = 0; iAxleLoc < oMovingTruck.AxleCount; iAxleLoc++)
                                {
                                    TruckAxle = oMovingTruck.GetAxle(iAxleLoc);
                                    TruckAxle.rAxleWeightDist = 0.0f;
                                    // Best intensity over lane counts 1..iNLanes: weight × lanes ×
                                    // MPF over (spread + lanes × gage + (lanes − 1) × separation)
                                    // × footprint length.
                                    for (int iLongitLoc = 1; iLongitLoc <= iNLanes; iLongitLoc++)
                                        TruckAxle.rAxleWeightDist = Math.Max(TruckAxle.rAxleWeightDist, TruckAxle.rAxleWeight * iLongitLoc * m_rLRFD_MPF[Math.Min(iLongitLoc, 4)] * rImpact / ((rMaxLoad + iLongitLoc * oTruck.GageWidth + (iLongitLoc - 1) * rLaneSep) * TruckAxle.rAxleLengthDist));

                                    oMovingTruck.SetAxle(TruckAxle, iAxleLoc);
                                    // The axle or merged axle with the highest intensity sets the
                                    // wheel weight, half its weight, and the longitudinal length
                                    // rQ.
                                    if (TruckAxle.rAxleWeightDist > rMaxDummyLoad)
                                    {
                                        rMaxDummyLoad = TruckAxle.rAxleWeightDist;
                                        rIncrementSize = TruckAxle.rAxleWeight;
                                        rQ = TruckAxle.rAxleLengthDist;
                                    }
                                }
                            }

                            // If no axle gives a positive intensity, rIncrementSize stays 0 and
                            // the wheel loads are zero.
                            rTruckLoad = rIncrementSize / 2;
                            m_rDistWidth = rQ;
                            m_rDistWidthNeg = 0.0f;
                            oMovingTrucks.Clear();
                            // Lane trucks as in the other perpendicular path, each wheel footprint
                            // rMaxLoad wide.
                            for (iLane = 1; iLane <= iNLanes; iLane++)
                            {
                                oMovingTruck = new CMovingTruck();
                                iLoadedLanes = iLane;
                                iLoadedLanes = Math.Min(iLoadedLanes, 4);
                                for (iAxleLoc = 0; iAxleLoc < iLane * 2; iAxleLoc++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    // The wheel lines carry the raw wheel weight; pressure is
                                    // computed after any merging.
                                    TruckAxle.rAxleWeight = rTruckLoad;
                                    TruckAxle.rAxleLengthDist = rMaxLoad;
                                    if (iAxleLoc == 0)
                                        TruckAxle.rAxleDistanceAdj = 0.0f;
                                    else
                                    {
                                        Math.DivRem(iAxleLoc, 2, out iEccentrictiyLoc);
                                        if (iEccentrictiyLoc == 0)
                                            TruckAxle.rAxleDistanceAdj = rLaneSep;
                                        else
                                            TruckAxle.rAxleDistanceAdj = oTruck.GageWidth;
                                    }
                                    oMovingTruck.AddAxle(TruckAxle);
                                }
                                oMovingTruck.NumberOfLanes = iLoadedLanes;
                                AddAxleLocations(oMovingTruck);
                                oMovingTrucks.Add(oMovingTruck);
                            }

                            MaxDeflCheckReqd = false;
                            for (int iMovingTruck = 0; iMovingTruck < oMovingTrucks.Count; iMovingTruck++)
                            {
                                oMovingTruck = oMovingTrucks.Item(iMovingTruck);
                                // Merging of wheel footprints is skipped when DoNotCombine is
                                // selected.
                                if (oCulvertData.LongitudinalAxleDistribution != LiveLoadDistributionCombinationMethods.DoNotCombine)
                                {
                                    var combinationTrucks = new List<int>();
                                    for (iAxleLoc = 0; iAxleLoc < oMovingTruck.AxleCount; iAxleLoc++) combinationTrucks.Add(iAxleLoc + 1);
                                    // The transverse wheel merge uses the tread width, no slab
                                    // term and no cap.
                                    CombineTruckAxles(ref oMovingTruck, oCulvertData.LongitudinalAxleDistribution, LoadCombo, rFillDepth, oCulvertData.SlopeFactor, rTreadWidth, ref combinationTrucks, oCulvertData.ClearSpan, oTruck.GageWidth, false, false, double.PositiveInfinity);
                                }

                                for (iAxleLoc = 0; iAxleLoc < oMovingTruck.AxleCount; iAxleLoc++)
                                {
                                    TruckAxle = oMovingTruck.GetAxle(iAxleLoc);
                                    // Pressure uses the truck's lane count to pick the MPF slot,
                                    // and NumberOfLanes is at most 4 here.
                                    TruckAxle.rAxleWeightDist = TruckAxle.rAxleWeight * m_rLRFD_MPF[oMovingTruck.NumberOfLanes] * rImpact / (rQ * TruckAxle.rAxleLengthDist);
                                    if (oCulvertData.IncludeImpactOnBottomSlab)
                                        TruckAxle.rAxleWeightUnmod = TruckAxle.rAxleWeight * rImpact / TruckAxle.rAxleLengthDist;
                                    else
                                        TruckAxle.rAxleWeightUnmod = TruckAxle.rAxleWeight / TruckAxle.rAxleLengthDist;
                                    // The point weight is zeroed; the distributed analysis uses
                                    // pressures.
                                    TruckAxle.rAxleWeight = 0.0f;
                                    oMovingTruck.SetAxle(TruckAxle, iAxleLoc);
                                }

                                AddAxleLocations(oMovingTruck);
                                DistributedLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis, oCulvertData.AxleIncrementForMovingLoadAnalysis,
                                    rFillDepth, oCulvertData.SlopeFactor, oTruck.GageWidth, rLaneSep,
                                    rQ, rTreadWidth, rTreadLength, m_rLRFD_MPF,
                                    ResultsStorageTypes.Both, TrafficDirectionTypes.Perpendicular, MemberLocations, WallJointNodes, ref ResultsLib);
                            }
                        }

                        // Table passed to the final analysis and used for the reported factor.
                        float[] mpf;
                        if (oCulvertData.IsSpecificationCHBDC())
                            mpf = m_rCHBDC_MPF;
                        else
                            mpf = m_rLRFD_MPF;
                        // outMPF comes from the first truck's slot of the chosen table.
                        outMPF = mpf[oMovingTrucks.Item(0).NumberOfLanes];

                        DistributedLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis, oCulvertData.AxleIncrementForMovingLoadAnalysis,
                            rFillDepth, oCulvertData.SlopeFactor, oTruck.GageWidth, rLaneSep,
                            rQ, rTreadWidth, rTreadLength, mpf,
                            ResultsStorageTypes.Both, TrafficDirectionTypes.Perpendicular, MemberLocations, WallJointNodes, ref ResultsLib);
                    }

                    // Saving the last truck to use with the display
                    oTruck3 = new CMovingTruck();
                    oTruck3 = oMovingTrucks.Item(oMovingTrucks.Count - 1);
                    // The display list gets the last truck of the final set.
                    oAnalysis.oDisplayTrucks.Add(oTruck3);
                }
                else
                {
                    if (eTrafficDir == TrafficDirectionTypes.Parallel)
                    {
                        // Other specifications, deep fill, parallel traffic: AREMA trucks
                        // recognized by name use a fixed longitudinal length.
                        if (oCulvertData.IsSpecificationAREMA() && IsAremaTruck(oTruck))
                        {
                            // 5.0 is used regardless of fill depth.
                            rQ = 5.0f;
                        }
                        else
                        {
                            rQ = rFillDepth * oCulvertData.SlopeFactor + rTreadLength;
                        }

                        // Short-circuit: CheckOverlap runs only when combining is allowed, so
                        // otherwise rLongitudinalAxleDistLength stays 0.
                        NegMomCheckReqd = oCulvertData.LongitudinalAxleDistribution != LiveLoadDistributionCombinationMethods.DoNotCombine && CheckOverlap(oTruck, rQ, ref rLongitudinalAxleDistLength);

                        rTruckLoad = 0.0f;
                        for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                        {
                            Axle = oTruck.GetAxle(iAxleLoc);
                            rTruckLoad = Math.Max(Axle.rAxleWeight, rTruckLoad);
                        }

                        iStartLoc = 1;
                        // STND spreads across the gage; the others spread across the track width.
                        if (oCulvertData.IsSpecificationSTND())
                            rMaxOverlapLoad = rFillDepth * oCulvertData.SlopeFactor + oTruck.GageWidth + rTreadWidth;
                        else
                            rMaxOverlapLoad = rFillDepth * oCulvertData.SlopeFactor + oCulvertData.TrackWidth;
                        if (oCulvertData.IsSpecificationCHBDC())
                            rMaxDummyLoad = rTruckLoad * m_rCHBDC_MPF[iStartLoc] * rImpact / rMaxOverlapLoad;
                        else
                            rMaxDummyLoad = rTruckLoad * m_rSTND_MPF[iStartLoc] * rImpact / rMaxOverlapLoad;
                        iDesignLane = iStartLoc;
                        PosMomCheckReqd = false;
                        // The multi-lane comparison runs only for STND trucks that are not
                        // permits.
                        if (oCulvertData.Truck.Type != TruckTypes.Permit && oCulvertData.IsSpecificationSTND())
                        {
                            iStartLoc = 2;
                            // Same candidates as the LRFD branch, with STND factors: adjacent
                            // wheels, then two, three and four trucks.
                            tempD = rFillDepth * oCulvertData.SlopeFactor + rLaneSep + rTreadWidth;
                            rIncrementSize = rTruckLoad * m_rSTND_MPF[iStartLoc] * rImpact / tempD;
                            if (CMathLib.GREATER_THAN(rIncrementSize, rMaxDummyLoad))
                            {
                                rMaxDummyLoad = rIncrementSize;
                                rMaxOverlapLoad = tempD;
                                iDesignLane = iStartLoc;
                                PosMomCheckReqd = true;
                            }

                            iStartLoc = 2;
                            tempD = rFillDepth * oCulvertData.SlopeFactor + 2.0f * oTruck.GageWidth + rLaneSep + rTreadWidth;
                            rIncrementSize = rTruckLoad * 2.0f * m_rSTND_MPF[iStartLoc] * rImpact / tempD;
                            if (CMathLib.GREATER_THAN(rIncrementSize, rMaxDummyLoad))
                            {
                                rMaxDummyLoad = rIncrementSize;
                                rMaxOverlapLoad = tempD;
                                iDesignLane = iStartLoc;
                                PosMomCheckReqd = false;
                            }

                            iStartLoc = 3;
                            tempD = rFillDepth * oCulvertData.SlopeFactor + 3.0f * oTruck.GageWidth + 2.0f * rLaneSep + rTreadWidth;
                            rIncrementSize = rTruckLoad * 3.0f * m_rSTND_MPF[iStartLoc] * rImpact / tempD;
                            if (CMathLib.GREATER_THAN(rIncrementSize, rMaxDummyLoad))
                            {
                                rMaxDummyLoad = rIncrementSize;
                                rMaxOverlapLoad = tempD;
                                iDesignLane = iStartLoc;
                                PosMomCheckReqd = false;
                            }

                            iStartLoc = 4;
                            tempD = rFillDepth * oCulvertData.SlopeFactor + 4.0f * oTruck.GageWidth + 3.0f * rLaneSep + rTreadWidth;
                            rIncrementSize = (rTruckLoad * 4.0f * m_rSTND_MPF[iStartLoc] * rImpact / tempD);
                            if (CMathLib.GREATER_THAN(rIncrementSize, rMaxDummyLoad))
                            {
                                rMaxDummyLoad = rIncrementSize;
                                rMaxOverlapLoad = tempD;
                                iDesignLane = iStartLoc;
                                PosMomCheckReqd = false;
                            }
                        }

                        // As in the LRFD branch: the cap, the governing lane count, and a
                        // single-lane weight for the adjacent-wheel case.
                        rMaxLoad = rMaxOverlapLoad;
                        if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                            rMaxLoad = Math.Min(rMaxLoad, (float)oAnalysis.gv.AnalysisModel.rCLLength);
                        iStartLoc = iDesignLane;

                        iNLanes = iStartLoc;
                        m_rDistWidth = rMaxLoad;
                        m_rDistWidthNeg = 0.0F;

                        // The adjacent-wheel case keeps one truck's weight while the MPF slot
                        // stays at the governing count.
                        if (PosMomCheckReqd)
                            iNLanes = 1;
                        oMovingTrucks.Clear();
                        oMovingTruck = new CMovingTruck();

                        // Calculate live load distribution
                        if (NegMomCheckReqd)
                        {
                            rTruckWt = 0.0f;
                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                            {
                                Axle = oTruck.GetAxle(iAxleLoc);
                                rTruckWt += Axle.rAxleWeight;
                            }

                            // The whole truck is smeared when axle footprints overlap.
                            rQ += rLongitudinalAxleDistLength;

                            TruckAxle = new MOVINGAXLE();
                            // Pressure of the smeared truck, using the STND factor for the
                            // governing count.
                            TruckAxle.rAxleWeightDist = rTruckWt * iNLanes * m_rSTND_MPF[iStartLoc] * rImpact / (rMaxLoad * rQ);
                            TruckAxle.rAxleLengthDist = rQ;
                            if (oCulvertData.IncludeImpactOnBottomSlab)
                                TruckAxle.rAxleWeightUnmod = rTruckWt * iNLanes * rImpact / rQ;
                            else
                                TruckAxle.rAxleWeightUnmod = rTruckWt * iNLanes / rQ;
                            TruckAxle.rAxleDistanceAdj = 0.0f;
                            TruckAxle.rAxleWeight = 0.0f;
                            oMovingTruck.AddAxle(TruckAxle);
                            oMovingTruck.NumberOfLanes = iStartLoc;
                            AddAxleLocations(oMovingTruck);
                            oMovingTrucks.Add(oMovingTruck);
                        }
                        else
                        {
                            for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                            {
                                TruckAxle = new MOVINGAXLE();
                                Axle = oTruck.GetAxle(iAxleLoc);
                                TruckAxle.rAxleWeightDist = Axle.rAxleWeight * iNLanes * m_rSTND_MPF[iStartLoc] * rImpact / (rMaxLoad * rQ);
                                TruckAxle.rAxleLengthDist = rQ;
                                if (oCulvertData.IncludeImpactOnBottomSlab)
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * iNLanes * rImpact / rQ;
                                else
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * iNLanes / rQ;
                                TruckAxle.rAxleDistanceAdj = Axle.rAxleDistanceAdj;
                                TruckAxle.rAxleWeight = 0.0f;
                                oMovingTruck.AddAxle(TruckAxle);
                            }
                            oMovingTruck.NumberOfLanes = iStartLoc;
                            AddAxleLocations(oMovingTruck);
                            oMovingTrucks.Add(oMovingTruck);

                            // Negative Condition: Rear > Front, "reverse" movement
                            oMovingTruck = new CMovingTruck();

                            for (iAxleLoc = oTruck.AxleCount - 1; iAxleLoc >= 0; iAxleLoc--)
                            {
                                TruckAxle = new MOVINGAXLE();
                                Axle = oTruck.GetAxle(iAxleLoc);
                                TruckAxle.rAxleWeightDist = Axle.rAxleWeight * iNLanes * m_rSTND_MPF[iStartLoc] * rImpact / (rMaxLoad * rQ);
                                TruckAxle.rAxleLengthDist = rQ;
                                if (oCulvertData.IncludeImpactOnBottomSlab)
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * iNLanes * rImpact / rQ;
                                else
                                    TruckAxle.rAxleWeightUnmod = Axle.rAxleWeight * iNLanes / rQ;
                                if (iAxleLoc == oTruck.AxleCount - 1)
                                {
                                    TruckAxle.rAxleDistanceAdj = 0.0f;
                                }
                                else
                                {
                                    NFAxle = oTruck.GetAxle(iAxleLoc + 1);
                                    TruckAxle.rAxleDistanceAdj = NFAxle.rAxleDistanceAdj;
                                }
                                TruckAxle.rAxleWeight = 0.0f;
                                oMovingTruck.AddAxle(TruckAxle);
                            }
                            oMovingTruck.NumberOfLanes = iStartLoc;
                            AddAxleLocations(oMovingTruck);
                            oMovingTrucks.Add(oMovingTruck);
                        }

                        // The gage is 0 for the adjacent-wheel case.
                        if (PosMomCheckReqd)
                            gageWidth = 0.0f;
                        else
                            gageWidth = oTruck.GageWidth;
                        // AREMA passes the track width in place of the gage.
                        if (oCulvertData.IsSpecificationAREMA())
                            gageWidth = oCulvertData.TrackWidth;

                        // get live load factor
                        outMPF = m_rSTND_MPF[oMovingTrucks.Item(0).NumberOfLanes];

                        // m_rDistWidth, equal to rMaxLoad, is the bottom slab spread width.
                        DistributedLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis, oCulvertData.AxleIncrementForMovingLoadAnalysis,
                            rFillDepth, oCulvertData.SlopeFactor, gageWidth, rLaneSep,
                            m_rDistWidth, rTreadWidth, rTreadLength, m_rSTND_MPF,
                            ResultsStorageTypes.Both, TrafficDirectionTypes.Parallel, MemberLocations, WallJointNodes, ref ResultsLib);
                    }
                    else
                    {
                        // Perpendicular deep fill for the other specifications follows the
                        // 5th/6th-edition LRFD perpendicular path, building pressures with the
                        // STND table.
                        rMaxLoad = rFillDepth * oCulvertData.SlopeFactor + rTreadWidth;
                        if (oCulvertData.Truck.Type == TruckTypes.Permit)
                        {
                            iNLanes = 1;
                        }
                        else
                        {
                            if (oCulvertData.DesignMaxNumberOfLanes)
                            {
                                rDistributionWidth = oTruck.GageWidth + rLaneSep;
                                iNLanes = (int)Math.Round(oAnalysis.gv.AnalysisModel.rDesignSpan / rDistributionWidth, 0, MidpointRounding.AwayFromZero);
                                if (CMathLib.LESS_THAN((float)oAnalysis.gv.AnalysisModel.rDesignSpan, rLaneSep))
                                {
                                    iNLanes = 1;
                                }
                                else
                                {
                                    if (iNLanes < 2)
                                        iNLanes = 2;
                                }
                            }
                            else
                            {
                                iNLanes = oCulvertData.MaxNumberOfLanes;
                            }
                        }

                        // The whole truck as one footprint, as in the LRFD perpendicular path.
                        rTruckWt = 0.0f;
                        rTreadAreaTruck = rFillDepth * oCulvertData.SlopeFactor + rTreadLength;
                        for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                        {
                            Axle = oTruck.GetAxle(iAxleLoc);
                            rTruckWt += Axle.rAxleWeight;
                            rTreadAreaTruck += Axle.rAxleDistanceAdj;
                        }

                        rTruckLoad = 0.0f;
                        for (iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                        {
                            Axle = oTruck.GetAxle(iAxleLoc);
                            rTruckLoad = Math.Max(rTruckLoad, Axle.rAxleWeight);
                        }

                        rQ = rFillDepth * oCulvertData.SlopeFactor + rTreadLength;

                        if (oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || oCulvertData.LiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)
                            rQ = Math.Min(rQ, (float)oAnalysis.gv.AnalysisModel.rCLLength);

                        // The same single-axle versus whole-truck comparison as the LRFD path.
                        if (CMathLib.GREATER_THAN(rTruckWt / rTreadAreaTruck, rTruckLoad / rQ))
                        {
                            rTruckLoad = rTruckWt;
                            rQ = rTreadAreaTruck;
                        }

                        // Halved to a wheel load.
                        rTruckLoad /= 2;
                        m_rDistWidth = rQ;
                        m_rDistWidthNeg = 0.0f;
                        oMovingTrucks.Clear();
                        for (iLane = 1; iLane <= iNLanes; iLane++)
                        {
                            oMovingTruck = new CMovingTruck();
                            iLoadedLanes = iLane;
                            iLoadedLanes = Math.Min(iLoadedLanes, 4);
                            for (iAxleLoc = 0; iAxleLoc < iLane * 2; iAxleLoc++)
                            {
                                TruckAxle = new MOVINGAXLE();
                                if (oCulvertData.IsSpecificationCHBDC())
                                    TruckAxle.rAxleWeightDist = rTruckLoad * m_rCHBDC_MPF[iLoadedLanes] * rImpact / (rQ * rMaxLoad);
                                else
                                    TruckAxle.rAxleWeightDist = rTruckLoad * m_rSTND_MPF[iLoadedLanes] * rImpact / (rQ * rMaxLoad);
                                TruckAxle.rAxleLengthDist = rMaxLoad;
                                if (oCulvertData.IncludeImpactOnBottomSlab)
                                    TruckAxle.rAxleWeightUnmod = rTruckLoad * rImpact / rMaxLoad;
                                else
                                    TruckAxle.rAxleWeightUnmod = rTruckLoad / rMaxLoad;
                                TruckAxle.rAxleWeight = 0.0f;
                                if (iAxleLoc == 0)
                                    TruckAxle.rAxleDistanceAdj = 0.0f;
                                else
                                {
                                    Math.DivRem(iAxleLoc, 2, out iEccentrictiyLoc);
                                    if (iEccentrictiyLoc == 0)
                                        TruckAxle.rAxleDistanceAdj = rLaneSep;
                                    else
                                        TruckAxle.rAxleDistanceAdj = oTruck.GageWidth;
                                }
                                oMovingTruck.AddAxle(TruckAxle);
                            }
                            oMovingTruck.NumberOfLanes = iLoadedLanes;
                            AddAxleLocations(oMovingTruck);
                            // This section tests whether the wheel distributions overlap and concatenates them into one wheel location
                            NegMomCheckReqd = oCulvertData.TransverseAxleDistribution != LiveLoadDistributionCombinationMethods.DoNotCombine && CheckOverlap(oMovingTruck, rMaxLoad, ref rTransverseAxleDistLength);
                            if (NegMomCheckReqd)
                            {
                                rTruckWt = 0.0f;
                                for (iAxleLoc = 0; iAxleLoc < oMovingTruck.AxleCount; iAxleLoc++)
                                {
                                    TruckAxle = oMovingTruck.GetAxle(iAxleLoc);
                                    // Multiplies back by rMaxLoad and removes impact when it was
                                    // included, recovering the wheel weight.
                                    if (oCulvertData.IncludeImpactOnBottomSlab)
                                        rTruckWt += TruckAxle.rAxleWeightUnmod * rMaxLoad / rImpact;
                                    else
                                        rTruckWt += TruckAxle.rAxleWeightUnmod * rMaxLoad;
                                }
                                rTransverseAxleDistLength += rMaxLoad;
                                oMovingTruck.ClearAxles();
                                TruckAxle = new MOVINGAXLE();
                                // The merged patch uses the STND table.
                                TruckAxle.rAxleWeightDist = rTruckWt * m_rSTND_MPF[iLoadedLanes] * rImpact / (rTransverseAxleDistLength * rQ);
                                TruckAxle.rAxleLengthDist = rTransverseAxleDistLength;
                                if (oCulvertData.IncludeImpactOnBottomSlab)
                                    TruckAxle.rAxleWeightUnmod = rTruckWt * rImpact / rTransverseAxleDistLength;
                                else
                                    TruckAxle.rAxleWeightUnmod = rTruckWt / rTransverseAxleDistLength;
                                TruckAxle.rAxleDistanceAdj = 0.0f;
                                TruckAxle.rAxleWeight = 0.0f;
                                oMovingTruck.AddAxle(TruckAxle);
                                oMovingTruck.NumberOfLanes = iLoadedLanes;
                                AddAxleLocations(oMovingTruck);
                            }
                            oMovingTrucks.Add(oMovingTruck);
                        }

                        // get live load factor
                        outMPF = m_rSTND_MPF[oMovingTrucks.Item(0).NumberOfLanes];

                        // Final perpendicular run with rQ as the bottom slab width.
                        DistributedLoadMovingAnalysisCulvert(CulvertInputs, CulvertModel, oMovingTrucks, oCulvertData, oAnalysis, oCulvertData.AxleIncrementForMovingLoadAnalysis,
                            rFillDepth, oCulvertData.SlopeFactor, oTruck.GageWidth, rLaneSep,
                            rQ, rTreadWidth, rTreadLength, m_rSTND_MPF,
                            ResultsStorageTypes.Both, TrafficDirectionTypes.Perpendicular, MemberLocations, WallJointNodes, ref ResultsLib);
                    }

                    // Saving the last truck to use with the display
                    oTruck3 = new CMovingTruck();
                    oTruck3 = oMovingTrucks.Item(oMovingTrucks.Count - 1);
                    oAnalysis.oDisplayTrucks.Add(oTruck3);
                }
            }
            // Every path through the method reaches this return.
            return true;
        }

        /// <summary>
        /// Matches truck names containing any of the four listed substrings. Only those two case
        /// spellings of the leading letter are checked.
        /// </summary>
        private bool IsAremaTruck(CTruck oTruck)
        {
            return oTruck.Name.Contains("E90") || oTruck.Name.Contains("E80") || oTruck.Name.Contains("e90") || oTruck.Name.Contains("e80");
        }

        /// <summary>
        /// Zeroes the envelope arrays and the deflection slots, which the Store methods only raise
        /// or accumulate into. Call it before a new set of analyses. The temporary arrays, extremes
        /// and snapshots are not touched.
        /// </summary>
        public void ResetData()
        {
            for (int iBookMethod = 0; iBookMethod < 7; iBookMethod++)
            {
                for (int iAxleLoc = 0; iAxleLoc < 11; iAxleLoc++)
                {
                    m_rMPosCulvert[iBookMethod, iAxleLoc] = 0.0f;
                    m_rMNegCulvert[iBookMethod, iAxleLoc] = 0.0f;
                    m_rVPosCulvert[iBookMethod, iAxleLoc] = 0.0f;
                    m_rVNegCulvert[iBookMethod, iAxleLoc] = 0.0f;
                    m_rPPosCulvert[iBookMethod, iAxleLoc] = 0.0f;
                    m_rPNegCulvert[iBookMethod, iAxleLoc] = 0.0f;
                }
            }
            for (int iAxleLoc = 0; iAxleLoc < 11; iAxleLoc++)
            {
                m_rDeflCulvert[iAxleLoc] = 0.0f;
            }
        }

        /// <summary>
        /// Sets locations from the rear: the last axle at 0 and each earlier axle at the sum of the
        /// spacings behind it. Example: spacings 0, 14, 14 give 28, 14, 0, the same as
        /// AddAxleLocations.
        /// </summary>
        public void SetAxleLocations(ref CMovingTruck truck)
        {
            var axleLocation = 0.0f;
            for (int axle = truck.AxleCount - 1; axle >= 0; axle--)
            {
                MOVINGAXLE axleTruck = truck.GetAxle(axle);
                axleTruck.rAxleLocation = axleLocation;
                truck.SetAxle(axleTruck, axle);
                // This axle's spacing is added after the axle is assigned, because the spacing
                // measures toward the axle in front.
                axleLocation += axleTruck.rAxleDistanceAdj;
            }
        }

        /// <summary>
        /// Clears oMovingTrucks and adds a forward and a reverse copy of the design truck. Both
        /// carry the raw axle weights, footprint length rDistWidthLong and lane count iNLanes, and
        /// their locations are set before returning.
        /// </summary>
        public void SetUpMovingTrucks(ref CMovingTrucks oMovingTrucks, Evvivex.CTruck oTruck, float rDistWidthLong, int iNLanes)
        {
            oMovingTrucks.Clear();

            CMovingTruck oTempTruck = new CMovingTruck();
            for (int iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
            {
                MOVINGAXLE TruckAxle = new MOVINGAXLE();
                var Axle = oTruck.GetAxle(iAxleLoc);
                TruckAxle.rAxleWeight = Axle.rAxleWeight;
                TruckAxle.rAxleLengthDist = rDistWidthLong;
                TruckAxle.rAxleDistanceAdj = Axle.rAxleDistanceAdj;
                oTempTruck.AddAxle(TruckAxle);
            }
            oTempTruck.NumberOfLanes = iNLanes;
            AddAxleLocations(oTempTruck);
            oMovingTrucks.Add(oTempTruck);

            oTempTruck = new CMovingTruck();
            // Reverse copy: the first reversed axle gets spacing 0, and each other axle takes the
            // spacing of the next original axle.
            for (int iAxleLoc = oTruck.AxleCount - 1; iAxleLoc >= 0; iAxleLoc--)
            {
                MOVINGAXLE TruckAxle = new MOVINGAXLE();
                TruckAxle.rAxleWeight = oTruck.GetAxle(iAxleLoc).rAxleWeight;
                TruckAxle.rAxleLengthDist = rDistWidthLong;
                if (iAxleLoc == oTruck.AxleCount - 1)
                {
                    TruckAxle.rAxleDistanceAdj = 0.0f;
                }
                else
                {
                    TruckAxle.rAxleDistanceAdj = oTruck.GetAxle(iAxleLoc + 1).rAxleDistanceAdj;
                }
                oTempTruck.AddAxle(TruckAxle);
            }
            oTempTruck.NumberOfLanes = iNLanes;
            AddAxleLocations(oTempTruck);
            oMovingTrucks.Add(oTempTruck);
        }

        /// <summary>
        /// Gives axle 0 the largest location, equal to the total spacing, and each later axle the
        /// previous running value minus its own spacing, so the last axle lands at 0. Example:
        /// spacings 0, 6, 4, 6 give 16, 10, 6, 0.
        /// </summary>
        private void AddAxleLocations(CMovingTruck oMovingTruck)
        {
            int axle;
            var tempDistance = 0.0f;
            // The first pass sums the spacings to get the total truck length.
            for (axle = 0; axle < oMovingTruck.AxleCount; axle++)
            {
                MOVINGAXLE TruckAxle = oMovingTruck.GetAxle(axle);
                tempDistance = tempDistance + TruckAxle.rAxleDistanceAdj;
            }

            // The second pass walks from the front, subtracting each axle's spacing before
            // assigning its location.
            for (axle = 0; axle < oMovingTruck.AxleCount; axle++)
            {
                MOVINGAXLE TruckAxle = oMovingTruck.GetAxle(axle);
                tempDistance = tempDistance - TruckAxle.rAxleDistanceAdj;
                TruckAxle.rAxleLocation = tempDistance;
                oMovingTruck.SetAxle(TruckAxle, axle);
            }
        }

        /// <summary>
        /// Returns the heaviest group of consecutive axles that fits in rDistributionWidth, divided
        /// by that width. Starting from each axle, the following axles are added while their
        /// cumulative offset, begun at 0.1, stays below width − 0.1. An axle landing in the last
        /// 0.1 adds half its weight and ends the group.
        /// </summary>
        private float CalculateDistributedAxleLoad(CTruck oTruck, float rDistributionWidth)
        {
            float rTruckLoad, rWheelLoc;
            float rMaxLoad = 0.0F;

            for (int iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
            {
                Evvivex.AXLE Axle1 = oTruck.GetAxle(iAxleLoc);
                rTruckLoad = Axle1.rAxleWeight;
                // The offset starts at 0.1, so a following axle must lie at least 0.1 inside the
                // far edge to count in full.
                rWheelLoc = 0.1f;

                for (int jAxleLoc = iAxleLoc + 1; jAxleLoc < oTruck.AxleCount; jAxleLoc++)
                {
                    Evvivex.AXLE Axle2 = oTruck.GetAxle(jAxleLoc);
                    rWheelLoc = rWheelLoc + Axle2.rAxleDistanceAdj;
                    // Example: spacing 4 and width 6: the offset 4.1 is below 5.9, so the next
                    // axle is added. With width 4.15, 4.1 falls in [4.05, 4.15] and adds half.
                    if (CMathLib.LESS_THAN(rWheelLoc, rDistributionWidth - 0.1f))
                    {
                        rTruckLoad = rTruckLoad + Axle2.rAxleWeight;
                    }
                    else if (CMathLib.GREATER_THAN_OR_EQUAL_TO(rWheelLoc, rDistributionWidth - 0.1f)
                        && CMathLib.LESS_THAN_OR_EQUAL_TO(rWheelLoc, rDistributionWidth))
                    {
                        rTruckLoad = rTruckLoad + Axle2.rAxleWeight / 2;
                        // Setting the index to AxleCount ends the inner loop after this group.
                        jAxleLoc = oTruck.AxleCount;
                    }
                    else
                    {
                        // An axle beyond the width ends the group.
                        jAxleLoc = oTruck.AxleCount;
                    }
                }

                if (rTruckLoad > rMaxLoad)
                    rMaxLoad = rTruckLoad;
            }
            // The result is force per unit length of the width.
            return rMaxLoad / rDistributionWidth;
        }

        /// <summary>
        /// Returns true when any axle spacing is below rDistLengthAxle, and writes the sum of all
        /// spacings after axle 0 into rDistLengthTruck. A truck with fewer than two axles returns
        /// false with a length of 0.
        /// </summary>
        private bool CheckOverlap(CTruck oTruck, float rDistLengthAxle, ref float rDistLengthTruck)
        {
            Evvivex.AXLE oAxle1, oAxle2;
            bool bOverlapCheck;

            bOverlapCheck = false;
            rDistLengthTruck = 0.0f;
            for (int iAxleLoc = 0; iAxleLoc < oTruck.AxleCount - 1; iAxleLoc++)
            {
                oAxle1 = oTruck.GetAxle(iAxleLoc);
                oAxle2 = oTruck.GetAxle(iAxleLoc + 1);
                // Spacings of axles 1..n−1 are summed; axle 0's spacing is not included.
                rDistLengthTruck = rDistLengthTruck + oAxle2.rAxleDistanceAdj;
                // Strict less-than: a spacing equal to the footprint does not count as overlap.
                if (oAxle2.rAxleDistanceAdj < rDistLengthAxle)
                    bOverlapCheck = true;
            }
            return bOverlapCheck;
        }

        /// <summary>
        /// The same test for a moving truck's wheels, used with the transverse footprint width.
        /// </summary>
        private bool CheckOverlap(CMovingTruck oTruck, float rDistLengthWheel, ref float rDistLengthTruck)
        {
            MOVINGAXLE oAxle1, oAxle2;
            bool bOverlapCheck;

            bOverlapCheck = false;
            rDistLengthTruck = 0.0f;
            for (int iAxleLoc = 0; iAxleLoc < oTruck.AxleCount - 1; iAxleLoc++)
            {
                oAxle1 = oTruck.GetAxle(iAxleLoc);
                oAxle2 = oTruck.GetAxle(iAxleLoc + 1);
                rDistLengthTruck = rDistLengthTruck + oAxle2.rAxleDistanceAdj;
                if (oAxle2.rAxleDistanceAdj < rDistLengthWheel)
                    bOverlapCheck = true;
            }
            return bOverlapCheck;
        }

        // Places a linear (trapezoidal) load between the given start and end locations on the top slab members
        // and returns the loaded length.
        private float DetermineLoadPlacementOnVariableMembers_topElems_local(InputData CulvertInputs, float StartOfDistributedLoad, float EndOfDistributedLoad, double startMag, double endMag, Dictionary<MemberType, List<int>> MemberLocations, ref AnalysisStaticLoads Analysis, ref int LoadIndex)
        {
            // Running sum of the loaded length over all top slab members.
            float rDistributedLoad = 0f;
            var topSlabLocations = MemberLocations[MemberType.TopSlab];
            foreach (int Member in topSlabLocations)
            {
                // Member end x coordinates, scaled by 1/12 to match load positions. The fractions
                // below lie in 0..1 when Xj exceeds Xi.
                double Xi = CulvertInputs.XYZ[CulvertInputs.CON[Member, 0], 0] / 12;
                double Xj = CulvertInputs.XYZ[CulvertInputs.CON[Member, 1], 0] / 12;
                double Length = Xj - Xi;
                double LocationStart = 0;
                double LocationEnd = 0;

                // Check each possible case of the member contributing to the load profile and the fraction of the
                // member the load profile covers.
                if (Xi <= StartOfDistributedLoad && EndOfDistributedLoad <= Xj)  // 1. Section is fully contained in the member.
                {
                    double DPos = StartOfDistributedLoad - Xi; // Distance (+) from member start to section start
                    double DNeg = EndOfDistributedLoad - Xi; // Distance (+) from member start to section end
                    // Example: a member from 10 to 20 loaded from 12 to 15 gives fractions 0.2 to
                    // 0.5.
                    LocationStart = DPos / Length;
                    LocationEnd = DNeg / Length;
                }
                else if (Xi <= StartOfDistributedLoad && StartOfDistributedLoad <= Xj && Xj <= EndOfDistributedLoad)// 2. Trailing end of member is in the section.
                {
                    double DPos = StartOfDistributedLoad - Xi;
                    // Example: a member from 10 to 20 loaded from 15 to 25 gives fractions 0.5 to
                    // 1.0, with 5 units loaded.
                    LocationStart = DPos / Length;
                    LocationEnd = 1.0f;
                }
                else if (StartOfDistributedLoad <= Xi && Xj >= EndOfDistributedLoad && Xi <= EndOfDistributedLoad)  // 3. Leading end of member is in the section.
                {
                    double DNeg = EndOfDistributedLoad - Xi;
                    LocationStart = 0.0f;
                    LocationEnd = DNeg / Length;
                }
                else if (Xi >= StartOfDistributedLoad && Xj <= EndOfDistributedLoad)  // 4. Member is fully contained in the section.
                {
                    LocationStart = 0.0f;
                    LocationEnd = 1.0f;
                }
                else
                {
                    // No overlap: fractions 1 and 2 fail the range test below, so nothing is
                    // placed.
                    LocationStart = 1.0f;
                    LocationEnd = 2.0f;
                }

                // A load is placed only when both fractions lie in 0..1 and the segment is not a
                // single point at either end.
                if (LocationStart >= 0 && LocationEnd <= 1 && (LocationStart != 0 || LocationEnd != 0) && (LocationStart != 1 || LocationEnd != 1))
                {
                    List<double> ApplyTrapezoidalLoad = new List<double>();
                    // A member may get several segments in one load case, and they share one list
                    // of [start fraction, start magnitude, end fraction, end magnitude] groups.
                    int LineLoadPointer = Analysis.mem.local.Trapezoidal.Pointer[Member, 1];
                    if (LineLoadPointer != -1)
                        ApplyTrapezoidalLoad = Analysis.mem.local.Trapezoidal.Y[LineLoadPointer]; // If pointer != -1 then there is an existing line load
                    else
                    {
                        // A member with no list yet takes the next slot number from LoadIndex.
                        LineLoadPointer = LoadIndex;
                        Analysis.mem.local.Trapezoidal.Pointer[Member, 1] = LineLoadPointer;

                        ++LoadIndex; // This is a new line load, increment the index.
                    }

                    ApplyTrapezoidalLoad.Add(LocationStart);
                    ApplyTrapezoidalLoad.Add(startMag);
                    ApplyTrapezoidalLoad.Add(LocationEnd);
                    ApplyTrapezoidalLoad.Add(endMag);
                    Analysis.mem.local.Trapezoidal.Y[LineLoadPointer] = ApplyTrapezoidalLoad;

                    // Adds the loaded length. The caller multiplies it by the unmodified axle load
                    // to get the force for the bottom slab.
                    rDistributedLoad += (float)(LocationEnd - LocationStart) * (float)Length;
                }
            }

            // Returns 0 when the segment misses every top slab member.
            return rDistributedLoad;
        }

        /// <summary>
        /// For each truck, tries every grid point, every axle as reference and three patch
        /// alignments. Each placement builds fresh loads, puts every axle's pressure patch on the
        /// part of the top slab it covers, spreads the matching force over the bottom slab by
        /// foundation model, then solves and stores. A new extreme records the truck placement and
        /// its bottom load.
        /// </summary>
        private void DistributedLoadMovingAnalysisCulvert(InputData CulvertInputs, AnalysisModel CulvertModel, CMovingTrucks oMovingTrucks, CulvertProject oCulvertData,
          CCulvertAnalysis oAnalysis, int iNPositions, float rFillDepth, float rFillSlope, float rTruckGage, float rLaneSep, float rDistWidthBot,
          float rTireWidth, float rTireLength, float[] rMPF, ResultsStorageTypes eResultsStorage, TrafficDirectionTypes eTrafficDir,
          Dictionary<MemberType, List<int>> MemberLocations, List<int> WallJointNodes, ref SolmeVan.ResultsLibrary ResultsLib)
        {
            float rDistributionWidth, rPosLoc, rAxlePos, rIncrementSize;
            CMovingTruck oTruck;
            ArrayList alMovingLoadLocations2 = new ArrayList();
            ArrayList alTruckAxleLocation = new ArrayList();
            MOVINGAXLE TruckAxle, TempTruckAxle = new MOVINGAXLE();
            TempTruckAxle.rAxleWeightUnmod = 0.0F;
            bool PosMomCheckReqd, NegMomCheckReqd, PosShrCheckReqd, NegShrCheckReqd, MaxDeflCheckReqd;
            int iNLanes;

            // Grid spacing is design span / iNPositions, and the grid runs from 0 to the full
            // length of all boxes.
            rIncrementSize = (float)oAnalysis.gv.AnalysisModel.rDesignSpan / iNPositions;
            rPosLoc = 0.0f;
            alMovingLoadLocations2.Clear();
            // The inclusive bound gives iNPositions × boxes + 1 points. Example: span 10, 10 steps
            // and 2 boxes give 21 points from 0 to 20.
            for (int iStartLocation = 0; iStartLocation <= iNPositions * oCulvertData.NumberOfBoxes; iStartLocation++)
            {
                alMovingLoadLocations2.Add((float)rPosLoc);
                rPosLoc += rIncrementSize;
            }

            // Each truck in the set is analyzed over every placement.
            for (int iMovingTruck = 0; iMovingTruck < oMovingTrucks.Count; iMovingTruck++)
            {
                oTruck = oMovingTrucks.Item(iMovingTruck);
                alTruckAxleLocation.Clear();

                for (int iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                {
                    TruckAxle = oTruck.GetAxle(iAxleLoc);
                    alTruckAxleLocation.Add((float)TruckAxle.rAxleLocation);
                }

                // Grid point, reference axle and alignment each multiply the number of static
                // solves, along with the number of trucks.
                for (int iStartLocation = 0; iStartLocation <= iNPositions * oCulvertData.NumberOfBoxes; iStartLocation++)
                {
                    for (int iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                    {
                        // The reference axle's patch ends at, is centered on, or starts at the
                        // grid point. Example: a patch 4.28 long at point 5 is centered at 2.86, 5
                        // and 7.14.
                        for (int iEccentricity = 0; iEccentricity <= 2; iEccentricity++)
                        {
                            TruckAxle = oTruck.GetAxle(iAxleLoc);
                            switch (iEccentricity)
                            {
                                case 0:
                                    rPosLoc = (float)alMovingLoadLocations2[iStartLocation] - 0.5f * TruckAxle.rAxleLengthDist;
                                    break;
                                case 1:
                                    rPosLoc = (float)alMovingLoadLocations2[iStartLocation];
                                    break;
                                case 2:
                                    rPosLoc = (float)alMovingLoadLocations2[iStartLocation] + 0.5f * TruckAxle.rAxleLengthDist;
                                    break;
                                default:
                                    rPosLoc = 0.0f;
                                    break;
                            }

                            // Offset that moves the reference axle's center to rPosLoc; each
                            // axle's position is its location minus this offset.
                            rAxlePos = (float)alTruckAxleLocation[iAxleLoc] - rPosLoc;
                            var AnalysisModel = new AnalysisStaticLoads();
                            // Fresh load structures for each placement.
                            AnalysisModel = SolmeVan.Culvert_Loads.General.AllocateInitialDataStructures(CulvertInputs);

                            var DistributedLoad = 0.0f;
                            // LoadIndex is shared by all axles of this placement, so their
                            // segments get distinct slots.
                            int LoadIndex = 0;
                            for (int iLoadCalcs = 0; iLoadCalcs < oTruck.AxleCount; iLoadCalcs++)
                            {
                                TempTruckAxle = oTruck.GetAxle(iLoadCalcs);
                                // An axle is loaded only if its patch ends past 0 and starts
                                // before the last grid point. Any part beyond the top slab is
                                // clipped by the placement routine.
                                if (CMathLib.GREATER_THAN_ZERO((float)alTruckAxleLocation[iLoadCalcs] + 0.5f * TempTruckAxle.rAxleLengthDist - rAxlePos))
                                {
                                    // The far limit is the last grid point, the full culvert
                                    // length.
                                    if (CMathLib.LESS_THAN((float)alTruckAxleLocation[iLoadCalcs] - 0.5f * TempTruckAxle.rAxleLengthDist - rAxlePos, (float)alMovingLoadLocations2[iNPositions * oCulvertData.NumberOfBoxes]))
                                    {
                                        float StartOfDistributedLoad = (float)alTruckAxleLocation[iLoadCalcs] - 0.5f * TempTruckAxle.rAxleLengthDist - rAxlePos;
                                        float EndOfDistributedLoad = StartOfDistributedLoad + TempTruckAxle.rAxleLengthDist;

                                        float DistLoad = 0f;
                                        // Top slab pressure, scaled by 1/12 and applied downward.
                                        // An axle with zero pressure places nothing and adds no
                                        // loaded length.
                                        if (TempTruckAxle.rAxleWeightDist != 0)
                                            DistLoad = DetermineLoadPlacementOnVariableMembers_topElems_local(CulvertInputs, StartOfDistributedLoad, EndOfDistributedLoad, -TempTruckAxle.rAxleWeightDist / 12.0, -TempTruckAxle.rAxleWeightDist / 12.0, MemberLocations, ref AnalysisModel, ref LoadIndex);

                                        // Force reaching the bottom slab: unmodified line load
                                        // times the length actually placed.
                                        DistributedLoad += (TempTruckAxle.rAxleWeightUnmod) * DistLoad;
                                    }
                                }
                            }

                            // Lane count capped at 4 for the MPF slot.
                            iNLanes = oTruck.NumberOfLanes;
                            iNLanes = Math.Min(iNLanes, 4);
                            if (eTrafficDir == TrafficDirectionTypes.Parallel)
                                rDistributionWidth = rDistWidthBot * ((float)oAnalysis.gv.AnalysisModel.rDesignSpan * oCulvertData.NumberOfBoxes);
                            else
                                rDistributionWidth = rDistWidthBot * ((float)oAnalysis.gv.AnalysisModel.rDesignSpan * oCulvertData.NumberOfBoxes);
                            // Bottom pressure is force × MPF over rDistWidthBot × (span × boxes).
                            // A width that is not positive zeroes it.
                            if (CMathLib.GREATER_THAN_ZERO(rDistributionWidth))
                                DistributedLoad *= rMPF[iNLanes] / rDistributionWidth;
                            else
                                DistributedLoad = 0.0f;

                            // The flags default to false, so a placement with no load records
                            // nothing.
                            PosMomCheckReqd = false;
                            NegMomCheckReqd = false;
                            PosShrCheckReqd = false;
                            NegShrCheckReqd = false;
                            MaxDeflCheckReqd = false;

                            // Placements with no loaded length are skipped without solving.
                            if (DistributedLoad != 0)
                            {
                                // Uniform foundation model is used
                                if (oCulvertData.FoundationModel == FoundationModels.Uniform)
                                {
                                    var bottomSlabLocations = MemberLocations[MemberType.BottomSlab];
                                    foreach (int Member in bottomSlabLocations)
                                        AnalysisModel.mem.@global.Uniform[Member, 1] += DistributedLoad / 12.0;
                                }
                                // Trapezoidal foundation model is used
                                else if (oCulvertData.FoundationModel == FoundationModels.Trapezoidal)
                                {
                                    // The trapezoidal foundation uses its own bottom slab load
                                    // routine. A flexible foundation gets no bottom load here.
                                    SolmeVan.Culvert_Loads.LiveLoad.Apply_TrapezoidalBottomSlabLoad(ref AnalysisModel, CulvertInputs, MemberLocations, ref LoadIndex);
                                }


                                // One static solve per loaded placement.
                                var oAnalysisResults = SAC.ThreeD_Frame_Static_Analysis(CulvertInputs, AnalysisModel, CulvertModel);
                                // Updates the envelopes and returns which extremes this placement
                                // set.
                                StoreResultsCulvert(CulvertInputs, AnalysisModel, oAnalysisResults, oCulvertData, oAnalysis, eResultsStorage, oAnalysis.gv.Analysis.bDeflectionCheckReqd, MemberLocations, WallJointNodes, out PosMomCheckReqd, out NegMomCheckReqd, out PosShrCheckReqd, out NegShrCheckReqd, out MaxDeflCheckReqd, ref ResultsLib);
                            }

                            // Each flag copies the truck's axles, with their positions, into the
                            // matching snapshot truck.
                            if (PosMomCheckReqd)
                            {
                                m_oTruckPosMom.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    // Snapshot axle position on the culvert for this placement.
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckPosMom.AddAxle(TruckAxle);
                                }
                                m_oTruckPosMom.NumberOfLanes = oTruck.NumberOfLanes;
                                // Bottom slab pressure before the 1/12 scaling.
                                m_rBotSlabLoadPosMom = DistributedLoad;
                                // Correlated moment at element 2, segment 0, from the placement
                                // just solved.
                                m_rMaxPosCulvertMomCorr = m_rTempCulvertM[1, 0];
                            }
                            if (NegMomCheckReqd)
                            {
                                m_oTruckNegMom.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckNegMom.AddAxle(TruckAxle);
                                }
                                m_oTruckNegMom.NumberOfLanes = oTruck.NumberOfLanes;
                                m_rBotSlabLoadNegMom = DistributedLoad;
                                // Negative moment correlates with element 2, segment 5.
                                m_rMaxNegCulvertMomCorr = m_rTempCulvertM[1, 5];
                            }
                            if (PosShrCheckReqd)
                            {
                                m_oTruckPosShr.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckPosShr.AddAxle(TruckAxle);
                                }
                                m_oTruckPosShr.NumberOfLanes = oTruck.NumberOfLanes;
                                m_rBotSlabLoadPosShr = DistributedLoad;
                                // Both shear snapshots read element 2, segment 5.
                                m_rMaxPosCulvertShrCorr = m_rTempCulvertV[1, 5];
                            }
                            if (NegShrCheckReqd)
                            {
                                m_oTruckNegShr.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckNegShr.AddAxle(TruckAxle);
                                }
                                m_oTruckNegShr.NumberOfLanes = oTruck.NumberOfLanes;
                                m_rBotSlabLoadNegShr = DistributedLoad;
                                m_rMaxNegCulvertShrCorr = m_rTempCulvertV[1, 5];
                            }
                            if (MaxDeflCheckReqd)
                            {
                                m_oTruckMaxDefl.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckMaxDefl.AddAxle(TruckAxle);
                                }
                                m_oTruckMaxDefl.NumberOfLanes = oTruck.NumberOfLanes;
                                m_rBotSlabLoadMaxDefl = DistributedLoad;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Point-load counterpart of the distributed routine. Each axle's rAxleWeight becomes a
        /// point or nodal load on the top slab. The sum of rAxleWeightUnmod is spread as a uniform
        /// bottom slab load when the bottom slab is full and the foundation is not flexible. Each
        /// grid point is tried with each axle as reference, then solved and stored.
        /// </summary>
        private void PointLoadMovingAnalysisCulvert(InputData CulvertInputs, AnalysisModel CulvertModel, CMovingTrucks oMovingTrucks, CulvertProject oCulvertData,
            CCulvertAnalysis oAnalysis, int iNPositions, float rDistWidth, float[] rMPF, ResultsStorageTypes eResultsStorage, int nCells,
            Dictionary<MemberType, List<int>> MemberLocations, List<int> WallJointNodes, ref SolmeVan.ResultsLibrary ResultsLib)
        {
            float rAxlePos, rPosLoc;
            float rDistributionWidth, rIncrementSize;
            CMovingTruck oTruck;
            ArrayList alMovingLoadLocations = new ArrayList();
            ArrayList alTruckAxleLocation = new ArrayList();
            MOVINGAXLE TruckAxle, TempTruckAxle;
            bool PosMomCheckReqd, NegMomCheckReqd, PosShrCheckReqd, NegShrCheckReqd, MaxDeflCheckReqd;
            // Bottom spread area: rDistWidth times the full culvert length. Example: 4.6 × 10 × 1
            // = 46.
            rDistributionWidth = rDistWidth * ((float)oAnalysis.gv.AnalysisModel.rDesignSpan * oCulvertData.NumberOfBoxes);

            // Grid spacing; iNPositions must be positive.
            rIncrementSize = (float)oAnalysis.gv.AnalysisModel.rDesignSpan / iNPositions;
            rPosLoc = 0.0f;
            alMovingLoadLocations.Clear();
            for (int iStartLocation = 0; iStartLocation <= iNPositions * oCulvertData.NumberOfBoxes; iStartLocation++)
            {
                alMovingLoadLocations.Add((float)rPosLoc);
                rPosLoc += rIncrementSize;
            }

            for (int iMovingTruck = 0; iMovingTruck < oMovingTrucks.Count; iMovingTruck++)
            {
                oTruck = oMovingTrucks.Item(iMovingTruck);
                var iNLanes = oTruck.NumberOfLanes;
                alTruckAxleLocation.Clear();
                for (int iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                {
                    TruckAxle = oTruck.GetAxle(iAxleLoc);
                    alTruckAxleLocation.Add((float)TruckAxle.rAxleLocation);
                }

                // Positions run up to iNPositions × nCells, while the grid has iNPositions ×
                // NumberOfBoxes + 1 points. The guard below skips every position when nCells
                // exceeds the box count.
                for (int iStartLocation = 0; iStartLocation <= iNPositions * nCells; iStartLocation++)
                {
                    if (iNPositions * nCells < alMovingLoadLocations.Count)
                    {
                        for (int iAxleLoc = 0; iAxleLoc < oTruck.AxleCount; iAxleLoc++)
                        {
                            rPosLoc = (float)alMovingLoadLocations[iStartLocation];
                            // Offset that puts the reference axle on the grid point.
                            rAxlePos = (float)alTruckAxleLocation[iAxleLoc] - rPosLoc;
                            var AnalysisModel = new AnalysisStaticLoads();
                            // Fresh load structures for each placement.
                            AnalysisModel = SolmeVan.Culvert_Loads.General.AllocateInitialDataStructures(CulvertInputs);

                            // LIndex numbers the point-load slots within this placement.
                            int LIndex = 0;
                            var DistributedLoad = 0.0f;
                            for (int iLoadCalcs = 0; iLoadCalcs < oTruck.AxleCount; iLoadCalcs++)
                            {
                                TempTruckAxle = oTruck.GetAxle(iLoadCalcs);
                                // Axles before the start of the culvert, at a negative position,
                                // are ignored.
                                if (CMathLib.GREATER_THAN_OR_EQUAL_TO_ZERO((float)alTruckAxleLocation[iLoadCalcs] - rAxlePos))
                                {
                                    // An axle equal, by CMathLib.EQUAL_TO, to the far end becomes
                                    // a nodal load.
                                    if (CMathLib.EQUAL_TO((float)alTruckAxleLocation[iLoadCalcs] - rAxlePos, (float)alMovingLoadLocations[iNPositions * nCells]))
                                    {
                                        // The last member in the top slab list is taken as the
                                        // far-end member, and its second node gets the load.
                                        var topSlabLocations = MemberLocations[MemberType.TopSlab];
                                        var TopSlab = topSlabLocations[topSlabLocations.Count - 1];
                                        var INode = CulvertInputs.CON[TopSlab, 1];
                                        AnalysisModel.NodalLoads[INode, 1] -= TempTruckAxle.rAxleWeight;
                                        DistributedLoad += TempTruckAxle.rAxleWeightUnmod;
                                    }
                                    else if (CMathLib.LESS_THAN((float)alTruckAxleLocation[iLoadCalcs] - rAxlePos, (float)alMovingLoadLocations[iNPositions * nCells]))
                                    {
                                        // Axles beyond the far end fail both tests and are
                                        // ignored.
                                        var AxlePosition = (float)alTruckAxleLocation[iLoadCalcs] - rAxlePos;
                                        var topSlabLocations = MemberLocations[MemberType.TopSlab];
                                        // Finds the member whose span [Xi, Xj) contains the axle.
                                        // The first member is the default when none matches.
                                        int Member = topSlabLocations[0];
                                        foreach (int TS in topSlabLocations)
                                        {
                                            if (CulvertInputs.XYZ[CulvertInputs.CON[TS, 0], 0] / 12 <= AxlePosition && AxlePosition < CulvertInputs.XYZ[CulvertInputs.CON[TS, 1], 0] / 12)
                                            {
                                                Member = TS;
                                                break;
                                            }
                                        }

                                        // Distances from the axle to the member's start and end
                                        // nodes.
                                        var StartDistToLoad = (float)alTruckAxleLocation[iLoadCalcs] - rAxlePos - (float)CulvertInputs.XYZ[CulvertInputs.CON[Member, 0], 0] / 12f;
                                        var EndDistToLoad = Math.Abs((float)alTruckAxleLocation[iLoadCalcs] - rAxlePos - (float)CulvertInputs.XYZ[CulvertInputs.CON[Member, 1], 0] / 12f);

                                        // An axle at a member end node becomes a nodal load;
                                        // otherwise a point load at its fraction along the member.
                                        if (CMathLib.EQUAL_TO_ZERO(StartDistToLoad))
                                            AnalysisModel.NodalLoads[CulvertInputs.CON[Member, 0], 1] -= TempTruckAxle.rAxleWeight;
                                        else if (CMathLib.EQUAL_TO_ZERO(EndDistToLoad))
                                            AnalysisModel.NodalLoads[CulvertInputs.CON[Member, 1], 1] -= TempTruckAxle.rAxleWeight;
                                        else
                                        {
                                            var WheelMag = new List<double>();
                                            // Point loads on a member share one list of [fraction,
                                            // magnitude] pairs. A member with no list takes the
                                            // next slot from LIndex.
                                            var Pointer = AnalysisModel.mem.@global.Point.Pointer[Member, 1];
                                            if (Pointer != -1)
                                                WheelMag = AnalysisModel.mem.@global.Point.Y[Pointer];
                                            else
                                            {
                                                Pointer = LIndex;
                                                LIndex += 1;
                                                AnalysisModel.mem.@global.Point.Pointer[Member, 1] = Pointer;
                                            }

                                            // The fraction along the member is the distance from
                                            // its start over its length.
                                            var mbrLength = (CulvertInputs.XYZ[CulvertInputs.CON[Member, 1], 0] - CulvertInputs.XYZ[CulvertInputs.CON[Member, 0], 0]) / 12;
                                            WheelMag.Add(StartDistToLoad / mbrLength);
                                            WheelMag.Add(-TempTruckAxle.rAxleWeight);
                                            AnalysisModel.mem.@global.Point.Y[Pointer] = WheelMag;
                                        }

                                        // Unmodified wheel loads of all placed axles are summed
                                        // for the bottom slab.
                                        DistributedLoad += TempTruckAxle.rAxleWeightUnmod;
                                    }
                                }
                            }

                            // The bottom slab load applies only to a full bottom slab with a
                            // foundation that is not flexible.
                            if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && oCulvertData.FoundationModel != FoundationModels.Flexible)
                            {
                                foreach (int Member in MemberLocations[MemberType.BottomSlab])
                                {
                                    double BottomSlabLoad = 0.0;
                                    // Example: 16 × 1.2 / 46 / 12 = 0.0348 per member. A zero
                                    // width leaves the load at 0.
                                    if (CMathLib.NOT_EQUAL_TO_ZERO(rDistributionWidth))
                                        BottomSlabLoad = DistributedLoad * rMPF[iNLanes] / rDistributionWidth / 12.0f;
                                    AnalysisModel.mem.@global.Uniform[Member, 1] += BottomSlabLoad;
                                }
                            }

                            // Solves with the top point loads and the bottom uniform load.
                            var oAnalysisResults = SAC.ThreeD_Frame_Static_Analysis(CulvertInputs, AnalysisModel, CulvertModel);
                            StoreResultsCulvert(CulvertInputs, AnalysisModel, oAnalysisResults, oCulvertData, oAnalysis, eResultsStorage, oAnalysis.gv.Analysis.bDeflectionCheckReqd, MemberLocations, WallJointNodes, out PosMomCheckReqd, out NegMomCheckReqd, out PosShrCheckReqd, out NegShrCheckReqd, out MaxDeflCheckReqd, ref ResultsLib);
                            // The snapshots mirror the distributed routine, but the stored bottom
                            // load is recomputed with MPF and width, without the 1/12 scaling.
                            if (PosMomCheckReqd)
                            {
                                m_oTruckPosMom.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckPosMom.AddAxle(TruckAxle);
                                }
                                m_oTruckPosMom.NumberOfLanes = oTruck.NumberOfLanes;
                                m_rBotSlabLoadPosMom = DistributedLoad * rMPF[iNLanes] / rDistributionWidth;
                                m_rMaxPosCulvertMomCorr = m_rTempCulvertM[1, 0];
                            }
                            if (NegMomCheckReqd)
                            {
                                m_oTruckNegMom.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckNegMom.AddAxle(TruckAxle);
                                }
                                m_oTruckNegMom.NumberOfLanes = oTruck.NumberOfLanes;
                                m_rBotSlabLoadNegMom = DistributedLoad * rMPF[iNLanes] / rDistributionWidth;
                                m_rMaxNegCulvertMomCorr = m_rTempCulvertM[1, 5];
                            }
                            if (PosShrCheckReqd)
                            {
                                m_oTruckPosShr.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckPosShr.AddAxle(TruckAxle);
                                }
                                m_oTruckPosShr.NumberOfLanes = oTruck.NumberOfLanes;
                                m_rBotSlabLoadPosShr = DistributedLoad * rMPF[iNLanes] / rDistributionWidth;
                                m_rMaxPosCulvertShrCorr = m_rTempCulvertV[1, 5];
                            }
                            if (NegShrCheckReqd)
                            {
                                m_oTruckNegShr.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckNegShr.AddAxle(TruckAxle);
                                }
                                m_oTruckNegShr.NumberOfLanes = oTruck.NumberOfLanes;
                                m_rBotSlabLoadNegShr = DistributedLoad * rMPF[iNLanes] / rDistributionWidth;
                                m_rMaxNegCulvertShrCorr = m_rTempCulvertV[1, 5];
                            }
                            if (MaxDeflCheckReqd)
                            {
                                m_oTruckMaxDefl.ClearAxles();
                                for (int iAxleLine = 0; iAxleLine < oTruck.AxleCount; iAxleLine++)
                                {
                                    TruckAxle = new MOVINGAXLE();
                                    TruckAxle = oTruck.GetAxle(iAxleLine);
                                    TruckAxle.rAxlePosition = (float)alTruckAxleLocation[iAxleLine] - rAxlePos;
                                    m_oTruckMaxDefl.AddAxle(TruckAxle);
                                }
                                m_oTruckMaxDefl.NumberOfLanes = oTruck.NumberOfLanes;
                                m_rBotSlabLoadMaxDefl = DistributedLoad * rMPF[iNLanes] / rDistributionWidth;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the envelope arrays from one static solve. The out flags report whether this
        /// placement set a new overall extreme for elements 2 or 5, or a new maximum deflection.
        /// Mode Both updates positive and negative envelopes; Positive and Negative each update one
        /// side.
        /// </summary>
        private void StoreResultsCulvert(InputData CulvertModel, AnalysisStaticLoads inputLoads, StaticOutput AnalysisResults, CulvertProject oCulvertData, CCulvertAnalysis oAnalysis, ResultsStorageTypes eResultsStorage, bool DeflectionCheck,
            Dictionary<MemberType, List<int>> MemberLocations, List<int> WallJointNodes, out bool bMaxPosMom, out bool bMaxNegMom, out bool bMaxPosShr, out bool bMaxNegShr, out bool bMaxDefl, ref SolmeVan.ResultsLibrary ResultsLib)
        {
            // The flags are cleared at entry so each call reports only its own new extremes.
            bMaxPosMom = false;
            bMaxNegMom = false;
            bMaxPosShr = false;
            bMaxNegShr = false;
            bMaxDefl = false;

            // The temporary arrays are replaced on each call and filled with raw values before any
            // sign flip.
            m_rTempCulvertM = new float[7, 11];
            m_rTempCulvertV = new float[7, 11];

            // Check on horizontal movement for single cell culverts on pinned supports
            if (oCulvertData.NumberOfBoxes == 1 && oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab && oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports)
            {
                // Keeps the signed sway of largest magnitude, displacement row 0 column 0, for a
                // single box on pinned supports.
                if (Math.Abs(AnalysisResults.Displacement[0, 0]) > Math.Abs(m_rMaxHorizMoveTruck))
                    m_rMaxHorizMoveTruck = (float)AnalysisResults.Displacement[0, 0];
            }

            // Results are stored in kips/ft
            PostProcessingResults.StoreIntermediateResults(oCulvertData, oAnalysis, CulvertModel, DeflectionCheck, inputLoads, AnalysisResults, out double[] allResultM, out double[] allResultV, out double[] allResultP);

            // Store the joint reactions
            ResultsLib.AddMaxLLWallJointReaction(oCulvertData, CulvertModel, WallJointNodes, AnalysisResults);

            // Seven elements of eleven segments each, read from the flat arrays at (element − 1) ×
            // 11 + segment. The deflection check is repeated for each element; only the first call
            // in a solve can update, since later calls compare against the value it stored.
            for (int iCulvertElement = 1; iCulvertElement <= 7; iCulvertElement++)
            {
                // Determine if the maximum deflection occurs at the centerline
                bMaxDefl |= StoreDeflections(oCulvertData, oAnalysis, CulvertModel, MemberLocations, AnalysisResults);

                for (int iCulvertSegment = 0; iCulvertSegment < 11; iCulvertSegment++)
                {
                    // Flat index base for this element.
                    var cnt1 = (iCulvertElement - 1) * 11;
                    // checked affects only the integer index sum; the double-to-float conversion
                    // does not throw.
                    checked
                    {
                        m_rTempCulvertM[iCulvertElement - 1, iCulvertSegment] = (float)allResultM[cnt1 + iCulvertSegment];
                    }
                    checked
                    {
                        m_rTempCulvertV[iCulvertElement - 1, iCulvertSegment] = (float)allResultV[cnt1 + iCulvertSegment];
                    }

                    // These are standard "BOOK" method analysis results where the positives and negatives are taken individually
                    if (eResultsStorage == ResultsStorageTypes.Both)
                    {
                        // Elements 4 and 7 have moment and shear flipped before comparison; the
                        // temporary arrays keep the unflipped values.
                        if (iCulvertElement == 4 || iCulvertElement == 7)
                        {
                            allResultV[cnt1 + iCulvertSegment] = -allResultV[cnt1 + iCulvertSegment];
                            allResultM[cnt1 + iCulvertSegment] = -allResultM[cnt1 + iCulvertSegment];
                        }

                        // The moment scaled by 12 is compared with the stored positive envelope,
                        // and a larger value replaces it.
                        if (CMathLib.LESS_THAN((double)m_rMPosCulvert[iCulvertElement - 1, iCulvertSegment], allResultM[cnt1 + iCulvertSegment] * 12))
                        {
                            m_rMPosCulvert[iCulvertElement - 1, iCulvertSegment] = (float)(allResultM[cnt1 + iCulvertSegment] * 12);
                            // Only elements 2 and 5 feed the overall extremes and the flags.
                            if (iCulvertElement == 2 || iCulvertElement == 5)
                            {
                                if (CMathLib.GREATER_THAN(m_rMPosCulvert[iCulvertElement - 1, iCulvertSegment], m_rMaxPosCulvertMom))
                                {
                                    m_rMaxPosCulvertMom = m_rMPosCulvert[iCulvertElement - 1, iCulvertSegment];
                                    bMaxPosMom = true;
                                }
                            }
                        }

                        // Axial values are stored with the sign reversed.
                        if (CMathLib.LESS_THAN((double)m_rPPosCulvert[iCulvertElement - 1, iCulvertSegment], -allResultP[cnt1 + iCulvertSegment]))
                            m_rPPosCulvert[iCulvertElement - 1, iCulvertSegment] = (float)-allResultP[cnt1 + iCulvertSegment];

                        if (CMathLib.LESS_THAN((double)m_rVPosCulvert[iCulvertElement - 1, iCulvertSegment], allResultV[cnt1 + iCulvertSegment]))
                        {
                            m_rVPosCulvert[iCulvertElement - 1, iCulvertSegment] = (float)allResultV[cnt1 + iCulvertSegment];
                            if (iCulvertElement == 2 || iCulvertElement == 5)
                            {
                                if (CMathLib.GREATER_THAN(m_rVPosCulvert[iCulvertElement - 1, iCulvertSegment], m_rMaxPosCulvertShr))
                                {
                                    m_rMaxPosCulvertShr = m_rVPosCulvert[iCulvertElement - 1, iCulvertSegment];
                                    bMaxPosShr = true;
                                }
                            }
                        }

                        // The negative envelope keeps the smallest scaled moment.
                        if (CMathLib.GREATER_THAN((double)m_rMNegCulvert[iCulvertElement - 1, iCulvertSegment], allResultM[cnt1 + iCulvertSegment] * 12))
                        {
                            m_rMNegCulvert[iCulvertElement - 1, iCulvertSegment] = (float)(allResultM[cnt1 + iCulvertSegment] * 12);
                            if (iCulvertElement == 2 || iCulvertElement == 5)
                            {
                                if (CMathLib.LESS_THAN(m_rMNegCulvert[iCulvertElement - 1, iCulvertSegment], m_rMaxNegCulvertMom))
                                {
                                    m_rMaxNegCulvertMom = m_rMNegCulvert[iCulvertElement - 1, iCulvertSegment];
                                    bMaxNegMom = true;
                                }
                            }
                        }

                        // The smallest reversed axial value goes to the negative envelope.
                        if (CMathLib.GREATER_THAN((double)m_rPNegCulvert[iCulvertElement - 1, iCulvertSegment], -allResultP[cnt1 + iCulvertSegment]))
                            m_rPNegCulvert[iCulvertElement - 1, iCulvertSegment] = (float)-allResultP[cnt1 + iCulvertSegment];

                        if (CMathLib.GREATER_THAN((double)m_rVNegCulvert[iCulvertElement - 1, iCulvertSegment], allResultV[cnt1 + iCulvertSegment]))
                        {
                            m_rVNegCulvert[iCulvertElement - 1, iCulvertSegment] = (float)allResultV[cnt1 + iCulvertSegment];
                            if (iCulvertElement == 2 || iCulvertElement == 5)
                            {
                                if (CMathLib.LESS_THAN(m_rVNegCulvert[iCulvertElement - 1, iCulvertSegment], m_rMaxNegCulvertShr))
                                {
                                    m_rMaxNegCulvertShr = m_rVNegCulvert[iCulvertElement - 1, iCulvertSegment];
                                    bMaxNegShr = true;
                                }
                            }
                        }
                    }

                    // Positive and negative condition envelopes, stored per truck direction
                    if (eResultsStorage == ResultsStorageTypes.Positive)
                    {
                        // Positive mode: moment and shear update only the positive envelopes.
                        // Axial for elements 4 and 7 goes to the negative axial envelope, and for
                        // the others to the positive one.
                        if (iCulvertElement == 4 || iCulvertElement == 7)
                        {
                            allResultM[cnt1 + iCulvertSegment] = -allResultM[cnt1 + iCulvertSegment];
                            allResultV[cnt1 + iCulvertSegment] = -allResultV[cnt1 + iCulvertSegment];
                        }

                        if (CMathLib.LESS_THAN((double)m_rMPosCulvert[iCulvertElement - 1, iCulvertSegment], allResultM[cnt1 + iCulvertSegment] * 12))
                        {
                            m_rMPosCulvert[iCulvertElement - 1, iCulvertSegment] = (float)(allResultM[cnt1 + iCulvertSegment] * 12);
                            if (iCulvertElement == 2 || iCulvertElement == 5)
                            {
                                if (CMathLib.GREATER_THAN(m_rMPosCulvert[iCulvertElement - 1, iCulvertSegment], m_rMaxPosCulvertMom))
                                {
                                    m_rMaxPosCulvertMom = m_rMPosCulvert[iCulvertElement - 1, iCulvertSegment];
                                    bMaxPosMom = true;
                                }
                            }
                        }

                        if (iCulvertElement == 4 || iCulvertElement == 7)
                        {
                            if (CMathLib.GREATER_THAN((double)m_rPNegCulvert[iCulvertElement - 1, iCulvertSegment], -allResultP[cnt1 + iCulvertSegment]))
                                m_rPNegCulvert[iCulvertElement - 1, iCulvertSegment] = (float)-allResultP[cnt1 + iCulvertSegment];
                        }
                        else
                        {
                            if (CMathLib.LESS_THAN((double)m_rPPosCulvert[iCulvertElement - 1, iCulvertSegment], -allResultP[cnt1 + iCulvertSegment]))
                                m_rPPosCulvert[iCulvertElement - 1, iCulvertSegment] = (float)-allResultP[cnt1 + iCulvertSegment];
                        }

                        if (CMathLib.LESS_THAN((double)m_rVPosCulvert[iCulvertElement - 1, iCulvertSegment], allResultV[cnt1 + iCulvertSegment]))
                        {
                            m_rVPosCulvert[iCulvertElement - 1, iCulvertSegment] = (float)allResultV[cnt1 + iCulvertSegment];
                            if (iCulvertElement == 2 || iCulvertElement == 5)
                            {
                                if (CMathLib.GREATER_THAN(m_rVPosCulvert[iCulvertElement - 1, iCulvertSegment], m_rMaxPosCulvertShr))
                                {
                                    m_rMaxPosCulvertShr = m_rVPosCulvert[iCulvertElement - 1, iCulvertSegment];
                                    bMaxPosShr = true;
                                }
                            }
                        }
                    }
                    else if (eResultsStorage == ResultsStorageTypes.Negative)
                    {
                        // Negative mode mirrors positive mode.
                        if (iCulvertElement == 4 || iCulvertElement == 7)
                        {
                            allResultM[cnt1 + iCulvertSegment] = -allResultM[cnt1 + iCulvertSegment];
                            allResultV[cnt1 + iCulvertSegment] = -allResultV[cnt1 + iCulvertSegment];
                        }

                        if (CMathLib.GREATER_THAN((double)m_rMNegCulvert[iCulvertElement - 1, iCulvertSegment], allResultM[cnt1 + iCulvertSegment] * 12))
                        {
                            m_rMNegCulvert[iCulvertElement - 1, iCulvertSegment] = (float)(allResultM[cnt1 + iCulvertSegment] * 12);
                            if (iCulvertElement == 2 || iCulvertElement == 5)
                            {
                                if (CMathLib.LESS_THAN(m_rMNegCulvert[iCulvertElement - 1, iCulvertSegment], m_rMaxNegCulvertMom))
                                {
                                    m_rMaxNegCulvertMom = m_rMNegCulvert[iCulvertElement - 1, iCulvertSegment];
                                    bMaxNegMom = true;
                                }
                            }
                        }

                        // The axial side is swapped for elements 4 and 7, as in positive mode.
                        if (iCulvertElement == 4 || iCulvertElement == 7)
                        {
                            if (CMathLib.LESS_THAN((double)m_rPPosCulvert[iCulvertElement - 1, iCulvertSegment], -allResultP[cnt1 + iCulvertSegment]))
                                m_rPPosCulvert[iCulvertElement - 1, iCulvertSegment] = (float)-allResultP[cnt1 + iCulvertSegment];
                        }
                        else
                        {
                            if (CMathLib.GREATER_THAN((double)m_rPNegCulvert[iCulvertElement - 1, iCulvertSegment], -allResultP[cnt1 + iCulvertSegment]))
                                m_rPNegCulvert[iCulvertElement - 1, iCulvertSegment] = (float)-allResultP[cnt1 + iCulvertSegment];
                        }

                        if (CMathLib.GREATER_THAN((double)m_rVNegCulvert[iCulvertElement - 1, iCulvertSegment], allResultV[cnt1 + iCulvertSegment]))
                        {
                            m_rVNegCulvert[iCulvertElement - 1, iCulvertSegment] = (float)allResultV[cnt1 + iCulvertSegment];
                            if (iCulvertElement == 2 || iCulvertElement == 5)
                            {
                                if (CMathLib.LESS_THAN(m_rVNegCulvert[iCulvertElement - 1, iCulvertSegment], m_rMaxNegCulvertShr))
                                {
                                    m_rMaxNegCulvertShr = m_rVNegCulvert[iCulvertElement - 1, iCulvertSegment];
                                    bMaxNegShr = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tracks the largest absolute displacement at the mid top slab node in m_rDeflCulvert[1].
        /// Returns true when it also exceeds m_rMaxDeflCulvert, which then takes the new value.
        /// Returns false when the deflection check is off.
        /// </summary>
        private bool StoreDeflections(CulvertProject oCulvertData, CCulvertAnalysis oAnalysis, InputData Model, Dictionary<MemberType, List<int>> MemberLocations, StaticOutput AnalysisResults)
        {
            if (oAnalysis.gv.Analysis.bDeflectionCheckReqd)
            {
                // Now get the deflections
                int nI = SolmeVan.Structural_Model.BuildModel.WhatNodeIsMidTopSlab(oAnalysis, Model, oCulvertData.ClearSpan, oCulvertData.NumberOfBoxes, MemberLocations[MemberType.TopSlab]);
                // Second displacement column, the same column that loads are applied in.
                double AxDisp = AnalysisResults.Displacement[nI, 1];

                // Example: stored 0.10 and a new −0.12: 0.12 replaces it, and with a run maximum
                // of 0.11 the method returns true.
                if (Math.Abs(AxDisp) > m_rDeflCulvert[1])
                {
                    m_rDeflCulvert[1] = (float)Math.Abs(AxDisp);
                    if (m_rDeflCulvert[1] > m_rMaxDeflCulvert)
                    {
                        m_rMaxDeflCulvert = m_rDeflCulvert[1];
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the same-sign parts of one lane patch's results into the envelope arrays. Over all
        /// patches, the positive arrays then sum every positive contribution and the negative
        /// arrays every negative one. Deflection at element 2, segment 5, is added only for
        /// single-cell culverts.
        /// </summary>
        private void StoreResultsLaneLoadCulvert(InputData CulvertModel, AnalysisStaticLoads inputLoads, StaticOutput AnalysisResults, CulvertProject oCulvertData, CCulvertAnalysis oAnalysis,
            BottomSlabSupportTypes BottomSlab, ResultsStorageTypes eResultsStorage, int nElems, int nCells, Dictionary<MemberType, List<int>> MemberLocations)
        {
            // Check on horizontal movement for single cell culverts on pinned supports
            if (oCulvertData.NumberOfBoxes == 1 && oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab && oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports)
            {
                // Same sway tracker as for trucks, kept separately for lane loads.
                if (Math.Abs(AnalysisResults.Displacement[0, 0]) > Math.Abs(m_rMaxHorizMoveLane))
                    m_rMaxHorizMoveLane = (float)AnalysisResults.Displacement[0, 0];
            }

            // Results are stored in kips/ft!
            double[] allResultM = new double[77];
            double[] allResultV = new double[77];
            double[] allResultP = new double[77];

            // The 77-entry arrays allocated above are replaced by the out arguments.
            PostProcessingResults.StoreIntermediateResults(oCulvertData, oAnalysis, CulvertModel, oAnalysis.gv.Analysis.bDeflectionCheckReqd, inputLoads, AnalysisResults, out allResultM, out allResultV, out allResultP);

            for (int iCulvertElement = 1; iCulvertElement <= 7; iCulvertElement++)
            {
                for (int iCulvertSegment = 0; iCulvertSegment < 11; iCulvertSegment++)
                {
                    var cnt1 = (iCulvertElement - 1) * 11;
                    // Axial with the sign reversed, matching the truck storage.
                    var nI = -allResultP[cnt1 + iCulvertSegment];
                    var rI = 0.0;

                    // Determine the deflection at the centerline
                    int nJ = SolmeVan.Structural_Model.BuildModel.WhatNodeIsMidTopSlab(oAnalysis, CulvertModel, oCulvertData.ClearSpan, oCulvertData.NumberOfBoxes, MemberLocations[MemberType.TopSlab]);
                    // The displacement is read only when the deflection check is on; otherwise rI
                    // stays 0 and adds nothing.
                    if (oAnalysis.gv.Analysis.bDeflectionCheckReqd)
                        rI = AnalysisResults.Displacement[nJ, 1];

                    // Flip the sign of forces back if negative moment placed back on member
                    if (iCulvertElement == 4 || iCulvertElement == 7)
                    {
                        allResultV[cnt1 + iCulvertSegment] = -allResultV[cnt1 + iCulvertSegment];
                        allResultM[cnt1 + iCulvertSegment] = -allResultM[cnt1 + iCulvertSegment];
                    }

                    // Store the results per train direction
                    if (eResultsStorage == ResultsStorageTypes.Both || eResultsStorage == ResultsStorageTypes.Positive)
                    {
                        // Example: results of 2.0 and −1.5 at one segment from two patches add 2.0
                        // to the positive envelope and −1.5 to the negative one.
                        if ((allResultM[cnt1 + iCulvertSegment]) * 12 > 0)
                            m_rMPosCulvert[iCulvertElement - 1, iCulvertSegment] += (float)(allResultM[cnt1 + iCulvertSegment] * 12);

                        // Positive parts of the reversed axial add to the positive envelope.
                        if (nI > 0)
                            m_rPPosCulvert[iCulvertElement - 1, iCulvertSegment] += (float)nI;

                        if (allResultV[cnt1 + iCulvertSegment] > 0)
                        {
                            m_rVPosCulvert[iCulvertElement - 1, iCulvertSegment] += (float)allResultV[cnt1 + iCulvertSegment];
                        }
                        // Apply deflection to output
                        if (nCells == 1 && iCulvertElement == 2 && iCulvertSegment == 5)
                        {
                            // Positive deflections accumulate in slot 0, the element index minus
                            // 2.
                            if (rI > 0)
                                m_rDeflCulvert[iCulvertElement - 2] += (float)rI;
                        }
                    }

                    if (eResultsStorage == ResultsStorageTypes.Both || eResultsStorage == ResultsStorageTypes.Negative)
                    {
                        // Negative parts add to the negative envelopes.
                        if ((allResultM[cnt1 + iCulvertSegment]) * 12 < 0)
                            m_rMNegCulvert[iCulvertElement - 1, iCulvertSegment] += (float)(allResultM[cnt1 + iCulvertSegment] * 12);

                        if (nI < 0)
                            m_rPNegCulvert[iCulvertElement - 1, iCulvertSegment] += (float)nI;

                        if (allResultV[cnt1 + iCulvertSegment] < 0)
                        {
                            m_rVNegCulvert[iCulvertElement - 1, iCulvertSegment] += (float)allResultV[cnt1 + iCulvertSegment];
                        }
                        // Apply deflection to output
                        if (nCells == 1 && iCulvertElement == 2 && iCulvertSegment == 5)
                        {
                            // Negative deflections accumulate in slot 1, the slot StoreDeflections
                            // also uses for truck deflections.
                            if (rI < 0)
                                m_rDeflCulvert[iCulvertElement - 1] += (float)rI;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes springs found in tension and solves again, recursing until none are in tension
        /// or removing them would leave no springs. Returns the final results. The caller's inputs
        /// are deep-copied, so only the copy loses springs.
        /// </summary>
        private SAC2.StaticOutput RemoveTensionSprings(SAC2.InputData CulvertInputs, SAC2.StaticOutput Results, SAC2.AnalysisStaticLoads Loads)
        {
            // Locs lists the identifiers of springs in tension.
            var Locs = SolmeVan.Structural_Model.Restraints.SpringsInTension(Results, CulvertInputs);
            var totalSpr = Locs.Count;
            var modSprNum = CulvertInputs.restraints.Uncoupled_Spring.GetLength(0);
            // With no tension springs, the results come back unchanged.
            if (totalSpr > 0)
            {
                // At least one spring must remain; otherwise the results are returned as they are.
                if (modSprNum > totalSpr)
                {
                    // Make a copy of inputs so original is not destroyed
                    SAC2.InputData CulvertInputsWithRemovedSprings = CopyExtensions.DeepCopy(CulvertInputs);
                    // Row indices of the springs to drop.
                    var SprLocsToRemove = new List<int>();

                    // Find location of spring in uncoupled spring array
                    foreach (var rel in Locs)
                    {
                        // Finds the row whose column 0 holds the spring's identifier.
                        for (int spr = 0; spr < modSprNum; spr++)
                        {
                            if (CulvertInputsWithRemovedSprings.restraints.Uncoupled_Spring[spr, 0] == rel)
                            {
                                SprLocsToRemove.Add(spr);
                                break;
                            }
                        }
                    }

                    int c = 0;
                    // Example: 10 springs with 3 in tension leave a 7-row array.
                    var newSprNum = modSprNum - totalSpr;
                    // The new array is sized for the surviving springs, with 7 columns per row.
                    CulvertInputsWithRemovedSprings.restraints.Uncoupled_Spring = new double[newSprNum, 7];
                    // Copies the kept rows, in order, from the original inputs.
                    for (int iTot = 0; iTot < modSprNum; iTot++)
                    {
                        if (!SprLocsToRemove.Contains(iTot))
                        {
                            for (int nc = 0; nc < 7; nc++)
                                CulvertInputsWithRemovedSprings.restraints.Uncoupled_Spring[c, nc] = CulvertInputs.restraints.Uncoupled_Spring[iTot, nc];

                            c++;
                        }
                    }

                    var Model = new AnalysisModel();
                    // The model is rebuilt from the reduced inputs before solving again.
                    SAC.ThreeD_Frame_Build_AnalysisModel(CulvertInputsWithRemovedSprings, ref Model);
                    Results = SAC.ThreeD_Frame_Static_Analysis(CulvertInputsWithRemovedSprings, Loads, Model);

                    // New tension may appear after the removal, so the check repeats on the
                    // reduced model.
                    Results = RemoveTensionSprings(CulvertInputsWithRemovedSprings, Results, Loads);
                }
            }

            // Returns the last results computed.
            return Results;
        }
    }
}
