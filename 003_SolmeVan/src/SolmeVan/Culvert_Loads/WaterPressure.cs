using SolmeVan.Results;
using SolmeVan.Structural_Model;
using SAC2;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan.Culvert_Loads

{
    /// <summary>
    /// Class that handles the analysis of water pressure on the inside and the outside of the culvert.
    /// </summary>

    public static class WaterPressure
    {
        #region "Interactions"

        /// <summary>
        /// Determines if internal water load should be analyzed for a given truck and fill height.
        /// If so, applies the internal water pressure on the culvert walls and performs a structural analysis.
        /// </summary>
        /// <param name="culvertProj"></param>
        /// <param name="culvertAnalysis"></param>
        /// <param name="gv"></param>
        /// <param name="Results"></param>
        /// <param name="Model"></param>
        /// <param name="SACmodel"></param>
        /// <param name="MemberLocations"></param>
        /// <param name="BottomOfWallNodes"></param>
        /// <param name="WallJointNodes"></param>
        public static void RunInteriorAnalysis(
            CulvertProject culvertProj,
            CCulvertAnalysis culvertAnalysis, ref GlobalVariables gv, ref ResultsLibrary Results,
            InputData Model, AnalysisModel SACmodel, Dictionary<MemberType, List<int>> MemberLocations,
            int[] BottomOfWallNodes, List<int> WallJointNodes)
        {
            // Without internal water nothing is written here, so gv.Fill and the wp tenth-point
            // arrays keep their earlier values.
            if (culvertProj.IsThereInternalWater())
            {
                //Determines the magnitude & location of the internal water pressure
                (double TopMag, double BotMag, double TopLoc, double BotLoc) = DetermineWaterPressure(culvertProj.CulvertDesignType, WaterPressureDirections.Interior,
                    culvertProj.InteriorPressureHead, culvertAnalysis.gv.AnalysisModel.rCalcBotThick, culvertAnalysis.gv.AnalysisModel.rCalcTopThick,
                    culvertProj.ClearHeight, culvertAnalysis.gv.AnalysisModel.rCLLength); ;

                // Check if the culvert is subjected to internal water pressure
                if (BotMag != 0)
                {
                    //Initializes the load structure and adds the internal water loads
                    AnalysisStaticLoads Load = Apply(culvertAnalysis, culvertProj, TopMag, BotMag, TopLoc, BotLoc, Model, MemberLocations);

                    //Solves the statically determinate or indeterminate analysis problem
                    StructuralAnalysisCore Solve = new StructuralAnalysisCore();
                    // Model, MemberLocations and the node lists must all use the same node and
                    // member numbering. Reaction and Displacement rows are read by those node
                    // numbers.
                    StaticOutput AnalysisResults = Solve.ThreeD_Frame_Static_Analysis(Model, Load, SACmodel);

                    // Stores 1/10 pt analytical results for use post processing
                    PostProcessingResults.StoreIntermediateResults(culvertProj, culvertAnalysis, Model, false, Load, AnalysisResults,
                        out gv.Results.rMwpUnfTenth, out gv.Results.rVwpUnfTenth, out gv.Results.rPwpUnfTenth);

                    //Process and store results based on foundation model
                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes,ref Results ,ref gv);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results);

                    //Process and store joint reactions and displacements
                    StoreJointReactions(culvertProj, Model, AnalysisResults, WallJointNodes, ref Results, ref gv);
                }
                else
                {
                    //Populates the moment, shear, and reaction analytical marker arrays with 0's. To be used post-processing
                    gv.Results.rMwpUnfTenth = new double[77];
                    // Fresh zero arrays replace any values left from an earlier truck or fill
                    // height. Post-processing then sees no water effect.
                    gv.Results.rVwpUnfTenth = new double[77];
                    gv.Results.rPwpUnfTenth = new double[77];
                }

                //Store the information on the Filling Height computarional class
                gv.Fill.rBotIntWaterPressure = BotMag;
                gv.Fill.rTopIntWaterPressure = TopMag;
                gv.Fill.rBotIntWaterPressureLoc = BotLoc;
                // The stored top location is made relative to the design height in inches.
                // Example: a 10 ft design height and TopLoc 90 in store −30.
                gv.Fill.rTopIntWaterPressureLoc = TopLoc - gv.AnalysisModel.rDesignHeight*12;
            }
        }

        /// <summary>
        /// Determines if external water load should be analyzed for a given truck and fill height.
        /// If so, applies the external water pressure on the culvert walls and performs a structural analysis.
        /// </summary>
        /// <param name="culvertProj"></param>
        /// <param name="culvertAnalysis"></param>
        /// <param name="gv"></param>
        /// <param name="Results"></param>
        /// <param name="Model"></param>
        /// <param name="SACmodel"></param>
        /// <param name="MemberLocations"></param>
        /// <param name="BottomOfWallNodes"></param>
        /// <param name="WallJointNodes"></param>
        public static void RunExteriorAnalysis(
            CulvertProject culvertProj,
            CCulvertAnalysis culvertAnalysis, ref GlobalVariables gv, ref ResultsLibrary Results,
            InputData Model, AnalysisModel SACmodel, Dictionary<MemberType, List<int>> MemberLocations,
            int[] BottomOfWallNodes, List<int> WallJointNodes)
        {
            // This mirrors the interior run but writes the gw arrays and the Ext fill fields. The
            // load sign comes only from DetermineWaterPressure.
            if (culvertProj.IsThereExternalWater())
            {
                //Determines the magnitude & location of the external water pressure
                (double TopMag, double BotMag, double TopLoc, double BotLoc) = DetermineWaterPressure(culvertProj.CulvertDesignType, WaterPressureDirections.Exterior, culvertProj.ExteriorPressureHead, 
                culvertAnalysis.gv.AnalysisModel.rCalcBotThick, culvertAnalysis.gv.AnalysisModel.rCalcTopThick, culvertProj.ClearHeight, culvertAnalysis.gv.AnalysisModel.rCLLength);

                // Check if the culvert is subjected to external water pressure
                if (BotMag != 0)
                {
                    //Initializes the load structure and adds the external water loads
                    AnalysisStaticLoads Load = Apply(culvertAnalysis, culvertProj, TopMag, BotMag, TopLoc, BotLoc, Model, MemberLocations);

                    //Solves the statically determinate or indeterminate analysis problem
                    StructuralAnalysisCore Solve = new StructuralAnalysisCore();
                    StaticOutput AnalysisResults = Solve.ThreeD_Frame_Static_Analysis(Model, Load, SACmodel);

                    // Stores 1/10 pt analytical results for use post processing
                    PostProcessingResults.StoreIntermediateResults(culvertProj, culvertAnalysis, Model, false, Load, AnalysisResults,
                        out gv.Results.rMgwUnfTenth, out gv.Results.rVgwUnfTenth, out gv.Results.rPgwUnfTenth);

                    //Process and store results based on foundation model
                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes,ref Results, ref gv);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results);

                    //Process and store joint reactions and displacements
                    StoreJointReactions(culvertProj, Model, AnalysisResults, WallJointNodes, ref Results, ref gv);
                }
                else
                {
                    //Populates the moment, shear, and reaction analytical marker arrays with 0's. To be used post-processing
                    gv.Results.rMgwUnfTenth = new double[77];
                    gv.Results.rVgwUnfTenth = new double[77];
                    gv.Results.rPgwUnfTenth = new double[77];
                }

                //Store the information on the Filling Height computarional class
                gv.Fill.rBotExtWaterPressure = BotMag;
                gv.Fill.rTopExtWaterPressure = TopMag;
                gv.Fill.rBotExtWaterPressureLoc = BotLoc;
                // Stored relative to the design height in inches, the same way as the interior top
                // location.
                gv.Fill.rTopExtWaterPressureLoc = TopLoc - gv.AnalysisModel.rDesignHeight*12;
            }
        }
        #endregion

        #region "Returns"

        /// <summary>
        /// Returns magnitudes in kips per square foot and locations in inches, with BotLoc below
        /// TopLoc. Hw is 62.4 lb/ft³ times the head in feet. Example: head 2 ft and clear height 6
        /// ft give Hw = 124.8 lb/ft², BotMag = (124.8 + 374.4)/1000 = 0.4992 and TopMag = 0.1248,
        /// before the interior sign flip.
        /// </summary>
        private static (double TopMag, double BotMag, double TopLoc, double BotLoc) DetermineWaterPressure(
            CulvertDesignTypes CulvertDesignType, WaterPressureDirections dir, double head, double BotSlabThk, double TopSlabThk, double ClearHeight, double CLLength)
        {
            double TopMag, BotMag, TopLoc, BotLoc;
            double Hw = head * 62.4; //Assumes that sqrt(head*PI/(PI-2) ) = head

            if (dir == WaterPressureDirections.Interior)
            {
                //Determines the location of the water pressure
                if (CulvertDesignType != CulvertDesignTypes.VerticalBox)
                {
                    BotLoc = BotSlabThk / 2;
                    TopLoc = BotLoc + ClearHeight * 12;
                    BotMag = (Hw + 62.4 * ClearHeight) / 1000;
                    TopMag = (Hw) / 1000;
                    // A negative head puts the water surface below the top of the clear height.
                    // The top pressure is held at 0, and its location drops by the head so the
                    // profile stays linear. Example: TopLoc 76 in and head −2 ft give TopLoc 52
                    // in, and BotMag (−124.8 + 374.4)/1000 = 0.2496, which is 62.4 × 4 ft.
                    // Math.Max keeps TopLoc at or above BotLoc.
                    if (TopMag < 0)
                    {
                        TopMag = 0.0;
                        TopLoc = Math.Max(TopLoc + head * 12, BotLoc);
                    }
                }
                else
                {
                    // In a vertical box the pressure is uniform over the centerline length, so
                    // TopMag equals BotMag. CLLength is in feet and TopLoc in inches, so 8 ft
                    // gives 96 in.
                    BotLoc = 0.0;
                    TopLoc = BotLoc + CLLength * 12;
                    BotMag = (Hw + 62.4 * CLLength) / 1000;
                    TopMag = BotMag;
                }
                // Interior water acts on the walls from the inside, so its sign is opposite to the
                // exterior case. Apply has no other sign switch between the two directions.
                BotMag *= -1.0;
                TopMag *= -1.0;
            }
            else //WaterPressureDirections.Exterior
            {
                //Determines the location of the water pressure
                if (CulvertDesignType != CulvertDesignTypes.VerticalBox)
                {
                    BotLoc = 0.0;
                    // The exterior profile runs from 0 up to the top slab centerline. Example: 8
                    // in slabs and 6 ft clear height give TopLoc = 4 + 72 + 4 = 80 in.
                    TopLoc = BotSlabThk / 2 + ClearHeight * 12 + TopSlabThk / 2;
                    // Slab thicknesses are in inches; they are converted to feet so the depth term
                    // matches ClearHeight. Example: 8 in slabs add 0.667 ft, making the depth
                    // 6.667 ft and BotMag 0.416 ksf at zero head.
                    var BotSlabThk_ft = BotSlabThk / 12;
                    var TopSlabThk_ft = TopSlabThk / 12;
                    BotMag = (Hw + 62.4 * (ClearHeight + BotSlabThk_ft / 2 + TopSlabThk_ft / 2)) / 1000;
                    TopMag = (Hw) / 1000;
                    if (TopMag < 0)
                    {
                        TopMag = 0.0;
                        TopLoc = Math.Max(TopLoc + head * 12, BotLoc);
                    }
                }
                else
                {
                    BotLoc = 0.0;
                    TopLoc = BotLoc + CLLength * 12;
                    BotMag = (Hw + 62.4 * CLLength) / 1000;
                    TopMag = BotMag;
                }
            }

            return (TopMag, BotMag, TopLoc, BotLoc);
        }
        #endregion

        #region "Sub Methods"

        /// <summary>
        /// Column 1 of a Reaction row is the vertical reaction. Each bottom-slab entry gives the
        /// node index in [0], and its [1] value is passed on with the spring force under WA.
        /// </summary>
        private static void StoreFlexibleFoundationResults(InputData Model, CulvertProject culvertProj, StaticOutput AnalysisResults, ref ResultsLibrary Results)
        {
            var BotSlabNodes = BuildModel.GetBottomSlabNodes(Model);

            foreach (var Node in BotSlabNodes)
            {
                double TotVertForce = AnalysisResults.Reaction[(int)Node[0], 1];

                Results.AddNewSpringForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node[1], TotVertForce, FlexibleFoundation.ForceTypes.WA);
            }
        }

        /// <summary>
        /// Reaction columns 0 and 1 are horizontal and vertical, and displacement column 0 is
        /// horizontal. All are recorded under WA for this truck and fill depth.
        /// </summary>
        private static void StoreFrameReactions(CulvertProject culvertProj, StaticOutput AnalysisResults, int[] BottomOfWallNodes, ref ResultsLibrary Results, ref GlobalVariables gv)
        {
            foreach (int node in BottomOfWallNodes)
            {
                double HorizontalReaction = AnalysisResults.Reaction[node, 0];
                double VerticalReaction = AnalysisResults.Reaction[node, 1];
                double Displacement = AnalysisResults.Displacement[node, 0];

                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, node, HorizontalReaction, ReactionForces.ForceTypes.WA, ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, node, VerticalReaction, ReactionForces.ForceTypes.WA, ReactionForces.ForceOrientations.Vertical);
                Results.AddNewDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, node, Displacement, ReactionForces.ForceTypes.WA);
            }
        }

        private static void StoreJointReactions(CulvertProject culvertProj, InputData model, StaticOutput AnalysisResults, List<int> WallJointNodes, ref ResultsLibrary Results, ref GlobalVariables gv)
        {
            foreach (var node in WallJointNodes)
            {
                BuildModel.GetForcesAtWallJoint(node, model.CON, model.XYZ, AnalysisResults, out double HorForce, out double Disp);
                Results.AddNewJointReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, node, HorForce, ReactionForces.ForceTypes.WA, ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewJointDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, node, Disp, ReactionForces.ForceTypes.WA);
            }
        }
        /// <summary>
        /// Determines and store the hydraulic bouyancy results
        /// </summary>
        /// <param name="culvertProj"></param>
        /// <param name="gv"></param>
        /// <param name="Results"></param>
        public static void RunBuoyancyCheck(CulvertProject culvertProj, ref GlobalVariables gv, ref ResultsLibrary Results)
        {
            // When the check is off, no entry is added for this fill depth.
            if (culvertProj.BuoyancyCheck)
            {
                (double BottomSlabArea, double CulvertHeight) = (0,0);
                double HorizontalSoilLoad, VerticalSoilLoad;

                //Determines the type of soil loads on the culvert
                SoilLoads.GetSoilLoads(culvertProj, ref gv, out HorizontalSoilLoad, out VerticalSoilLoad);

                //Obtains the culvert weight and then determines the weight of the soil in contact with the culvert
                double TotCulvertWeight_k = CalculateTotalWeightOfCulvert(culvertProj, out BottomSlabArea, out CulvertHeight);

                //Determines the weight of water displaced by the culvert
                double WaterWeight = 62.4 * BottomSlabArea * CulvertHeight;

                // Determines the safety factor against hydraulic uplift
                double SlidingResistance_k = CalculateSlidingResistance(culvertProj, HorizontalSoilLoad, VerticalSoilLoad);
                // Safety factor = (culvert and fill weight + sliding resistance) / displaced water
                // weight. Example: (100000 + 20000) / 80000 = 1.5. A zero area or height gives an
                // infinite or NaN factor, since double division does not throw.
                double SafetyFactor = (TotCulvertWeight_k + SlidingResistance_k) / (WaterWeight);

                //Stores the analysis results
                Results.AddNewDictionaryEntry((double)culvertProj.FillDepth, TotCulvertWeight_k, SlidingResistance_k, WaterWeight, SafetyFactor);
            }
        }


        #endregion

        #region "Initialization of Analysis"

        /// <summary>
        /// Initializes a list comprised of the analysis results for the water pressure.
        /// </summary>
        /// <param name="CulvertAnalysis"></param>
        /// <param name="CulvertData"></param>
        /// <param name="TopMag"></param>
        /// <param name="BotMag"></param>
        /// <param name="TopLoc"></param>
        /// <param name="BotLoc"></param>
        /// <param name="Model"></param>
        /// <param name="MemberLocations"></param>
        /// <returns></returns>
        private static AnalysisStaticLoads Apply(CCulvertAnalysis CulvertAnalysis, CulvertProject CulvertData, double TopMag, double BotMag, 
            double TopLoc, double BotLoc,
             InputData Model, Dictionary<MemberType, List<int>> MemberLocations)
        {
            // The vertical box gets uniform member loads, so TopLoc and BotLoc are not used on
            // that path.
            if (CulvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                return Apply_VerticalBox(CulvertAnalysis, CulvertData, TopMag, BotMag, Model, MemberLocations);
            else
            {
                //Three sided inverted culvert requires manual reversing of top/bottom water pressures
                if (CulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    ReverseLoadsForInvertedThreeSided(ref TopMag, ref BotMag, ref TopLoc, ref BotLoc);

                //Initializes the load structure                
                AnalysisStaticLoads Load = General.AllocateInitialDataStructures(Model);

                //Determine the height of the top slab, height of the wall, height of the soil, & height of the bottom slab
                double DesignHeight = CulvertAnalysis.gv.AnalysisModel.rDesignHeight * 12;

                //Adds the trapezoidal water load on the sides of the walls based on the initial data structure
                foreach (int mbr in MemberLocations[MemberType.ExtWall])
                {
                    // Column 1 of XYZ is the vertical coordinate of each member end, and column 0
                    // is the horizontal one.
                    double CurNode = Model.XYZ[Model.CON[mbr, 0], 1];
                    double NextNode = Model.XYZ[Model.CON[mbr, 1], 1];

                    (double StartMagIn, double StartMagFt, double EndMagIn, double EndMagFt) =
                        General.CalculateHorizontalLoadOnMember(DesignHeight, CurNode, NextNode, TopMag, BotMag, TopLoc, BotLoc);
                    // The trapezoidal load is entered on the member in units of kips/ft

                    if (StartMagIn != EndMagIn)
                    {
                        //Magnitude is either 1 or -1 based on if the load is on the left or right wall of the culvert
                        double Magnitude = Model.XYZ[Model.CON[mbr, 0], 0] > 0 ? -1 : 1;

                        // 0 - Start Local X position, 1 - Start Load Magnitude, 2 - End Local X position, 3 - End Load Magnitude
                        var NewRow = new List<double>();
                        // Only members whose loaded stretch has nonzero length get a row. A member
                        // with x > 0 at its start node gets the sign −1, and the other walls get
                        // +1.
                        NewRow.Add(StartMagIn);
                        // Magnitudes per foot are divided by 12 to get per inch. Example: 0.5 k/ft
                        // becomes 0.04167 k/in.
                        NewRow.Add(Magnitude * StartMagFt / 12.0);

                        NewRow.Add(EndMagIn);
                        NewRow.Add(Magnitude * EndMagFt / 12.0);

                        // Assigning X[mbr] replaces any trapezoidal row already on this member, so
                        // each member holds one.
                        Load.mem.global.Trapezoidal.X[mbr] = NewRow;
                        Load.mem.global.Trapezoidal.Pointer[mbr, 0] = mbr;
                    }
                }

                return Load;
            }
        }
        /// <summary>
        /// Only applies to three sided inverted culvert. Reverses the load magnitudes for analytical use.
        /// </summary>
        /// <param name="TopMag"></param>
        /// <param name="BotMag"></param>
        /// <param name="TopLoc"></param>
        /// <param name="BotLoc"></param>
        private static void ReverseLoadsForInvertedThreeSided(ref double TopMag, ref double BotMag, ref double TopLoc, ref double BotLoc)
        {
            //Switch the direction of loads to obtain valid results
            double TopTemp = TopMag;
            // Only the magnitudes are swapped; TopLoc and BotLoc pass through unchanged.
            TopMag = BotMag;
            BotMag = TopTemp;
        }

        /// <summary>
        /// Initializes a list comprised of the analysis results for the water pressure.
        /// </summary>
        /// <param name="CulvertAnalysis"></param>
        /// <param name="CulvertData"></param>
        /// <param name="TopLoad"></param>
        /// <param name="BottomLoad"></param>
        /// <param name="Model"></param>
        /// <param name="MemberLocations"></param>
        /// <returns></returns>
        private static AnalysisStaticLoads Apply_Old(CCulvertAnalysis CulvertAnalysis, CulvertProject CulvertData, double TopLoad, double BottomLoad, 
            InputData Model, Dictionary<MemberType, List<int>> MemberLocations)
        {
            if (CulvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                return Apply_VerticalBox(CulvertAnalysis, CulvertData, TopLoad, BottomLoad, Model, MemberLocations);
            else
            {
                //Three sided inverted culvert requires manual reversing of top/bottom water pressures
                if (CulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                {
                    double TopTemp = TopLoad;
                    TopLoad = BottomLoad;
                    BottomLoad = TopTemp;
                }
                //Initializes the load structure                
                AnalysisStaticLoads Load = General.AllocateInitialDataStructures(Model);

                //Determine the height of the top slab, height of the wall, height of the soil, & height of the bottom slab
                double DesignHeight = CulvertAnalysis.gv.AnalysisModel.rDesignHeight * 12;

                //Adds the trapezoidal water load on the sides of the walls based on the initial data structure
                foreach (int mbr in MemberLocations[MemberType.ExtWall])
                {
                    //Determines the height of the member start and end nodes
                    double CurNode = Model.XYZ[Model.CON[mbr, 0], 1];
                    double NextNode = Model.XYZ[Model.CON[mbr, 1], 1];

                    General.CalculateVerticalLoadOnMember(DesignHeight, CurNode, NextNode, TopLoad, BottomLoad, out double StartMag, out double EndMag);
                    
                    //Magnitude is either 1 or -1 based on if the load is on the left or right wall of the culvert
                    double Magnitude = -1;
                    if (Model.XYZ[Model.CON[mbr, 0], 0] > 0)
                        Magnitude = 1;

                    // 0 - Start Local X position, 1 - Start Load Magnitude, 2 - End Local X position, 3 - End Load Magnitude
                    var NewRow = new List<double>();
                    NewRow.Add(0);
                    NewRow.Add(Magnitude * StartMag / 12.0); // The trapezoidal load is entered on the member in units of kips/ft
                    NewRow.Add(1);
                    NewRow.Add(Magnitude * EndMag / 12.0);

                    Load.mem.global.Trapezoidal.X[mbr] = NewRow;
                    Load.mem.global.Trapezoidal.Pointer[mbr, 0] = mbr;
                }

                //return a completed analysis object
                return Load;
            }
        }

        /// <summary>
        /// Initializes a list comprised of the analysis results for the water pressure.
        /// </summary>
        /// <param name="CulvertAnalysis"></param>
        /// <param name="CulvertData"></param>
        /// <param name="TopLoad"></param>
        /// <param name="BottomLoad"></param>
        /// <param name="Model"></param>
        /// <param name="MemberLocations"></param>
        /// <returns></returns>
        private static AnalysisStaticLoads Apply_VerticalBox(CCulvertAnalysis CulvertAnalysis, CulvertProject CulvertData, double TopLoad, 
            double BottomLoad,
            InputData Model, Dictionary<MemberType, List<int>> MemberLocations)
        {
            //Initializes the load structure
            AnalysisStaticLoads Load = General.AllocateInitialDataStructures(Model);

            //Evaluates the 'Bottom Load' which is determined at the height of the top slab
            var mag = BottomLoad;

            // Adds a load on the top slab based on the initial data structure.
            List<int> topslabmembers = MemberLocations[MemberType.TopSlab];
            foreach (var mem in topslabmembers)
            {
                // The same magnitude goes on every member. The top slab gets +mag, the bottom slab
                // −mag, and the walls are signed by their position.
                Load.mem.global.Uniform[mem, 1] = mag / 12.0; // 12(in/ft) Conversion from kips/ft --> kips/in    
            }

            // Adds a load on the bottom slab based on the initial data structure.
            List<int> botslabmembers = MemberLocations[MemberType.BottomSlab];
            foreach (var mem in botslabmembers)
            {
                Load.mem.global.Uniform[mem, 1] = -1.0 * mag / 12.0; // 12(in/ft) Conversion from kips/ft --> kips/in
            }

            // Adds a load on the exterior walls.
            List<int> extWallMembers = MemberLocations[MemberType.ExtWall];
            foreach (var mem in extWallMembers)
            {
                var direction = -1.0; // Left Wall // Leading Negative Sign determines the orientation of the struts
                // Only a wall whose start node has x exactly 0 counts as the left wall; any other
                // x, negative included, gets +1.
                if (Model.XYZ[Model.CON[mem, 0], 0] != 0.0)
                    direction = 1.0; // Right Wall

                // Uniform column 0 is the horizontal load and column 1 the vertical load.
                Load.mem.global.Uniform[mem, 0] = direction * mag / 12.0; // 12(in/ft) Conversion from kips/ft --> kips/in
            }

            //return a completed analysis object
            return Load;
        }
        #endregion

        #region "Bouyancy Methods"

        /// <summary>
        /// Calculates the total weight of the culvert used in the Hydraulic Bouyancy analysis
        /// </summary>
        /// <param name="culvertData"></param>
        /// <param name="BottomSlabArea"></param>
        /// <param name="CulvertHeight"></param>
        /// <returns>Culvert Weight</returns>
        private static double CalculateTotalWeightOfCulvert(CulvertProject culvertData, out double BottomSlabArea, out double CulvertHeight)
        {
            //Culvert length
            double L = culvertData.Length;

            //Concrete density
            double pc = culvertData.ConcreteDensity_Bot * 1000; //lb/ft^3

            //Determine Gross culvert width
            double GrossCulvertWidth = 0;
            double TopSlab = 0;
            double BottomSlab = 0;
            double ExteriorWalls = 0;
            double InteriorWalls = 0;

            //Initialize Culvert Weight
            double TotCulvertWeight;

            // Dimensions are in feet and thicknesses in inches, so each thickness is divided by
            // 12.
            if (culvertData.NumberOfBoxes == 1)
            {
                // Example: a 10 ft span with 8 in walls gives 10 + 2 × 0.667 = 11.333 ft.
                GrossCulvertWidth = (culvertData.ClearSpan + (2 * (culvertData.ExteriorWallThickness / 12)));

                //Determine Weight of Top Slab
                TopSlab = (culvertData.Length) * (culvertData.TopSlabThickness / 12) * GrossCulvertWidth;

                //Determine weight of bottom slab
                if (culvertData.CulvertDesignType != CulvertDesignTypes.Three_Sided)
                {
                    BottomSlab = (culvertData.Length) * (culvertData.BottomSlabThickness / 12) * GrossCulvertWidth;
                    BottomSlabArea = (GrossCulvertWidth) * L;
                }
                else
                {
                    // A three-sided culvert leaves BottomSlab at 0, and its uplift area is the
                    // wall footprint only. Example: two 8 in walls over 100 ft give 2 × 0.667 ×
                    // 100 = 133.3 ft².
                    if (culvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                        BottomSlabArea = (2 * (culvertData.ExteriorWallThickness / 12)) * culvertData.Length; //side footprints
                    else
                    {
                        BottomSlab = (culvertData.Length) * (culvertData.TopSlabThickness / 12) * GrossCulvertWidth;
                        BottomSlabArea = (GrossCulvertWidth) * L;
                    }
                }

                // This is the full outside height in feet and includes the bottom slab thickness
                // in every case. Example: 6 + 0.667 + 0.667 = 7.333 ft.
                var CulvertHeight_ft = culvertData.ClearHeight + (culvertData.TopSlabThickness / 12) + (culvertData.BottomSlabThickness / 12);
                CulvertHeight = CulvertHeight_ft;//Used for water pressure analysis purposes

                //Determine Weight of Exterior Walls
                ExteriorWalls = (culvertData.Length) * (culvertData.ExteriorWallThickness / 12) * culvertData.ClearHeight;
            }
            else
            {
                // Example: two 10 ft boxes with 8 in exterior walls and a 6 in interior wall give
                // 20 + 1.333 + 0.5 = 21.833 ft.
                GrossCulvertWidth = (culvertData.NumberOfBoxes * culvertData.ClearSpan)
                    + (2 * (culvertData.ExteriorWallThickness / 12))
                    + ((culvertData.NumberOfBoxes - 1) * (culvertData.InteriorWallThickness / 12));

                //Determine Weight of Top Slab
                TopSlab = (culvertData.Length) * (culvertData.TopSlabThickness / 12) * GrossCulvertWidth;

                //Determine weight of bottom slab
                if (culvertData.CulvertDesignType != CulvertDesignTypes.Three_Sided)
                {
                    BottomSlab = (culvertData.Length) * (culvertData.BottomSlabThickness / 12) * GrossCulvertWidth;
                    BottomSlabArea = (GrossCulvertWidth) * L;
                }
                else
                {
                    if (culvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                        BottomSlabArea = (2 * (culvertData.ExteriorWallThickness / 12)) * culvertData.Length
                            + (culvertData.InteriorWallThickness / 12) * culvertData.Length * (culvertData.NumberOfBoxes - 1); //side footprints                     
                    else
                    {
                        BottomSlab = (culvertData.Length) * (culvertData.TopSlabThickness / 12) * GrossCulvertWidth;
                        BottomSlabArea = (GrossCulvertWidth) * L;
                    }
                }
                var CulvertHeight_ft = culvertData.ClearHeight + (culvertData.TopSlabThickness / 12) + (culvertData.BottomSlabThickness / 12);
                CulvertHeight = CulvertHeight_ft;//Used for water pressure analysis purposes

                //Determine Weight of Exterior Walls
                ExteriorWalls = (culvertData.Length) * (culvertData.ExteriorWallThickness / 12) * culvertData.ClearHeight;

                //Determine weight of Interior Walls
                InteriorWalls = (culvertData.Length) * (culvertData.InteriorWallThickness / 12) * culvertData.ClearHeight;
            }

            // Each term is a concrete volume in ft³, with InteriorWalls counted once per interior
            // wall. A single box adds no interior wall, since NumberOfBoxes − 1 is 0.
            double TotalWallArea = TopSlab + BottomSlab + (2 * ExteriorWalls) + ((culvertData.NumberOfBoxes - 1) * (InteriorWalls));
            // pc is ConcreteDensity_Bot × 1000, so this weight is in pounds per cubic foot times
            // volume.
            double TotalWeight = TotalWallArea * pc;

            //Add in weight of Fill (if present)
            double TotalCulvertLength = culvertData.Length * culvertData.FillDepth * GrossCulvertWidth;

            //Determine weight of the fill
            double TotalCulvertSoil = culvertData.SoilDensity * 1000 * TotalCulvertLength;

            // The fill over the gross width is added. A zero FillDepth adds nothing.
            return TotalWeight + TotalCulvertSoil;
        }

        /// <summary>
        /// Calculate the sliding resistance the culvert has against uplift
        /// </summary>
        /// <param name="culvertData"></param>
        /// <param name="Ftop"></param>
        /// <param name="Fbot"></param>
        /// <returns></returns>
        private static double CalculateSlidingResistance(CulvertProject culvertData, double Ftop, double Fbot)
        {
            // W is the centerline height in feet. The two loads are averaged over W, like a
            // trapezoid. Example: 0.1 and 0.3 over 7 ft give 1.4 per foot of length, which is then
            // multiplied by Length.
            double W = culvertData.ClearHeight + 0.5 * (culvertData.TopSlabThickness / 12) + 0.5 * (culvertData.BottomSlabThickness / 12);

            //Refer to FDM for details on this analysis
            double SlidingResMag = ((Ftop + Fbot) * W / 2);

            //Sliding Resistance for entire conduit is the above times length
            double Resistance = SlidingResMag * culvertData.Length;

            return Resistance;
        }
        #endregion        
    }
}
