/*
 * Runs the earth-pressure load cases for a culvert frame: a vertical soil case and a horizontal
 * soil case, each built as a member load set, solved with the static frame analysis and then
 * stored. Each case follows the same order: build the load set, run
 * `ThreeD_Frame_Static_Analysis`, store member results into `gv.Results`, then record base results
 * and wall-joint results in `Results`. Base results are either frame reactions or
 * flexible-foundation spring values, depending on the foundation model. `GetSoilLoads` writes the
 * top and bottom lateral intensities into `gv.Fill` as well as returning them, so the horizontal
 * case reads the same values it stores. The `vertical` flag passed to the storing helpers decides
 * whether entries are tagged EV or EH.
 */
using System.Collections.Generic;
using System.Linq;
using SAC2;
using SolmeVan.Structural_Model;
using SolmeVan.Results;
using static SolmeVan.ResultsLibrary;


namespace SolmeVan.Culvert_Loads
{
    public static class SoilLoads
    {
        /// <summary>
        /// Returns the vertical soil pressure that was applied. The returned object keeps its
        /// default magnitudes when the case is skipped or the computed load is zero.
        /// </summary>
        public static ResultsLibrary.PressureLoad RunVerticalAnalysis(CulvertProject culvertProj, CCulvertAnalysis culvertAnalysis, ref GlobalVariables gv, ref ResultsLibrary Results, InputData Model, AnalysisModel SACmodel, Dictionary<MemberType, List<int>> MemberLocations, int[] BottomOfWallNodes, List<int> WallJointNodes)
        {
            ResultsLibrary.PressureLoad SoilPressure = new PressureLoad();

            // Inverted three-sided and vertical box culverts skip the vertical case entirely,
            // leaving the `rMev`, `rVev` and `rPev` arrays in `gv.Results` untouched.
            if (culvertProj.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided && culvertProj.CulvertDesignType != CulvertDesignTypes.VerticalBox)
            {
                double rTempSlabVerticalLoad;
                // The base load is design fill depth times soil unit weight, divided by 1000.
                // AREMA adds 0.2 spread over `TrackWidth` plus depth times `SlopeFactor`. Example:
                // depth 5, weight 120 gives 0.6. With `TrackWidth` 8.5 and `SlopeFactor` 1.5, the
                // added term is 0.2/16 = 0.0125, for 0.6125.
                if (culvertProj.IsSpecificationAREMA())
                    rTempSlabVerticalLoad = (gv.Fill.rDesignFillDepth * gv.Fill.rSoilUnitWeight / 1000.0) + (0.2 / (culvertProj.TrackWidth + gv.Fill.rDesignFillDepth * culvertProj.SlopeFactor));
                else
                    rTempSlabVerticalLoad = gv.Fill.rDesignFillDepth * gv.Fill.rSoilUnitWeight / 1000.0;

                // With a zero load, no analysis runs and no reactions are recorded. Only the
                // member result arrays are reset.
                if (rTempSlabVerticalLoad != 0)
                {
                    // Apply Loads to Culvert
                    AnalysisStaticLoads VerticalAnalysisLoad = SoilLoads.ApplyVerticalLoad(Model, culvertProj, rTempSlabVerticalLoad, MemberLocations, out SoilPressure.MagnitudeStart);
                    SoilPressure.MagnitudeEnd = SoilPressure.MagnitudeStart;

                    // Analysis of Culvert
                    StructuralAnalysisCore saCore = new StructuralAnalysisCore();
                    // The structural model and `SACmodel` are shared by both soil cases; only the
                    // load set differs between runs.
                    StaticOutput AnalysisResults = saCore.ThreeD_Frame_Static_Analysis(Model, VerticalAnalysisLoad, SACmodel);

                    // Store Member Results
                    PostProcessingResults.StoreIntermediateResults(culvertProj, culvertAnalysis, Model, false, VerticalAnalysisLoad, AnalysisResults, out gv.Results.rMevUnfTenth, out gv.Results.rVevUnfTenth, out gv.Results.rPevUnfTenth);

                    // Store Reaction Forces and Displacements
                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        SoilLoads.StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, true, ref Results, ref gv);
                    else
                        SoilLoads.StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, true, ref Results);

                    // Store Joint Forces and Displacements
                    SoilLoads.StoreJointReactions(culvertProj, Model, AnalysisResults, WallJointNodes, true, ref Results, ref gv);
                }
                else
                {
                    // The arrays are replaced with fresh zero-filled ones, so the vertical earth
                    // results read as zero rather than holding earlier values.
                    gv.Results.rMevUnfTenth = new double[77];
                    gv.Results.rVevUnfTenth = new double[77];
                    gv.Results.rPevUnfTenth = new double[77];
                }
            }

            return SoilPressure;
        }

        /// <summary>
        /// Unlike the vertical case, this runs for every design type. Its member results go into
        /// the `rMsp`, `rVsp` and `rPsp` arrays.
        /// </summary>
        public static void RunHorizontalAnalysis(CulvertProject culvertProj, CCulvertAnalysis culvertAnalysis, ref GlobalVariables gv, ref ResultsLibrary Results, InputData Model, AnalysisModel SACmodel, Dictionary<MemberType, List<int>> MemberLocations, int[] BottomOfWallNodes, List<int> WallJointNodes)
        {
            double rTempTop;
            double rTempBot;
            // This call also overwrites `gv.Fill.rTopHorizSoilLoad` and `rBotHorizSoilLoad` as a
            // side effect.
            SoilLoads.GetSoilLoads(culvertProj, ref gv, out rTempTop, out rTempBot);

            // Analysis of Culvert
            StructuralAnalysisCore saCore = new StructuralAnalysisCore();
            // Bottom is passed before top here, matching the parameter order of
            // `ApplyHorizontalLoad`.
            AnalysisStaticLoads HorizontalAnalysisLoad = ApplyHorizontalLoad(culvertProj, Model, rTempBot, rTempTop, MemberLocations);
            StaticOutput AnalysisResults = saCore.ThreeD_Frame_Static_Analysis(Model, HorizontalAnalysisLoad, SACmodel);


            // Store Member Results
            PostProcessingResults.StoreIntermediateResults(culvertProj, culvertAnalysis, Model, false, HorizontalAnalysisLoad, AnalysisResults, out gv.Results.rMspUnfTenth, out gv.Results.rVspUnfTenth, out gv.Results.rPspUnfTenth);

            // Store Reaction Forces and Displacements
            if(culvertProj.FoundationModel != FoundationModels.Flexible)
                SoilLoads.StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, false, ref Results, ref gv);
            else
                SoilLoads.StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, false, ref Results);

            // Store Joint Forces and Displacements
            SoilLoads.StoreJointReactions(culvertProj, Model, AnalysisResults, WallJointNodes, false, ref Results, ref gv);
        }

        /// <summary>
        /// Used instead of frame reactions when the foundation is flexible. One spring entry is
        /// added per bottom-slab node.
        /// </summary>
        static void StoreFlexibleFoundationResults(InputData Model, CulvertProject culvertProj, StaticOutput AnalysisResults, bool vertical, ref ResultsLibrary Results)
        {
            List<double[]> BottomSlabNodes = SolmeVan.Structural_Model.BuildModel.GetBottomSlabNodes(Model);

            foreach (double[] Node in BottomSlabNodes)
            {
                // Each row from `GetBottomSlabNodes` carries the node index in element 0, and
                // element 1 is passed on with the entry. The value comes from column 1 of
                // `Reaction` for that node.
                double DisplacementResult = AnalysisResults.Reaction[(int)Node[0], 1];

                if (vertical)
                    Results.AddNewSpringForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node[1], DisplacementResult, SolmeVan.Results.FlexibleFoundation.ForceTypes.EV);
                else
                    Results.AddNewSpringForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node[1], DisplacementResult, SolmeVan.Results.FlexibleFoundation.ForceTypes.EH);
            }
        }

        /// <summary>
        /// For each base-of-wall node, two reaction entries (horizontal and vertical) and one
        /// displacement entry are added, all tagged with the load case.
        /// </summary>
        static void StoreFrameReactions(CulvertProject culvertProj, StaticOutput AnalysisResults, int[] BottomOfWallNodes, bool vertical, ref ResultsLibrary Results, ref GlobalVariables gv)
        {
            foreach (int Node in BottomOfWallNodes)
            {
                // Column 0 of `Reaction` is recorded as the horizontal force and column 1 as the
                // vertical force.
                double ForceResultX = AnalysisResults.Reaction[Node, 0];
                double ForceResultY = AnalysisResults.Reaction[Node, 1];
                // Only column 0 of `Displacement` is recorded.
                double DisplacementResult = AnalysisResults.Displacement[Node, 0];

                if (vertical)
                {
                    Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node, ForceResultX, SolmeVan.Results.ReactionForces.ForceTypes.EV, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                    Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node, ForceResultY, SolmeVan.Results.ReactionForces.ForceTypes.EV, SolmeVan.Results.ReactionForces.ForceOrientations.Vertical);
                    Results.AddNewDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, Node, DisplacementResult, SolmeVan.Results.ReactionForces.ForceTypes.EV);
                }
                else
                {
                    Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node, ForceResultX, SolmeVan.Results.ReactionForces.ForceTypes.EH, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                    Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node, ForceResultY, SolmeVan.Results.ReactionForces.ForceTypes.EH, SolmeVan.Results.ReactionForces.ForceOrientations.Vertical);
                    Results.AddNewDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, Node, DisplacementResult, SolmeVan.Results.ReactionForces.ForceTypes.EH);
                }
            }
        }

        /// <summary>
        /// `GetForcesAtWallJoint` reduces each joint to a single force and a single displacement.
        /// The force is always recorded with horizontal orientation, whichever case is running.
        /// </summary>
        static void StoreJointReactions(CulvertProject culvertProj, InputData model, StaticOutput AnalysisResults, List<int> WallJointNodes, bool vertical, ref ResultsLibrary Results, ref GlobalVariables gv)
        {
            foreach (int Node in WallJointNodes)
            {
                double ForceResult, DisplacementResult;
                SolmeVan.Structural_Model.BuildModel.GetForcesAtWallJoint(Node, model.CON, model.XYZ, AnalysisResults, out ForceResult, out DisplacementResult);

                if(vertical)
                {
                    Results.AddNewJointReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node, ForceResult, SolmeVan.Results.ReactionForces.ForceTypes.EV, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                    Results.AddNewJointDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, Node, DisplacementResult, SolmeVan.Results.ReactionForces.ForceTypes.EV);
                }
                else
                {
                    Results.AddNewJointReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node, ForceResult, SolmeVan.Results.ReactionForces.ForceTypes.EH, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                    Results.AddNewJointDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, Node, DisplacementResult, SolmeVan.Results.ReactionForces.ForceTypes.EH);
                }
            }

        }
        
        /// <summary>
        /// Builds the vertical soil load as uniform loads in global direction 1. The top slab is
        /// pushed down (negative) and the bottom slab up (positive), both at the magnitude divided
        /// by 12. Example: 0.6 becomes ±0.05.
        /// </summary>
        static AnalysisStaticLoads ApplyVerticalLoad(InputData AnalysisModel, CulvertProject culvertData, double magnitude, Dictionary<MemberType, List<int>> MemberLocations, out double BottomSlabLoad)
        {
            AnalysisStaticLoads VerticalAnalysisLoad = General.AllocateInitialDataStructures(AnalysisModel);

            List<int> TopSlabMembers = MemberLocations[MemberType.TopSlab];
            foreach (int member in TopSlabMembers)
                VerticalAnalysisLoad.mem.global.Uniform[member, 1] = -magnitude / 12;

            // On a flexible foundation the bottom slab gets no member load from this method.
            List<int> BottomSlabMembers = MemberLocations[MemberType.BottomSlab];
            //Add Load for Bottom Slab of Culvert
            if (culvertData.FoundationModel != FoundationModels.Flexible)
            {
                foreach (int member in BottomSlabMembers)
                    VerticalAnalysisLoad.mem.global.Uniform[member, 1] = magnitude / 12;
            }
            // The out value is the magnitude before division by 12, and it is set whatever the
            // foundation model.
            BottomSlabLoad = magnitude;
            return VerticalAnalysisLoad;
        }

        /// <summary>
        /// Vertical boxes take a separate uniform-load path. Every other type gets a trapezoidal
        /// load on each exterior wall.
        /// </summary>
        static AnalysisStaticLoads ApplyHorizontalLoad(CulvertProject CulvertData, InputData Model, double BottomLoad, double TopLoad, Dictionary<MemberType, List<int>> MemberLocations)
        {
            if (CulvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                return ApplyHorizontalLoad_VerticalBox(CulvertData, Model, BottomLoad, TopLoad, MemberLocations);
            else
            {
                // For inverted three-sided culverts, the top and bottom intensities are exchanged
                // before they are placed on the walls.
                if (CulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                {
                    double Temp = BottomLoad;
                    BottomLoad = TopLoad;
                    TopLoad = Temp;
                }

                AnalysisStaticLoads HorizontalAnalysisLoad = General.AllocateInitialDataStructures(Model);

                // `ymax` is the y coordinate of the start node of the first top-slab member. Each
                // wall's loads are computed against it.
                double ymax = Model.XYZ[Model.CON[MemberLocations[MemberType.TopSlab].First(), 0], 1];

                foreach (int member in MemberLocations[MemberType.ExtWall])
                {
                    // For each wall, the y coordinates of its start node (`ymin`) and end node
                    // (`lowerSoilLoad`) are passed with `ymax` and the two intensities.
                    // `CalculateVerticalLoadOnMember` then returns the intensities at the wall's
                    // two ends.
                    double ymin = Model.XYZ[Model.CON[member, 0], 1];
                    double lowerSoilLoad = Model.XYZ[Model.CON[member, 1], 1];

                    double rTopHorizSoilLoad, rBotHorizSoilLoad;
                    General.CalculateVerticalLoadOnMember(ymax, ymin, lowerSoilLoad, TopLoad, BottomLoad, out rTopHorizSoilLoad, out rBotHorizSoilLoad);

                    // Walls whose start node has a positive x coordinate are loaded toward
                    // negative x. All other walls are loaded toward positive x.
                    double LoadDirection = 1;
                    if (Model.XYZ[Model.CON[member, 0], 0] > 0)
                        LoadDirection = -1;

                    // The list holds position, value, position, value, with positions 0 and 1 and
                    // each value divided by 12. Example: top 0.27 and bottom 0.63 give 0, 0.0225,
                    // 1, 0.0525.
                    List<double> LoadTrapezoid = new List<double>();

                    LoadTrapezoid.Add(0);
                    LoadTrapezoid.Add(LoadDirection * rTopHorizSoilLoad / 12);
                    LoadTrapezoid.Add(1);
                    LoadTrapezoid.Add(LoadDirection * rBotHorizSoilLoad / 12);

                    // The trapezoid is stored under the member index, and `Pointer` row `member`
                    // is set to the same index.
                    HorizontalAnalysisLoad.mem.global.Trapezoidal.X[member] = LoadTrapezoid;
                    HorizontalAnalysisLoad.mem.global.Trapezoidal.Pointer[member, 0] = member;
                }
                return HorizontalAnalysisLoad;
            }
        }

        /// <summary>
        /// Vertical boxes get uniform loads only, all at `BottomLoad` divided by 12. `GetSoilLoads`
        /// sets equal top and bottom values for this design type.
        /// </summary>
        static AnalysisStaticLoads ApplyHorizontalLoad_VerticalBox(CulvertProject CulvertData, InputData Model, double BottomLoad, double TopLoad, Dictionary<MemberType, List<int>> MemberLocations)
        {
            AnalysisStaticLoads HorizontalAnalysisLoad = General.AllocateInitialDataStructures(Model);

            List<int> ExtWall = MemberLocations[MemberType.ExtWall];
            foreach (int member in ExtWall)
            {
                double LoadDirection = 1;
                // Walls are split by whether the start node lies at x = 0: those at zero are
                // loaded toward positive x, all others toward negative x. Direction 0 carries this
                // lateral load.
                if (Model.XYZ[Model.CON[member, 0], 0] != 0)
                    LoadDirection = -1;

                HorizontalAnalysisLoad.mem.global.Uniform[member, 0] = LoadDirection * BottomLoad / 12;
            }

            // Top slab members get the same intensity downward in global direction 1.
            List<int> TopSlabMember = MemberLocations[MemberType.TopSlab];
            foreach (int member in TopSlabMember)
            {
                double LoadDirection = -1;
                HorizontalAnalysisLoad.mem.global.Uniform[member, 1] = LoadDirection * BottomLoad / 12; 
            }

            // Bottom slab members get it upward, and unlike the vertical case this happens for
            // flexible foundations too.
            List<int> BottomSlabMember = MemberLocations[MemberType.BottomSlab];
            foreach (int member in BottomSlabMember)
            {
                double LoadDirection = 1;
                HorizontalAnalysisLoad.mem.global.Uniform[member, 1] = LoadDirection * BottomLoad / 12;
            }

            return HorizontalAnalysisLoad;
        }

        static AnalysisStaticLoads HorizontalSoilLoads_InvertedThreeSided(CulvertProject CulvertData, InputData Model, double BottomLoad, double TopLoad, Dictionary<MemberType, List<int>> MemberLocations)
        {
            AnalysisStaticLoads HorizontalAnalysisLoad = General.AllocateInitialDataStructures(Model);

            //Left
            List<double> LoadTrapezoid = new List<double>();

            LoadTrapezoid.Add(0);
            LoadTrapezoid.Add(TopLoad / 12);
            LoadTrapezoid.Add(1);
            LoadTrapezoid.Add(BottomLoad / 12);

            HorizontalAnalysisLoad.mem.global.Trapezoidal.X[0] = LoadTrapezoid;
            HorizontalAnalysisLoad.mem.global.Trapezoidal.Pointer[0, 0] = 0;

            //Right

            List<double> LoadTrapezoid2 = new List<double>();

            LoadTrapezoid2.Add(0);
            LoadTrapezoid2.Add(-TopLoad / 12);
            LoadTrapezoid2.Add(1);
            LoadTrapezoid2.Add(-BottomLoad / 12);

            HorizontalAnalysisLoad.mem.global.Trapezoidal.Pointer[CulvertData.NumberOfBoxes, 0] = 1;
            HorizontalAnalysisLoad.mem.global.Trapezoidal.X[1] = LoadTrapezoid2;

            return HorizontalAnalysisLoad;
        }

        /// <summary>
        /// Computes the lateral soil intensity at the top and bottom of the walls, chosen by design
        /// type, specification and earth pressure type. Both values are written to `gv.Fill` as
        /// well as returned.
        /// </summary>
        public static void GetSoilLoads(CulvertProject culvertProj, ref GlobalVariables gv, out double rTempTop, out double rTempBot)
        {
            // For non-box types, the top depth is fill depth plus half the computed top thickness,
            // and the bottom depth adds the design height.
            if (culvertProj.CulvertDesignType != CulvertDesignTypes.VerticalBox)
            {
                if (culvertProj.IsSpecificationAREMA())
                {
                    // The AREMA coefficient is `LateralPressureCoefficientMax` times soil unit
                    // weight, and the result is divided by 1000. Example: 0.5 × 120 = 60, fill 4,
                    // top thickness 1, height 6. The depths are 4.5 and 10.5, giving 0.27 top and
                    // 0.63 bottom.
                    double rLateralCoefficient = culvertProj.LateralPressureCoefficientMax * gv.Fill.rSoilUnitWeight;
                    rTempTop = gv.Fill.rTopHorizSoilLoad = rLateralCoefficient * (gv.Fill.rFillDepth + gv.AnalysisModel.rCalcTopThickFt / 2.0) / 1000; //Only AREMA
                    rTempBot = gv.Fill.rBotHorizSoilLoad = rLateralCoefficient * (gv.Fill.rFillDepth + gv.AnalysisModel.rCalcTopThickFt / 2.0 + gv.AnalysisModel.rDesignHeight) / 1000; //Only AREMA
                }
                else if (culvertProj.IsSpecificationCHBDC())
                {
                    // CHBDC uses `HorizontalArchingFactorMin` times soil unit weight in the same
                    // depth formulas as AREMA.
                    double rArchingFactor = culvertProj.HorizontalArchingFactorMin * gv.Fill.rSoilUnitWeight;
                    double rArchingFactor2 = culvertProj.HorizontalArchingFactorMin * gv.Fill.rSoilUnitWeight;
                    rTempTop = gv.Fill.rTopHorizSoilLoad = rArchingFactor * (gv.Fill.rFillDepth + gv.AnalysisModel.rCalcTopThickFt / 2.0) / 1000;
                    rTempBot = gv.Fill.rBotHorizSoilLoad = rArchingFactor2* (gv.Fill.rFillDepth + gv.AnalysisModel.rCalcTopThickFt / 2.0 + gv.AnalysisModel.rDesignHeight) / 1000;
                }
                else
                {
                    // Equivalent fluid pressure multiplies `rMaxSoilPressure` by each depth and
                    // divides by 1000.
                    if (culvertProj.EarthPressureType == EarthPressureCalculations.EquivalentFluidPressure)
                    {
                        rTempTop = gv.Fill.rTopHorizSoilLoad = gv.Fill.rMaxSoilPressure * (gv.Fill.rFillDepth + gv.AnalysisModel.rCalcTopThickFt / 2.0) / 1000;
                        rTempBot = gv.Fill.rBotHorizSoilLoad = gv.Fill.rMaxSoilPressure * (gv.Fill.rFillDepth + gv.AnalysisModel.rCalcTopThickFt / 2.0 + gv.AnalysisModel.rDesignHeight) / 1000;
                    }
                    else
                    {
                        // Active pressure uses `Ka`; any other earth pressure type uses `Ko`.
                        double coeff = culvertProj.EarthPressureType == EarthPressureCalculations.Active ? culvertProj.Ka : culvertProj.Ko;
                        // This branch multiplies by `SoilDensity` as is, with no division by 1000.
                        rTempTop = gv.Fill.rTopHorizSoilLoad = coeff * culvertProj.SoilDensity * (gv.Fill.rFillDepth + gv.AnalysisModel.rCalcTopThickFt / 2.0);
                        rTempBot = gv.Fill.rBotHorizSoilLoad = coeff * culvertProj.SoilDensity * (gv.Fill.rFillDepth + gv.AnalysisModel.rCalcTopThickFt / 2.0 + gv.AnalysisModel.rDesignHeight);
                    }
                }
            }
            else
            {
                // For vertical boxes, AREMA and STND share one formula based on fill depth alone.
                // The top value is copied from the bottom, so the lateral load is uniform.
                if (culvertProj.IsSpecificationAREMA() || culvertProj.IsSpecificationSTND())
                {
                    double rLateralCoefficient = culvertProj.LateralPressureCoefficientMax * gv.Fill.rSoilUnitWeight;
                    // Example: coefficient 0.5, weight 120, fill 4 gives 60 × 4 / 1000 = 0.24 for
                    // both top and bottom.
                    rTempBot = gv.Fill.rBotHorizSoilLoad = rLateralCoefficient * gv.Fill.rFillDepth / 1000;
                    rTempTop = gv.Fill.rTopHorizSoilLoad = gv.Fill.rBotHorizSoilLoad;
                }
                else if (culvertProj.IsSpecificationCHBDC())
                {
                    double rArchingFactor = culvertProj.HorizontalArchingFactorMin * gv.Fill.rSoilUnitWeight;
                    double rArchingFactor2 = culvertProj.HorizontalArchingFactorMin * gv.Fill.rSoilUnitWeight;
                    rTempBot = gv.Fill.rBotHorizSoilLoad = rArchingFactor2 * gv.Fill.rFillDepth / 1000;
                    rTempTop = gv.Fill.rTopHorizSoilLoad = gv.Fill.rBotHorizSoilLoad;
                }
                else
                {
                    // The remaining box cases use fill depth plus `rCLLength` as the depth, and
                    // again set top equal to bottom.
                    if (culvertProj.EarthPressureType == EarthPressureCalculations.EquivalentFluidPressure)
                    {
                        // Same 1/1000 scaling as the non-box fluid branch, but with `rCLLength`
                        // added to fill depth instead of thickness and height.
                        rTempBot = gv.Fill.rBotHorizSoilLoad = gv.Fill.rMaxSoilPressure * (gv.Fill.rFillDepth + gv.AnalysisModel.rCLLength) / 1000;
                        rTempTop = gv.Fill.rTopHorizSoilLoad = gv.Fill.rBotHorizSoilLoad;
                    }
                    else
                    {
                        // As in the non-box branch, `Ka` is used only for Active and `SoilDensity`
                        // is applied without division by 1000.
                        double coeff = culvertProj.EarthPressureType == EarthPressureCalculations.Active ? culvertProj.Ka : culvertProj.Ko;
                        rTempBot = gv.Fill.rBotHorizSoilLoad = coeff * culvertProj.SoilDensity * (gv.Fill.rFillDepth + gv.AnalysisModel.rCLLength);
                        rTempTop = gv.Fill.rTopHorizSoilLoad = gv.Fill.rBotHorizSoilLoad;
                    }
                }
            }
        }
    }
}
