/*
 * Turns frame-analysis output into shear, moment and axial force diagrams for members numbered 1
 * to 7, then packs them into flat arrays. For each member group, CalculateIntermediateResults or
 * CalculateNonSymmetricIntermediateResults gets the analysis members and evaluation points from
 * BuildModel. ShearAndMoment then rebuilds each analysis member's diagrams from its start forces
 * plus the applied loads that FindMemberLoads collects. Local positions are mapped to positions
 * along the group, so each group's lists run in group order. DeleteInvalidPoints trims every list
 * back to the even grid k/nPts. The Store methods then copy those grid values into arrays with 11
 * or 12 slots per member, or keep a max/min envelope over several chords.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace SolmeVan
{
    internal class PostProcessingResults
    {
        #region Methods for removing extra points added to diagrams for eccentricities
        /// <summary>
        /// Walks each list and drops any point whose location is not ipt/nPts within 1e-10, then
        /// decrements ipt so the next point is tested against the same grid slot. With nPts 10 and
        /// locations 0, 0.1, 0.15, 0.2, the 0.15 point fails the 0.2 test and is removed, then 0.2
        /// passes. The grid points must already be present in ascending order: if one is missing,
        /// every later point fails its test and is removed.
        /// </summary>
        public static void DeleteInvalidPoints(double nPts, ref Dictionary<int, List<double[]>> Shear, ref Dictionary<int, List<double[]>> Moment)
        {

            // Only member keys 1 to 7 are visited; a key absent from Shear is skipped, and any key
            // outside that range is left untouched.
            for (int SACmem = 1; SACmem <= 7; SACmem++)
            {
                if (Shear.ContainsKey(SACmem))
                {
                    var Vpts = Shear[SACmem];
                    // Shear decides which members are processed, so Moment must hold every key
                    // that Shear holds or this lookup throws.
                    var Mpts = Moment[SACmem];
                    for (int ipt = 0; ipt < Vpts.Count(); ipt++)
                        if (Math.Abs(Vpts[ipt][0] - ipt * (1.0 / nPts)) > 1E-10)
                        { Vpts.RemoveAt(ipt); ipt--; }

                    // Moment points are trimmed by their own locations, independently of the shear
                    // list.
                    for (int ipt = 0; ipt < Mpts.Count(); ipt++)
                        if (Math.Abs(Mpts[ipt][0] - ipt * (1.0 / nPts)) > 1E-10)
                        { Mpts.RemoveAt(ipt); ipt--; }

                }
            }
        }

        /// <summary>
        /// Applies the same trimming as the single-list overload to every chord list of a member.
        /// Moment[SACmem] must have at least as many lists as Shear[SACmem].
        /// </summary>
        public static void DeleteInvalidPoints(double nPts, ref Dictionary<int, List<List<double[]>>> Shear, ref Dictionary<int, List<List<double[]>>> Moment)
        {

            for (int SACmem = 1; SACmem <= 7; SACmem++)
            {
                if (Shear.ContainsKey(SACmem))
                {
                    for (int i = 0; i < Shear[SACmem].Count; i++)
                    {
                        var Vpts = Shear[SACmem][i];
                        var Mpts = Moment[SACmem][i];
                        for (int ipt = 0; ipt < Vpts.Count(); ipt++)
                            if (Math.Abs(Vpts[ipt][0] - ipt * (1.0 / nPts)) > 1E-10)
                            { Vpts.RemoveAt(ipt); ipt--; }

                        for (int ipt = 0; ipt < Mpts.Count(); ipt++)
                            if (Math.Abs(Mpts[ipt][0] - ipt * (1.0 / nPts)) > 1E-10)
                            { Mpts.RemoveAt(ipt); ipt--; }
                    }
                }
            }
        }
        #endregion

        #region Store Intermediate Results in 1D array 
        /// <summary>
        /// Builds the diagrams with 10 intervals and trims them to the 11 grid points 0, 0.1, ...,
        /// 1.0. Each member is stored at index (SACmem - 1) * 11 + ipt, so member 3 at point 4
        /// lands in slot 26. Slots of members with no diagram stay zero.
        /// </summary>
        public static void StoreIntermediateResults(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis,
                   SAC2.InputData CulvertModel, bool DeflectionCheck,
                   SAC2.AnalysisStaticLoads inputLoads, SAC2.StaticOutput Results,
                   out double[] rMResults,
                   out double[] rVResults,
                   out double[] rPResults)
                {
            // 77 slots are 7 members times 11 grid points.
            rMResults = new double[77];
            rVResults = new double[77];
            rPResults = new double[77];

            double[] AxialForces;
            Dictionary<int, List<double[]>> Shear;
            Dictionary<int, List<double[]>> Moment;
            CalculateIntermediateResults(10, CulvertData, CulvertAnalysis, CulvertModel, DeflectionCheck, inputLoads, Results, out AxialForces, out Shear, out Moment);
            DeleteInvalidPoints(10.0, ref Shear, ref Moment);

            for (int SACmem = 1; SACmem <= 7; SACmem++)
            {
                if (Shear.ContainsKey(SACmem))
                {
                    // Indexes 0 to 10 are read, so each trimmed list must keep at least 11 points
                    // or the lookup throws.
                    for (int ipt = 0; ipt < 11; ipt++)
                    {
                        rVResults[(SACmem - 1) * 11 + ipt] = Shear[SACmem][ipt][1];
                        rMResults[(SACmem - 1) * 11 + ipt] = Moment[SACmem][ipt][1];
                        // Axial force is a single value per member, negated and repeated at all 11
                        // points.
                        rPResults[(SACmem - 1) * 11 + ipt] = -1.0 * AxialForces[SACmem - 1];
                    }
                }
            }
        }
        /// <summary>
        /// Same pipeline with 12 intervals, giving 13 grid points per member. Point 0 at the member
        /// start is skipped, and points 1 to 12 fill 12 slots at ipt - 1 + (SACmem - 1) * 12, so
        /// member 2 point 1 lands in slot 12. The deflection flag passed on to the model builder is
        /// false in this method.
        /// </summary>
        public static void StoreIntermediateResults_InvertedThreeSidedLL(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis,
            SAC2.InputData CulvertModel, SAC2.AnalysisStaticLoads inputLoads, SAC2.StaticOutput Results, BottomSlabSupportTypes BottomSlab,
            out double[] rMResults,
            out double[] rVResults,
            out double[] rPResults)
        {
            // 84 slots are 7 members times 12 stored points.
            rMResults = new double[84];
            rVResults = new double[84];
            rPResults = new double[84];

            Dictionary<int, List<double[]>> Shear = new Dictionary<int, List<double[]>>();
            Dictionary<int, List<double[]>> Moment = new Dictionary<int, List<double[]>>();
            double[] AxialForces;
            CalculateIntermediateResults(12, CulvertData, CulvertAnalysis, CulvertModel, false, inputLoads, Results, out AxialForces, out Shear, out Moment);

            DeleteInvalidPoints(12.0, ref Shear, ref Moment);

            for (int SACmem = 1; SACmem <= 7; SACmem++)
            {
                if (Shear.ContainsKey(SACmem))
                {
                    // Index 12 is read, so each trimmed list needs at least 13 points.
                    for (int ipt = 1; ipt < 13; ipt++)
                    {
                        rVResults[ipt - 1 + (SACmem - 1) * 12] = Shear[SACmem][ipt][1];
                        rMResults[ipt - 1 + (SACmem - 1) * 12] = Moment[SACmem][ipt][1];
                        rPResults[ipt - 1 + (SACmem - 1) * 12] = -1.0 * AxialForces[SACmem - 1];
                    }
                }
            }
        }

        /// <summary>
        /// Builds per-chord diagrams with 10 intervals and records, at each of the 11 grid points
        /// of each member, the largest and smallest value seen over all chords of that member.
        /// Because the arrays start at zero, Pos values never fall below zero and Neg values never
        /// rise above it. A point where every chord is positive therefore leaves its Neg slot at 0.
        /// The slot index is (SACmem - 1) * 11 + ipt, as in StoreIntermediateResults.
        /// </summary>
        public static void StoreIntermediateResultsForNonSymmetricLoad(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis,
            SAC2.InputData CulvertModel, SAC2.AnalysisStaticLoads inputLoads, SAC2.StaticOutput Results, BottomSlabSupportTypes BottomSlab,
            out double[] rMResultsPos,
            out double[] rMResultsNeg,
            out double[] rVResultsPos,
            out double[] rVResultsNeg,
            out double[] rPResultsPos,
            out double[] rPResultsNeg,
            int nCells, bool midspanNode)
        {
            rMResultsPos = new double[77];
            rVResultsPos = new double[77];
            rPResultsPos = new double[77];

            rMResultsNeg = new double[77];
            rVResultsNeg = new double[77];
            rPResultsNeg = new double[77];

            Dictionary<int, List<List<double[]>>> Shear;
            Dictionary<int, List<List<double[]>>> Moment;
            Dictionary<int, List<List<double[]>>> AxialForces;
            CalculateNonSymmetricIntermediateResults(10, CulvertData, CulvertAnalysis, CulvertModel, false, inputLoads, Results, out AxialForces, out Shear, out Moment);
            DeleteInvalidPoints(10.0, ref Shear, ref Moment);
            // AxialForces fills both parameters, so each axial list is trimmed by its own
            // locations; the second pass then sees the list already trimmed.
            DeleteInvalidPoints(10.0, ref AxialForces, ref AxialForces);

            for (int SACmem = 1; SACmem <= 7; SACmem++)
            {
                if (Shear.ContainsKey(SACmem))
                {
                    // Every chord of a member folds into the same 11 slots, so chord order does
                    // not affect the result.
                    for (int c = 0; c < Shear[SACmem].Count; c++)
                    {
                        var Vpts = Shear[SACmem][c];
                        var Mpts = Moment[SACmem][c];
                        var Ppts = AxialForces[SACmem][c];

                        for (int ipt = 0; ipt < 11; ipt++)
                        {
                            int IndexIntermediateResult = (SACmem - 1) * 11 + ipt;

                            // Store effects max and min 
                            rVResultsPos[IndexIntermediateResult] = Math.Max(rVResultsPos[IndexIntermediateResult], Vpts[ipt][1]);
                            rVResultsNeg[IndexIntermediateResult] = Math.Min(rVResultsNeg[IndexIntermediateResult], Vpts[ipt][1]);

                            rMResultsPos[IndexIntermediateResult] = Math.Max(rMResultsPos[IndexIntermediateResult], Mpts[ipt][1]);
                            rMResultsNeg[IndexIntermediateResult] = Math.Min(rMResultsNeg[IndexIntermediateResult], Mpts[ipt][1]);

                            // Axial values are negated before entering the envelope, matching the
                            // sign used for rPResults in the other Store methods.
                            rPResultsPos[IndexIntermediateResult] = Math.Max(rPResultsPos[IndexIntermediateResult], -1.0 * Ppts[ipt][1]);
                            rPResultsNeg[IndexIntermediateResult] = Math.Min(rPResultsNeg[IndexIntermediateResult], -1.0 * Ppts[ipt][1]);
                        }
                    }
                }
            }
        }
        #endregion 

        #region Methods for calculating forces related to distributed loads
        /// <summary>
        /// Compute bending moment based on the trapezoidal rule and a known end location.
        /// </summary>
        private static void BendingMoment(double length, double EndMoment, List<double[]> Shear, out List<double[]> Moment)
        {
            // The first point is placed at location 0 with EndMoment whatever Shear[0][0] holds.
            // Shear must contain at least one point, since Shear[0] is read.
            Moment = new List<double[]>();
            //Add Start
            Moment.Add(new double[] { 0, EndMoment });
            double LocalMoment = EndMoment;

            double LocationTracker = 0;
            double LocalShear = Shear[0][1];
            double LocalLocation = Shear[0][0];

            for (int i = 1; i < Shear.Count(); i++)
            {
                double newShear = Shear[i][1];
                double newLocation = Shear[i][0];

                // Locations are fractions of the member, so each step is scaled by length. Shear 2
                // and 4 at 0 and 0.5 on length 10 give dx 5 and area 15, so the moment rises by
                // 1.25 after dividing by 12, the same factor the other moment calculations here
                // use.
                double dx = (newLocation - LocalLocation) * length;
                double dArea = 0.5 * (LocalShear + newShear) * dx;
                LocationTracker += dx;

                LocalMoment += (dArea / 12.0);
                Moment.Add(new double[] { newLocation, LocalMoment });

                LocalShear = newShear;
                LocalLocation = newLocation;
            }
        }

        /// <summary>
        /// For each member group from CreateMemberMap, joins the diagrams of its analysis members,
        /// in map order, into one shear list and one moment list keyed by group id.
        /// ConvertLocatalLocationToGlobal receives each member's local location together with the
        /// group's whole member list, so the stored positions run along the group. Group ids index
        /// the seven-slot AxialForces array as ids - 1, so ids outside 1 to 7 throw.
        /// </summary>
        private static void CalculateIntermediateResults(int nPts, CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis,
           SAC2.InputData CulvertModel, bool DeflectionCheck,
           SAC2.AnalysisStaticLoads inputLoads, SAC2.StaticOutput AnalysisResults,
           out double[] AxialForces,
           out Dictionary<int, List<double[]>> ShearDiagrams,
           out Dictionary<int, List<double[]>> MomentDiagrams)
        {
            AxialForces = new double[7] { 0, 0, 0, 0, 0, 0, 0 };
            ShearDiagrams = new Dictionary<int, List<double[]>>();
            MomentDiagrams = new Dictionary<int, List<double[]>>();

            Dictionary<int, List<int>> memberMap;
            Dictionary<int, List<double>> sEvalPoints;
            // The sEvalPoints lists are handed to ShearAndMoment, which adds load boundary points
            // into them and sorts them in place, so the map's own lists change.
            SolmeVan.Structural_Model.BuildModel.CreateMemberMap(nPts, CulvertData, CulvertAnalysis, DeflectionCheck, out memberMap, out sEvalPoints);
            foreach (var idss in memberMap)
            {
                int ids = idss.Key;
                List<int> mm = idss.Value;
                List<double[]> s_i = new List<double[]>();
                List<double[]> m_i = new List<double[]>();
                foreach (int SACmem in mm)
                {
                    double Length = SolmeVan.Structural_Model.BuildModel.CalculateMemberLength(SACmem, CulvertModel);
                    List<double[]> Shear;
                    List<double[]> Moment;
                    ShearAndMoment(SACmem, Length, CulvertModel, inputLoads, AnalysisResults, sEvalPoints[SACmem], out Shear, out Moment);
                    // Shear and Moment always have equal counts and matching locations, because
                    // ShearAndMoment adds and inserts into both together. This loop relies on that
                    // when it indexes Moment by j.
                    for (int j = 0; j < Shear.Count; j++)
                    {
                        double newLocationShear = SolmeVan.Structural_Model.BuildModel.ConvertLocatalLocationToGlobal(Shear[j][0], SACmem, ids, memberMap[ids], CulvertModel);
                        double newLocationMoment = SolmeVan.Structural_Model.BuildModel.ConvertLocatalLocationToGlobal(Moment[j][0], SACmem, ids, memberMap[ids], CulvertModel);
                        s_i.Add(new double[] { newLocationShear, Shear[j][1] });
                        m_i.Add(new double[] { newLocationMoment, Moment[j][1] });
                    }
                    // Each member in the group overwrites this slot, so the group keeps the axial
                    // force of its last listed member.
                    AxialForces[ids - 1] = AnalysisResults.FElement[0, 0, SACmem];
                }
                ShearDiagrams.Add(ids, s_i);
                MomentDiagrams.Add(ids, m_i);
            }
        }

        /// <summary>
        /// Works like CalculateIntermediateResults, except each group maps to several member lists
        /// (chords). Each chord gets its own shear, moment and axial diagram, so the results are
        /// lists of lists in chord order. Axial diagrams reuse the shear locations and hold
        /// FElement[0, 0, SACmem] at every point of that member, so along a chord the axial curve
        /// is constant within each member.
        /// </summary>
        private static void CalculateNonSymmetricIntermediateResults(int nPts, CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis,
            SAC2.InputData CulvertModel, bool DeflectionCheck, SAC2.AnalysisStaticLoads inputLoads, SAC2.StaticOutput AnalysisResults,
            out Dictionary<int, List<List<double[]>>> AxialDiagrams,
            out Dictionary<int, List<List<double[]>>> ShearDiagrams,
            out Dictionary<int, List<List<double[]>>> MomentDiagrams)
        {

            AxialDiagrams = new Dictionary<int, List<List<double[]>>>();
            ShearDiagrams = new Dictionary<int, List<List<double[]>>>();
            MomentDiagrams = new Dictionary<int, List<List<double[]>>>();

            Dictionary<int, List<List<int>>> memberMap;
            Dictionary<int, List<double>> sEvalPoints;
            SolmeVan.Structural_Model.BuildModel.CreateNonSymmetricMemberMap(nPts, CulvertData, CulvertAnalysis, DeflectionCheck, out memberMap, out sEvalPoints);
            foreach (var idss in memberMap)
            {
                int ids = idss.Key;
                var chorda = idss.Value;
                List<List<double[]>> s_in = new List<List<double[]>>();
                List<List<double[]>> m_in = new List<List<double[]>>();
                List<List<double[]>> p_in = new List<List<double[]>>();

                for (int i = 0; i < chorda.Count; i++)
                {
                    List<double[]> s_i = new List<double[]>();
                    List<double[]> m_i = new List<double[]>();
                    List<double[]> p_i = new List<double[]>();
                    double ChordLength = 0;

                    foreach (int SACmem in chorda[i])
                    {
                        double Length = SolmeVan.Structural_Model.BuildModel.CalculateMemberLength(SACmem, CulvertModel);

                        ChordLength = ChordLength + Length;

                        List<double[]> Shear;
                        List<double[]> Moment;
                        ShearAndMoment(SACmem, Length, CulvertModel, inputLoads, AnalysisResults, sEvalPoints[SACmem], out Shear, out Moment);

                        for (int j = 0; j < Shear.Count; j++)
                        {
                            double newLocationShear = SolmeVan.Structural_Model.BuildModel.ConvertLocatalLocationToGlobal(Shear[j][0], SACmem, ids, memberMap[ids][i], CulvertModel);
                            double newLocationMoment = SolmeVan.Structural_Model.BuildModel.ConvertLocatalLocationToGlobal(Moment[j][0], SACmem, ids, memberMap[ids][i], CulvertModel);
                            s_i.Add(new double[] { newLocationShear, Shear[j][1] });
                            m_i.Add(new double[] { newLocationMoment, Moment[j][1] });
                            p_i.Add(new double[] { SolmeVan.Structural_Model.BuildModel.ConvertLocatalLocationToGlobal(Shear[j][0], SACmem, ids, memberMap[ids][i], CulvertModel), AnalysisResults.FElement[0, 0, SACmem] });
                        }
                    }
                    s_in.Add(s_i);
                    m_in.Add(m_i);
                    p_in.Add(p_i);
                }
                ShearDiagrams.Add(ids, s_in);
                MomentDiagrams.Add(ids, m_in);
                AxialDiagrams.Add(ids, p_in);
            }
        }

        /// <summary>
        /// Adds to the start shear v every load acting between the member start and loc, with loc
        /// and all load positions given as fractions of length. For a trapezoid x1, w1, x2, w2,
        /// only the part from x1 to min(x2, loc) counts. For x1 0.2, w1 1, x2 0.6, w2 3, loc 0.4
        /// and length 10, the slope is 5, the intensity at 0.4 is 2, dx is 2 and the shear rises by
        /// 3.
        /// </summary>
        private static double CalculateShearForce(double v, List<Load> loads, double loc, double length)
        {
            double v2 = v;
            foreach (var load in loads)
            {
                switch (load.loadType)
                {
                    case LoadType.Trapezoidal:
                        if (load.loadValues[0] < loc)
                        {
                            double x2 = Math.Min(load.loadValues[2], loc);
                            double slope = (load.loadValues[3] - load.loadValues[1]) / (load.loadValues[2] - load.loadValues[0]);
                            double effY2 = load.loadValues[1] + slope * (x2 - load.loadValues[0]);
                            double dx = (x2 - load.loadValues[0]) * length;
                            double avg_y = 0.5 * (load.loadValues[1] + effY2);
                            v2 = v2 + dx * avg_y;
                        }
                        break;
                    case LoadType.Uniform:
                        // A uniform load covers the span from 0 to loc, with no start or end
                        // position.
                        v2 = v2 + loc * length * load.loadValues[0];
                        break;
                    case LoadType.Point:
                        // A point load counts only when it lies strictly left of loc, so
                        // evaluating exactly at its position gives the value before the jump.
                        if (load.loadValues[0] < loc)
                            v2 = v2 + load.loadValues[1];
                        break;
                }
            }
            return v2;
        }

        /// <summary>
        /// Returns the shear and moment at loc, computed fresh from the start values rather than
        /// from the previous point. The start shear adds vStart times the distance to the moment.
        /// Each load then adds its resultant times its lever arm to loc. Every moment term is
        /// divided by 12 while the shear terms are not, the same factor GetElementEndReaction
        /// applies to the start moment.
        /// </summary>
        private static (double, double) CalculateShearAndMomentForce(double vStart, double mStart, List<Load> loads, double loc, double length)
        {
            double v2 = vStart;
            double m2 = mStart + (vStart * (loc * length) / 12.0);
            foreach (var load in loads)
            {
                switch (load.loadType)
                {
                    case LoadType.Trapezoidal:
                        if (load.loadValues[0] < loc)
                        {
                            double x2 = Math.Min(load.loadValues[2], loc);
                            double slope = (load.loadValues[3] - load.loadValues[1]) / (load.loadValues[2] - load.loadValues[0]);
                            double effY2 = load.loadValues[1] + slope * (x2 - load.loadValues[0]);
                            double dx = (x2 - load.loadValues[0]) * length;
                            double avg_y = 0.5 * (load.loadValues[1] + effY2);
                            v2 = v2 + dx * avg_y;

                            //Formula = x̄ = initial x-position + sum moment of area about initial position / area
                            double dA = avg_y * dx;
                            // Finds the centroid of the covered trapezoid: a rectangle of height
                            // w1 with arm dx/2, plus a triangle of height effY2 - w1 with arm
                            // 2dx/3, divided by the area. In the example with w1 1, effY2 2 and dx
                            // 2, the first moments are 2 and 4/3, and the centroid sits at 2 +
                            // 1.111 = 3.111. The arm to loc at 4 is then 0.889, so the moment
                            // rises by 2.667 / 12 = 0.222.
                            double local_x = load.loadValues[0] * length + (((load.loadValues[1] * dx * dx / 2) + (effY2 - load.loadValues[1]) * dx / 2 * 2 * dx / 3) / dA);
                            double dm = dA * ((loc * length) - local_x);
                            m2 += dm / 12.0;
                        }
                        break;
                    case LoadType.Uniform:
                        v2 = v2 + loc * length * load.loadValues[0];
                        // The uniform resultant loc*length*w acts halfway between the start and
                        // loc.
                        m2 += loc * length * load.loadValues[0] * (loc * length / 2) / 12.0;
                        break;
                    case LoadType.Point:
                        if (load.loadValues[0] < loc)
                        {
                            v2 = v2 + load.loadValues[1];
                            // The lever arm is the distance from the point load to loc, converted
                            // from a fraction to a length.
                            m2 += load.loadValues[1] * (loc - load.loadValues[0]) * length / 12.0;
                        }
                        break;
                }
            }
            return (v2, m2);
        }

        /// <summary>
        /// Solves the straight line through (x1, v1) and (x2, v2) for zero shear: shear 4 at 0.2
        /// and -2 at 0.5 give slope -20, intercept 8 and a root at 0.4. The callers here pass
        /// values of opposite sign, so v1 and v2 differ and the slope is not zero.
        /// </summary>
        private static double FindLocationOfZeroShear(double v1, double x1, double v2, double x2)
        {
            double slope = (v2 - v1) / (x2 - x1);
            double intercept = v1 - slope * x1;
            double retval = -intercept / slope;
            return retval;
        }
        #endregion

        #region Methods For Extracting member loads applied loads 
        /// <summary>
        /// Holds one applied member load with positions as fractions of the member: four values for
        /// a trapezoid (x1, w1, x2, w2), two for a point (x, P), and one intensity for a uniform
        /// load.
        /// </summary>
        private struct Load
        {
            public LoadType loadType;
            public double[] loadValues;
        }

        private enum LoadType
        {
            Trapezoidal,
            Uniform,
            Point
        }
        /// <summary>
        /// Follows a chain of index tables from the member to its load case and then to local and
        /// global load lists. A value of -1 at any level means no entry and ends that branch.
        /// Values are stored flat, four per trapezoid and two per point load, so those array
        /// lengths must be multiples of 4 and 2. Global X entries and the first uniform term have
        /// their intensities negated, while Y entries keep their sign, before all of them go into
        /// one list.
        /// </summary>
        private static List<Load> FindMemberLoads(int mem, SAC2.AnalysisStaticLoads inputLoads)
        {
            List<Load> loads = new List<Load>();

            List<double[]> XY_UDL = new List<double[]>();
            List<double[]> YY_UDL = new List<double[]>();
            List<double[]> ZZ_UDL = new List<double[]>();

            // Column 2 of the member table picks the load case row; -1 there returns an empty
            // list.
            int id_loadcase = inputLoads.Pointer[mem, 2];

            if (id_loadcase > -1)
            {
                // Column 0 of the load case row leads to local loads and column 1 to global loads;
                // each branch is checked on its own.
                int id_mem = inputLoads.mem.Pointer[id_loadcase, 0];
                if (id_mem > -1)
                {
                    int id_local = inputLoads.mem.local.Pointer[id_mem, 1];
                    if (id_local > -1)
                    {
                        int id = inputLoads.mem.local.Trapezoidal.Pointer[id_local, 1];
                        if (id > -1)
                        {
                            var localValue = inputLoads.mem.local.Trapezoidal.Y[id];
                            for (int a = 0; a < localValue.Count(); a += 4)
                            {
                                Load t;
                                t.loadType = LoadType.Trapezoidal;
                                t.loadValues = new[] { localValue[a], localValue[a + 1], localValue[a + 2], localValue[a + 3] };
                                loads.Add(t);
                            }
                        }
                    }

                    int id_localPoint = inputLoads.mem.local.Pointer[id_mem, 2];
                    if (id_localPoint > -1)
                    {
                        int id_point = inputLoads.mem.local.Point.Pointer[id_localPoint, 1];
                        if (id_point > -1)
                        {
                            var localValue = inputLoads.mem.local.Point.Y[id_point];
                            for (int a = 0; a < localValue.Count(); a += 2)
                            {
                                Load t;
                                t.loadType = LoadType.Point;
                                t.loadValues = new[] { localValue[a], localValue[a + 1] };
                                loads.Add(t);
                            }
                        }
                    }
                }

                int id_mem1 = inputLoads.mem.Pointer[id_loadcase, 1];
                if (id_mem1 > -1)
                {
                    int id_global = inputLoads.mem.global.Pointer[id_mem1, 1];
                    if (id_global > -1)
                    {
                        int id = inputLoads.mem.global.Trapezoidal.Pointer[id_global, 0];
                        if (id > -1)
                        {
                            var globalValue = inputLoads.mem.global.Trapezoidal.X[id];
                            for (int a = 0; a < globalValue.Count(); a += 4)
                            {
                                Load t;
                                // Positions are kept and only the two intensities are negated.
                                t.loadValues = new[] { globalValue[a], -globalValue[a + 1], globalValue[a + 2], -globalValue[a + 3] };
                                t.loadType = LoadType.Trapezoidal;
                                loads.Add(t);
                            }
                        }

                        id = inputLoads.mem.global.Trapezoidal.Pointer[id_global, 1];
                        if (id > -1)
                        {
                            var globalValue = inputLoads.mem.global.Trapezoidal.Y[id];
                            for (int a = 0; a < globalValue.Count(); a += 4)
                            {
                                Load t;
                                t.loadValues = new[] { globalValue[a], globalValue[a + 1], globalValue[a + 2], globalValue[a + 3] };
                                t.loadType = LoadType.Trapezoidal;
                                loads.Add(t);
                            }
                        }
                    }

                    // Added for application of eccentricty loads.
                    id_global = inputLoads.mem.global.Pointer[id_mem1, 0];
                    if (id_global > -1)
                    {
                        // Zero uniform terms are skipped, so a Uniform load is added only with a
                        // nonzero intensity.
                        if (inputLoads.mem.global.Uniform[id_global, 0] != 0)
                        {
                            Load t;
                            t.loadValues = new[] { -inputLoads.mem.global.Uniform[id_global, 0] };
                            t.loadType = LoadType.Uniform;
                            loads.Add(t);
                        }

                        if (inputLoads.mem.global.Uniform[id_global, 1] != 0)
                        {
                            Load t;
                            t.loadValues = new[] { inputLoads.mem.global.Uniform[id_global, 1] };
                            t.loadType = LoadType.Uniform;
                            loads.Add(t);
                        }
                    }

                    int id_globalPoint = inputLoads.mem.global.Pointer[id_mem1, 2];
                    if (id_globalPoint > -1)
                    {
                        int id = inputLoads.mem.global.Point.Pointer[id_globalPoint, 0];
                        if (id > -1)
                        {
                            // Point load on member in X-direction
                            var globalValue = inputLoads.mem.global.Point.X[id];
                            for (int a = 0; a < globalValue.Count(); a += 2)
                            {
                                Load t;
                                t.loadValues = new[] { globalValue[a], -globalValue[a + 1] };
                                t.loadType = LoadType.Point;
                                loads.Add(t);
                            }
                        }

                        id = inputLoads.mem.global.Point.Pointer[id_globalPoint, 1];
                        if (id > -1)
                        {
                            // Point load on member in Y-direction
                            var globalValue = inputLoads.mem.global.Point.Y[id];
                            for (int a = 0; a < globalValue.Count(); a += 2)
                            {
                                Load t;
                                t.loadValues = new[] { globalValue[a], globalValue[a + 1] };
                                t.loadType = LoadType.Point;
                                loads.Add(t);
                            }
                        }
                    }
                }
            }
            return loads;
        }

        /// <summary>
        /// Returns the start shear from FElement[1, 0, mem] and the start moment from FElement[5,
        /// 0, mem], negated and divided by 12. These two values seed every shear and moment
        /// evaluation for the member.
        /// </summary>
        private static double[] GetElementEndReaction(int mem, SAC2.StaticOutput results)
        {
            double Vend = results.FElement[1, 0, mem];
            double Mend = (-results.FElement[5, 0, mem] / 12.0); // sign convention
            double[] returnedResults = new[] { Vend, Mend };
            return returnedResults;
        }
        #endregion

        #region Calculate Shear at Eval Points
        /// <summary>
        /// Builds only the shear part of what ShearAndMoment builds and returns the start moment
        /// from GetElementEndReaction.
        /// </summary>
        private static double Shear(int SACmem, double length, SAC2.InputData Model,
            SAC2.AnalysisStaticLoads AppliedLoads,
            SAC2.StaticOutput Results, List<double> EvalPts, out List<double[]> Shear)
        {
            Shear = new List<double[]>();
            var loads = FindMemberLoads(SACmem, AppliedLoads);

            foreach (var load in loads)
            {
                switch (load.loadType)
                {
                    case LoadType.Uniform:
                        break;
                    case LoadType.Point:
                        if (!EvalPts.Contains(load.loadValues[0])) EvalPts.Add(load.loadValues[0]);
                        if (!EvalPts.Contains(load.loadValues[0] + 1e-6)) EvalPts.Add(load.loadValues[0] + 1e-6);
                        break;
                    case LoadType.Trapezoidal:
                        if (!EvalPts.Contains(load.loadValues[0])) EvalPts.Add(load.loadValues[0]);
                        if (!EvalPts.Contains(load.loadValues[2])) EvalPts.Add(load.loadValues[2]);
                        break;
                }
            }
            EvalPts.Sort();
            var EndReactions = GetElementEndReaction(SACmem, Results);
            double extVStartForce = Results.FElement[7, 0, SACmem];
            double LocalShear = EndReactions[0];
            Shear.Add(new double[] { 0, EndReactions[0] });
            for (int j = 0; j < EvalPts.Count; j++)
            {
                if (EvalPts[j] > 0)
                {
                    double LocalLocation = EvalPts[j];
                    // Each point's shear is recomputed from the start shear and all the loads, so
                    // no error builds up from point to point.
                    double newShearResult = CalculateShearForce(EndReactions[0], loads, LocalLocation, length);
                    Shear.Add(new double[] { LocalLocation, newShearResult });
                }
            }
            // Inserts a zero-shear point between neighbours of opposite sign, as ShearAndMoment
            // does, but without any moment.
            for (int j = 1; j < Shear.Count; j++)
            {
                var start = Math.Round(Shear[j - 1][1], 8);
                var end = Math.Round(Shear[j][1], 8);
                if (start * end < 0.0)
                {
                    double x1 = Shear[j - 1][0];
                    double x2 = Shear[j][0];
                    double newLocation = FindLocationOfZeroShear(start, x1, end, x2);
                    Shear.Insert(j, new double[] { newLocation, 0 });
                }
            }
            double extVEndFinalForce = Shear.Last()[1];
            double magVDif = extVEndFinalForce + extVStartForce;
            return EndReactions[1];
        }

        /// <summary>
        /// Builds a member's shear and moment diagrams at location 0, at each positive evaluation
        /// point, and at every point where the shear changes sign. Load boundaries are added to
        /// EvalPts first, so every jump and change of slope falls on a point. EvalPts is sorted in
        /// place and is the same list the caller's map holds.
        /// </summary>
        private static void ShearAndMoment(int SACmem, double length, SAC2.InputData Model, 
            SAC2.AnalysisStaticLoads AppliedLoads, 
            SAC2.StaticOutput Results, List<double> EvalPts, out List<double[]> Shear, out List<double[]> Moment)
        {
            Shear = new List<double[]>();
            Moment = new List<double[]>();

            var loads = FindMemberLoads(SACmem, AppliedLoads);

            foreach (var load in loads)
            {
                switch (load.loadType)
                {
                    case LoadType.Uniform:
                        break;
                    case LoadType.Point:
                        if (!EvalPts.Contains(load.loadValues[0])) EvalPts.Add(load.loadValues[0]);
                        // A point load is sampled at its position and 1e-6 past it, because
                        // CalculateShearAndMomentForce counts it only strictly left of loc, so the
                        // pair gives the values before and after the jump. Duplicates are checked
                        // by exact equality.
                        if (!EvalPts.Contains(load.loadValues[0]+ 1e-6)) EvalPts.Add(load.loadValues[0]+1e-6);
                        break;
                    case LoadType.Trapezoidal:
                        if (!EvalPts.Contains(load.loadValues[0])) EvalPts.Add(load.loadValues[0]);
                        if (!EvalPts.Contains(load.loadValues[2])) EvalPts.Add(load.loadValues[2]);
                        break;
                }
            }
            // Sorting after the additions keeps the diagram in ascending order, which the sign
            // test below and DeleteInvalidPoints rely on.
            EvalPts.Sort();
            var EndReactions = GetElementEndReaction(SACmem, Results);
            double extVStartForce = Results.FElement[7, 0, SACmem];
            double LocalShear = EndReactions[0];
            Shear.Add(new double[] { 0, EndReactions[0] });
            Moment.Add(new double[] { 0, EndReactions[1] });
            for (int j = 0; j < EvalPts.Count; j++)
            {
                // Zero and negative points are skipped, since location 0 has already been added
                // from the end reactions.
                if (EvalPts[j] > 0)
                {
                    double LocalLocation = EvalPts[j];
                    var newShearAndMomentResult = CalculateShearAndMomentForce(EndReactions[0], EndReactions[1], loads, LocalLocation, length);
                    Shear.Add(new double[] { LocalLocation, newShearAndMomentResult.Item1 });
                    Moment.Add(new double[] { LocalLocation, newShearAndMomentResult.Item2 });
                }
            }
            // Where adjacent shears, rounded to 8 decimals, have opposite signs, a zero-shear
            // point is inserted between them, and its moment is computed there, where the moment
            // reaches a local extreme. Rounding keeps values within 1e-8 of zero from counting as
            // a crossing. The next pass compares the inserted zero with the following point; their
            // product is 0, so no second insertion happens there.
            for (int j = 1; j < Shear.Count; j++)
            {
                var start = Math.Round(Shear[j - 1][1], 8);
                var end = Math.Round(Shear[j][1], 8);
                if (start * end < 0.0)
                {
                    double x1 = Shear[j - 1][0];
                    double x2 = Shear[j][0];
                    double newLocation = FindLocationOfZeroShear(start, x1, end, x2);
                    var newShearAndMomentResult = CalculateShearAndMomentForce(EndReactions[0], EndReactions[1], loads, newLocation, length);
                    Shear.Insert(j, new double[] { newLocation, 0 });
                    Moment.Insert(j, new double[] { newLocation, newShearAndMomentResult.Item2 });
                }
            }
            double extVEndFinalForce = Shear.Last()[1];
            double magVDif = extVEndFinalForce + extVStartForce;
        }
        #endregion
    }
}
