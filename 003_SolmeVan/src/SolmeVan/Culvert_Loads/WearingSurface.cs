using SolmeVan.Results;
using SolmeVan.Structural_Model;
using SAC2;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan.Culvert_Loads

{
    /// <summary>
    /// Class that handles the analysis of the wearing surface.
    /// </summary>
    public static class WearingSurface
    {
        /// <summary>
        /// Determines if wearing surface should be analyzed for a given truck and fill height.
        /// If so, applies the wearing surface on the culvert walls and performs a structural analysis.
        /// </summary>
        /// <param name="culvertProj"></param>
        /// <param name="culvertAnalysis"></param>
        /// <param name="gv"></param>
        /// <param name="Results"></param>
        /// <param name="Model"></param>
        /// <param name="SACmodel"></param>
        /// <param name="MemberLocations"></param>
        public static ResultsLibrary.PressureLoad RunAnalysis(CulvertProject culvertProj, CCulvertAnalysis culvertAnalysis, ref GlobalVariables gv, ref ResultsLibrary Results,
            InputData Model, AnalysisModel SACmodel, Dictionary<MemberType, List<int>> MemberLocations, int[] BottomOfWallNodes,
            List<int> WallJointNodes)
        {
            //The magnitude of the calculated wearing surface load
            ResultsLibrary.PressureLoad LoadMagnitudes = new ResultsLibrary.PressureLoad();

            //The wearing surface is applied as a uniform load magnitude over the top slab. 
            //IN THE CASE of the vertical box culvert, the structural analysis is NOT run.  
            if (culvertProj.CulvertDesignType != CulvertDesignTypes.VerticalBox)
            {
                //The wearing surface is applied to top slab only.
                double El = gv.Load.rFWS/1000; //Wearing surface load

                // Inverted three-sided culverts run even when rFWS is 0, because their load comes
                // from InvertedLoads.DW rather than El.
                if ((El != 0 && El != 0) || culvertProj.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                {
                    //Initializes the load structure and adds the wearing surface loads
                    AnalysisStaticLoads Load = Apply(culvertProj, Model, El, El, MemberLocations, culvertAnalysis);

                    // Magnitudes are set only when the analysis runs. A vertical box returns a
                    // default PressureLoad and leaves the dw arrays untouched.
                    LoadMagnitudes.MagnitudeStart = LoadMagnitudes.MagnitudeEnd = El;

                    //Solves the statically determinate or indeterminate analysis problem
                    StructuralAnalysisCore Solve = new StructuralAnalysisCore();
                    StaticOutput AnalysisResults = Solve.ThreeD_Frame_Static_Analysis(Model, Load, SACmodel);

                    // Stores 1/10 pt analytical results for use post processing
                    PostProcessingResults.StoreIntermediateResults(culvertProj, culvertAnalysis, Model, false, Load, AnalysisResults,
                        out gv.Results.rMdwUnfTenth, out gv.Results.rVdwUnfTenth, out gv.Results.rPdwUnfTenth);

                    //Process and store results based on foundation model
                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results, ref gv);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results);

                    //Process and store joint reactions and displacements
                    StoreWallJointReactions(culvertProj, Model, AnalysisResults, WallJointNodes, ref Results, ref gv);

                }
                else
                {
                    //Populates the moment, shear, and reaction analytical marker arrays with 0's. To be used post-processing
                    gv.Results.rMdwUnfTenth = new double[77];
                    gv.Results.rVdwUnfTenth = new double[77];
                    gv.Results.rPdwUnfTenth = new double[77];
                }
            }
            return LoadMagnitudes;
        }


        #region "Sub methods"
        private static AnalysisStaticLoads Apply(CulvertProject CulvertData, InputData Model, 
            double TopSlabLoad, double BottomSlabLoad, Dictionary<MemberType, List<int>> MemberLocations, CCulvertAnalysis CulvertAnalysis)
        {
            // The inverted three-sided path ignores TopSlabLoad and BottomSlabLoad.
            if (CulvertData.CulvertDesignType== CulvertDesignTypes.Inverted_Three_Sided)
                return InvertedThreeSidedWearingSurface(CulvertData, CulvertAnalysis, Model, MemberLocations);
            else
            {
                //Initializes the load structure                
                AnalysisStaticLoads Load = General.AllocateInitialDataStructures(Model);

                // Adds a load on the top slab
                List<int> topslabmembers = MemberLocations[MemberType.TopSlab];
                // The top slab load acts downward. Example: El 0.1 k/ft gives −0.00833 k/in.
                foreach (var mem in topslabmembers)
                    Load.mem.global.Uniform[mem, 1] = -1.0 * TopSlabLoad / 12.0; // 12(in/ft) Conversion from kips/ft --> kips/in    

                // Adds a load on the bottom slab
                List<int> botslabmembers = MemberLocations[MemberType.BottomSlab];
                // The bottom slab gets the equal and opposite load only when the foundation is not
                // flexible. With springs, the vertical reactions are read at the bottom slab nodes
                // instead.
                if (CulvertData.FoundationModel != FoundationModels.Flexible)
                {
                    foreach (var mem in botslabmembers)
                        Load.mem.global.Uniform[mem, 1] = BottomSlabLoad / 12.0; // 12(in/ft) Conversion from kips/ft --> kips/in
                }

                return Load;
            }
        }
        private static void StoreFlexibleFoundationResults(InputData Model, CulvertProject culvertProj, StaticOutput AnalysisResults, 
            ref ResultsLibrary Results)
        {
            var BotSlabNodes = BuildModel.GetBottomSlabNodes(Model);

            foreach (var Node in BotSlabNodes)
            {
                // Column 1 is the vertical reaction, recorded as a DW spring force.
                double TotVertForce = AnalysisResults.Reaction[(int)Node[0], 1];

                Results.AddNewSpringForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node[1], TotVertForce, FlexibleFoundation.ForceTypes.DW);
            }
        }

        private static void StoreFrameReactions(CulvertProject culvertProj, StaticOutput AnalysisResults, int[] BottomOfWallNodes,
            ref ResultsLibrary Results, ref GlobalVariables gv)
        {
            foreach (int node in BottomOfWallNodes)
            {
                double HorizontalReaction = AnalysisResults.Reaction[node, 0];
                double VerticalReaction = AnalysisResults.Reaction[node, 1];
                double Displacement = AnalysisResults.Displacement[node, 0];

                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, node, HorizontalReaction, 
                    ReactionForces.ForceTypes.DW, ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, node, VerticalReaction, 
                    ReactionForces.ForceTypes.DW, ReactionForces.ForceOrientations.Vertical);
                Results.AddNewDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, node, Displacement, ReactionForces.ForceTypes.DW);
            }
        }
        private static void StoreWallJointReactions(CulvertProject culvertProj, InputData model, StaticOutput AnalysisResults, List<int> WallJointNodes, 
            ref ResultsLibrary Results, ref GlobalVariables gv)
        {
            foreach (var node in WallJointNodes)
            {
                BuildModel.GetForcesAtWallJoint(node, model.CON, model.XYZ, AnalysisResults, out double HorForce, out double Disp);
                Results.AddNewJointReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, node, HorForce, 
                    ReactionForces.ForceTypes.DW, ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewJointDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, node, Disp, ReactionForces.ForceTypes.DW);
            }
        }

        /// <summary>
        /// This method performs the load application of an invert three sided load structure. Three sided culvert requires frame entry of loads.
        /// There is a single uniform distributed load on the top slab in the three sided culvert analysis
        /// </summary>
        /// <param name="CulvertData"></param>
        /// <param name="CulvertAnalysis"></param>
        /// <param name="Model"></param>
        /// <param name="MemberLocations"></param>
        /// <returns></returns>
        private static AnalysisStaticLoads InvertedThreeSidedWearingSurface(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, InputData Model, Dictionary<MemberType, List<int>> MemberLocations)
        {
            AnalysisStaticLoads Load = General.AllocateInitialDataStructures(Model);
            double AdjustedLoad = 0;

            // Nodal loads are applied only for a positive VerticalMag. Otherwise AdjustedLoad
            // stays 0, and the top slab gets a zero uniform load.
            if (CulvertData.InvertedLoads.DW.VerticalMag > 0 || CulvertData.InvertedLoads.DW.VerticalMag>0)
            {
                List<int> NodesWithExtLoadOnly = BuildModel.GetBottomOfWallNodes_ThreeSided(Model.XYZ);
                // The first and last entries of the list are taken as the left and right wall
                // nodes, so the list order matters.
                int LeftWallNode = NodesWithExtLoadOnly.First();
                int RightWallNode = NodesWithExtLoadOnly.Last();

                //Applies the loads on the walls
                foreach (var node in NodesWithExtLoadOnly)
                {
                    //Applies vertical direction loads
                    double VertDirection = -1;
                    // NodalLoads columns are 0 horizontal, 1 vertical and 5 moment. Each node adds
                    // VerticalMag to AdjustedLoad.
                    Load.NodalLoads[node, 1] = VertDirection * CulvertData.InvertedLoads.DW.VerticalMag / 1000.0;
                    AdjustedLoad += CulvertData.InvertedLoads.DW.VerticalMag;

                    //Applies horizontal direction loads
                    VertDirection = DeadLoad.GetHorizontalLoadDirection(node, LeftWallNode, RightWallNode);
                    // The variable now holds the horizontal sign, and the end-node moment V × e
                    // also takes that sign.
                    Load.NodalLoads[node, 0] = VertDirection * CulvertData.InvertedLoads.DW.HorizontalMag / 1000.0;

                    //Applies the moment from the eccentricity of the load
                    if (node == LeftWallNode || node == RightWallNode)
                        Load.NodalLoads[node, 5] = VertDirection * CulvertData.InvertedLoads.DW.VerticalMag * CulvertData.InvertedLoads.DW.Eccentricity / 1000.0;
                }
            }

            //Establish the magnitude of the load
            double Mag = ((AdjustedLoad/(CulvertAnalysis.gv.AnalysisModel.rDesignSpan * CulvertData.NumberOfBoxes)) / 1000.0); //section length may use clear span or design span            

            // Adds a load on the top slab based on the initial data structure.
            List<int> topslabmembers = MemberLocations[MemberType.TopSlab];

            // Mag spreads the summed vertical load over rDesignSpan × NumberOfBoxes, in kips.
            // Example: 2 nodes of 2000 lb over one 10 ft span give 0.4 k/ft, or −0.0333 k/in on
            // the top slab. It is applied only when the foundation is not flexible.
            if (CulvertData.FoundationModel != FoundationModels.Flexible)
            {
                foreach (var mem in topslabmembers)
                    Load.mem.global.Uniform[mem, 1] = -1.0* Mag / 12.0; // 12(in/ft) Conversion from kips/ft --> kips/in    
            }

            return Load;
        }
        #endregion
    }
}
