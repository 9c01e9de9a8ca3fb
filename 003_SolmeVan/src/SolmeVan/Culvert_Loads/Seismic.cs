/*
 * Decides whether a seismic check applies, runs a horizontal racking analysis and a vertical
 * uniform-load analysis on the frame model, and combines their force envelopes at 77 points.
 * RunAnalysis is the entry point. It gates on NeedToRun, writes each direction's moment, shear and
 * axial envelopes into gv.Results through out parameters, and stores the summary quantities in the
 * results library. It then merges the lateral and vertical values point by point. The horizontal
 * path turns a free-field ground strain into a racking deformation and applies it as a nodal force
 * in two opposite runs. The vertical path spreads a scaled soil and top-slab weight over the slab
 * members.
 */
using System;
using System.Collections.Generic;
using SolmeVan.Critical_Sections;
using SolmeVan.Structural_Model;
using MemberLocations = System.Collections.Generic.Dictionary<SolmeVan.MemberType, System.Collections.Generic.List<int>>;


namespace SolmeVan.Culvert_Loads
{
    public static class Seismic
    {
        /// <summary>
        /// Never and Always decide the case directly; any other setting runs only when the clear
        /// span is 20 or more. For example, 19.9 gives false and 20.0 gives true.
        /// </summary>
        public static bool NeedToRun(IncludeSeismicAnalysis includeEnum, double clearSpan)
        {
            if (includeEnum == IncludeSeismicAnalysis.Never)
                return false;
            if (includeEnum == IncludeSeismicAnalysis.Always)
                return true;
            if (clearSpan >= 20.0)
                return true;
            return false;
        }

        /*! \brief Run the horizontal and vertical seismic analyses and combine their results.
 *
 */
        public static void RunAnalysis(CulvertProject culvertProj,
                                        CCulvertAnalysis culvertAnalysis,
                                        ref GlobalVariables gv,
                                        MemberLocations MemberLocations,
                                        SAC2.InputData Model,
                                        SAC2.AnalysisModel SACmodel,
                                        ref ResultsLibrary Results)
        {
            // The combining loop below reads both the lateral and the vertical arrays at all 77
            // points. Both sets must therefore hold at least 77 values even when one direction is
            // not run here.
            if (NeedToRun(culvertProj.IncludeSeismic, culvertProj.ClearSpan))
            {
                // These summary values stay 0 when the horizontal analysis is skipped, and are
                // stored as zeros.
                double RackingStiffness = 0;
                double RackingCoeff = 0;
                double RackingDeformation = 0;
                double MaxFreeFieldStrain = 0;
                double RelFreeField = 0;
                double FlexibilityRatio = 0;

                //-------------------------H O R I Z O N T A L --------------------------------------

                if (IncludeHorizontal(culvertProj.SeismicForceDirection))
                {
                    // The lateral envelopes are written straight into the gv.Results fields
                    // through the out parameters.
                    HorizontalSeismicAnalysisCulvert(culvertProj,
                                           culvertAnalysis,
                                           Model,
                                           SACmodel,
                                           culvertProj.CulvertDesignType,
                                           out gv.Results.rMeqUnfTenthPos_lat,
                                           out gv.Results.rMeqUnfTenthNeg_lat,
                                           out gv.Results.rVeqUnfTenthPos_lat,
                                           out gv.Results.rVeqUnfTenthNeg_lat,
                                           out gv.Results.rPeqUnfTenthPos_lat,
                                           out gv.Results.rPeqUnfTenthNeg_lat,
                                           out RackingStiffness,
                                           out RackingCoeff,
                                           out RackingDeformation,
                                           out MaxFreeFieldStrain,
                                           out RelFreeField,
                                           out FlexibilityRatio);
                }

                //------------------------------------------------------------------------------
                //-------------------------V E R T I C A L --------------------------------------

                double VertSeismicForce = 0;
                // VertSeismicForce stays 0 and is stored as 0 when the vertical analysis is
                // skipped.
                if (IncludeVertical(culvertProj.SeismicForceDirection))
                {
                    VerticalSeismicAnalysisCulvert(culvertProj, culvertAnalysis,
                        Model, SACmodel, culvertProj.CulvertDesignType,
                        MemberLocations,
                        out gv.Results.rMeqUnfTenthPos_vert,
                        out gv.Results.rMeqUnfTenthNeg_vert,
                        out gv.Results.rVeqUnfTenthPos_vert,
                        out gv.Results.rVeqUnfTenthNeg_vert,
                        out gv.Results.rPeqUnfTenthPos_vert,
                        out gv.Results.rPeqUnfTenthNeg_vert,
                        out VertSeismicForce);
                }
                //------------------------------------------------------------------------------

                //-------------------------S T O R E --------------------------------------

                Results.AddNewDictionaryEntry_seismic((float)gv.Fill.rFillDepth,
                                                      RackingCoeff,
                                                      RackingStiffness,
                                                      RackingDeformation,
                                                      VertSeismicForce,
                                                      MaxFreeFieldStrain,
                                                      RelFreeField,
                                                      FlexibilityRatio);

                //-------------------------C O M B I N E--------------------------------------

                gv.Results.rMeqUnfTenthPos = new double[77];
                gv.Results.rVeqUnfTenthPos = new double[77];
                gv.Results.rPeqUnfTenthPos = new double[77];
                gv.Results.rMeqUnfTenthNeg = new double[77];
                gv.Results.rVeqUnfTenthNeg = new double[77];
                gv.Results.rPeqUnfTenthNeg = new double[77];

                // Each of the six quantities is combined separately: the positive envelopes keep
                // the largest combined value and the negative envelopes keep the smallest.
                for (int i = 0; i < 77; i++) //just for 10th points - can't do more without changing how LFD works....
                {
                    var MposList = SeismicForceCombinations(culvertProj.SeismicCombination,
                                                            gv.Results.rMeqUnfTenthPos_lat[i], gv.Results.rMeqUnfTenthPos_vert[i]);
                    // Because the combinations cover every sign pairing, the result depends only
                    // on magnitudes. Under 100/100 it is |H|+|V|; for example, H=-2 and V=3 give
                    // the values 1, -1, 5, -5, so the result is 5.
                    gv.Results.rMeqUnfTenthPos[i] = MaxPositive(MposList);

                    var MnegList = SeismicForceCombinations(culvertProj.SeismicCombination,
                        gv.Results.rMeqUnfTenthNeg_lat[i], gv.Results.rMeqUnfTenthNeg_vert[i]);
                    // The negative envelope mirrors this. Under 100/100 it is -(|H|+|V|); for
                    // example, H=-5 and V=-2 give -7, 7, -3, 3, so the result is -7.
                    gv.Results.rMeqUnfTenthNeg[i] = MaxNegative(MnegList);

                    var VposList = SeismicForceCombinations(culvertProj.SeismicCombination,
                        gv.Results.rVeqUnfTenthPos_lat[i], gv.Results.rVeqUnfTenthPos_vert[i]);
                    gv.Results.rVeqUnfTenthPos[i] = MaxPositive(VposList);

                    var VnegList = SeismicForceCombinations(culvertProj.SeismicCombination,
                        gv.Results.rVeqUnfTenthNeg_lat[i], gv.Results.rVeqUnfTenthNeg_vert[i]);
                    gv.Results.rVeqUnfTenthNeg[i] = MaxNegative(VnegList);

                    var PposList = SeismicForceCombinations(culvertProj.SeismicCombination,
                        gv.Results.rPeqUnfTenthPos_lat[i], gv.Results.rPeqUnfTenthPos_vert[i]);
                    gv.Results.rPeqUnfTenthPos[i] = MaxPositive(PposList);

                    var PnegList = SeismicForceCombinations(culvertProj.SeismicCombination,
                        gv.Results.rPeqUnfTenthNeg_lat[i], gv.Results.rPeqUnfTenthNeg_vert[i]);
                    gv.Results.rPeqUnfTenthNeg[i] = MaxNegative(PnegList);
                }

            }
        }

        /// <summary>
        /// The OneHundredAndOneHundred setting yields the four sign combinations of H and V. Any
        /// other setting yields eight combinations with one term at full value and the other at 30
        /// percent. For example, H=10 and V=4 give a maximum of max(3+4, 10+1.2) = 11.2.
        /// </summary>
        static List<double> SeismicForceCombinations(SeismicForceCombinations comboMethod, double H, double V)
        {
            List<double> values = new List<double>();

            if (comboMethod == SolmeVan.SeismicForceCombinations.OneHundredAndOneHundred)
            {
                values.Add(H + V);
                values.Add(-H - V);
                values.Add(-H + V);
                values.Add(H - V);
            }
            else
            {
                values.Add(0.3 * H + 1.0 * V);
                values.Add(0.3 * H - 1.0 * V);
                values.Add(-0.3 * H + 1.0 * V);
                values.Add(-0.3 * H - 1.0 * V);
                values.Add(1.0 * H + 0.3 * V);
                values.Add(1.0 * H - 0.3 * V);
                values.Add(-1.0 * H + 0.3 * V);
                values.Add(-1.0 * H - 0.3 * V);

            }
            return values;
        }


        static void HorizontalSeismicAnalysisCulvert(CulvertProject culvertData,
                                       CCulvertAnalysis culvertAnalysis,
                                       SAC2.InputData culvertInputs,
                                       SAC2.AnalysisModel culvertModel,
                                       CulvertDesignTypes Type,
                                       out double[] Mpos,
                                       out double[] Mneg,
                                       out double[] Vpos,
                                       out double[] Vneg,
                                       out double[] Ppos,
                                       out double[] Pneg,
                                       out double RackingStiffness,
                                       out double RackingCoeff,
                                       out double RackingDeformation,
                                       out double MaxFreeFieldStrain,
                                       out double RelFreeField,
                                       out double FlexibilityRatio)
        {
            //Flexibility ratio of the system F
            //Racking Coefficient C R
            //Racking Stiffness Ks   (Vdistributed = Ks *Racking Deformation,  or R*Ks)
            //Racking Deformation
            //Max Free Field Strain
            //Max Free Field Relative Ground Displacement


            var width = culvertData.ClearSpan * 12.0 * culvertData.NumberOfBoxes + culvertAnalysis.gv.AnalysisModel.rCalcExtThick + culvertAnalysis.gv.AnalysisModel.rCalcIntThick * (culvertData.NumberOfBoxes - 1);
            // Width, in inches, covers all boxes, the rCalcExtThick term once, and one interior
            // wall per box after the first. Height is clear height in inches plus half of the top
            // and bottom thicknesses.
            var height = culvertData.ClearHeight * 12.0 + culvertAnalysis.gv.AnalysisModel.rCalcTopThick * 0.5 + culvertAnalysis.gv.AnalysisModel.rCalcBotThick * 0.5;


            // Depth for the reduction factor is the structure height in feet plus the fill depth.
            var stressReductionFactor = StressReductionFactor(height / 12.0 + culvertData.FillDepth);
            var areal_density = culvertData.SoilDensity * 1000 * (height / 12.0 + culvertData.FillDepth);
            var tau = culvertData.peakGroundAccel * areal_density * stressReductionFactor;
            var FFGS_in = culvertData.FFGSuserdefined;
            // With the calculated method, strain is shear stress over ground shear modulus; the
            // areal density and the modulus are both scaled by 1000. Otherwise the user-defined
            // strain is kept.
            if (culvertData.FFGSmethod == FreeFieldGroundStrainCalculationMethod.Calculated)
                FFGS_in = tau / (culvertData.groundShearModulus * 1000);
            MaxFreeFieldStrain = FFGS_in;
            var FFGD_in = culvertData.FFGDuserDefined;
            // With the calculated method, the free-field displacement is strain times structure
            // height in inches; otherwise the user-defined value is used.
            if (culvertData.FFGDmethod == FreeFieldGroundDispCalculationMethod.Calculated)
                FFGD_in = FFGS_in * height;
            RelFreeField = FFGD_in;

            var Ks_in = ComputeRackingStiffness(culvertData, culvertInputs, culvertModel);
            // Ks_in is force per inch of lateral deflection; times 12 it becomes per foot, which
            // is the value reported and used in the flexibility ratio.
            var kip_per_foot_Ks = Ks_in * 12.0;
            RackingStiffness = kip_per_foot_Ks;
            // Fr is the ground shear modulus over the per-foot racking stiffness, scaled by the
            // width-to-height ratio.
            var Fr = culvertData.groundShearModulus / kip_per_foot_Ks * (width / height);
            FlexibilityRatio = Fr;
            var CR_in = RackingCoefficient(culvertData.SoilPoissons, Fr, culvertData.groundInterface);
            RackingCoeff = CR_in;
            // Racking deformation is the racking coefficient times the free-field relative
            // displacement.
            var deltaS = CR_in * FFGD_in;
            RackingDeformation = deltaS;

            // The lateral analysis receives the per-inch stiffness, so stiffness times deformation
            // gives a force.
            RunLateralForceAnalysis(culvertData, culvertAnalysis, culvertInputs, culvertModel, Type, deltaS, Ks_in, out Mpos, out Mneg, out Vpos, out Vneg, out Ppos, out Pneg);

        }

        static void VerticalSeismicAnalysisCulvert(CulvertProject culvertData,
                                       CCulvertAnalysis culvertAnalysis,
                                       SAC2.InputData culvertInputs,
                                       SAC2.AnalysisModel culvertModel,
                                       CulvertDesignTypes Type,
                                       MemberLocations MemberLocations,
                                       out double[] Mpos,
                                       out double[] Mneg,
                                       out double[] Vpos,
                                       out double[] Vneg,
                                       out double[] Ppos,
                                       out double[] Pneg,
                                       out double VertSeismicForce)
        {
            // Vertical acceleration is taken as two thirds of the peak ground acceleration.
            var peakverticalgroundacceleration = 2.0 / 3.0 * culvertData.peakGroundAccel;
            var liveSoilLoad = culvertData.FillDepth * culvertData.SoilDensity; // load of overburden soil above culvert
            // Only the top slab's weight is added to the overburden: thickness in feet times the
            // top concrete density.
            var concreteWeight_kip = culvertAnalysis.gv.AnalysisModel.rCalcTopThickFt * culvertData.ConcreteDensity_Top; // Assume only the top is vertically vibrating
            var totalWeight = liveSoilLoad + concreteWeight_kip;


            var groundMotionAttenuationRatio = GroundMotionAttentuationRatio(culvertData.FillDepth); // relation between depth and surface acceleration
            // For example, acceleration 0.3 gives 0.2. Fill 5 ft (1.524 m, ratio 1) at density
            // 0.12 gives 0.6, and a 1 ft slab at 0.15 gives 0.15. The force is therefore
            // 0.2*1*0.75 = 0.15.
            var Force_in_kips = peakverticalgroundacceleration * groundMotionAttenuationRatio * totalWeight; // net vertical seismic force
            Force_in_kips = Force_in_kips / 12; // convert to klf
            // The per-inch load goes to the model, and the report gets it multiplied back by 12,
            // which equals the value before the division.
            VertSeismicForce = Force_in_kips * 12; // kips - just for report

            RunVerticalForceAnalysis(culvertData, culvertAnalysis, culvertInputs, culvertModel, Type, Force_in_kips, MemberLocations, out Mpos, out Mneg, out Vpos, out Vneg, out Ppos, out Pneg);
        }

        /// Racking stiffness from the lateral deflection due to a unit force at the top corner of the structure.
        static double ComputeRackingStiffness(CulvertProject culvertData,
                                       SAC2.InputData culvertInputs,
                                       SAC2.AnalysisModel culvertModel)
        {
            //find node numbers of our lateral load
            var id = BuildModel.WhatElementIsTopLeft(culvertInputs);
            int nodeIDofRackingLoad;
            // For the inverted three-sided type, node 0 takes the load directly. Otherwise the
            // load goes on the end node (CON column 1) of the element found at the top left.
            if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                nodeIDofRackingLoad = 0;
            else
                nodeIDofRackingLoad = culvertInputs.CON[id, 1];//node ID of top left node (end node of a specific element)

            //2. create loads 
            var seismicLoads = General.AllocateInitialDataStructures(culvertInputs);
            // A unit force in degree of freedom 0 of that node, on an otherwise empty load set,
            // makes the displacement the flexibility.
            seismicLoads.NodalLoads[nodeIDofRackingLoad, 0] = 1.0;

            // 5. Analysis
            var StaticSol = new SAC2.StructuralAnalysisCore();
            SAC2.StaticOutput StaticOutputA = StaticSol.ThreeD_Frame_Static_Analysis(culvertInputs, seismicLoads, culvertModel);

            //read displacements
            var disp = StaticOutputA.Displacement[nodeIDofRackingLoad, 0];
            // Stiffness is the inverse of that displacement; a zero displacement gives infinity.
            var stiffness = 1.0 / disp;
            return stiffness;
        }

        /// <summary>
        /// Fill arrives in feet and the thresholds are in meters. For example, 25 ft is 7.62 m,
        /// which gives 0.9.
        /// </summary>
        static double GroundMotionAttentuationRatio(double fill)
        {
            //asce 4.2.1 simplified
            fill *= .3048; //raw equation is in meters.
            if (fill <= 6)
                return 1;
            if (fill <= 15)
                return 0.9;
            if (fill <= 30)
                return 0.8;
            return 0.7;
        }

        static double RackingCoefficient(double Vm, double Fr, SlipInterface slipType)
        {
            // Vm is Poisson's ratio. For example, Vm 0.3 and Fr 1 give 2.8/2.8 = 1.0 with no slip,
            // and 2.8/2.6 ≈ 1.077 with slip.
            if (slipType == SlipInterface.No_slip)
                return 4.0 * (1.0 - Vm) * Fr / (3.0 - 4.0 * Vm + Fr);
            return 4.0 * (1.0 - Vm) * Fr / (2.5 - 3.0 * Vm + Fr);
        }

        static void RunLateralForceAnalysis(CulvertProject culvertData,
                                       CCulvertAnalysis culvertAnalysis,
                                       SAC2.InputData culvertInputs,
                                       SAC2.AnalysisModel culvertModel,
                                       CulvertDesignTypes Type,
                                       double deltaS, //displacement
                                       double Ks_in, //Stiffness =(F/delta) = kips per in.
                                       out double[] Mpos, out double[] Mneg, out double[] Vpos, out double[] Vneg, out double[] Ppos, out double[] Pneg)
        {
            //RunA:
            var seismicLoadsA = General.AllocateInitialDataStructures(culvertInputs);

            // Kips per inch times inches gives the racking force in kips that reproduces the
            // racking deformation.
            var seismicLoad = Ks_in * deltaS; /// ultra important step.
            int nodeIDofRackingLoad;
            if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                nodeIDofRackingLoad = 0;
            else
                nodeIDofRackingLoad = BuildModel.WhatElementIsTopLeft(culvertInputs);//element whose end node is the top left node
            // In both branches the value is used as an element index, and the force goes on that
            // element's end node, CON column 1, in degree of freedom 0.
            seismicLoadsA.NodalLoads[culvertInputs.CON[nodeIDofRackingLoad, 1], 0] += seismicLoad;
            // 5. Analysis
            var StaticSol = new SAC2.StructuralAnalysisCore();
            SAC2.StaticOutput StaticOutputA = StaticSol.ThreeD_Frame_Static_Analysis(culvertInputs, seismicLoadsA, culvertModel);

            double[] d, e, f, g, y, z;
            PostProcessingResults.StoreIntermediateResultsForNonSymmetricLoad(culvertData, culvertAnalysis, culvertInputs, seismicLoadsA, StaticOutputA, culvertData.BottomSlabSupport, out d, out e, out f, out g, out y, out z, culvertData.NumberOfBoxes, false);

            //RunB:
            var seismicLoadsB = General.AllocateInitialDataStructures(culvertInputs);

            //find node numbers of our lateral load - but reverse the force direction
            if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                nodeIDofRackingLoad = 1;
            else
                nodeIDofRackingLoad = BuildModel.WhatElementIsTopRight(culvertInputs);//element whose end node is the top right node

            // Run B pushes the same force in the opposite direction at the top right. If no
            // top-right element is found (-1), run B carries no load.
            if (nodeIDofRackingLoad > -1)
                seismicLoadsB.NodalLoads[culvertInputs.CON[nodeIDofRackingLoad, 1], 0] += -seismicLoad;

            StaticSol = new SAC2.StructuralAnalysisCore();
            StaticOutputA = StaticSol.ThreeD_Frame_Static_Analysis(culvertInputs, seismicLoadsB, culvertModel);

            double[] h, i, j, k, w, x;
            PostProcessingResults.StoreIntermediateResultsForNonSymmetricLoad(culvertData, culvertAnalysis, culvertInputs, seismicLoadsB, StaticOutputA, culvertData.BottomSlabSupport, out h, out i, out j, out k, out w, out x, culvertData.NumberOfBoxes, false);




            //envelope min and max response from the two runs:
            Mpos = new double[77];
            Mneg = new double[77];
            Ppos = new double[77];
            Pneg = new double[77];
            Vpos = new double[77];
            Vneg = new double[77];

            // Each point keeps the larger positive and the smaller negative value from the two
            // runs, so the envelope covers sway in both directions.
            for (int el = 0; el < 77; el++)
            {
                Mpos[el] = Math.Max(d[el], h[el]);
                Mneg[el] = Math.Min(e[el], i[el]);
                Vpos[el] = Math.Max(f[el], j[el]);
                Vneg[el] = Math.Min(g[el], k[el]);
                Ppos[el] = Math.Max(y[el], w[el]);
                Pneg[el] = Math.Min(z[el], x[el]);
            }

        }

        static void RunVerticalForceAnalysis(CulvertProject culvertData,
                                       CCulvertAnalysis culvertAnalysis,
                                       SAC2.InputData culvertInputs,
                                       SAC2.AnalysisModel culvertModel,
                                       CulvertDesignTypes Type,
                                       double Fv,
                                       MemberLocations MemberLocations,
                                       out double[] Mpos,
                                       out double[] Mneg,
                                       out double[] Vpos,
                                       out double[] Vneg,
                                       out double[] Ppos,
                                       out double[] Pneg)
        {
            //The vertical force is applied as a uniform load on the top slab members,
            //and reversed on the bottom slab members unless the foundation is flexible.
            if (culvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
            {
                //RunA:
                var seismicLoads = General.AllocateInitialDataStructures(culvertInputs);

                // The dictionary must contain TopSlab, and BottomSlab when the foundation is not
                // flexible; a missing key makes the indexer throw.
                foreach (var memberID in MemberLocations[MemberType.TopSlab])
                {
                    // Column 1 of the global uniform load is the direction the vertical load acts
                    // in. Loads are added, so members listed twice get twice the load.
                    seismicLoads.mem.global.Uniform[memberID, 1] += Fv; //kip, in
                }
                // Unless the foundation is flexible, the bottom slab gets the same load reversed.
                if (culvertData.FoundationModel != FoundationModels.Flexible)
                {
                    foreach (var memberID in MemberLocations[MemberType.BottomSlab])
                    {
                        seismicLoads.mem.global.Uniform[memberID, 1] -= Fv; //kip, in
                    }
                }
                var StaticSol = new SAC2.StructuralAnalysisCore();
                SAC2.StaticOutput StaticOutputA = StaticSol.ThreeD_Frame_Static_Analysis(culvertInputs, seismicLoads, culvertModel);
                // The vertical case is a single run, so its positive and negative results are not
                // separate.
                PostProcessingResults.StoreIntermediateResults(culvertData, culvertAnalysis, culvertInputs, false, seismicLoads, StaticOutputA, out Mpos, out Vpos, out Ppos);
                // These assignments make the negative arrays the same array objects as the
                // positive ones, so writing to one changes the other.
                Mneg = Mpos;
                Vneg = Vpos;
                Pneg = Ppos;

            }
            else
            {
                //there is no driving force on the top slab - the build up is a stiff wedge, and doesn't pull the sides in any way
                //so we can ignore this case.
                Mpos = new double[77];
                // For the inverted three-sided type, every vertical envelope is an all-zero
                // 77-point array.
                Mneg = new double[77];
                Vpos = new double[77];
                Vneg = new double[77];
                Ppos = new double[77];
                Pneg = new double[77];
            }
        }

        /// G.2
        static double StressReductionFactor(double z)
        {
            // The factor falls piecewise with z and is nearly continuous at the breaks. For
            // example, z=20 gives 0.953 and z=50 gives 0.767; at z=100, 0.744-0.244 meets the
            // final 0.5.
            if (z < 30)
                return 1 - 0.00233 * z;
            if (30 <= z && z < 75)
                return 1.174 - 0.00814 * z;
            if (75 <= z && z < 100)
                return 0.744 - 0.00244 * z;
            return 0.5;
        }

        /// <summary>
        /// The 77 points form seven groups of 11, and groups 1, 3, 4 and 6 are made symmetric in
        /// place. Point j and point 10-j of a group both receive the larger positive and the
        /// smaller negative value; for j=5 the point pairs with itself. For example, in group 1,
        /// points 11 and 21 are merged.
        /// </summary>
        static void MakeSeismicEnvelopes(ref double[] ForcePos, ref double[] ForceNeg)
        {
            //makes the sidewall envelopes symmetric

            int[] NodeBeg = { 0, 11, 22, 33, 44, 55, 66 };
            int[] NodeEnd = { 10, 21, 32, 43, 54, 65, 76 };


            //take the max and min only for the sidewalls since theyll be sufficiently close to symmetric
            for (int i = 0; i < 7; i++)
            {
                if (i == 1 ||
                    i == 3 ||
                    i == 4 ||
                    i == 6)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        ForcePos[NodeBeg[i] + j] = ForcePos[NodeEnd[i] - j] = Math.Max(ForcePos[NodeBeg[i] + j], ForcePos[NodeEnd[i] - j]);
                        ForceNeg[NodeBeg[i] + j] = ForceNeg[NodeEnd[i] - j] = Math.Min(ForceNeg[NodeBeg[i] + j], ForceNeg[NodeEnd[i] - j]);

                    }
                }
            }
        }

        static double MaxPositive(List<double> values)
        {
            // Starts from the first element, so an empty list throws. The combination lists always
            // hold 4 or 8 entries.
            var max = values[0];
            foreach (var value in values)
            {
                if (value > max)
                    max = value;
            }
            return max;
        }
        static double MaxNegative(List<double> values)
        {
            // Returns the smallest value, the most negative one, despite the name.
            var max = values[0];
            foreach (var value in values)
            {

                if (value < max)
                    max = value;
            }
            return max;
        }


        public static bool IncludeHorizontal(SeismicMotionDirections dir)
        {
            // Horizontal runs for Both or Horizontal; any other value, including Vertical, returns
            // false.
            if (dir == SeismicMotionDirections.Both)
                return true;
            if (dir == SeismicMotionDirections.Horizontal)
                return true;
            return false;
        }

        public static bool IncludeVertical(SeismicMotionDirections dir)
        {
            // Vertical runs for Both or Vertical; any other value returns false.
            if (dir == SeismicMotionDirections.Both)
                return true;
            if (dir == SeismicMotionDirections.Vertical)
                return true;
            return false;
        }
    }
}
