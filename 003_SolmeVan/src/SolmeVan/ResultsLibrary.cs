using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan
{

    /// <summary>
    /// The purpose of this class is to store the results of the multiple analyses of a culvert so that they can be pulled up quickly.
    /// </summary>
    public class ResultsLibrary
    {
        /// <summary>
        /// Variable that stores all user selected fill depths for a culvert analysis
        /// </summary>
        public  List<float> AnalysisFillDepths;

        /// <summary>
        /// This is the Index Location of a tandem in the moving Load dictionary string
        /// </summary>
        static public int TandemIndex;

        /// <summary>
        /// removes a specific combo of truck/fill from the FEM_Reactions Dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        public void ResetFEMReactionForTruckFillPair(string TruckName, double FillDepth)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            // Removing a pair that was never stored does nothing.
            if (FEM_Reactions.ContainsKey(entry))
                FEM_Reactions.Remove(entry);
        }

        /// <summary>
        /// removes a specific combo of truck/fill from the Joint_Reactions Dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        public void ResetJointReactionForTruckFillPair(string TruckName, double FillDepth)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            if (Joint_Reactions.ContainsKey(entry))
                Joint_Reactions.Remove(entry);
        }

        /// <summary>
        /// This method adds the results from a forced based analysis to the dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="SpringLocation"></param>
        /// <param name="SpringForce"></param>
        /// <param name="type"></param>
        public void AddNewSpringForce(string TruckName, double FillDepth, double SpringLocation, double SpringForce, SolmeVan.Results.FlexibleFoundation.ForceTypes type)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            // The results object is created the first time a pair is seen. Later spring forces are
            // added to it, not replaced.
            if (!FlexibleFoundationResults.ContainsKey(entry))
            {
                FlexibleFoundationResults.Add(entry, new SolmeVan.Results.FlexibleFoundation());
            }
            FlexibleFoundationResults[entry].AddSpringForce(SpringLocation, SpringForce, type);
        }


        /// <summary>
        /// Retrieves the flexible foundations results for a given truck and fill depth
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <returns></returns>
        public SolmeVan.Results.FlexibleFoundation RetrieveFlexibleFoundationForces(string TruckName, double FillDepth)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            // Throws KeyNotFoundException if no spring force was added for this pair. The reaction
            // getters return null instead.
            SolmeVan.Results.FlexibleFoundation temp = FlexibleFoundationResults[entry];
            return temp;
        }

        /// <summary>
        /// This method adds a FEM reaction results to the dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="node"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="orientation"></param>
        public void AddNewReactionForce(string TruckName, double FillDepth, int node, double value, SolmeVan.Results.ReactionForces.ForceTypes type, SolmeVan.Results.ReactionForces.ForceOrientations orientation)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            if (!FEM_Reactions.ContainsKey(entry))
            {
                FEM_Reactions.Add(entry, new SolmeVan.Results.ReactionForces());
            }
            // Any orientation other than Horizontal is stored as vertical.
            if (orientation == SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal)
                FEM_Reactions[entry].AddHorizontalForce(node, value, type);
            else
                FEM_Reactions[entry].AddVerticalForce(node, value, type);
        }

        /// <summary>
        /// This method adds a joint reaction force to the dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="node"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="orientation"></param>
        public void AddNewJointReactionForce(string TruckName, double FillDepth, int node, double value, SolmeVan.Results.ReactionForces.ForceTypes type, SolmeVan.Results.ReactionForces.ForceOrientations orientation)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            if (!Joint_Reactions.ContainsKey(entry))
            {
                Joint_Reactions.Add(entry, new SolmeVan.Results.ReactionForces());
            }
            if (orientation == SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal)
                Joint_Reactions[entry].AddHorizontalForce(node, value, type);
            else
                Joint_Reactions[entry].AddVerticalForce(node, value, type);
        }

        /// <summary>
        /// This method adds a node displacement to the dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="node"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        public void AddNewDisplacement(string TruckName, double FillDepth, int node, double value, SolmeVan.Results.ReactionForces.ForceTypes type)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            // Displacements share the FEM_Reactions entry with the reaction forces for the same
            // pair.
            if (!FEM_Reactions.ContainsKey(entry))
            {
                FEM_Reactions.Add(entry, new SolmeVan.Results.ReactionForces());
            }
            FEM_Reactions[entry].AddNodeDisplacement(node, value, type);
        }

        /// <summary>
        /// This method adds a joint displacement to the dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="node"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        public void AddNewJointDisplacement(string TruckName, double FillDepth, int node, double value, SolmeVan.Results.ReactionForces.ForceTypes type)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            if (!Joint_Reactions.ContainsKey(entry))
            {
                Joint_Reactions.Add(entry, new SolmeVan.Results.ReactionForces());
            }
            // Joint displacements share the Joint_Reactions entry with the joint forces.
            Joint_Reactions[entry].AddNodeDisplacement(node, value, type);
        }

        /// <summary>
        /// This method backs out reactions from the Axial and shear again each member. The positive and negative values are lumped together so that
        /// the lump sum displacments will always be the greatest possible reaction
        /// </summary>
        /// <param name="LL_Type"></param>
        /// <param name="project"></param>
        /// <param name="BottomOfWallNodes"></param>
        /// <param name="NegShear"></param>
        /// <param name="PosShear"></param>
        /// <param name="NegAxial"></param>
        /// <param name="PosAxial"></param>
        public void AddMaxLLGroundReaction(SolmeVan.Results.ReactionForces.ForceTypes LL_Type, CulvertProject project, int[] BottomOfWallNodes, double[] NegShear, double[] PosShear, double[] NegAxial, double[] PosAxial)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(project.FillDepth,2);
            entry.truckName = project.Truck.Name;
            if (!FEM_Reactions.ContainsKey(entry))
            {
                FEM_Reactions.Add(entry, new SolmeVan.Results.ReactionForces());
            }
            // Holds one entry per bottom-of-wall node, up to five, so BottomOfWallNodes can have
            // at most five nodes. Only the walls in the first half are read from the member
            // arrays; the rest mirror them.
            double[] shear = new double[5];
            shear[0] = ReturnLargerMagnitude(NegShear[0], PosShear[0]);
            // One box has two walls. The far wall takes the near wall's shear with the sign
            // reversed. With more boxes the second wall reads its own value at index 24.
            shear[1] = (project.NumberOfBoxes == 1) ? (-shear[0]) : ReturnLargerMagnitude(NegShear[24], PosShear[24]);
            // With two boxes the third wall is the far exterior wall, and with three boxes it
            // mirrors the second wall. In every other case, including a single box, it reads index
            // 48, so the arrays must reach index 48 unless NumberOfBoxes is 2 or 3.
            shear[2] = (project.NumberOfBoxes == 2) ? (-shear[0]) : ((project.NumberOfBoxes == 3) ? (-shear[1]) : ReturnLargerMagnitude(NegShear[48], PosShear[48]));
            // With three boxes the fourth wall is the far exterior wall and mirrors wall 0.
            // Otherwise it mirrors wall 1.
            shear[3] = (project.NumberOfBoxes == 3) ? (-shear[0]) : (-shear[1]);
            shear[4] = (-shear[0]);
            double[] axial = new double[5];
            // Takes whichever of the two axial values has the larger magnitude and reverses its
            // sign. On a tie the positive-envelope value is used. Unlike shear, mirrored walls
            // keep the same sign.
            axial[0] = (Math.Abs(NegAxial[0]) > Math.Abs(PosAxial[0])) ? -NegAxial[0] : -PosAxial[0];
            axial[1] = (project.NumberOfBoxes == 1) ? axial[0] : ((Math.Abs(NegAxial[24]) > Math.Abs(PosAxial[24])) ? -NegAxial[24] : -PosAxial[24]);
            axial[2] = (project.NumberOfBoxes == 2) ? axial[0] : ((project.NumberOfBoxes == 3) ? axial[1] : ((Math.Abs(NegAxial[48]) > Math.Abs(PosAxial[48])) ? -NegAxial[48] : -PosAxial[48]));
            axial[3] = (project.NumberOfBoxes == 3) ? axial[0] : axial[1];
            axial[4] = axial[0];
            int size = BottomOfWallNodes.Count();
            for (int i = 0; i < size; i++)
            {
                // Shear is negated again as it is stored. With one box, NegShear[0] = -3 and
                // PosShear[0] = 2 give shear[0] = -3, so node 0 gets +3 horizontal and node 1 gets
                // -3.
                FEM_Reactions[entry].AddMaxHorizontalForce(BottomOfWallNodes[i], -shear[i], LL_Type);
                FEM_Reactions[entry].AddMaxVerticalForce(BottomOfWallNodes[i], axial[i], LL_Type);
            }
        }


        /// <summary>
        /// This method returns the larger of the force or displacement between two numbers
        /// </summary>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <returns></returns>
        public static double ReturnLargerMagnitude(double num1, double num2)
        {
            // Keeps the sign of the winner. (-5, 4) returns -5. When the magnitudes are equal,
            // num2 is returned, so (3, -3) gives -3.
            return (Math.Abs(num1) > Math.Abs(num2)) ? num1 : num2;
        }


        /// <summary>
        /// This method goes thru each bottom of wall reaction and determines the max LL force (both displacement and force)
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="project"></param>
        /// <param name="BottomOfWallNodes"></param>
        public void SumMaxLLGroundReaction(Evvivex.VehicleComboOptions combo, CulvertProject project, int[] BottomOfWallNodes)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(project.FillDepth,2);
            entry.truckName = project.Truck.Name;
            if (!FEM_Reactions.ContainsKey(entry))
            {
                FEM_Reactions.Add(entry, new SolmeVan.Results.ReactionForces());
            }
            int size = BottomOfWallNodes.Count();
            for (int i = 0; i < size; i++)
            {
                int node = BottomOfWallNodes[i];
                // Both indexers throw KeyNotFoundException unless truck, tandem and lane reactions
                // were already stored for every node in BottomOfWallNodes.
                SolmeVan.Results.ReactionForces.Forces horz = FEM_Reactions[entry].HorizontalReactionsDictionary[node];
                SolmeVan.Results.ReactionForces.Forces vert = FEM_Reactions[entry].VerticalReactionsDictionary[node];

                // Truck, tandem and lane effects are each offered separately as live load
                // candidates for the node.
                FEM_Reactions[entry].AddMaxHorizontalForce(node, horz.LL_Truck, SolmeVan.Results.ReactionForces.ForceTypes.LL);
                FEM_Reactions[entry].AddMaxHorizontalForce(node, horz.LL_Tandem, SolmeVan.Results.ReactionForces.ForceTypes.LL);
                FEM_Reactions[entry].AddMaxHorizontalForce(node, horz.LL_Lane, SolmeVan.Results.ReactionForces.ForceTypes.LL);

                FEM_Reactions[entry].AddMaxVerticalForce(node, vert.LL_Truck, SolmeVan.Results.ReactionForces.ForceTypes.LL);
                FEM_Reactions[entry].AddMaxVerticalForce(node, vert.LL_Tandem, SolmeVan.Results.ReactionForces.ForceTypes.LL);
                FEM_Reactions[entry].AddMaxVerticalForce(node, vert.LL_Lane, SolmeVan.Results.ReactionForces.ForceTypes.LL);

                // Lane is added to truck and to tandem only for this combination option. For any
                // other option the lane is considered on its own.
                if (combo == Evvivex.VehicleComboOptions.TruckPlusLaneORTandemPlusLane)
                {
                    double HorzTruckLane = horz.LL_Truck + horz.LL_Lane;
                    double HorzTandemLane = horz.LL_Tandem + horz.LL_Lane;
                    FEM_Reactions[entry].AddMaxHorizontalForce(node, HorzTruckLane, SolmeVan.Results.ReactionForces.ForceTypes.LL);
                    FEM_Reactions[entry].AddMaxHorizontalForce(node, HorzTandemLane, SolmeVan.Results.ReactionForces.ForceTypes.LL);

                    double VertTruckLane = vert.LL_Truck + vert.LL_Lane;
                    double VertTandemLane = vert.LL_Tandem + vert.LL_Lane;
                    FEM_Reactions[entry].AddMaxVerticalForce(node, VertTruckLane, SolmeVan.Results.ReactionForces.ForceTypes.LL);
                    FEM_Reactions[entry].AddMaxVerticalForce(node, VertTandemLane, SolmeVan.Results.ReactionForces.ForceTypes.LL);
                }
            }
        }

        /// <summary>
        /// This method adds the max live load node displacement and forces to the joint reactions for a wall flexible joint
        /// </summary>
        /// <param name="project"></param>
        /// <param name="model"></param>
        /// <param name="WallJointNodes"></param>
        /// <param name="SACResults"></param>
        public void AddMaxLLWallJointReaction(CulvertProject project, SAC2.InputData model, List<int> WallJointNodes, SAC2.StaticOutput SACResults)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(project.FillDepth,2);
            entry.truckName = project.Truck.Name;
            if (!Joint_Reactions.ContainsKey(entry))
            {
                Joint_Reactions.Add(entry, new SolmeVan.Results.ReactionForces());
            }

            foreach (int node in WallJointNodes)
            {
                double axial, disp;
                // The member axial force at the joint is stored in the horizontal slot, and the
                // joint movement is stored as a node displacement.
                Structural_Model.BuildModel.GetForcesAtWallJoint(node, model.CON, model.XYZ, SACResults, out axial, out disp);
                Joint_Reactions[entry].AddMaxHorizontalForce(node, axial, SolmeVan.Results.ReactionForces.ForceTypes.LL);
                Joint_Reactions[entry].AddMaxNodeDisplacement(node, disp, SolmeVan.Results.ReactionForces.ForceTypes.LL);  
            }

           
        }

        /// <summary>
        /// This method sums all reaction forces
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        public void SumAllReactionForces(string TruckName, double FillDepth)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            // Each dictionary is summed only if the pair exists in it. A missing pair is skipped
            // without error.
            if (FEM_Reactions.ContainsKey(entry))
                FEM_Reactions[entry].SumAllForces();
            if (Joint_Reactions.ContainsKey(entry))
                Joint_Reactions[entry].SumAllForces();
        }

        /// <summary>
        /// This method retrieves the FEM reactions force values for a given truck/fill pair
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <returns></returns>
        public SolmeVan.Results.ReactionForces RetrieveReactionForces(string TruckName, double FillDepth)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            // Returns null when no reactions exist for the pair, so callers must check.
            if (FEM_Reactions.ContainsKey(entry))
                return FEM_Reactions[entry];
            else
                return null;
        }
        
        /// <summary>
        /// This method retrieves the FEM joint reactions force values for a given truck/fill pair
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <returns></returns>
        public SolmeVan.Results.ReactionForces RetrieveJointReactionForces(string TruckName, double FillDepth)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.FillDepth = Math.Round(FillDepth,2);
            entry.truckName = TruckName;
            if (Joint_Reactions.ContainsKey(entry))
                return Joint_Reactions[entry];
            else
                return null;
        }

        /// <summary>
        /// Dictionary key for most results. Struct equality compares the truck name
        /// case-sensitively and the fill depth as an exact double, so every method here rounds the
        /// depth to two decimals before building a key. Without that, 10.004 and 10.0 would land in
        /// different entries; with it they share one.
        /// </summary>
        public struct TruckAndFill
        {
            public string truckName;
            public double FillDepth;
        }
        /// <summary>
        /// This struct is the key for results stored by truck, fill depth, tenth point and member
        /// </summary>
        public struct TruckFillTenthPoint
        {
            public string TruckName;
            public double FillDepth;
            public int TenthPoint;
            public int Member;
        }

        /// <summary>
        /// Struct that stores all the live load results for a culvert analysis
        /// </summary>
        public struct LL_AnalysisResultsValue
        {
            public double[] rVllnegUnfTruckTenth;
            public double[] rMllnegUnfTruckTenth;
            public double[] rPllnegUnfTruckTenth;
            public double[] rVllnegUnfTruckTenthD;
            public double[] rMllnegUnfTruckTenthD;
            public double[] rPllnegUnfTruckTenthD;
            public double[] rVllnegUnfTandemTenth;
            public double[] rMllnegUnfTandemTenth;
            public double[] rPllnegUnfTandemTenth;
            public double[] rVllnegUnfTandemTenthD;
            public double[] rMllnegUnfTandemTenthD;
            public double[] rPllnegUnfTandemTenthD;
            public double[] rVllnegUnfLaneTenth;
            public double[] rMllnegUnfLaneTenth;
            public double[] rPllnegUnfLaneTenth;
            public double[] rVllnegUnfLaneTenthD;
            public double[] rMllnegUnfLaneTenthD;
            public double[] rPllnegUnfLaneTenthD;
            public double[] rVllnegUnfTenth;
            public double[] rMllnegUnfTenth;
            public double[] rPllnegUnfTenth;
            public double[] rVllposUnfTruckTenth;
            public double[] rMllposUnfTruckTenth;
            public double[] rPllposUnfTruckTenth;
            public double[] rVllposUnfTruckTenthD;
            public double[] rMllposUnfTruckTenthD;
            public double[] rPllposUnfTruckTenthD;
            public double[] rVllposUnfTandemTenth;
            public double[] rMllposUnfTandemTenth;
            public double[] rPllposUnfTandemTenth;
            public double[] rVllposUnfTandemTenthD;
            public double[] rMllposUnfTandemTenthD;
            public double[] rPllposUnfTandemTenthD;
            public double[] rVllposUnfLaneTenth;
            public double[] rMllposUnfLaneTenth;
            public double[] rPllposUnfLaneTenth;
            public double[] rVllposUnfLaneTenthD;
            public double[] rMllposUnfLaneTenthD;
            public double[] rPllposUnfLaneTenthD;
            public double[] rVllposUnfTenth;
            public double[] rMllposUnfTenth;
            public double[] rPllposUnfTenth;
        }

        /// <summary>
        /// struct that stores some general moving load parameters for a given truck and fill depth
        /// </summary>
        public struct LLparams
        {
            public SolmeVan.TrafficDirectionTypes TrafficDirection;
            public float DesignDistributionWidth;
            public float DesignDistributionWidthNeg;
            public float ImpactFactor;
            public float TruckImpactFactor;
            public float TandemImpactFactor;
            public float LaneLoad;
            public float LaneDistributionWidth;
            public double TruckMPF;
            public double TandemMPF;

        }


        /// <summary>
        /// Struct that stores all the dead load analysis results for a culvert anlaysis
        /// </summary>
        public struct DL_AnalysisResultsValue
        {
            public bool BypassLL;
            public double Fe;
            public double DepthOfSurcharge;
            public double AWMagnitude;
            public double AWDepth;
            public double LLS_top;
            public double[] rMgwUnfTenth;
            public double[] rMeqUnfTenthPos_lat;
            public double[] rMeqUnfTenthNeg_lat;
            public double[] rMeqUnfTenthPos_vert;
            public double[] rMeqUnfTenthNeg_vert;
            public double[] rPgwUnfTenth;
            public double[] rPeqUnfTenthPos_lat;
            public double[] rPeqUnfTenthNeg_lat;
            public double[] rPeqUnfTenthPos_vert;
            public double[] rPeqUnfTenthNeg_vert;
            public double[] rVgwUnfTenth;
            public double[] rVeqUnfTenthPos_lat;
            public double[] rVeqUnfTenthNeg_lat;
            public double[] rVeqUnfTenthPos_vert;
            public double[] rVeqUnfTenthNeg_vert;
            public double[] rMlsUnfTenth;
            public double[] rMdlUnfTenth;
            public double[] rMdwUnfTenth;
            public double[] rMawUnfTenth;
            public double[] rMspUnfTenth;
            public double[] rMwpUnfTenth;
            public double[] rMevUnfTenth;
            public double[] rPdwUnfTenth;
            public double[] rPlsUnfTenth;
            public double[] rPdlUnfTenth;
            public double[] rPawUnfTenth;
            public double[] rPspUnfTenth;
            public double[] rPwpUnfTenth;
            public double[] rPevUnfTenth;
            public double[] rVdlUnfTenth;
            public double[] rVdwUnfTenth;
            public double[] rVawUnfTenth;
            public double[] rVspUnfTenth;
            public double[] rVwpUnfTenth;
            public double[] rVevUnfTenth;
            public double[] rVlsUnfTenth;
        }

        /// <summary>
        /// Struct that stores all the moving load results for a given truck and fill depth
        /// </summary>
        public struct MovingTruckResults
        {
            public MovingLoads.CMovingTruck Truck;
            public float MaxLoad;
            public float CorrMaxLoad;
            public float BotSlabDistLoad;
            public float MaxDeflection;
        }


        /// <summary>
        /// Struct that stores the results of a seismic sanalysis
        /// </summary>
        public struct SeismicResults
        {
            public double RackingCoeff;
            public double RackingStiffness;
            public double RackingDeformation;
            public double VerticalForce;
            public double FreeFieldRelDisp;
            public double MaxFreeFieldGroundStrain;
            public double FlexibilityRatio;
        }

        /// <summary>
        /// Struct that stores some serviceability results for a culvert design
        /// </summary>
        public struct ServiceabilityResults
        {
            public double[] rBarStressMoment;
            public double[] rMaxBarStress;
            public double[] rAllowBarSpacing;
            public double[] rAllowBarStress;
            public double[] rBarStressThrust;
            public Double DeflectionRatio;
        }



        /// <summary>
        /// Struct for storing the bottom slab
        /// </summary>
        public struct BottomSlabLoads
        {
            public ResultsLibrary.PressureLoad DL;
            public ResultsLibrary.PressureLoad EV;
            public ResultsLibrary.PressureLoad DW;
        }

        /// <summary>
        /// Struct for storing the load combo pressures
        /// </summary>
        public struct LoadComboArrays
        {
            public double[] momten;
            public double[] rMdcSumUnfLFD;
            public double[] rMdesignLFD;
            public double[] rMdwSumUnfLFD;
            public double[] rMehSumUnfLFD;
            public double[] rMevSumUnfLFD;
            public double[] rMllSumUnfLFD;
            public double[] rMlsSumUnfLFD;
            public double[] rMawSumUnfLFD;
            public double[] rMnegLFDTenth;
            public double[] rMnegSLDTenth;
            public double[] rMposLFDTenth;
            public double[] rMposSLDTenth;
            public double[] rMuVdesignLFD;
            public double[] rMwaSumUnfLFD;
            public double[] rPdesignLFD;
            public double[] rPnegLFDTenth;
            public double[] rPnegSLDTenth;
            public double[] rPposLFDTenth;
            public double[] rPposSLDTenth;
            public double[] rVdcSumUnfLFD;
            public double[] rVdesignLFD;
            public double[] rVdwSumUnfLFD;
            public double[] rVehSumUnfLFD;
            public double[] rVevSumUnfLFD;
            public double[] rVllSumUnfLFD;
            public double[] rVlsSumUnfLFD;
            public double[] rVawSumUnfLFD;
            public double[] rVnegLFDTenth;
            public double[] rVnegSLDTenth;
            public double[] rVposLFDTenth;
            public double[] rVposSLDTenth;
            public double[] rVwaSumUnfLFD;
            public uint uTenthPointPrintout;
        }

        /// <summary>
        /// struct that stores a single pressure load
        /// </summary>
        public struct PressureLoad
        {
            /// <summary>
            /// Location of the start of the load (feet)
            /// </summary>
            public double LocationStart;

            /// <summary>
            /// Location of the end of the load (feet)
            /// </summary>
            public double LocationEnd;

            /// <summary>
            /// Magnitude of the start of the load (ksf)
            /// </summary>
            public double MagnitudeStart;

            /// <summary>
            /// Magnitude of the end of the load (ksf)
            /// </summary>
            public double MagnitudeEnd;
        }
        /// <summary>
        /// struct that stores an appled horizontal load that is to be applied to the final FEM (e.g. earthquake)
        /// </summary>
        public struct AppHorizLoads
        {
            /// <summary>
            /// earthquake load bottom (ksf)
            /// </summary>
            public double HE_bot;

            /// <summary>
            /// earthquake load top (ksf)
            /// </summary>
            public double HE_top;

            /// <summary>
            /// Lumpted LL task force (Kips)
            /// </summary>
            public double LLS_bot;

            /// <summary>
            /// Lumpted LL surcharge laod (Kips)
            /// </summary>
            public double LLS_top;

            /// <summary>
            /// wall pressure bottom load (ksf)
            /// </summary>
            public double WP_bot;

            /// <summary>
            /// Wall pressure load top (ksf)
            /// </summary>
            public double WP_top;


            /// <summary>
            /// Groundwater load bottom (ksf)
            /// </summary>
            public double GW_bot;

            /// <summary>
            /// Groundwater load top (ksf)
            /// </summary>
            public double GW_top;

            /// <summary>
            /// Groundwater load bottom head ksf
            /// </summary>
            public double AWMagnitude;

            /// <summary>
            /// Groundwater load bottom head (feet)
            /// </summary>
            public double AWDepth;

            /// <summary>
            /// wall pressure at top location feet
            /// </summary>
            public double WP_topLoc;

            /// <summary>
            /// wall pressure at botom location feet
            /// </summary>
            public double WP_botLoc;

            /// <summary>
            /// Groundwater pressure at top location feet
            /// </summary>
            public double GW_topLoc;

            /// <summary>
            /// Groundwater pressure at bot location feet
            /// </summary>
            public double GW_botLoc;
        }


        /// <summary>
        /// Struct that stores buoyancy analysis results
        /// </summary>
        public struct BuoyancyData
        {

            /// <summary>
            /// Fill depth feet
            /// </summary>
            public double FillDepth;

            /// <summary>
            /// Weight of the structure kips
            /// </summary>
            public double WeightOfStructure;

            /// <summary>
            /// Sliding resistance Kips
            /// </summary>
            public double SlidingResistance;

            /// <summary>
            /// Buoyant Force Kips
            /// </summary>
            public double BuoyantForce;

            /// <summary>
            /// Factor of safety
            /// </summary>
            public double FS;
        }


        /// <summary>
        /// Live load envelopes per truck and rounded fill depth. A new save replaces the entry for
        /// that pair.
        /// </summary>
        public Dictionary<TruckAndFill, LL_AnalysisResultsValue> AnalysisResults_LL = new Dictionary<TruckAndFill, LL_AnalysisResultsValue>();
        private Dictionary<double, BuoyancyData> BuoyancyDictionary = new Dictionary<double, BuoyancyData>();
        /// <summary>
        /// The float key is rounded to two decimals. Dead load results do not depend on the truck.
        /// </summary>
        private Dictionary<float, DL_AnalysisResultsValue> AnalysisResults_DL = new Dictionary<float, DL_AnalysisResultsValue>();
        private Dictionary<TruckAndFill, ServiceabilityResults> ServiceabilityDictionary = new Dictionary<TruckAndFill, ServiceabilityResults>();
        private Dictionary<double, AppHorizLoads> AppliedHorizontalLoads = new Dictionary<double, AppHorizLoads>();
        private Dictionary<double, BottomSlabLoads> AppliedBottomSlabLoads = new Dictionary<double, BottomSlabLoads>();
        private Dictionary<double, SeismicResults> SeismicDictionary = new Dictionary<double, SeismicResults>();
        /// <summary>
        /// Lists here line up index for index with the critical sections saved for the same pair.
        /// </summary>
        public Dictionary<TruckAndFill, List<ControllingCase>> ControlingCaseResults = new Dictionary<TruckAndFill, List<ControllingCase>>();
        public Dictionary<TruckAndFill, ArrayList> CriticleSectionResults = new Dictionary<TruckAndFill, ArrayList>();
        private Dictionary<TruckAndFill, MovingTruckResults[]> MovingTrucks = new Dictionary<TruckAndFill, MovingTruckResults[]>();
        /// <summary>
        /// Appended to on every add; cleared per pair by ClearDisplayTrucks.
        /// </summary>
        private Dictionary<TruckAndFill, List<DisplayTruck>> DisplayTrucks = new Dictionary<TruckAndFill, List<DisplayTruck>>();
        /// <summary>
        /// Created on first use by any add method, and holds both reaction forces and node
        /// displacements.
        /// </summary>
        public Dictionary<TruckAndFill, SolmeVan.Results.ReactionForces> FEM_Reactions = new Dictionary<TruckAndFill, SolmeVan.Results.ReactionForces>();
        public Dictionary<TruckAndFill, SolmeVan.Results.ReactionForces> Joint_Reactions = new Dictionary<TruckAndFill, SolmeVan.Results.ReactionForces>();
        /// <summary>
        /// Entries are replaced when the same truck, depth, tenth point and member are saved again.
        /// </summary>
        public Dictionary<TruckFillTenthPoint, double[]> EnvironmentalFactors_NegFlexure = new Dictionary<TruckFillTenthPoint, double[]>();
        public Dictionary<TruckFillTenthPoint, double[]> EnvironmentalFactors_PosFlexure = new Dictionary<TruckFillTenthPoint, double[]>();
        private Dictionary<TruckAndFill, LLparams> LiveLoadParameters = new Dictionary<TruckAndFill, LLparams>();
        private Dictionary<TruckAndFill, LoadComboArrays> LoadCombo10thPoints = new Dictionary<TruckAndFill, LoadComboArrays>();
        /// <summary>
        /// Filled one spring force at a time by AddNewSpringForce.
        /// </summary>
        private Dictionary<TruckAndFill, SolmeVan.Results.FlexibleFoundation> FlexibleFoundationResults = new Dictionary<TruckAndFill, SolmeVan.Results.FlexibleFoundation>();
        /// <summary>
        /// Struct that stores a truck and its location
        /// </summary>
        public struct DisplayTruck
        {
            /// <summary>
            /// Module.CMovingTruck data type
            /// </summary>
            public MovingLoads.CMovingTruck truck;

            /// <summary>
            /// Bool flag if the truck is a tandem
            /// </summary>
            public bool tandem;
        }


        /// <summary>
        /// This save the controlling case
        /// </summary>
        /// <param name="m_oCulvertData"></param>
        /// <param name="m_oCulvert"></param>
        public void SaveControlingCase(CulvertProject m_oCulvertData, CCulvert m_oCulvert)
        {
            // Built in the iteration order of m_oCriticalSection. This keeps index i aligned with
            // the critical-section list saved for the same pair.
            List<ControllingCase> CtrlList = new List<ControllingCase>();
            foreach (SolmeVan.Critical_Sections.CriticalSection section in m_oCulvert.m_oCriticalSection)
            {
                CtrlList.Add(section.ControlingCase);
            }

            AddNewDictionaryEntry(m_oCulvertData.Truck.Name, m_oCulvertData.FillDepth, CtrlList);
        }

        /// <summary>
        /// This method saves all the forces and capacities from an analyses are culvert model
        /// </summary>
        public void SaveCulvertAnalysisResults(CCulvertAnalysis m_oCulvertAnalysis, CulvertProject m_oCulvertData, CCulvert m_oCulvert)
        {
            // Saves critical sections, serviceability arrays and live load parameters for the
            // current truck and fill depth. Any earlier entries for that pair are replaced.
            AddNewDictionaryEntry(m_oCulvertData.Truck.Name, m_oCulvertData.FillDepth, m_oCulvert.m_oCriticalSection);
            AddNewDictionaryEntry(m_oCulvertData.Truck.Name, m_oCulvertData.FillDepth, m_oCulvertAnalysis.gv.Steel.rBarStressMoment, m_oCulvertAnalysis.gv.Steel.rMaxBarStress, m_oCulvertAnalysis.gv.Steel.rAllowBarSpacing, m_oCulvertAnalysis.gv.Steel.rAllowBarStress, m_oCulvertAnalysis.gv.Steel.rBarStressThrust, m_oCulvertAnalysis.gv.Results.rLLDeflectionRatio);
            ResultsLibrary.LLparams params2;
            params2 = new ResultsLibrary.LLparams();
            params2.TrafficDirection = m_oCulvertData.TrafficDirection;
            params2.DesignDistributionWidth = m_oCulvertAnalysis.rDesignDistWidth;
            params2.DesignDistributionWidthNeg = m_oCulvertAnalysis.rDesignDistWidthNeg;
            params2.ImpactFactor = m_oCulvertAnalysis.rImpactFactor;
            // Narrowed to float to fit LLparams, so the stored value may differ slightly from the
            // analysis value.
            params2.TruckImpactFactor = (float)m_oCulvertAnalysis.gv.Load.rTruckImpactFactor;
            params2.TandemImpactFactor = (float)m_oCulvertAnalysis.gv.Load.rTandemImpactFactor;
            params2.LaneLoad = m_oCulvertAnalysis.rDesignLaneLoad;
            params2.LaneDistributionWidth = m_oCulvertAnalysis.rDesignDistWidthLane;
            params2.TruckMPF = m_oCulvertAnalysis.TruckMPF;
            params2.TandemMPF = m_oCulvertAnalysis.TandemMPF;
            AddNewDictionaryEntry(m_oCulvertData.Truck.Name, m_oCulvertData.FillDepth, params2);
        }

        /// <summary>
        /// This method retrieves the controlling case at a given critical section based on bar mark
        /// </summary>
        /// <param name="ASnum"></param>
        /// <param name="TruckFillPair"></param>
        /// <param name="DesignMode"></param>
        /// <param name="nCells"></param>
        /// <param name="BoxType"></param>
        /// <returns></returns>
        public string RetrieveControllingCaseForBarMark(int ASnum, Dictionary<int, CulvertProject.TruckAndFill> TruckFillPair, bool DesignMode, int nCells, CulvertDesignTypes BoxType)
        {
            if (!DesignMode)
                return " ";
            // The largest provided steel area over all truck/fill pairs decides the letter. With
            // an empty TruckFillPair, or an ASnum outside 1 to 8, the result stays Flexure and "a"
            // is returned.
            double AsGreatest = 0.0;
            ControllingCase greatestCntrl = ControllingCase.Flexure;
            foreach (KeyValuePair<int, CulvertProject.TruckAndFill> pair in TruckFillPair)
            {
                ArrayList sections;
                // Both lookups throw KeyNotFoundException if critical sections or controlling
                // cases were never saved for this pair.
                RetrieveDictionaryEntry(pair.Value.TruckName, pair.Value.FillDepth, out sections);
                List<ControllingCase> cases;
                RetrieveDictionaryEntry(pair.Value.TruckName, pair.Value.FillDepth, out cases);
                switch (ASnum)
                {
                    case 1:
                        {
                            ControllingCase Cases;
                            double As;
                            FindControllingCaseAtCriticalSection("EXT WALL", "MID-", sections, cases, out Cases, out As);
                            // Strict comparison: among equal areas, the first location and the
                            // first pair checked are kept.
                            if (As > AsGreatest)
                            {
                                AsGreatest = As;
                                greatestCntrl = Cases;
                            }
                            ControllingCase Cases2;
                            double As2;
                            FindControllingCaseAtCriticalSection("EXT WALL", "BOT", sections, cases, out Cases2, out As2);
                            if (As2 > AsGreatest)
                            {
                                AsGreatest = As2;
                                greatestCntrl = Cases2;
                            }
                            ControllingCase Cases3;
                            double As3;
                            FindControllingCaseAtCriticalSection("EXT WALL", "TOP", sections, cases, out Cases3, out As3);
                            if (As3 > AsGreatest)
                            {
                                AsGreatest = As3;
                                greatestCntrl = Cases3;
                            }
                        }
                        break;
                    case 2:
                        {
                            ControllingCase Cases;
                            double As;
                            FindControllingCaseAtCriticalSection("TOP SLAB", "MID", sections, cases, out Cases, out As);
                            // Comparison includes equality, so a later pair with the same area
                            // replaces the earlier one.
                            if (As >= AsGreatest)
                            {
                                AsGreatest = As;
                                greatestCntrl = Cases;
                            }
                        }
                        break;
                    case 3:
                        {
                            ControllingCase Cases;
                            double As;
                            FindControllingCaseAtCriticalSection("BOT SLAB", "MID", sections, cases, out Cases, out As);
                            if (As >= AsGreatest)
                            {
                                AsGreatest = As;
                                greatestCntrl = Cases;
                            }
                        }
                        break;
                    case 4:
                        {
                            ControllingCase Cases;
                            double As;
                            FindControllingCaseAtCriticalSection("EXT WALL", "MID", sections, cases, out Cases, out As);
                            if (As >= AsGreatest)
                            {
                                AsGreatest = As;
                                greatestCntrl = Cases;
                            }
                        }
                        break;
                    // Bar marks 5 and 6 always return a blank, whatever the pairs hold.
                    case 5:
                    case 6:
                        return " ";
                    case 7:
                        // A single-cell box returns "c" without a lookup, unless it is an inverted
                        // three-sided box.
                        if (nCells == 1 && !(BoxType == CulvertDesignTypes.Inverted_Three_Sided))
                            return "c";
                        else
                        {
                            ControllingCase Cases;
                            double As;
                            FindControllingCaseAtCriticalSection("TOP SLAB", "RT", sections, cases, out Cases, out As);
                            if (As >= AsGreatest)
                            {
                                AsGreatest = As;
                                greatestCntrl = Cases;
                            }
                        }
                        break;
                    case 8:
                        // A single cell returns "c" here regardless of box type.
                        if (nCells == 1)
                            return "c";
                        else
                        {
                            ControllingCase Cases;
                            double As;
                            FindControllingCaseAtCriticalSection("BOT SLAB", "RT", sections, cases, out Cases, out As);
                            if (As >= AsGreatest)
                            {
                                AsGreatest = As;
                                greatestCntrl = Cases;
                            }
                        }
                        break;
                }
            }

            // Letters used in the bar schedule: a Flexure, b CrackControl, c MinimumSteel, d
            // Fatigue. Any other case gives a blank.
            if (greatestCntrl == ControllingCase.Flexure)
                return "a";
            else if (greatestCntrl == ControllingCase.CrackControl)
                return "b";
            else if (greatestCntrl == ControllingCase.MinimumSteel)
                return "c";
            else if (greatestCntrl == ControllingCase.Fatigue)
                return "d";
            else
                return " ";
        }

        /// <summary>
        /// This method finds the controling case for a given critical section
        /// </summary>
        /// <param name="location"></param>
        /// <param name="CritSections"></param>
        /// <param name="cases"></param>
        /// <param name="Control"></param>
        /// <param name="As"></param>
        private void FindControllingCaseAtCriticalSection(string member, string location, ArrayList CritSections, List<ControllingCase> cases, out ControllingCase Control, out double As)
        {
            // When no section matches member and location, the area is 0 and the case is
            // MinimumSteel.
            As = 0.0;
            Control = ControllingCase.MinimumSteel;
            for (int i = 0; i < CritSections.Count; i++)
            {
                SolmeVan.Critical_Sections.CriticalSection section = ((SolmeVan.Critical_Sections.CriticalSection)CritSections[i]);
                // Member and location must match the stored strings exactly and case-sensitively.
                // If several sections match, the last one wins.
                if (member == section.MemberString && location == section.Location)
                {
                    As = section.AsProv;
                    // cases is indexed in parallel with CritSections. Both lists must come from
                    // the same critical-section list in the same order, as SaveControlingCase and
                    // SaveCulvertAnalysisResults do.
                    Control = cases[i];
                }
            }
        }


        /// <summary>
        /// This methods adds a new entry to the display trucks dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        /// <param name="tandem"></param>
        public void AddNewDictionaryEntry(string TruckName, double FillDepth, MovingLoads.CMovingTruck Entry, bool tandem)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            key.FillDepth = Math.Round(Convert.ToDouble(FillDepth),2);

            // Display trucks are appended, never replaced. ClearDisplayTrucks must run before a
            // pair is re-analysed, or trucks from both runs are listed.
            if (!(DisplayTrucks.ContainsKey(key)))
            {
                DisplayTrucks.Add(key, new List<DisplayTruck>());
            }
            DisplayTruck entry;
            entry = new DisplayTruck();
            entry.tandem = tandem;
            entry.truck = Entry;
            DisplayTrucks[key].Add(entry);
        }

        /// <summary>
        /// This method adds a new buoyancy results entry for a given fill depth
        /// </summary>
        /// <param name="Fill">Dictionary key (Specific Fill Depth)</param>
        /// <param name="Weight">Weight of the structure</param>
        /// <param name="SlidingResistance">Sliding resistance</param>
        /// <param name="buoyantForce">Buoyant force</param>
        /// <param name="FS">Factor of safety</param>
        public void AddNewDictionaryEntry(double Fill, double Weight, double SlidingResistance, double buoyantForce, double FS)
        {
            // Buoyancy is keyed by fill depth only, so all trucks share one entry per depth. The
            // rounded depth is also what is stored in FillDepth.
            Fill = Math.Round(Fill,2);
            if (BuoyancyDictionary.ContainsKey(Fill))
                BuoyancyDictionary.Remove(Fill);
            ResultsLibrary.BuoyancyData data;
            data = new ResultsLibrary.BuoyancyData();
            data.FillDepth = Fill;
            data.WeightOfStructure = Weight;
            data.SlidingResistance = SlidingResistance;
            data.BuoyantForce = buoyantForce;
            data.FS = FS;
            BuoyancyDictionary.Add(Fill, data);
        }


        /// <summary>
        /// This method retrieves a dictionary entry based on fill depth
        /// </summary>
        /// <param name="Fill"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(double Fill, out ResultsLibrary.BuoyancyData Entry)
        {
            Fill = Math.Round(Fill,2);
            // Throws KeyNotFoundException if no buoyancy result was saved for the rounded depth.
            Entry = BuoyancyDictionary[Fill];
        }

        /// <summary>
        /// Method to add a new dictionary entry
        /// </summary>
        /// <param name="TruckName">What is being passed as a Dictionary key 1st Key</param>
        /// <param name="FillDepth">What is being passed as a Dictionary key 2nd Key</param>
        /// <param name="Entry">What is being passed to be stored in the Dictionary</param>
        public void AddNewDictionaryEntry(string TruckName, double FillDepth, MovingTruckResults[] Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            key.FillDepth = Math.Round(Convert.ToDouble(FillDepth),2);

            // A later save for the same pair replaces the whole array.
            if (MovingTrucks.ContainsKey(key))
            {
                MovingTrucks.Remove(key);
            }
            MovingTrucks.Add(key, Entry);
        }

        /// <summary>
        /// This method retrieves a dictionary entry for the moving truck results
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(string TruckName, double FillDepth, out MovingTruckResults[] Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            key.FillDepth = Math.Round(FillDepth,2);

            // Returns null for an unknown pair instead of throwing.
            if (MovingTrucks.ContainsKey(key))
                Entry = MovingTrucks[key];
            else
                Entry = null;
        }

        /// <summary>
        /// This method finds and returns a display truck
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(string TruckName, double FillDepth, out List<DisplayTruck> Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            key.FillDepth = Math.Round(FillDepth,2);

            // Throws KeyNotFoundException if no display truck was ever added for this pair.
            Entry = DisplayTrucks[key];
        }

        /// <summary>
        /// Clears the display trucks dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        public void ClearDisplayTrucks(string TruckName, double FillDepth)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.truckName = TruckName;
            entry.FillDepth = Math.Round(Convert.ToDouble(FillDepth),2);

            // Clears only this pair's display trucks. Removing an absent pair does nothing.
            if (DisplayTrucks.ContainsKey(entry))
                DisplayTrucks.Remove(entry);
        }

        /// <summary>
        /// This method adds a new dictionary entry
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void AddNewDictionaryEntry(string TruckName, float FillDepth, LLparams Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            // The float depth is widened before rounding. 2.3f is about 2.2999999523 as a double
            // and rounds to 2.3, so it matches a key built from the double 2.3.
            key.FillDepth = Math.Round(FillDepth,2);

            if (LiveLoadParameters.ContainsKey(key))
                LiveLoadParameters.Remove(key);
            LiveLoadParameters.Add(key, Entry);
        }

        /// <summary>
        /// This method retrieves a live load parameter for a given truck and fill depth
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(string TruckName, float FillDepth, out LLparams Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.FillDepth = Math.Round(FillDepth,2);
            key.truckName = TruckName;
            // An unknown pair yields a default LLparams with every factor and width at zero, not
            // an error.
            if (LiveLoadParameters.ContainsKey(key))
                Entry = LiveLoadParameters[key];
            else
                Entry = new LLparams();

        }

        /// <summary>
        /// This method adds a new entry to the live load results dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Value"></param>
        public void AddNewDictionaryEntry(string TruckName, double FillDepth, LL_AnalysisResultsValue Value)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            key.FillDepth = Math.Round(FillDepth,2);
            if (AnalysisResults_LL.ContainsKey(key))
                AnalysisResults_LL.Remove(key);
            AnalysisResults_LL.Add(key, Value);
        }

        /// <summary>
        /// This method retrieves the max analysis results for a given truck and fill case
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(string TruckName, double FillDepth, out LL_AnalysisResultsValue Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.FillDepth = Math.Round(FillDepth,2);
            key.truckName = TruckName;
            // Throws KeyNotFoundException if no live load results were saved for the pair.
            Entry = AnalysisResults_LL[key];
        }

        /// <summary>
        /// This method adds a new entry to the DL results
        /// </summary>
        /// <param name="FillDepth"></param>
        /// <param name="Value"></param>
        public void AddNewDictionaryEntry(float FillDepth, DL_AnalysisResultsValue Value)
        {
            double converted;
            converted = Convert.ToDouble(FillDepth);
            converted = Math.Round(converted,2);
            // Dead load keys are floats. The depth is widened, rounded to two decimals, then
            // narrowed back. For example, 12.345f widens to about 12.3450002, rounds to 12.35 and
            // is stored as 12.35f. Retrieval must repeat the same steps to match.
            if (AnalysisResults_DL.ContainsKey((float)converted))
                AnalysisResults_DL.Remove((float)converted);
            AnalysisResults_DL.Add((float)converted, Value);
        }


        /// <summary>
        /// This method retrieves a dictionary entry
        /// </summary>
        /// <param name="FillDepth"></param>
        /// <param name="metric"></param>
        /// <param name="oUnits"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(float FillDepth, bool metric, Renledex.Converter oUnits, out DL_AnalysisResultsValue Entry)
        {
            double converted;
            converted = Convert.ToDouble(FillDepth);
            converted = Math.Round(converted,2);
            if (AnalysisResults_DL.ContainsKey((float)converted))
                Entry = AnalysisResults_DL[(float)converted];
            else if (metric)
            {
                // Retried only when the rounded depth is not found and metric is set. The
                // unrounded FillDepth is divided by oUnits.ft_to_m and rounded the same way, so an
                // entry saved under that converted depth is still found.
                double test = FillDepth / oUnits.ft_to_m;
                test = Math.Round(Convert.ToDouble(test),2);
                if (AnalysisResults_DL.ContainsKey((float)test))
                    Entry = AnalysisResults_DL[(float)test];
                else
                    Entry = new DL_AnalysisResultsValue();
            }
            else
                Entry = new DL_AnalysisResultsValue();
        }

        /// <summary>
        /// This method adds a new entry to the critical sections dictionary of arraylists
        /// </summary>
        /// <param name="section"></param>
        public void AddNewDictionaryEntry(string TruckName, double FillDepth, ArrayList SectionList)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.truckName = TruckName;
            entry.FillDepth = Math.Round(FillDepth,2);

            foreach (SolmeVan.Critical_Sections.CriticalSection val in SectionList)
            {
                // Each section is stamped with the truck name and rounded depth. This changes the
                // caller's objects, not copies.
                val.TruckName = TruckName;
                val.FillDepth = entry.FillDepth;
            }
            if (CriticleSectionResults.ContainsKey(entry))
                CriticleSectionResults.Remove(entry);
            // The list instance itself is stored, so later changes to SectionList show up in the
            // stored results.
            CriticleSectionResults.Add(entry, SectionList);
        }


        /// <summary>
        /// This method adds a new dictionary entry
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="SectionList"></param>
        public void AddNewDictionaryEntry(string TruckName, double FillDepth, List<ControllingCase> SectionList)
        {
            TruckAndFill entry;
            entry = new TruckAndFill();
            entry.truckName = TruckName;
            entry.FillDepth = Math.Round(FillDepth,2);
            if (ControlingCaseResults.ContainsKey(entry))
                ControlingCaseResults.Remove(entry);
            ControlingCaseResults.Add(entry, SectionList);
        }

        /// <summary>
        /// This method retrieves a dictionary entry based on truck name and fill depth
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(string TruckName, double FillDepth, out List<ControllingCase> Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            key.FillDepth = Math.Round(FillDepth,2);
            // Throws KeyNotFoundException if SaveControlingCase was not run for this pair.
            Entry = ControlingCaseResults[key];
        }

        /// <summary>
        /// This method retrieves a dictionary entry based on truck name and fill depth
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(string TruckName, double FillDepth, out ArrayList Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            key.FillDepth = Math.Round(FillDepth,2);
            // Throws KeyNotFoundException if no critical sections were saved for this pair.
            Entry = CriticleSectionResults[key];
        }

        /// <summary>
        /// This method add a new dictionary for the Applied bottom slab pressures
        /// </summary>
        /// <param name="FillDepth"></param>
        /// <param name="newEntry"></param>
        public void AddNewDictionaryEntry(double FillDepth, BottomSlabLoads newEntry)
        {
            double fill;
            // Bottom slab loads are keyed by fill depth alone and are shared by all trucks.
            fill = Math.Round(FillDepth,2);
            if (AppliedBottomSlabLoads.ContainsKey(fill))
                AppliedBottomSlabLoads.Remove(fill);
            AppliedBottomSlabLoads.Add(fill, newEntry);
        }

        /// <summary>
        /// This method retrieves the dictionary entry of bottom slab load pressures for a given fill depth
        /// </summary>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(double FillDepth, out BottomSlabLoads Entry)
        {
            double fill;
            fill = Math.Round(FillDepth,2);
            // Throws KeyNotFoundException for a depth that was never saved.
            Entry = AppliedBottomSlabLoads[fill];
        }

        /// <summary>
        /// This method add a new dictionary for the Applied horizontal pressures
        /// </summary>
        /// <param name="FillDepth"></param>
        /// <param name="newEntry"></param>
        public void AddNewDictionaryEntry(double FillDepth, AppHorizLoads newEntry)
        {
            double fill;
            // Horizontal loads are keyed by fill depth alone, and a new save replaces the old
            // entry.
            fill = Math.Round(FillDepth,2);
            if (AppliedHorizontalLoads.ContainsKey(fill))
                AppliedHorizontalLoads.Remove(fill);
            AppliedHorizontalLoads.Add(fill, newEntry);
        }

        //This method retrieves the dictionary entry of horizontal load pressures for a given fill depth
        public void RetrieveDictionaryEntry(double FillDepth, out AppHorizLoads Entry)
        {
            double fill;
            fill = Math.Round(FillDepth,2);
            // Throws KeyNotFoundException for a depth that was never saved.
            Entry = AppliedHorizontalLoads[fill];
        }

        /// <summary>
        /// This method returns the seismic results for a given fill depth
        /// </summary>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(double FillDepth, out SeismicResults Entry)
        {
            double fill;
            fill = Math.Round(FillDepth,2);
            // Throws KeyNotFoundException if AddNewDictionaryEntry_seismic was not called for this
            // depth.
            Entry = SeismicDictionary[fill];
        }

        /// <summary>
        /// This method adds a new dictionary entry for a given truck and fill depth
        /// </summary>
        /// <param name="FillDepth"></param>
        /// <param name="newEntry"></param>
        public void AddNewDictionaryEntry(string TruckName, double FillDepth, LoadComboArrays newEntry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            key.FillDepth = Math.Round(FillDepth,2);
            if (LoadCombo10thPoints.ContainsKey(key))
                LoadCombo10thPoints.Remove(key);
            LoadCombo10thPoints.Add(key, newEntry);
        }

        /// <summary>
        /// This method retreives an entry from the load combo dictionary given the fill depth and truck name
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(string TruckName, double FillDepth, out LoadComboArrays Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.FillDepth = Math.Round(FillDepth,2);
            key.truckName = TruckName;
            // Throws KeyNotFoundException for an unknown pair. DoesLoadCombo10thPointsContainKey
            // can be checked first.
            Entry = LoadCombo10thPoints[key];
        }

        /// <summary>
        /// This method resturns true if the load combo dictionary contains the truck, fill depth combo of interest
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        public bool DoesLoadCombo10thPointsContainKey(string TruckName, double FillDepth)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.FillDepth = Math.Round(FillDepth,2);
            key.truckName = TruckName;
            // Uses the same rounding as the add and retrieve methods, so a true result guarantees
            // the retrieve succeeds.
            return LoadCombo10thPoints.ContainsKey(key);
        }


        /// <summary>
        /// This method adds a new dictionary entry
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void AddNewDictionaryEntry(string TruckName, float FillDepth, double[] BarStressMoment, double[] rMaxBarStress, double[] AllowBarSpacing, double[] AllowBarStress, double[] BarStressThrusts, double deflectionRatio)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.truckName = TruckName;
            key.FillDepth = Math.Round(FillDepth,2);

            if (ServiceabilityDictionary.ContainsKey(key))
                ServiceabilityDictionary.Remove(key);

            ResultsLibrary.ServiceabilityResults data;
            data = new ResultsLibrary.ServiceabilityResults();
            // The arrays are stored by reference. Later changes to them by the caller change the
            // stored results.
            data.rBarStressMoment = BarStressMoment;
            data.rMaxBarStress = rMaxBarStress;
            data.rAllowBarSpacing = AllowBarSpacing;
            data.rAllowBarStress = AllowBarStress;
            data.rBarStressThrust = BarStressThrusts;
            data.DeflectionRatio = deflectionRatio;
            ServiceabilityDictionary.Add(key, data);
        }

        /// <summary>
        /// This method retrieves the serviceability results for a given truck and fill depth
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry(string TruckName, double FillDepth, out ServiceabilityResults Entry)
        {
            TruckAndFill key;
            key = new TruckAndFill();
            key.FillDepth = Math.Round(FillDepth,2);
            key.truckName = TruckName;
            // Throws KeyNotFoundException if no serviceability results were saved for the pair.
            Entry = ServiceabilityDictionary[key];
        }

        /// <summary>
        /// This method adds a new dictionary entry to store the seismic results
        /// </summary>
        /// <param name="Filldepth"></param>
        /// <param name="RackingCoeff"></param>
        /// <param name="RackingStif"></param>
        /// <param name="RackingDef"></param>
        /// <param name="VertSeismicForce"></param>
        public void AddNewDictionaryEntry_seismic(float Filldepth, double RackingCoeff, double RackingStif, double RackingDef, double VertSeismicForce, double maxFreeFieldStrain, double FreeFieldRelDisp, double FlexibilityRatio)
        {
            double fill;
            // Seismic results are keyed by fill depth only, so every truck sees the same values at
            // a depth.
            fill = Math.Round(Filldepth,2);
            if (SeismicDictionary.ContainsKey(fill))
                SeismicDictionary.Remove(fill);

            ResultsLibrary.SeismicResults data;
            data = new ResultsLibrary.SeismicResults();
            data.RackingCoeff = RackingCoeff;
            data.RackingStiffness = RackingStif;
            data.RackingDeformation = RackingDef;
            data.VerticalForce = VertSeismicForce;
            data.FreeFieldRelDisp = FreeFieldRelDisp;
            data.MaxFreeFieldGroundStrain = maxFreeFieldStrain;
            data.FlexibilityRatio = FlexibilityRatio;
            SeismicDictionary.Add(fill, data);
        }


        /// <summary>
        /// This method adds a new results to the negative flexure dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="TenthPt"></param>
        /// <param name="Member"></param>
        /// <param name="Entry"></param>
        public void AddNewDictionaryEntry_NegFlexure(string TruckName, double FillDepth, int TenthPt, int Member, double[] Entry)
        {
            TruckFillTenthPoint key;
            key = new TruckFillTenthPoint();
            key.TruckName = TruckName;
            // Tenth point and member are part of the key, so each location along each member holds
            // its own factors.
            key.FillDepth = Math.Round(Convert.ToDouble(FillDepth),2);
            key.Member = Member;
            key.TenthPoint = TenthPt;

            if (EnvironmentalFactors_NegFlexure.ContainsKey(key))
                EnvironmentalFactors_NegFlexure.Remove(key);

            EnvironmentalFactors_NegFlexure.Add(key, Entry);
        }

        /// <summary>
        /// This method adds a new results to the positive flexure dictionary
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="TenthPt"></param>
        /// <param name="Member"></param>
        /// <param name="Entry"></param>
        public void AddNewDictionaryEntry_PosFlexure(string TruckName, double FillDepth, int TenthPt, int Member, double[] Entry)
        {
            TruckFillTenthPoint key;
            key = new TruckFillTenthPoint();
            key.TruckName = TruckName;
            key.FillDepth = Math.Round(Convert.ToDouble(FillDepth),2);
            key.Member = Member;
            key.TenthPoint = TenthPt;

            if (EnvironmentalFactors_PosFlexure.ContainsKey(key))
                EnvironmentalFactors_PosFlexure.Remove(key);

            EnvironmentalFactors_PosFlexure.Add(key, Entry);
        }


        /// <summary>
        /// This method retrieves the environmemtal factora for the negative flexural memebers
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="CriticalSec"></param>
        /// <param name="Member"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry_NegFlexure(string TruckName, double FillDepth, int CriticalSec, int Member, out double[] Entry)
        {
            TruckFillTenthPoint key;
            key = new TruckFillTenthPoint();
            key.TruckName = TruckName;
            key.FillDepth = Math.Round(Convert.ToDouble(FillDepth),2);
            key.Member = Member;
            // The critical section number is matched against the TenthPoint part of the key.
            key.TenthPoint = CriticalSec;

            if (EnvironmentalFactors_NegFlexure.ContainsKey(key))
                Entry = EnvironmentalFactors_NegFlexure[key];
            else
            {
                // A missing entry yields three zeros, not an error, and not an array sized like
                // the stored entries.
                Entry = new double[3];
            }
        }

        /// <summary>
        /// This method retrieves the environmemtal factora for the positive flexural memebers
        /// </summary>
        /// <param name="TruckName"></param>
        /// <param name="FillDepth"></param>
        /// <param name="CriticalSec"></param>
        /// <param name="Member"></param>
        /// <param name="Entry"></param>
        public void RetrieveDictionaryEntry_PosFlexure(string TruckName, double FillDepth, int CriticalSec, int Member, out double[] Entry)
        {
            TruckFillTenthPoint key;
            key = new TruckFillTenthPoint();
            key.TruckName = TruckName;
            key.FillDepth = Math.Round(Convert.ToDouble(FillDepth),2);
            key.Member = Member;
            key.TenthPoint = CriticalSec;
            if (EnvironmentalFactors_PosFlexure.ContainsKey(key))
                Entry = EnvironmentalFactors_PosFlexure[key];
            else
            {
                // A missing entry yields three zeros, as on the negative side.
                Entry = new double[3];
            }
        }

        /// <summary>
        /// This method clears the results dictionaries
        /// </summary>
        public void ClearAllResults()
        {

            // AnalysisFillDepths is never created here, so it may still be null.
            if (AnalysisFillDepths != null)
                AnalysisFillDepths.Clear();
            // Only the collections listed here are emptied. Reactions, display trucks, controlling
            // cases, buoyancy, loads, live load parameters, environmental factors and flexible
            // foundation results keep their entries.
            AnalysisResults_LL.Clear();
            AnalysisResults_DL.Clear();
            CriticleSectionResults.Clear();
            ServiceabilityDictionary.Clear();
            MovingTrucks.Clear();
            SeismicDictionary.Clear();
        }

    }

}
