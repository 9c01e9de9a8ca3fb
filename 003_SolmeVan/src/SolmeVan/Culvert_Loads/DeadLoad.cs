/*
 * Builds the dead-load case for a culvert frame, runs a static analysis on it and records the
 * support reactions, displacements and joint forces. RunAnalysis does nothing for vertical box
 * designs. Otherwise Apply fills a fresh load set with one of two mixes. Inverted three-sided
 * designs get nodal loads plus a top slab uniform load. Other designs get top slab self-weight
 * (uniform, or trapezoids shaped by haunches), mirrored point loads, a balancing upward bottom
 * slab pressure and an optional added uniform load. Results go into the shared ResultsLibrary and
 * GlobalVariables, keyed by truck name and fill depth, with the branch chosen by the foundation
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace SolmeVan.Culvert_Loads
{
    public static class DeadLoad
    {
        /// <summary>
        /// Returns a pressure whose start and end both equal the slab load chosen in Apply. For
        /// vertical box designs the pressure is returned as constructed, and neither Results nor gv
        /// is touched.
        /// </summary>
        public static ResultsLibrary.PressureLoad RunAnalysis(CulvertProject culvertProj,CCulvertAnalysis culvertAnalysis, 
                                               ref GlobalVariables gv, ref ResultsLibrary Results, SAC2.InputData Model, 
                                               SAC2.AnalysisModel SACmodel,
                                               Dictionary<MemberType, List<int>> MemberLocations,
                                               int[] BottomOfWallNodes, List<int> WallJointNodes)
        {
            ResultsLibrary.PressureLoad DLPressure = new ResultsLibrary.PressureLoad();

            if(culvertProj.CulvertDesignType != CulvertDesignTypes.VerticalBox)
            {
                // These are copies of the gv.Load values. AddPointLoads may merge equal-location
                // entries inside these local arrays, but the gv.Load fields stay unchanged.
                double[] PtLoads = new double[] { gv.Load.rAddConcDL1Mag, gv.Load.rAddConcDL2Mag, gv.Load.rAddConcDL3Mag };
                double[] PtLoadLocations = new double[] { gv.Load.rAddConcDL1Loc, gv.Load.rAddConcDL2Loc, gv.Load.rAddConcDL3Loc };
                double BottomSlabLoad;
                SAC2.AnalysisStaticLoads DL = Apply(Model, culvertAnalysis, culvertProj, MemberLocations, PtLoads, PtLoadLocations, out BottomSlabLoad);
                // On the inverted three-sided path this receives the top slab load that
                // InvertedThreeSidedDeadLoads returns. On the other path it is 0 for a flexible
                // foundation.
                DLPressure.MagnitudeStart = DLPressure.MagnitudeEnd = BottomSlabLoad;

                SAC2.StructuralAnalysisCore Analysis = new SAC2.StructuralAnalysisCore();
                SAC2.StaticOutput AnalysisResultsDL = Analysis.ThreeD_Frame_Static_Analysis(Model, DL, SACmodel);

                // Fills three gv.Results arrays through out parameters, from the same analysis
                // output that the reaction steps below read.
                PostProcessingResults.StoreIntermediateResults(culvertProj, culvertAnalysis, Model, false, DL, AnalysisResultsDL, out gv.Results.rMdlUnfTenth, out gv.Results.rVdlUnfTenth, out gv.Results.rPdlUnfTenth);
                
                // Non-flexible foundations report reactions at the bottom-of-wall nodes. Flexible
                // ones instead report the vertical reaction at each bottom slab node as a spring
                // force.
                if(culvertProj.FoundationModel != FoundationModels.Flexible)
                    StoreFrameReactions(culvertProj, AnalysisResultsDL, BottomOfWallNodes, ref Results, ref gv);
                else
                    StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResultsDL, ref Results);

                StoreJointReactions(culvertProj, Model, AnalysisResultsDL, WallJointNodes, ref Results, ref gv);
            }

            return DLPressure;
        }

        /// <summary>
        /// Each entry from GetBottomSlabNodes holds the node index in element 0 as a double, hence
        /// the cast. Element 1 is passed to AddNewSpringForce together with the reaction.
        /// </summary>
        private static void StoreFlexibleFoundationResults(SAC2.InputData Model, CulvertProject culvertProj, SAC2.StaticOutput AnalysisResultsDL, ref ResultsLibrary Results)
        {
            // get the bottom slab nodes
            List<double[]> BottomSlabNodes = SolmeVan.Structural_Model.BuildModel.GetBottomSlabNodes(Model);

            foreach (double[] Node in BottomSlabNodes)
            {
                // get the vertical reaction at the node
                double Reaction = AnalysisResultsDL.Reaction[(int)Node[0], 1];

                // save the result  
                Results.AddNewSpringForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node[1],
                                          Reaction, SolmeVan.Results.FlexibleFoundation.ForceTypes.DL);
            } // end foreach Node     
        }

        /// <summary>
        /// For each bottom-of-wall node, stores the horizontal and vertical reactions and the
        /// horizontal displacement, all tagged as dead load.
        /// </summary>
        private static void StoreFrameReactions(CulvertProject culvertProj, SAC2.StaticOutput AnalysisResultsDL, int[] BottomOfWallNodes,
                                                ref ResultsLibrary Results, ref GlobalVariables gv)
        {
            foreach (int Node in BottomOfWallNodes)
            {
                // get the reactions from analysis
                double HorReaction = AnalysisResultsDL.Reaction[Node, 0];
                double VertReaction = AnalysisResultsDL.Reaction[Node, 1];
            
                // sometimes the culvert height is different at the location of the
                // footing, in these cases the wall weight
                // asserted at the node needs to be accounted for (since this weight is distributed
                // over the wall, the weight should be lumped and added to the reaction at the node.
                double wt = gv.Conc.rConcUnitWt * gv.AnalysisModel.rDesignHeight * gv.AnalysisModel.rCalcExtThick / 12000;
                VertReaction += wt;

                // get the node horizontal displacement
                double Disp = AnalysisResultsDL.Displacement[Node, 0];
                
                // save the results
                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node, HorReaction,
                                            SolmeVan.Results.ReactionForces.ForceTypes.DL, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node, VertReaction,
                                            SolmeVan.Results.ReactionForces.ForceTypes.DL, SolmeVan.Results.ReactionForces.ForceOrientations.Vertical);
                Results.AddNewDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, Node, Disp, SolmeVan.Results.ReactionForces.ForceTypes.DL);               
            }
        }

        /// <summary>
        /// GetForcesAtWallJoint derives a beam shear and a displacement at each wall joint from the
        /// connectivity, coordinates and analysis output. The shear is stored as a horizontal joint
        /// reaction.
        /// </summary>
        private static void StoreJointReactions(CulvertProject culvertProj, SAC2.InputData model, SAC2.StaticOutput AnalysisResults, List<int> WallJointNodes,
                                                ref ResultsLibrary Results, ref GlobalVariables gv)
        {
            foreach (int Node in WallJointNodes)
            {
                double BeamShear, Disp;

                SolmeVan.Structural_Model.BuildModel.GetForcesAtWallJoint(Node, model.CON, model.XYZ, AnalysisResults,
                                                                            out BeamShear, out Disp);

                Results.AddNewJointReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, Node, BeamShear,
                                                SolmeVan.Results.ReactionForces.ForceTypes.DL, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewJointDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, Node, Disp,
                                                SolmeVan.Results.ReactionForces.ForceTypes.DL);
            }
        }

        /// <summary>
        /// Inverted three-sided designs return right after their own loads, skipping the point
        /// loads, the bottom slab pressure and the added uniform load. On the other path the order
        /// is fixed. The top slab step must run first because it fills totalWeight.
        /// AdditionalUniformLoad must come last because the steps before it assign member uniform
        /// loads rather than add to them, and would wipe its additions.
        /// </summary>
        private static SAC2.AnalysisStaticLoads Apply(SAC2.InputData Model,CCulvertAnalysis CulvertAnalysis,CulvertProject CulvertData, 
                                                      Dictionary<MemberType, List<int>> MemberLocations, double[] PtLoads, double[] PtLoadLocations, 
                                                      out double BottomSlabLoad)
        {
            SAC2.AnalysisStaticLoads DL = General.AllocateInitialDataStructures(Model);

            // Both keys are read before the design type is checked. MemberLocations must therefore
            // hold TopSlab and BottomSlab for every design, or the indexer throws
            // KeyNotFoundException.
            List<int> TopSlabMembers = MemberLocations[MemberType.TopSlab];
            List<int> BottomSlabMembers = MemberLocations[MemberType.BottomSlab];            
          
            // Holds only the top slab self-weight; point loads are counted separately by
            // ApplyBottomSlabLoads.
            double totalWeight = 0;

            if(CulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
            {
                BottomSlabLoad = InvertedThreeSidedDeadLoads(CulvertData, CulvertAnalysis, Model, MemberLocations, ref DL);
                return DL; // DL structure is passed by reference but it is easier to follow.
            }

            // Top Slab Loads
            if (CulvertData.TopHaunchX == 0)
                ApplyUniformTopSlabLoad(CulvertData.NumberOfBoxes, CulvertAnalysis, TopSlabMembers, ref totalWeight, ref DL);
            else
                ApplyPiecewiseTopSlabLoad(CulvertData, CulvertAnalysis, Model, 
                                          MemberLocations[MemberType.TopSlab], ref totalWeight, ref DL);

            // Additional Point Loads
            AddPointLoads(PtLoads, PtLoadLocations, Model, CulvertData, TopSlabMembers, ref DL);
            
            // Bottom Slab Loads
            BottomSlabLoad = ApplyBottomSlabLoads(totalWeight, CulvertData, CulvertAnalysis, MemberLocations[MemberType.BottomSlab], ref DL);
            
            // Additional Uniform Load
            AdditionalUniformLoad(CulvertData, TopSlabMembers, BottomSlabMembers, ref DL);

            return DL; // DL structure is passed by reference but it is easier to follow.
        }

        /// <summary>
        /// A zero load skips the method. Otherwise each top slab member gets AddedUniformDeadLoad /
        /// 12 more downward (negative Y). Unless the foundation is flexible, each bottom slab
        /// member gets the same amount upward. For 120 that is −10 and +10, stacked on the loads
        /// already assigned.
        /// </summary>
        private static void AdditionalUniformLoad(CulvertProject CulvertData, List<int> TopSlabMembers, List<int> BottomSlabMembers, ref SAC2.AnalysisStaticLoads DL)
        {
            if (CulvertData.AddedUniformDeadLoad != 0)
            {
                foreach (int Mem in TopSlabMembers)
                    DL.mem.global.Uniform[Mem, 1] -= CulvertData.AddedUniformDeadLoad / 12;

                if(CulvertData.FoundationModel != FoundationModels.Flexible)                
                    foreach (int Mem in BottomSlabMembers)
                        DL.mem.global.Uniform[Mem, 1] += CulvertData.AddedUniformDeadLoad / 12;
            }
        }

        /// <summary>
        /// Flexible foundations get no load and 0 is returned. Otherwise the upward pressure is the
        /// frame's weight divided by rDesignSpan × NumberOfBoxes. That weight is each point load
        /// twice (AddPointLoads places it at two spots), two exterior walls, NumberOfBoxes − 1
        /// interior walls and totalWeight. Example with span 10 and 2 boxes: a 1000 load gives 0.1.
        /// Walls 1 thick and 10 high at unit weight 150 give 0.15. An interior half-thickness of
        /// 0.5 gives 0.075. A totalWeight of 3 gives 0.15. The total is 0.475.
        /// </summary>
        private static double ApplyBottomSlabLoads(double totalWeight, CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis,
                                                    List<int> BottomSlabMembers, ref SAC2.AnalysisStaticLoads DL)
        {
            if(CulvertData.FoundationModel != FoundationModels.Flexible)
            {
                // Merging in AddPointLoads keeps the sum of the three magnitudes, so reading them
                // unmerged gives the same total.
                double BottomSlabLoad = CulvertAnalysis.gv.Load.rAddConcDL1Mag * 2 + CulvertAnalysis.gv.Load.rAddConcDL2Mag * 2 + CulvertAnalysis.gv.Load.rAddConcDL3Mag * 2;
                BottomSlabLoad /= (CulvertAnalysis.gv.AnalysisModel.rDesignSpan * CulvertData.NumberOfBoxes);
                BottomSlabLoad /= 1000; // kip/ft

                BottomSlabLoad += (2 * CulvertAnalysis.gv.AnalysisModel.rCalcExtThickFt) * CulvertAnalysis.gv.AnalysisModel.rDesignHeight * CulvertAnalysis.gv.Conc.rConcUnitWt /
                                    (CulvertAnalysis.gv.AnalysisModel.rDesignSpan * CulvertData.NumberOfBoxes) / 1000;

                BottomSlabLoad += (CulvertData.NumberOfBoxes - 1) * (CulvertAnalysis.gv.AnalysisModel.rHalfCalcIntThick * 2) * CulvertAnalysis.gv.AnalysisModel.rDesignHeight * CulvertAnalysis.gv.Conc.rConcUnitWt /
                                    (CulvertAnalysis.gv.AnalysisModel.rDesignSpan * CulvertData.NumberOfBoxes) / 1000;

                // totalWeight already has the top slab load's scaling, so it is divided by the
                // span only.
                BottomSlabLoad += totalWeight / (CulvertAnalysis.gv.AnalysisModel.rDesignSpan * CulvertData.NumberOfBoxes);

                if(CulvertData.FoundationModel != FoundationModels.Flexible)
                    foreach (int Mem in BottomSlabMembers)
                        DL.mem.global.Uniform[Mem, 1] = BottomSlabLoad / 12;

                return BottomSlabLoad;
            }
            return 0;
        }

        /// <summary>
        /// Puts the self-weight downward on every top slab member and adds it over the total span
        /// to totalWeight. For thickness 1 ft, unit weight 150, span 10 and 2 boxes: 0.15 × 20 = 3.
        /// </summary>
        private static void ApplyUniformTopSlabLoad(int nCells, CCulvertAnalysis CulvertAnalysis, 
                                                    List<int> TopSlabMembers, ref double totalWeight, ref SAC2.AnalysisStaticLoads DL)
        {
            double Load = UniformTopSlabLoad(CulvertAnalysis);

            foreach (int Mem in TopSlabMembers)
                DL.mem.global.Uniform[Mem, 1] = -Load / 12;

            totalWeight += Load * (CulvertAnalysis.gv.AnalysisModel.rDesignSpan * nCells);
        }

        /// <summary>
        /// With haunches in the analysis model, each member carries its own section depths. Without
        /// them, a separate haunched model is built only to shape the load, which is then put on
        /// the unhaunched members.
        /// </summary>
        private static void ApplyPiecewiseTopSlabLoad(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, SAC2.InputData Model, 
                                                      List<int> TopSlabMembers, ref double totalWeight, ref SAC2.AnalysisStaticLoads DL)
        {
            // Model includes haunches
            if (CulvertData.UseHaunchesInAnalysisModel)
                ApplyPiecewiseLoad_ModelHasHaunches(Model, TopSlabMembers, ref totalWeight, ref DL);
            else
                ApplyPiecewiseLoad_ModelDoesntHaveHaunches(CulvertData, CulvertAnalysis, Model, TopSlabMembers, ref totalWeight, ref DL);
        }

        /// <summary>
        /// Each original top slab member gets one trapezoid segment for every haunched sub-member
        /// over it, walked with the running index count. The haunched list must hold
        /// members_per_span entries per original member in the same order, or count runs past its
        /// end. Positions are fractions of the original member's X extent. On an original member
        /// from X 0 to 120, a sub-member from 0 to 12 becomes fractions 0 to 0.1.
        /// </summary>
        private static void ApplyPiecewiseLoad_ModelDoesntHaveHaunches(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis,
                                                                      SAC2.InputData origModel, List<int> origTopSlabMembers, 
                                                                      ref double totalWeight, ref SAC2.AnalysisStaticLoads DL)
        { 
            SAC2.InputData HauchedModel = CreateModelWithHaunches(CulvertData, CulvertAnalysis, out List<int> TopSlabMembers, out List<int> WallJointNodes);
            int nBoxes = CulvertData.NumberOfBoxes;
            int members_per_span = TopSlabMembers.Count() / nBoxes;

            int count = 0; // count over the haunched model

            foreach (int Mem in origTopSlabMembers)
            {
                General.AllocateMemberTrapezoidalLoad(Mem, ref DL);

                // the original length of the member off which this haunched top slab lies
                double SlopeCheck = origModel.XYZ[origModel.CON[Mem, 1], 0] - origModel.XYZ[origModel.CON[Mem, 0], 0];
                double XTrue = origModel.XYZ[origModel.CON[Mem, 0], 0];

                for (int kk = 0; kk < members_per_span; kk++)
                {
                    // Both indices name the same haunched member; Left and Right only mark which
                    // end is read.
                    int kkLeft = TopSlabMembers[count];     // true for the model with haunches
                    int kkRight = TopSlabMembers[count];    // true for the model with haunches
                    
                    // now compute distance from start compared to the length of the member --> x/L
                    double LHaunch = (HauchedModel.XYZ[HauchedModel.CON[kkRight, 1], 0] - HauchedModel.XYZ[HauchedModel.CON[kkRight, 0], 0]);
                    double XLeft = HauchedModel.XYZ[HauchedModel.CON[kkLeft, 0], 0];
                    double XRight = HauchedModel.XYZ[HauchedModel.CON[kkRight, 1], 0];

                    // The section number comes from MemSections row CON[member, 4] + 1. Its
                    // Pointer column 0 gives the secProps row for the left-end depth, and column 1
                    // the row for the right-end depth.
                    int propertyRight = (int)HauchedModel.MemSections[HauchedModel.CON[kkRight, 4] + 1, 2];
                    int rowRight = HauchedModel.secProps.Pointer[propertyRight, 0];
                    int rowLeft = HauchedModel.secProps.Pointer[propertyRight, 1];

                    int MatnumRight = (int)HauchedModel.MemSections[HauchedModel.CON[kkRight, 4] + 1, 3];
                    double E = HauchedModel.MatProp[MatnumRight, 3];

                    // height in inches
                    double LeftHaunchHeight = HauchedModel.secProps.Data[rowRight, 6] / 12;
                    double RightHaunchHeight = HauchedModel.secProps.Data[rowLeft, 6] / 12;

                    double LeftHaunchPressure = LeftHaunchHeight * E / 12;
                    double RightHaunchPressure = RightHaunchHeight * E / 12;

                    // Four entries per segment: start fraction, start magnitude, end fraction, end
                    // magnitude, with negative meaning downward. LiveLoad's centroid routine reads
                    // the list in this layout, four at a time.
                    DL.mem.local.Trapezoidal.Y[Mem].Add((XLeft - XTrue) / SlopeCheck);
                    DL.mem.local.Trapezoidal.Y[Mem].Add(-LeftHaunchPressure);
                    DL.mem.local.Trapezoidal.Y[Mem].Add((XRight - XTrue) / SlopeCheck);
                    DL.mem.local.Trapezoidal.Y[Mem].Add(-RightHaunchPressure);

                    // Adds the trapezoid area: ends 0.2 and 0.1 over 24 give 0.5 × 0.3 × 24 = 3.6.
                    totalWeight += 0.5 * (LeftHaunchPressure + RightHaunchPressure) * (XRight - XLeft);

                    count++;
                }
            }
        }

        /// <summary>
        /// Same trapezoid as the unhaunched case, but one segment from fraction 0 to 1 per member,
        /// taken from that member's own sections.
        /// </summary>
        private static void ApplyPiecewiseLoad_ModelHasHaunches(SAC2.InputData Model, List<int> TopSlabMembers, 
                                                                ref double totalWeight, ref SAC2.AnalysisStaticLoads DL)
        {
            foreach (int Mem in TopSlabMembers)
            {
                General.AllocateMemberTrapezoidalLoad(Mem, ref DL);

                int propertyRight = (int)Model.MemSections[Model.CON[Mem, 4] + 1, 2];
                int rowRight = Model.secProps.Pointer[propertyRight, 0];
                int rowLeft = Model.secProps.Pointer[propertyRight, 1];

                int MatnumRight = (int)Model.MemSections[Model.CON[Mem, 4] + 1, 3];
                double E = Model.MatProp[MatnumRight, 3];

                // height in inches
                double LeftHaunchHeight = Model.secProps.Data[rowRight, 6] / 12;
                double RightHaunchHeight = Model.secProps.Data[rowLeft, 6] / 12;

                double LeftHaunchPressure = LeftHaunchHeight * E / 12;
                double RightHaunchPressure = RightHaunchHeight * E / 12;

                DL.mem.local.Trapezoidal.Y[Mem].Add(0);
                DL.mem.local.Trapezoidal.Y[Mem].Add(-LeftHaunchPressure);
                DL.mem.local.Trapezoidal.Y[Mem].Add(1);
                DL.mem.local.Trapezoidal.Y[Mem].Add(-RightHaunchPressure);

                // Only the X extent counts toward the weight.
                double span = Model.XYZ[Model.CON[Mem, 1], 0] - Model.XYZ[Model.CON[Mem, 0], 0];
                totalWeight += 0.5 * (LeftHaunchPressure + RightHaunchPressure) * span;
            }
        }        

        private static double UniformTopSlabLoad(CCulvertAnalysis CulvertAnalysis)
        {
            return CulvertAnalysis.gv.AnalysisModel.rCalcTopThickFt * CulvertAnalysis.gv.Conc.rConcUnitWt / 1000;
        }


        /// <summary>
        /// After merging duplicates, each positive load goes at distance × 12 from the left and at
        /// the same distance back from BottomRight, so the pair is symmetric. Zero entries,
        /// including those emptied by merging, are skipped.
        /// </summary>
        private static void AddPointLoads(double[] PtLoads, double[] PtLoadLocations, SAC2.InputData Model, 
                                          CulvertProject CulvertData, List<int> TopSlabMembers, 
                                          ref SAC2.AnalysisStaticLoads DL)
        {
            AddPointLoadsAtSameLocation(ref PtLoads, ref PtLoadLocations);

            // get the bottom right node
            double BottomRight = Model.XYZ[CulvertData.NumberOfBoxes * 2, 0];
            
            for(int x = 0; x < 3; x++)
            {
                if(PtLoads[x] > 0)
                {
                    // Distance 5 with BottomRight 240 gives 60 and 180. A 2000 load on a member
                    // from X 0 to 120 is stored as fraction 0.5, magnitude −2.
                    double[] Inputs = new double[] { PtLoadLocations[x] * 12, BottomRight - PtLoadLocations[x] * 12 };
                    
                    foreach (double Location in Inputs)
                    {
                        // for each top slab member
                        foreach(int Mem in TopSlabMembers)
                        {
                            // find the left and right locations
                            double LeftLoc = Model.XYZ[Model.CON[Mem, 0], 0];
                            double RightLoc = Model.XYZ[Model.CON[Mem, 1], 0];

                            // Bounds are inclusive, so a location on a shared node matches two
                            // members; the break keeps the load on the first in list order.
                            if(LeftLoc <= Location && Location <= RightLoc)
                            {
                                // Existing point loads on the member are kept, and the new pair is
                                // appended. Pointer column 1 records the member's own index.
                                List<double> Temp = DL.mem.global.Point.Y[Mem];
                                if(Temp == null)
                                    Temp = new List<double>();

                                Temp.Add((Location - LeftLoc) / (RightLoc - LeftLoc));
                                Temp.Add(-PtLoads[x] / 1000);
                                DL.mem.global.Point.Y[Mem] = Temp;
                                DL.mem.global.Point.Pointer[Mem, 1] = Mem;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Folds loads that share a location into the earlier entry and empties the later one, in
        /// the caller's arrays. Loads 1, 2, 3 at 4, 4, 6 become 3, 0, 3 at 4, 0, 6. The total load
        /// is unchanged.
        /// </summary>
        private static void AddPointLoadsAtSameLocation(ref double[] Load, ref double[] Locations)
        {
            for(int x = 0; x < 3; x++)
            {
                for(int y = 0; y < 3; y++)
                {
                    if(x != y)
                    {
                        if(Locations[x] == Locations[y])
                        {
                            Load[x] += Load[y];
                            Load[y] = 0;
                            Locations[y] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This function creates an additional model that will have haunches. This creates the ability
        /// to have a haunched loading and an unhaunched model (more realistic loading along the top slab)
        /// </summary>
        /// <param name="CulvertData"></param>
        /// <param name="CulvertAnalysis"></param>
        /// <param name="TopSlabMembers"></param>
        /// <returns></returns>
        private static SAC2.InputData CreateModelWithHaunches(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, out List<int> TopSlabMembers,
                                                              out List<int> WallJointNodes)
        {
            // The project flag is raised only for this build and then lowered. The only caller
            // runs when it is false, so the project is left as found.
            CulvertData.UseHaunchesInAnalysisModel = true;

            SAC2.InputData Model;
            Dictionary<MemberType, List<int>> MemberLocations;
            Model = SolmeVan.Structural_Model.BuildModel.Create(CulvertData, CulvertAnalysis, false, out MemberLocations, out WallJointNodes);
            TopSlabMembers = MemberLocations[MemberType.TopSlab];

            CulvertData.UseHaunchesInAnalysisModel = false;

            return Model;
        }

        /// <summary>
        /// If DC has a positive vertical or horizontal magnitude, each bottom-of-wall node gets a
        /// downward load. The first node gets a positive horizontal load and the last a negative
        /// one. The end nodes also get a moment of direction × vertical × eccentricity. The summed
        /// vertical loads plus wall weights, spread over the span, form the top slab load. That
        /// load is returned always but applied only for non-flexible foundations.
        /// </summary>
        public static double InvertedThreeSidedDeadLoads(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, 
                                                         SAC2.InputData Model, Dictionary<MemberType, List<int>> MemberLocations, 
                                                         ref SAC2.AnalysisStaticLoads DL)
        {
            double BottomSlabLoad = 0;

            // Apply the DC loads after the initial run if inverted, three sided and applicable
            if (CulvertData.InvertedLoads.DC.VerticalMag > 0 || CulvertData.InvertedLoads.DC.HorizontalMag > 0)
            {
                List<int> Nodes = SolmeVan.Structural_Model.BuildModel.GetBottomOfWallNodes_ThreeSided(Model.XYZ);
                int FirstNode = Nodes.First();
                int LastNode = Nodes.Last();

                // Three nodes with VerticalMag 500, HorizontalMag 200 and Eccentricity 6 give Y of
                // −0.5 at each node. X loads are +0.2, 0 and −0.2, the end moments are +3 and −3,
                // and BottomSlabLoad is 1500.
                foreach (int Node in Nodes)
                {
                    double Multiply = -1;
                    DL.NodalLoads[Node, 1] = Multiply * CulvertData.InvertedLoads.DC.VerticalMag / 1000;
                    // Summed unscaled; the single / 1000 is applied when it joins TopSlabLoad.
                    BottomSlabLoad += CulvertData.InvertedLoads.DC.VerticalMag;
                    Multiply = GetHorizontalLoadDirection(Node, FirstNode, LastNode);
                    DL.NodalLoads[Node, 0] = Multiply * CulvertData.InvertedLoads.DC.HorizontalMag / 1000;

                    // create eccentricity
                    if (Node == FirstNode || Node == LastNode)
                        DL.NodalLoads[Node, 5] = Multiply * CulvertData.InvertedLoads.DC.VerticalMag * CulvertData.InvertedLoads.DC.Eccentricity / 1000;
                }
            }

            // wall weights
            double wtEnds = (2 * CulvertAnalysis.gv.AnalysisModel.rCalcExtThickFt) * CulvertAnalysis.gv.AnalysisModel.rDesignHeight * CulvertAnalysis.gv.Conc.rConcUnitWt /
                                (CulvertAnalysis.gv.AnalysisModel.rDesignSpan * CulvertData.NumberOfBoxes) / 1000;

            double wtMiddle = (CulvertData.NumberOfBoxes - 1) * (CulvertAnalysis.gv.AnalysisModel.rHalfCalcIntThick * 2) * CulvertAnalysis.gv.AnalysisModel.rDesignHeight * CulvertAnalysis.gv.Conc.rConcUnitWt /
                                (CulvertAnalysis.gv.AnalysisModel.rDesignSpan * CulvertData.NumberOfBoxes) / 1000;

            // top slab weight --> this is actually what all this was made for
            double TopSlabLoad = wtEnds + wtMiddle;
            // 1500 over a total span of 20 adds 0.075.
            TopSlabLoad += BottomSlabLoad / (CulvertAnalysis.gv.AnalysisModel.rDesignSpan * CulvertData.NumberOfBoxes) / 1000;

            if(CulvertData.FoundationModel != FoundationModels.Flexible)
                foreach (int Mem in MemberLocations[MemberType.TopSlab])
                    DL.mem.global.Uniform[Mem, 1] = -TopSlabLoad / 12;

            return TopSlabLoad;
        }

        /// <summary>
        /// Returns the direction of the horizontal load: 1 at the first node, -1 at the last node, 0 elsewhere.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="first"></param>
        /// <param name="last"></param>
        /// <returns></returns>
        public static double GetHorizontalLoadDirection(int node, int first, int last)
        {
            // If first equals last, as with a single node, the result is +1.
            if (node == first)
                return 1;
            else if (node == last)
                return -1;
            else
                return 0;
        }
    }
}
