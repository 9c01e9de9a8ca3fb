using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan.Culvert_Loads
{
    public static class LiveLoad
    {
        /// <summary>
        /// Follows the DC pattern in DeadLoad, but with LL values. The summed vertical loads are
        /// spread over the full span as a top slab load.
        /// </summary>
        public static SAC2.AnalysisStaticLoads Apply_InvertedThreeSided(CulvertProject CulvertData, CCulvertAnalysis oAnalysis,
                                                                        SAC2.InputData Model, Dictionary<MemberType, List<int>> MemberLocations)
        {
            SAC2.AnalysisStaticLoads DL = General.AllocateInitialDataStructures(Model);
            // Adds VerticalMag once per base node. It is divided by span and 1000 below.
            double BottomSlabLoad = 0;

            // loads on the three sides of the culvert:
            if (CulvertData.InvertedLoads.LL.VerticalMag > 0 || CulvertData.InvertedLoads.LL.HorizontalMag > 0)
            {
                List<int> Nodes = SolmeVan.Structural_Model.BuildModel.GetBottomOfWallNodes_ThreeSided(Model.XYZ);
                int FirstNode = Nodes.First();
                int LastNode = Nodes.Last();

                foreach (int Node in Nodes)
                {
                    double Multiply = -1;
                    DL.NodalLoads[Node, 1] = Multiply * CulvertData.InvertedLoads.LL.VerticalMag / 1000;
                    BottomSlabLoad += CulvertData.InvertedLoads.LL.VerticalMag;
                    Multiply = DeadLoad.GetHorizontalLoadDirection(Node, FirstNode, LastNode);
                    DL.NodalLoads[Node, 0] = Multiply * CulvertData.InvertedLoads.LL.HorizontalMag / 1000;

                    // create eccentricity
                    if (Node == FirstNode || Node == LastNode)
                        DL.NodalLoads[Node, 5] = Multiply * CulvertData.InvertedLoads.LL.VerticalMag * CulvertData.InvertedLoads.LL.Eccentricity / 1000;
                }
            }
            
            // Flexible foundations get only the nodal loads.
            if (CulvertData.FoundationModel != FoundationModels.Flexible)
            {
                double TopSlabLoad = BottomSlabLoad / (oAnalysis.gv.AnalysisModel.rDesignSpan * CulvertData.NumberOfBoxes) / 1000;

                foreach (int Mem in MemberLocations[MemberType.TopSlab])
                    DL.mem.global.Uniform[Mem, 1] = -TopSlabLoad / 12;
            }

            return DL;
        }

        /// <summary>
        /// Apply a trapezoidal load to the bottom slab of the culvert.
        /// </summary>
        /// <param name="Loads"></param>
        /// <param name="Model"></param>
        /// <param name="MemberLocations"></param>
        /// <param name="LoadIndex"></param>
        public static bool Apply_TrapezoidalBottomSlabLoad(ref SAC2.AnalysisStaticLoads Loads, SAC2.InputData Model,                                                           
                                                               Dictionary<MemberType, List<int>> MemberLocations, ref int LoadIndex)
        {
            // Returns the location where the centroid of the loading occurs and the total force that has been
            // applied to the culvert
            if (!DetermineCentroidAndMagnitudeOfAppliedTrapezoidalLoad(Loads, Model, out double centroid, out double magnitude, out int slopeDirection))
                return false;

            GetGlobalTrapezoidalLoad(slopeDirection, centroid, -magnitude, GetTotalCulvertLength(Model),
                                     out double globalLoadStart, out double globalLoadEnd, out double magStart, out double magEnd);
            
            ApplyBottomSlabTrapLoad(Model, ref Loads, MemberLocations, globalLoadStart, globalLoadEnd, magStart, magEnd, ref LoadIndex);
            return true;
        }

        /// <summary>
        /// Each segment contributes its average magnitude × covered length, placed at the trapezoid
        /// centroid. Example: fractions 0.2 to 0.6 with magnitude 0.5 on a member 120 long give 24.
        /// </summary>
        private static bool DetermineCentroidAndMagnitudeOfAppliedTrapezoidalLoad(SAC2.AnalysisStaticLoads Loads, 
                                                                                  SAC2.InputData Model, 
                                                                                  out double centroid, 
                                                                                  out double magnitude, out int slopeDirection)
        {
            magnitude = 0;
            centroid = 0;
            slopeDirection = 0;

            bool retVal = false;

            for (int x = 0; x < Loads.mem.local.Trapezoidal.Y.GetLength(0); x++)
            {
                if (Loads.mem.local.Trapezoidal.Y[x] != null)
                {
                    // the member Pointer index can be used to get the row index which is the member
                    int member = WhichMemberIsThisTrapezoidalLoadOn(x, Loads);
                    // One load without a member aborts the whole computation.
                    if (member == -1)
                        return false;

                    retVal = true;

                    double memLength = GetMemberLength(Model, member, out double start, out double end);

                    // have to figure out how many trapezoidal loads exist on this member, this will be the number of [x] columns
                    for (int y = 0; y < Loads.mem.local.Trapezoidal.Y[x].Count(); y += 4)
                    {
                        // this is the width of the magnitude
                        double dx = Loads.mem.local.Trapezoidal.Y[x][y + 2] - Loads.mem.local.Trapezoidal.Y[x][y];
                        
                        // this is a running collector of the magnitude
                        double w1 = Loads.mem.local.Trapezoidal.Y[x][y + 1];
                        double w2 = Loads.mem.local.Trapezoidal.Y[x][y + 3];
                        double hyp = (w1 + w2) / 2 * dx * memLength;
                        magnitude += hyp;

                        // the only way to find the centroid is how far the load is from the start
                        // if we pretend that the hypotenuse load is at the right end of the trapezoid,
                        // it is possible to find the centroid in the x-direction from this location,
                        // then add to the location duration the centroid location adjustment.
                        // (note: it is global and not local)
                        double StartLocation = Loads.mem.local.Trapezoidal.Y[x][y] * memLength + start;
                        double EndLocation = Loads.mem.local.Trapezoidal.Y[x][y + 2] * memLength + start;
                        double Foo = (EndLocation - StartLocation) / 2 + StartLocation;
                        if (w1 + w2 != 0)
                            Foo = StartLocation + (EndLocation - StartLocation) * (w1 + 2 * w2) / (3 * (w1 + w2));

                        // so the centroid should be $ cen = \frac{ \sum cen_{xi} M_i}{\sum M_i}$
                        centroid += Foo * hyp;
                    }
                }
            }

            // scale by magnitude
            centroid = centroid / magnitude;

            // find out how slope.
            double length = GetTotalCulvertLength(Model);
            // A zero total makes the centroid NaN or infinite without throwing. A centroid within
            // 0.001 of midspan gives 0, right of it −1, left of it +1.
            if (Math.Abs(centroid - length / 2) < 0.001)
                slopeDirection = 0;
            else if (centroid > length / 2)
                slopeDirection = -1;
            else
                slopeDirection = 1;

            // return the found values
            return retVal;
        }

        /// <summary>
        /// Returns the first member row whose Pointer column 1 matches, or −1.
        /// </summary>
        private static int WhichMemberIsThisTrapezoidalLoadOn(int loadNum, SAC2.AnalysisStaticLoads Loads)
        {
            for (int x = 0; x < Loads.mem.local.Trapezoidal.Pointer.GetLength(0); x++)
            {
                if (loadNum == Loads.mem.local.Trapezoidal.Pointer[x, 1])
                    return x;
            }
            return -1;
        }

        /// <summary>
        /// The length includes any vertical run, but start and end are x only.
        /// </summary>
        private static double GetMemberLength(SAC2.InputData Model, int member, out double globalStart, out double globalEnd)
        {
            int start = Model.CON[member, 0];
            int end = Model.CON[member, 1];

            double dx = Model.XYZ[end, 0] - Model.XYZ[start, 0];
            double dy = Model.XYZ[end, 1] - Model.XYZ[start, 1];

            globalEnd = Model.XYZ[end, 0];
            globalStart = Model.XYZ[start, 0];

            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Largest node x, starting from 0, so the culvert is taken to begin at x = 0.
        /// </summary>
        private static double GetTotalCulvertLength(SAC2.InputData Model)
        {
            double length = 0;
            for (int x = 0; x < Model.XYZ.GetLength(0); x++)
            {
                length = Math.Max(length, Model.XYZ[x, 0]);
            }
            return length;
        }

        /// <summary>
        /// Members with Pointer −1 get the next LoadIndex slot. Other members have the trapezoid
        /// appended after their existing entries.
        /// </summary>
        private static void ApplyBottomSlabTrapLoad(SAC2.InputData Model, ref SAC2.AnalysisStaticLoads Loads,
                                                                 Dictionary<MemberType, List<int>> MemberLocations,
                                                                 double start, double end, double MagStart, double MagEnd,
                                                                 ref int LoadIndex)
        {
            // Get the bottom slab members
            List<int> members = MemberLocations[MemberType.BottomSlab];

            for (int x = 0; x < members.Count; x++)
            {
                int member = members[x];

                // global values, given as distance from first node is zero
                double length, globalStart, globalEnd;
                length = GetMemberLength(Model, member, out globalStart, out globalEnd);


                // find out if the load is even on part of the member.  All entries are in global coordindates.
                if (IsThisLoadOnTheMember(globalStart, globalEnd, start, end, out double globalLoadStart, out double globalLoadEnd))
                {
                    // if it is on the slab, then find the total trapezoidal load on the member in relation to the member coords
                    TrapezoidalLoadOnMember(length, start, end, MagStart, MagEnd,
                                            globalStart, globalLoadStart, globalLoadEnd,
                                            out double relStart, out double relMagStart,
                                            out double relEnd, out double relMagEnd);

                    // within the model, add the trapezoidal load onto the given member for the given loadid 
                    List<double> Out = new List<double>();
                    int LoadID = Loads.mem.local.Trapezoidal.Pointer[member, 1];
                    if (LoadID != -1)
                        Out = Loads.mem.local.Trapezoidal.Y[LoadID];
                    else
                    {
                        LoadID = LoadIndex;
                        Loads.mem.local.Trapezoidal.Pointer[member, 1] = LoadID;
                        LoadIndex++;
                    }

                    Out.Add(relStart);
                    Out.Add(relMagStart);
                    Out.Add(relEnd);
                    Out.Add(relMagEnd);

                    Loads.mem.local.Trapezoidal.Y[LoadID] = Out;
                }
            }
        }

        /// <summary>
        /// A centroid in an outer third gives a triangle peaking at that end, with base 3 ×
        /// distance and peak 2 × total / base. Example: total 12, centroid 20 gives base 60 and
        /// peak 0.4.
        /// </summary>
        private static void GetGlobalTrapezoidalLoad(int slope, double centroid, double magnitude,
                                                     double culvertLength, out double loadStart, out double loadEnd,
                                                     out double magStart, out double magEnd)
        {
            // load heavier on left side of culvert
            if (centroid < culvertLength / 3)
            {
                loadStart = 0;
                loadEnd = centroid * 3;

                double dx = loadEnd - loadStart;
                magStart = magnitude / dx * 2;
                magEnd = 0;
            }
            // heavier on right side of culvert
            else if (centroid > 2 * culvertLength / 3)
            {
                double dx = culvertLength - centroid;
                loadStart = culvertLength - dx * 3;
                loadEnd = culvertLength;

                double dy = loadEnd - loadStart;
                magStart = 0;
                magEnd = magnitude / dy * 2;
            }
            // more or less uniform load
            else
            {
                // the 2 and 6 are derived from the rule of three.
                loadStart = 0;
                loadEnd = culvertLength;

                double avg = magnitude / culvertLength;
                // A linear load from avg − dm to avg + dm has centroid offset L × dm / (6 × avg).
                // Example: L 120, total 12, centroid 70 gives ends 0.05 and 0.15. At a third point
                // this matches the triangle.
                double dm = (centroid - culvertLength / 2) * 6 * avg / culvertLength;

                magStart = avg - dm;
                magEnd = avg + dm;
            }

        }

        /// <summary>
        /// Clips the load range to the member. Ranges touching at a single point return false.
        /// </summary>
        private static bool IsThisLoadOnTheMember(double memStart, double memEnd, double loadStart, double loadEnd,
                                                                  out double globalStart, out double globalEnd)
        {
            // whole member with load
            if (loadStart <= memStart && memEnd <= loadEnd)
            {
                globalStart = memStart;
                globalEnd = memEnd;
                return true;
            }
            // left half
            else if (loadStart <= memStart && memStart < loadEnd && loadEnd < memEnd)
            {
                globalStart = memStart;
                globalEnd = loadEnd;
                return true;
            }
            // right half
            else if (memStart < loadStart && loadStart < memEnd && memEnd <= loadEnd)
            {
                globalStart = loadStart;
                globalEnd = memEnd;
                return true;
            }
            // middle half
            else if (memStart < loadStart && loadEnd < memEnd)
            {
                globalStart = loadStart;
                globalEnd = loadEnd;
                return true;
            }
            globalStart = 0;
            globalEnd = 0;
            return false;
        }

        /// <summary>
        /// The global load must have nonzero length. Example: 0.4 to 0 over 0 to 60 on a member
        /// from 40, 40 long, gives 0.133 and 0 at fractions 0 and 0.5.
        /// </summary>
        private static void TrapezoidalLoadOnMember(double memLength,
                                                    double globalLoadStart, double globalLoadEnd, double globalMagStart, double globalMagEnd,
                                                    double globalMemStart, double LoadStartOnMem, double LoadEndOnMem, 
                                                    out double relStart, out double relMagStart, out double relEnd, out double relMagEnd)
        {
            // using the equation of the line y = mx + b, the m value needs to be calculated and then the 
            // load for the specific magnitude can be calculated
            double slope = (globalMagEnd - globalMagStart) / (globalLoadEnd - globalLoadStart);
            double b = globalMagStart - slope * globalLoadStart;

            relMagStart = slope * LoadStartOnMem + b;
            relMagEnd = slope * LoadEndOnMem + b;

            // The relative values are needed later in the analysis of the loads for scaling purposes;
            // these are the local values which are given as a fraction.
            relStart = (LoadStartOnMem - globalMemStart) / memLength;
            relEnd = (LoadEndOnMem - globalMemStart) / memLength;
        }
    }
}
