/*
 * Builds lateral live-load surcharge and user-set extra uniform loads for a culvert frame, runs
 * each as its own static frame analysis through StructuralAnalysisCore, and records the results.
 * Surcharge.RunAnalysis picks a surcharge pressure by design specification: AREMA, CHBDC, or the
 * remaining ones (commented as LRFD and FHWA). It turns that pressure into member loads and stores
 * unfactored moment, shear and axial arrays, plus support, spring and joint reactions tagged LS.
 * Surcharge.RunAnalysis_ApproachingWheelLoad either analyses a separate approaching-wheel case or
 * copies those LS arrays, so it must run after RunAnalysis. UniformLoad applies the project's
 * extra horizontal or vertical uniform load and adds its results to the dead, live, water or earth
 * arrays chosen by the load type. State is shared through the GlobalVariables and ResultsLibrary
 * passed by reference.
 */
using Renledex;
using Renledex.DesignCodes;
using SAC2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SolmeVan.Culvert_Loads
{
    /// <summary>
    /// Each analysis builds a fresh load set, so the only thing carried between calls is what gets
    /// written into gv, Results and the project.
    /// </summary>
    public static class Surcharge
    {
        #region Methods

        /// <summary>
        /// The pressure stays zero when there is an approach slab, or when live load is bypassed
        /// and ApplyLSwithoutLL is off. Even then a full analysis runs with zero loads, so the LS
        /// result arrays and reactions are written in every case.
        /// </summary>
        public static void RunAnalysis(
            CulvertProject culvertProj,
            CCulvertAnalysis culvertAnalysis,
            ref GlobalVariables gv,
            ref ResultsLibrary Results,
            InputData Model,
            AnalysisModel SACmodel,
            Dictionary<MemberType, List<int>> MemberLocations,
            int[] BottomOfWallNodes,
            List<int> WallJointNodes
            )
        {
            // Zeroes the global top and bottom surcharge and the local copies first. Any branch
            // that assigns nothing then leaves a zero pressure, not a value left over from an
            // earlier run.
            double surchargeLoadBot = gv.Load.rBotLLSurcharge = 0;
            double surchargeLoadTop = gv.Load.rTopLLSurcharge = 0;

            #region Determine Surcharge Load

            if (!culvertProj.ApproachSlab)
            {
                // Live load counts unless it is bypassed; ApplyLSwithoutLL forces the surcharge
                // even when it is bypassed.
                if (!gv.Analysis.uBypassLiveLoad || culvertProj.ApplyLSwithoutLL)
                {// Not Bypassing LL

                    if (culvertProj.IsSpecificationAREMA())
                    {
                        // With IncludeLLSurcharge off, the AREMA surcharge is set to zero.
                        if (culvertProj.IncludeLLSurcharge)
                        {
                            // Assumptions:
                            // Distributing load over the depth of soil from top of fill to base of wall
                            // Live Load is considered with 80kn self weight (not factored)

                            GlobalVariables.AppliedLoading surchargeLoad = gv.Load;
                            // One value goes to both top and bottom, so the wall load is uniform.
                            // Example: coefficient 0.3, SlopeFactor 1.0, fill depth 10 and
                            // TrackWidth 8 give 0.3 × 80 / (5 × (10 + 8)) = 24 / 90 ≈ 0.267.
                            surchargeLoad.rTopLLSurcharge = gv.Load.rBotLLSurcharge = surchargeLoadBot = surchargeLoadTop = culvertProj.LateralPressureCoefficientMin * 80.0 / (5.0 * (culvertProj.SlopeFactor * gv.Fill.rFillDepth + culvertProj.TrackWidth)); //kip/ft^2
                        }
                        else
                        {
                            GlobalVariables.AppliedLoading surchargeLoad = gv.Load;
                            surchargeLoad.rTopLLSurcharge = gv.Load.rBotLLSurcharge = surchargeLoadBot = surchargeLoadTop = 0;
                        }
                    }
                    else if (culvertProj.IsSpecificationCHBDC())
                    {
                        // H1 is the fill depth. H2 is the clear height plus both slab thicknesses;
                        // the thicknesses are divided by 12 to match ClearHeight's units.
                        double H1 = culvertProj.FillDepth;
                        double H2 = culvertProj.ClearHeight + culvertProj.TopSlabThickness / 12.0f + culvertProj.BottomSlabThickness / 12.0f;

                        // The clause routine takes H1 in metres and H2 in millimetres and returns
                        // separate top and bottom pressures in kPa. Only this path can give the
                        // two ends different values, so Apply sends CHBDC loads to CHBDCsurcharge.
                        CHBDC_CSA_S6_06.Clause_7_8_5_3_3(H1.FT_M(), H2.FT_MM(), out surchargeLoadTop, out surchargeLoadBot);

                        // The locals stay in ksi for the member loads, and gv gets the same values
                        // in ksf.
                        surchargeLoadTop = surchargeLoadTop.KPA_KSI();
                        surchargeLoadBot = surchargeLoadBot.KPA_KSI();

                        gv.Load.rTopLLSurcharge = surchargeLoadTop.KSI_KSF();
                        gv.Load.rBotLLSurcharge = surchargeLoadBot.KSI_KSF();
                    }
                    else
                    {//LRFD and FHWA
                        // A value of -1 means "derive from height". Any other value is taken as
                        // given and kept.
                        if (gv.Load.rLiveLoadSurcharge == -1)
                        {
                            // The height is the fill depth plus half the top slab, the design
                            // height and half the bottom slab. A vertical box uses the fill depth
                            // plus Length instead.
                            double height = gv.Fill.rFillDepth + gv.AnalysisModel.rCalcTopThickFt / 2 + gv.AnalysisModel.rDesignHeight + gv.AnalysisModel.rCalcBotThickFt / 2;
                            if (culvertProj.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                                height = gv.Fill.rFillDepth + culvertProj.Length;

                            // The table is piecewise linear and continuous: 4.0 at height 5, 3.0
                            // at 10, and 2.0 at 20 and above. Example: height 8 gives (25 − 8) / 5
                            // = 3.4, and height 15 gives (40 − 15) / 10 = 2.5.
                            if (height <= 5.0)
                                gv.Load.rLiveLoadSurcharge = 4.0;
                            else if (height <= 10.0)
                                gv.Load.rLiveLoadSurcharge = (25.0 - height) / 5.0;
                            else if (height <= 20.0)
                                gv.Load.rLiveLoadSurcharge = (40.0 - height) / 10.0;
                            else
                                gv.Load.rLiveLoadSurcharge = 2.0;
                        }

                        // The equivalent height, whether derived or user-given, is written back to
                        // the project as a float.
                        culvertProj.SurchargeDepth = (float)gv.Load.rLiveLoadSurcharge;

                        if (culvertProj.EarthPressureType == EarthPressureCalculations.EquivalentFluidPressure)
                        {
                            GlobalVariables.AppliedLoading surchargeLoad = gv.Load;
                            // Equivalent fluid pressure times the equivalent height, divided by
                            // 1000, applied equally at top and bottom. Example: 60 × 3.4 / 1000 =
                            // 0.204.
                            surchargeLoad.rTopLLSurcharge = gv.Load.rBotLLSurcharge = surchargeLoadBot = surchargeLoadTop = gv.Fill.rMaxSoilPressure * gv.Load.rLiveLoadSurcharge / 1000.0; //kip/ft^2
                        }
                        else
                        {
                            // Active pressure uses Ka; every other earth pressure type uses Ko.
                            double Kx = (culvertProj.EarthPressureType == EarthPressureCalculations.Active) ? culvertProj.Ka : culvertProj.Ko;
                            GlobalVariables.AppliedLoading surchargeLoad = gv.Load;
                            // Coefficient times soil density times equivalent height, with no 1000
                            // divisor, unlike the fluid-pressure branch. Example: 0.5 × 0.12 × 2.5
                            // = 0.15.
                            surchargeLoad.rTopLLSurcharge = gv.Load.rBotLLSurcharge = surchargeLoadBot = surchargeLoadTop = Kx * culvertProj.SoilDensity * gv.Load.rLiveLoadSurcharge; //kip/-ft^2
                        }
                    }
                }
            }

            #endregion

            // A vertical box gets one magnitude on walls and slabs. All other culvert types get
            // wall loads through Apply.
            SAC2.AnalysisStaticLoads loads;
            if (culvertProj.CulvertDesignType != CulvertDesignTypes.VerticalBox)
                loads = Apply(culvertAnalysis, Model, surchargeLoadTop, surchargeLoadBot, MemberLocations, culvertProj.IsSpecificationCHBDC());
            else//Vertical Box Culvert
            {
                // The larger end value becomes the single uniform magnitude, so neither end is
                // under-loaded. The two values can only differ on the CHBDC path.
                surchargeLoadTop = surchargeLoadBot = Math.Max(surchargeLoadTop, surchargeLoadBot);
                GlobalVariables.AppliedLoading surchargeLoad = gv.Load;
                // The global top and bottom values are kept in step with the magnitude actually
                // applied.
                surchargeLoad.rTopLLSurcharge = gv.Load.rBotLLSurcharge = Math.Max(gv.Load.rTopLLSurcharge, gv.Load.rBotLLSurcharge);
                loads = Apply_VerticalBox(culvertAnalysis, Model, surchargeLoadTop, MemberLocations, culvertProj.IsSpecificationCHBDC());
            }

            // A fresh analysis core runs the LS load set on the same model and analysis settings.
            StructuralAnalysisCore sac = new StructuralAnalysisCore();
            StaticOutput AnalysisResults = sac.ThreeD_Frame_Static_Analysis(Model, loads, SACmodel);

            // The unfactored LS moment, shear and axial arrays go into gv.Results.
            // RunAnalysis_ApproachingWheelLoad copies these arrays, and UniformLoad adds to them
            // for live-type loads.
            PostProcessingResults.StoreIntermediateResults(culvertProj, culvertAnalysis, Model, false, loads, AnalysisResults,
                out gv.Results.rMlsUnfTenth, out gv.Results.rVlsUnfTenth, out gv.Results.rPlsUnfTenth);

            // Non-flexible foundations report bottom-of-wall support reactions. A flexible
            // foundation reports spring forces under the bottom slab instead.
            if (culvertProj.FoundationModel != FoundationModels.Flexible)
                StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results);
            else
                StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results);

            // Joint reactions are stored whatever the foundation model.
            StoreJointReactions(culvertProj, Model, AnalysisResults, WallJointNodes, ref Results);
        }

        /// <summary>
        /// A separate analysis runs only for LRFD with fill depth at most 2.0, a non-vertical
        /// culvert, live load active and no approach slab. Otherwise the approaching-wheel arrays
        /// become deep copies of the LS arrays, so RunAnalysis must fill those first. No reactions
        /// are stored here.
        /// </summary>
        public static void RunAnalysis_ApproachingWheelLoad(
            CulvertProject cp,
            CCulvertAnalysis culvertAnalysis,
            ref GlobalVariables gv,
            ref ResultsLibrary Results,
            InputData Model,
            AnalysisModel SACmodel,
            Dictionary<MemberType, List<int>> MemberLocations)
        {
            if (cp.IsSpecificationLRFD() &&
                cp.FillDepth <= 2.0 &&
                cp.CulvertDesignType != CulvertDesignTypes.VerticalBox &&
                (!gv.Analysis.uBypassLiveLoad || cp.ApplyLSwithoutLL) &&
                !cp.ApproachSlab)
            {
                // Half slab thicknesses, converted from inches to feet by dividing by 12.
                double tts = gv.AnalysisModel.rCalcTopThick / 12.0 / 2.0;//ft
                double bts = gv.AnalysisModel.rCalcBotThick / 12.0 / 2.0;//ft

                // The top depth reaches the mid-depth of the top slab. The bottom depth continues
                // through the rest of the top slab, the clear height and half the bottom slab.
                // Example: fill 1.5, both slabs 12 in, clear height 6 give tts = bts = 0.5, top
                // depth 2.0 and bottom depth 9.0.
                double topLoadingDepth = cp.FillDepth + tts;
                double botLoadingDepth = topLoadingDepth + tts + cp.ClearHeight + bts;

                // 700 divided by depth, capped at 800, then divided by 1000. From the example, sm
                // = 350 / 1000 = 0.35 and lm ≈ 77.8 / 1000 ≈ 0.0778. The cap applies at depths up
                // to 0.875. A zero depth gives infinity, which the cap turns into 0.8.
                double sm = Math.Min(700 / topLoadingDepth, 800.0) / 1000.0;
                double lm = Math.Min(700 / botLoadingDepth, 800.0) / 1000.0;

                // Only the top depth and magnitude are recorded in gv.
                gv.Load.rAWDepth = topLoadingDepth;
                gv.Load.rAWMagnitude = sm;
                SAC2.AnalysisStaticLoads loads = Apply_AW(culvertAnalysis, Model, sm, lm, MemberLocations);

                StructuralAnalysisCore sac = new StructuralAnalysisCore();
                StaticOutput AnalysisResults = sac.ThreeD_Frame_Static_Analysis(Model, loads, SACmodel);

                PostProcessingResults.StoreIntermediateResults(cp, culvertAnalysis, Model, false, loads, AnalysisResults,
                    out gv.Results.rMawUnfTenth, out gv.Results.rVawUnfTenth, out gv.Results.rPawUnfTenth);
            }
            else
            {
                // The copies are independent, so later changes to the LS arrays do not reach
                // these.
                gv.Results.rMawUnfTenth = gv.Results.rMlsUnfTenth.DeepCopy();
                gv.Results.rVawUnfTenth = gv.Results.rVlsUnfTenth.DeepCopy();
                gv.Results.rPawUnfTenth = gv.Results.rPlsUnfTenth.DeepCopy();
            }
        }

        /// <summary>
        /// Records the vertical spring force at each bottom-slab node under the LS tag.
        /// </summary>
        private static void StoreFlexibleFoundationResults(InputData Model, CulvertProject culvertProj, SAC2.StaticOutput AnalysisResults, ref ResultsLibrary Results)
        {
            //march through the base slab node and store the results
            List<double[]> BlockLoc = SolmeVan.Structural_Model.BuildModel.GetBottomSlabNodes(Model);

            foreach (double[] loc in BlockLoc)
            {
                // loc[0] holds the node index; the checked cast throws OverflowException if it
                // lies outside int range. Column 1 is the one StoreFrameReactions records as
                // vertical.
                double rSpringForces = AnalysisResults.Reaction[checked((int)loc[0]), 1];
                // loc[1] is passed as the location along the slab. Entries are keyed by truck name
                // and fill depth.
                Results.AddNewSpringForce(culvertProj.Truck.Name, culvertProj.FillDepth, loc[1], rSpringForces, SolmeVan.Results.FlexibleFoundation.ForceTypes.LS);
            }
        }

        /// <summary>
        /// For each bottom-of-wall node, reaction column 0 is stored as horizontal, column 1 as
        /// vertical, and displacement column 0 alongside. All are tagged LS and keyed by truck name
        /// and fill depth.
        /// </summary>
        private static void StoreFrameReactions(CulvertProject culvertProj, SAC2.StaticOutput AnalysisResults, int[] BottomOfWallNodes, ref ResultsLibrary Results)
        {
            foreach (int ii in BottomOfWallNodes)
            {
                double rReaX = AnalysisResults.Reaction[ii, 0];
                double rReaY = AnalysisResults.Reaction[ii, 1];
                double rDispX = AnalysisResults.Displacement[ii, 0];
                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, ii, rReaX, SolmeVan.Results.ReactionForces.ForceTypes.LS, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, ii, rReaY, SolmeVan.Results.ReactionForces.ForceTypes.LS, SolmeVan.Results.ReactionForces.ForceOrientations.Vertical);
                Results.AddNewDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, ii, rDispX, SolmeVan.Results.ReactionForces.ForceTypes.LS);
            }
        }

        /// <summary>
        /// Horizontal force and displacement at each wall joint come from GetForcesAtWallJoint,
        /// which works from the model's connectivity and coordinates.
        /// </summary>
        private static void StoreJointReactions(CulvertProject culvertProj, SAC2.InputData model, SAC2.StaticOutput AnalysisResults, List<int> WallJointNodes, ref ResultsLibrary Results)
        {
            foreach (int jointNode in WallJointNodes)
            {
                double rReaX, rDispX;
                SolmeVan.Structural_Model.BuildModel.GetForcesAtWallJoint(jointNode, model.CON, model.XYZ, AnalysisResults, out rReaX, out rDispX);
                Results.AddNewJointReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, jointNode, rReaX, SolmeVan.Results.ReactionForces.ForceTypes.LS, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewJointDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, jointNode, rDispX, SolmeVan.Results.ReactionForces.ForceTypes.LS);
            }
        }


        #region Core Methods

        /// <summary>
        /// Builds the LS load set for non-vertical culverts, starting from the empty structures
        /// made by AllocateInitialDataStructures.
        /// </summary>
        private static AnalysisStaticLoads Apply(
            CCulvertAnalysis CulvertAnalysis, InputData Model,
            double TopLoad, double BottomLoad,
            Dictionary<MemberType, List<int>> MemberLocations,
            bool CHBDC)
        {
            // Initialize
            AnalysisStaticLoads LS = General.AllocateInitialDataStructures(Model);

            // CHBDC returns early with loads that vary along each wall.
            if (CHBDC) // variable along length of wall
            {
                CHBDCsurcharge(CulvertAnalysis, Model, TopLoad, BottomLoad, MemberLocations, ref LS);
                return LS;
            }

            // Additional Loading
            List<int> tmpWall = MemberLocations[MemberType.ExtWall];
            // Only TopLoad is used here. That is enough because every non-CHBDC branch of
            // RunAnalysis sets top and bottom to the same value.
            foreach (int ii in tmpWall)
            {
                double Psign = 1.0;
                // Walls whose first node sits at x = 0 get a positive global X load and all others
                // a negative one, so the two exterior walls are loaded in opposite directions.
                if (Model.XYZ[Model.CON[ii, 0], 0] != 0) Psign = -1.0;

                // The pressure is divided by 12 as a uniform global X load. Example: 0.267 / 12 ≈
                // 0.0222.
                LS.mem.global.Uniform[ii, 0] = Psign * TopLoad / 12;
            }

            return LS;
        }

        /// <summary>
        /// Loads each exterior wall with a global X trapezoid stored as (position, value) pairs:
        /// the bottom value at position 0 and the top value at position 1.
        /// </summary>
        private static AnalysisStaticLoads Apply_AW(
            CCulvertAnalysis CulvertAnalysis,
            InputData Model,
            double TopLoad, double BottomLoad,
            Dictionary<MemberType, List<int>> MemberLocations)
        {
            // Initialize
            AnalysisStaticLoads LS = General.AllocateInitialDataStructures(Model);

            // Additional Loading
            List<int> tmpWall = MemberLocations[MemberType.ExtWall];
            foreach (int ii in tmpWall)
            {
                double Psign = 1.0;
                // Here only walls with positive x flip sign; the other load builders flip every
                // wall whose x is non-zero.
                if (Model.XYZ[Model.CON[ii, 0], 0] > 0) Psign = -1.0;

                List<double> P = new List<double>();
                P.Add(0);
                // From the earlier example, 0.0778 / 12 ≈ 0.00648 at position 0 and 0.35 / 12 ≈
                // 0.0292 at position 1.
                P.Add(Psign * BottomLoad / 12.0);
                P.Add(1);
                P.Add(Psign * TopLoad / 12.0);

                LS.mem.global.Trapezoidal.X[ii] = P;
                // The pointer row ties the trapezoid list to member ii.
                LS.mem.global.Trapezoidal.Pointer[ii, 0] = ii;
            }

            return LS;
        }

        /// <summary>
        /// Applies one magnitude, divided by 12, in three places: to the exterior walls in global
        /// X, downward (−Y) on the top slab and upward (+Y) on the bottom slab.
        /// </summary>
        private static SAC2.AnalysisStaticLoads Apply_VerticalBox(
            CCulvertAnalysis CulvertAnalysis, SAC2.InputData Model,
            double magnitude, Dictionary<MemberType, List<int>> MemberLocations,
            bool CHBDC)
        {
            // Initialize
            AnalysisStaticLoads LS = General.AllocateInitialDataStructures(Model);

            // Additional Loading
            List<int> tmpWall = MemberLocations[MemberType.ExtWall];
            foreach (int ii in tmpWall)
            {
                double Psign = 1.0;
                // Same sign rule as Apply: a first node at x = 0 keeps the positive sign.
                if (Model.XYZ[Model.CON[ii, 0], 0] != 0) Psign = -1.0;

                LS.mem.global.Uniform[ii, 0] = Psign * magnitude / 12;
            }

            List<int> tmpTopSlab = MemberLocations[MemberType.TopSlab];
            foreach (int ii in tmpTopSlab)
            {
                LS.mem.global.Uniform[ii, 1] = -1.0 * magnitude / 12.0;
            }

            List<int> tmpBotSlab = MemberLocations[MemberType.BottomSlab];
            foreach (int ii in tmpBotSlab)
            {
                LS.mem.global.Uniform[ii, 1] = 1.0 * magnitude / 12.0;
            }

            return LS;
        }

        /// <summary>
        /// Builds CHBDC wall loads as local-Y trapezoids. Each member gets end values from its own
        /// end heights within the design height.
        /// </summary>
        private static void CHBDCsurcharge(
            CCulvertAnalysis CulvertAnalysis, SAC2.InputData Model,
            double topLoad, double bottomLoad,
            Dictionary<MemberType, List<int>> MemberLocations,
            ref AnalysisStaticLoads LS)
        {
            // The design height is converted from feet to inches to match the node Y coordinates.
            double H = CulvertAnalysis.gv.AnalysisModel.rDesignHeight * 12.0; //in
            List<int> Temp = MemberLocations[MemberType.ExtWall];
            foreach (int ii in Temp)
            {
                double tmpTopY = Model.XYZ[Model.CON[ii, 0], 1];
                double tmpBotY = Model.XYZ[Model.CON[ii, 1], 1];

                double P1, P2;
                // P1 and P2 are the end values for this member, derived from H, the two end
                // ordinates and the top and bottom pressures. They are not divided by 12, because
                // the CHBDC pressures are already in ksi.
                General.CalculateVerticalLoadOnMember(H, tmpTopY, tmpBotY, topLoad, bottomLoad, out P1, out P2);

                double Psign = 1.0;
                if (Model.XYZ[Model.CON[ii, 0], 0] != 0)
                    Psign = -1.0;

                List<double> P = new List<double>();
                P.Add(0);
                P.Add(Psign * P1);
                P.Add(1);
                P.Add(Psign * P2);

                // Written as a local-Y trapezoid with pointer column 1, unlike the global-X loads
                // on the other paths.
                LS.mem.local.Trapezoidal.Y[ii] = P;
                LS.mem.local.Trapezoidal.Pointer[ii, 1] = ii;
            }
        }

        #endregion

        #endregion
    }


    /// <summary>
    /// Each method runs only when its include flag is set. The load type picks the result arrays
    /// and reaction tag. Dead goes to the dl arrays tagged DL, Live to ls tagged LL, and Water to
    /// wp tagged WA. Any other type goes to sp (horizontal) or ev (vertical), tagged EH.
    /// </summary>
    public class UniformLoad
    {
        #region Methods

        /// <summary>
        /// The extra horizontal magnitude becomes a uniform global X load on the exterior walls.
        /// Nothing is written when IncludeAdditionalHorizontalLoad is off.
        /// </summary>
        public static void RunHorizontalAnalysis(
            CulvertProject culvertProj,
            CCulvertAnalysis culvertAnalysis,
            ref GlobalVariables gv,
            ref ResultsLibrary Results,
            InputData Model,
            AnalysisModel SACmodel,
            Dictionary<MemberType, List<int>> MemberLocations,
            int[] BottomOfWallNodes,
            List<int> JointNodes)
        {
            #region LS

            if (culvertProj.IncludeAdditionalHorizontalLoad)
            {
                SAC2.AnalysisStaticLoads loads = ApplyHorizontal(culvertAnalysis, Model, culvertProj.AdditionalHorizontalLoadMagnitude, MemberLocations);

                StructuralAnalysisCore sac = new StructuralAnalysisCore();
                StaticOutput AnalysisResults = sac.ThreeD_Frame_Static_Analysis(Model, loads, SACmodel);

                // These arrays hold only this load case's results. General.SumResults combines
                // them into the accumulated arrays passed by reference.
                double[] Ms, Vs, Ps;
                PostProcessingResults.StoreIntermediateResults(culvertProj, culvertAnalysis, Model, false, loads, AnalysisResults,
                    out Ms, out Vs, out Ps);

                if (culvertProj.AdditionalHorizontalLoadType == AdditionalUniformLoadTypes.Dead)
                {
                    General.SumResults(Ms, ref gv.Results.rMdlUnfTenth);
                    General.SumResults(Vs, ref gv.Results.rVdlUnfTenth);
                    General.SumResults(Ps, ref gv.Results.rPdlUnfTenth);

                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results, ref gv,
                            SolmeVan.Results.ReactionForces.ForceTypes.DL);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results, SolmeVan.Results.FlexibleFoundation.ForceTypes.DL);

                    StoreJointReactions(culvertProj, Model, AnalysisResults, JointNodes, ref Results, ref gv,
                        SolmeVan.Results.ReactionForces.ForceTypes.DL);
                }
                else if (culvertProj.AdditionalHorizontalLoadType == AdditionalUniformLoadTypes.Live)
                {
                    // Live-type loads join the LS arrays that Surcharge.RunAnalysis filled.
                    General.SumResults(Ms, ref gv.Results.rMlsUnfTenth);
                    General.SumResults(Vs, ref gv.Results.rVlsUnfTenth);
                    General.SumResults(Ps, ref gv.Results.rPlsUnfTenth);

                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results, ref gv,
                            SolmeVan.Results.ReactionForces.ForceTypes.LL);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results, SolmeVan.Results.FlexibleFoundation.ForceTypes.LL);

                    StoreJointReactions(culvertProj, Model, AnalysisResults, JointNodes, ref Results, ref gv,
                        SolmeVan.Results.ReactionForces.ForceTypes.LL);
                }
                else if (culvertProj.AdditionalHorizontalLoadType == AdditionalUniformLoadTypes.Water)
                {
                    General.SumResults(Ms, ref gv.Results.rMwpUnfTenth);
                    General.SumResults(Vs, ref gv.Results.rVwpUnfTenth);
                    General.SumResults(Ps, ref gv.Results.rPwpUnfTenth);

                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results, ref gv,
                            SolmeVan.Results.ReactionForces.ForceTypes.WA);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results, SolmeVan.Results.FlexibleFoundation.ForceTypes.WA);

                    StoreJointReactions(culvertProj, Model, AnalysisResults, JointNodes, ref Results, ref gv,
                        SolmeVan.Results.ReactionForces.ForceTypes.WA);
                }
                else
                {//Self-weight of earth fill (Hand Calcs)
                    General.SumResults(Ms, ref culvertAnalysis.gv.Results.rMspUnfTenth);
                    General.SumResults(Vs, ref culvertAnalysis.gv.Results.rVspUnfTenth);
                    General.SumResults(Ps, ref culvertAnalysis.gv.Results.rPspUnfTenth);

                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results, ref gv,
                            SolmeVan.Results.ReactionForces.ForceTypes.EH);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results, SolmeVan.Results.FlexibleFoundation.ForceTypes.EH);

                    StoreJointReactions(culvertProj, Model, AnalysisResults, JointNodes, ref Results, ref gv,
                        SolmeVan.Results.ReactionForces.ForceTypes.EH);
                }
            }

            #endregion
        }

        /// <summary>
        /// The extra vertical magnitude is applied to the slabs, and results are routed by
        /// AdditionalVerticalLoadType in the same way as the horizontal case.
        /// </summary>
        public static void RunVerticalAnalysis(
            CulvertProject culvertProj,
            CCulvertAnalysis culvertAnalysis,
            ref GlobalVariables gv,
            ref ResultsLibrary Results,
            InputData Model,
            AnalysisModel SACmodel,
            Dictionary<MemberType, List<int>> MemberLocations,
            int[] BottomOfWallNodes,
            List<int> JointNodes)
        {
            if (culvertProj.IncludeAdditionalVerticalLoad)
            {
                // The foundation model is passed because ApplyVertical adds the bottom-slab load
                // only for non-flexible foundations.
                SAC2.AnalysisStaticLoads loads = ApplyVertical(culvertAnalysis, Model, culvertProj.AdditionalVerticalLoadMagnitude, MemberLocations, culvertProj.FoundationModel);

                StructuralAnalysisCore sac = new StructuralAnalysisCore();
                StaticOutput AnalysisResults = sac.ThreeD_Frame_Static_Analysis(Model, loads, SACmodel);

                double[] Ms, Vs, Ps;
                PostProcessingResults.StoreIntermediateResults(culvertProj, culvertAnalysis, Model, false, loads, AnalysisResults,
                    out Ms, out Vs, out Ps);

                if (culvertProj.AdditionalVerticalLoadType == AdditionalUniformLoadTypes.Dead)
                {
                    General.SumResults(Ms, ref gv.Results.rMdlUnfTenth);
                    General.SumResults(Vs, ref gv.Results.rVdlUnfTenth);
                    General.SumResults(Ps, ref gv.Results.rPdlUnfTenth);

                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results, ref gv,
                            SolmeVan.Results.ReactionForces.ForceTypes.DL);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results, SolmeVan.Results.FlexibleFoundation.ForceTypes.DL);

                    StoreJointReactions(culvertProj, Model, AnalysisResults, JointNodes, ref Results, ref gv,
                        SolmeVan.Results.ReactionForces.ForceTypes.DL);
                }
                else if (culvertProj.AdditionalVerticalLoadType == AdditionalUniformLoadTypes.Live)
                {
                    General.SumResults(Ms, ref gv.Results.rMlsUnfTenth);
                    General.SumResults(Vs, ref gv.Results.rVlsUnfTenth);
                    General.SumResults(Ps, ref gv.Results.rPlsUnfTenth);

                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results, ref gv,
                            SolmeVan.Results.ReactionForces.ForceTypes.LL);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results, SolmeVan.Results.FlexibleFoundation.ForceTypes.LL);

                    StoreJointReactions(culvertProj, Model, AnalysisResults, JointNodes, ref Results, ref gv,
                        SolmeVan.Results.ReactionForces.ForceTypes.LL);
                }
                else if (culvertProj.AdditionalVerticalLoadType == AdditionalUniformLoadTypes.Water)
                {
                    General.SumResults(Ms, ref gv.Results.rMwpUnfTenth);
                    General.SumResults(Vs, ref gv.Results.rVwpUnfTenth);
                    General.SumResults(Ps, ref gv.Results.rPwpUnfTenth);

                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                    {
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results, ref gv,
                            SolmeVan.Results.ReactionForces.ForceTypes.WA);
                    }
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results, SolmeVan.Results.FlexibleFoundation.ForceTypes.WA);

                    StoreJointReactions(culvertProj, Model, AnalysisResults, JointNodes, ref Results, ref gv,
                        SolmeVan.Results.ReactionForces.ForceTypes.WA);
                }
                else
                {//Self-weight of earth fill (Hand Calcs)
                    // The earth branch here goes to the ev arrays, where the horizontal case uses
                    // sp.
                    General.SumResults(Ms, ref gv.Results.rMevUnfTenth);
                    General.SumResults(Vs, ref gv.Results.rVevUnfTenth);
                    General.SumResults(Ps, ref gv.Results.rPevUnfTenth);

                    if (culvertProj.FoundationModel != FoundationModels.Flexible)
                        StoreFrameReactions(culvertProj, AnalysisResults, BottomOfWallNodes, ref Results, ref gv,
                            SolmeVan.Results.ReactionForces.ForceTypes.EH);
                    else
                        StoreFlexibleFoundationResults(Model, culvertProj, AnalysisResults, ref Results, SolmeVan.Results.FlexibleFoundation.ForceTypes.EH);

                    StoreJointReactions(culvertProj, Model, AnalysisResults, JointNodes, ref Results, ref gv, SolmeVan.Results.ReactionForces.ForceTypes.EH);
                }
            }
        }

        /// <summary>
        /// Same as the Surcharge version, except the result tag comes from the caller.
        /// </summary>
        private static void StoreFlexibleFoundationResults(InputData Model, CulvertProject culvertProj, SAC2.StaticOutput AnalysisResults, ref ResultsLibrary Results, SolmeVan.Results.FlexibleFoundation.ForceTypes type)
        {
            //march through the base slab node and store the results
            List<double[]> BlockLoc = SolmeVan.Structural_Model.BuildModel.GetBottomSlabNodes(Model);

            foreach (double[] loc in BlockLoc)
            {
                double rSpringForces = AnalysisResults.Reaction[checked((int)loc[0]), 1];
                Results.AddNewSpringForce(culvertProj.Truck.Name, culvertProj.FillDepth, loc[1], rSpringForces, type);
            }
        }

        /// <summary>
        /// The vertical reaction includes an extra term from concrete unit weight, design height
        /// and exterior wall thickness, divided by 12000. This term is added for every load type.
        /// Example: 150 × 10 × 12 / 12000 = 1.5.
        /// </summary>
        private static void StoreFrameReactions(CulvertProject culvertProj, SAC2.StaticOutput AnalysisResults, int[] BottomOfWallNodes, ref ResultsLibrary Results, ref GlobalVariables gv, SolmeVan.Results.ReactionForces.ForceTypes type)
        {
            foreach (int ii in BottomOfWallNodes)
            {
                double rReaX = AnalysisResults.Reaction[ii, 0];
                double rReaY = AnalysisResults.Reaction[ii, 1] + gv.Conc.rConcUnitWt * gv.AnalysisModel.rDesignHeight * gv.AnalysisModel.rCalcExtThick / 12000.0;
                double rDispX = AnalysisResults.Displacement[ii, 0];
                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, ii, rReaX, type, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, ii, rReaY, type, SolmeVan.Results.ReactionForces.ForceOrientations.Vertical);
                Results.AddNewDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, ii, rDispX, type);
            }
        }

        /// <summary>
        /// Same as the Surcharge version, except the result tag comes from the caller.
        /// </summary>
        private static void StoreJointReactions(CulvertProject culvertProj, SAC2.InputData model, SAC2.StaticOutput AnalysisResults, List<int> JointNodes, ref ResultsLibrary Results, ref GlobalVariables gv, SolmeVan.Results.ReactionForces.ForceTypes type)
        {
            foreach (int jointNode in JointNodes)
            {
                double rReaX, rDispX;
                SolmeVan.Structural_Model.BuildModel.GetForcesAtWallJoint(jointNode, model.CON, model.XYZ, AnalysisResults, out rReaX, out rDispX);
                Results.AddNewJointReactionForce(culvertProj.Truck.Name, culvertProj.FillDepth, jointNode, rReaX, type, SolmeVan.Results.ReactionForces.ForceOrientations.Horizontal);
                Results.AddNewJointDisplacement(culvertProj.Truck.Name, culvertProj.FillDepth, jointNode, rDispX, type);
            }
        }

        #region Core Methods

        /// <summary>
        /// Uniform global X load on each exterior wall, divided by 12, using the same sign rule as
        /// Surcharge.Apply.
        /// </summary>
        private static AnalysisStaticLoads ApplyHorizontal(
            CCulvertAnalysis CulvertAnalysis,
            InputData Model,
            double Load,
            Dictionary<MemberType, List<int>> MemberLocations)
        {
            // Initialize
            AnalysisStaticLoads LS = General.AllocateInitialDataStructures(Model);

            // Additional Loading
            List<int> tmpWall = MemberLocations[MemberType.ExtWall];
            foreach (int ii in tmpWall)
            {
                double Psign = 1.0;
                if (Model.XYZ[Model.CON[ii, 0], 0] != 0) Psign = -1.0;

                LS.mem.global.Uniform[ii, 0] = Psign * Load / 12;
            }

            return LS;
        }

        /// <summary>
        /// Puts a downward uniform load on the top slab and, unless the foundation is flexible, an
        /// equal upward load on the bottom slab.
        /// </summary>
        private static AnalysisStaticLoads ApplyVertical(
            CCulvertAnalysis CulvertAnalysis,
            InputData Model,
            double Load,
            Dictionary<MemberType, List<int>> MemberLocations,
            FoundationModels FoundationType)
        {
            // Initialize
            AnalysisStaticLoads LS = General.AllocateInitialDataStructures(Model);

            // Additional Loading
            List<int> tmpTopSlab = MemberLocations[MemberType.TopSlab];
            foreach (int ii in tmpTopSlab)
            {
                LS.mem.global.Uniform[ii, 1] = -1.0 * Load / 12.0;
            }

            // With a flexible foundation no bottom-slab load is added. The top-slab load then
            // shows up in the spring reactions that StoreFlexibleFoundationResults reads.
            if (FoundationType != FoundationModels.Flexible)
            {
                List<int> tmpBotSlab = MemberLocations[MemberType.BottomSlab];
                foreach (int ii in tmpBotSlab)
                {
                    LS.mem.global.Uniform[ii, 1] = 1.0 * Load / 12.0;
                }
            }

            return LS;
        }

        #endregion

        #endregion
    }
}
