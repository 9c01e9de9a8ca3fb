/*
 * Runs the culvert analysis and design loop, and a crack check on existing reinforcement. Nearly
 * every working value is held in the shared gv object. The constructor seeds gv with default
 * properties. AnalyzeCulvert then copies load factors and project inputs into gv, builds and
 * solves a frame model, and computes loads, shears and moments. It repeats the service-load or
 * load-factor design routine, changing member thicknesses until the depths stop changing or the
 * loop count runs out, then runs the fatigue, slenderness and summary steps. CrackAnalysisOnly
 * reads the bar, depth, cover and moment arrays already stored in gv.Steel and fills in stress,
 * crack-width and allowable-spacing results, using EffectiveSpacing to merge paired bar layers
 * into one spacing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Renledex;
using Renledex.DesignCodes;
using MovingLoads;
using Evvivex;
using SAC2;
using SolmeVan.Structural_Model;
using SolmeVan.Reinforcement;

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        /// <summary>
        /// Shared state for the whole analysis: inputs, intermediate values and results all pass
        /// between the methods through this object, so the order of calls decides what each method
        /// sees.
        /// </summary>
        public GlobalVariables gv = new GlobalVariables();
        public ArrayList oBotSlabDistLoads = new ArrayList();
        public double c1;
        public double c2;
        public ArrayList oCorrMaxLoad = new ArrayList();
        public Renledex.Converter oUnits;
        public CMovingTrucks oDisplayTrucks = new CMovingTrucks();
        public ArrayList oMaxLoad = new ArrayList();
        public ArrayList oPositionCorrMaxLoad = new ArrayList();
        public ArrayList oPositionLabelList = new ArrayList();
        public ArrayList oPositionMaxLoad = new ArrayList();
        public CMovingTrucks oTruckPositions = new CMovingTrucks();
        public ArrayList oUnitLabel = new ArrayList();
        /// <summary>
        /// Kept private; unlike the truck collections above, it is not exposed to callers.
        /// </summary>
        private CMovingLoadAnalysis oMovingAnalysis = new CMovingLoadAnalysis();
        public TruckLibrary truckLibrary = new TruckLibrary();
        public TrafficDirectionTypes eTrafficDirection;
        public float rDesignDistWidth;
        public float rDesignDistWidthLane;
        public float rDesignDistWidthNeg;
        public float rDesignLaneLoad;
        public float rImpactFactor;
        public double TruckMPF;
        public double TandemMPF;
        public float rMaxHorizMove;
        public float rMaxTandemDefl;
        public float rMaxTruckDefl;
        private uint uUseSimplifiedShearMethod;
        // STANDARD SPECIFICATION Vc(interior)
        private double[,] rBetaLessThanMinTransReinfTable =
        {
            {6.36, 6.06, 5.56, 5.15, 4.41, 3.91, 3.26, 2.86, 2.58, 2.21, 1.96},
            {5.78, 5.78, 5.38, 4.89, 4.05, 3.52, 2.88, 2.50, 2.23, 1.88, 1.65},
            {5.34, 5.34, 5.27, 4.73, 3.82, 3.28, 2.64, 2.26, 2.01, 1.68, 1.46},
            {4.99, 4.99, 4.99, 4.61, 3.65, 3.09, 2.46, 2.09, 1.85, 1.52, 1.31},
            {4.46, 4.46, 4.46, 4.43, 3.39, 2.82, 2.19, 1.84, 1.60, 1.30, 1.10},
            {4.06, 4.06, 4.06, 4.06, 3.20, 2.62, 2.00, 1.66, 1.43, 1.14, 0.95},
            {3.50, 3.50, 3.50, 3.50, 2.92, 2.32, 1.72, 1.40, 1.18, 0.92, 0.75},
            {3.10, 3.10, 3.10, 3.10, 2.71, 2.11, 1.52, 1.21, 1.01, 0.76, 0.62}
        };

        /// <summary>
        /// Eleven column values, one for each of the eleven columns in both the beta and theta
        /// tables.
        /// </summary>
        private double[] rThetaLessThanMinTransReinfColHeader =
        {-0.2, -0.1, - 0.05, 0.0, 0.125, 0.25, 0.5, 0.75, 1.0, 1.5, 2.0};

        /// <summary>
        /// Eight row values, one for each of the eight rows in both the beta and theta tables.
        /// </summary>
        private double[] rThetaLessThanMinTransReinfRowHeader =
        {5, 10, 15, 20, 30, 40, 60, 80};

        private double[,] rThetaLessThanMinTransReinfTable =
        {
            {25.4, 25.5, 25.9, 26.4, 27.7, 28.9, 30.9, 32.4, 33.7, 35.6, 37.2},
            {27.6, 27.6, 28.3, 29.3, 31.6, 33.5, 36.3, 38.4, 40.1, 42.7, 44.7},
            {29.5, 29.5, 29.7, 31.1, 34.1, 36.5, 39.9, 42.4, 44.4, 47.4, 49.7},
            {31.2, 31.2, 31.2, 32.3, 36.0, 38.8, 42.7, 45.5, 47.6, 50.9, 53.4},    
            {34.1, 34.1, 34.1, 34.2, 38.9, 42.3, 46.9, 50.1, 52.6, 56.3, 59.0},
            {36.6, 36.6, 36.6, 36.6, 41.2, 45.0, 50.2, 53.7, 56.3, 60.2, 63.0},
            {40.8, 40.8, 40.8, 40.8, 44.5, 49.2, 55.1, 58.9, 61.8, 65.8, 68.6},
            {44.3, 44.3, 44.3, 44.3, 47.1, 52.3, 58.7, 62.8, 65.7, 69.7, 72.4}
            };

        /// <summary>
        /// One structural core instance is reused for every pass of the design loop in
        /// AnalyzeCulvert, and a fresh analysis model is built into it each pass.
        /// </summary>
        SAC2.StructuralAnalysisCore SAC = new SAC2.StructuralAnalysisCore();
        uint[] uLRFDDvFlag = new uint[28];

        /// <summary>
        /// Only sets defaults in gv. AnalyzeCulvert later overwrites several of them from the
        /// project data, including the load factors, the resistance factors and rFWS.
        /// </summary>
        public CCulvertAnalysis(CulvertProject Data = null)
        {
            // Sets defaults for program flags and variables
            gv.Load.sSpecialTruckFlag = "SPLL";
            // Seven four-character labels, indexed 0 to 6, so fixed-width output lines stay
            // aligned.
            for (int k = 0; k < 7; k++)
                gv.Steel.barp[k] = new string(new char[4]);     // Create string of length 4
            gv.Steel.barp[0] = "TOP ";
            gv.Steel.barp[1] = "BOT ";
            gv.Steel.barp[2] = "(INS";
            gv.Steel.barp[3] = "(OUT";
            gv.Steel.barp[4] = ") L ";
            gv.Steel.barp[5] = ") R ";
            gv.Steel.barp[6] = "    ";
            gv.Fill.rFillDepth = 1.99;
            gv.AnalysisModel.rCLLength = 10;
            gv.AnalysisModel.rMinTopThick = 0.0F;
            gv.AnalysisModel.rMinBotThick = 0.0F;
            gv.AnalysisModel.rMinExtThick = 0.0F;
            gv.AnalysisModel.rMinIntThick = 0.0F;
            gv.AnalysisModel.rCenterlineSkew = 0.0F;
            gv.AnalysisModel.rLeftEndSkew = 0.0F;
            gv.AnalysisModel.rRightEndSkew = 0.0F;
            gv.Conc.rFc = 5000.0F;
            gv.Conc.rConcUnitWt = 0.15;
            gv.Fill.rSoilUnitWeight = 0.12;
            gv.Conc.rCoverTop = 1.5F;
            gv.Conc.rCoverBot = 1.5F;
            gv.Conc.rCoverExt = 1.5F;
            gv.Conc.rCoverInt = 1.5F;
            gv.Conc.rCoverIntTop = 1.5F;
            gv.Conc.rCoverIntBot = 1.5F;
            gv.AnalysisModel.sFixedTopThick = "F";
            gv.AnalysisModel.sFixedBotThick = "F";
            gv.AnalysisModel.sFixedExtThick = "F";
            gv.AnalysisModel.sFixedIntThick = "F";
            gv.Analysis.uIndTopBotDesign = 0;
            gv.Analysis.uIndIntExtDesign = 0;
            gv.Analysis.uCheckStressZeroFill = 0;
            gv.Analysis.uInfluenceLinePrintout = 0;
            gv.Load.sTruckName = "HS25";
            gv.Fill.rFillDepthSpecialLL = 0.0F;
            gv.Load.rLiveLoadSurcharge = 2;
            gv.Load.rAddUniformDL = 0.0F;
            gv.Load.rFWS = 0.0F;
            gv.Load.rAddConcDL1Mag = 0.0F;
            gv.Load.rAddConcDL1Loc = 0.0F;
            gv.Load.rAddConcDL2Mag = 0.0F;
            gv.Load.rAddConcDL2Loc = 0.0F;
            gv.Load.rAddConcDL3Mag = 0.0F;
            gv.Load.rAddConcDL3Loc = 0.0F;
            gv.Fill.rMaxSoilPressure = 0.0F;
            gv.Fill.rMinSoilPressure = 0.0F;
            gv.Fill.rIntWaterPressure = -1;
            gv.Results.uTenthPointPrintout = 1;
            gv.AnalysisModel.rSlabThickInc = 0.0F;
            gv.AnalysisModel.rWallThickInc = 0.0F;
            gv.Steel.uBarSchedPrintout = 1;
            gv.Steel.rMaxSteelRatio = 0.0F;
            // Placeholder resistance factors; AnalyzeCulvert replaces both with the project's
            // moment and shear factors after MapInputData runs.
            gv.AnalysisModel.rPhiMoment = 1.0F;
            gv.AnalysisModel.rPhiShear = 0.9;
        }

        // Analysis section
        public void AnalyzeCulvert(CulvertProject oCulvertData, CCulvert oCulvert, ref ResultsLibrary Results, out int iSuccess)
        {
            // The project's truck library replaces the one created with the instance, so truck
            // lookups during this run use the project's trucks.
            truckLibrary = oCulvertData.Trucks;
            
            // Picks load factors by truck type. A design truck gets separate inventory and
            // operating factors; legal and permit trucks use one factor for both.
            if (oCulvertData.Truck.Type == Evvivex.TruckTypes.Design)
            {
                gv.Load.InventoryLF = oCulvertData.Truck.InvLoadFactor;
                gv.Load.OperatingLF = oCulvertData.Truck.OpLoadFactor;
            }
            else if (oCulvertData.Truck.Type == Evvivex.TruckTypes.Legal)
            {
                gv.Load.InventoryLF = oCulvertData.Truck.Legal_LoadFactor;
                gv.Load.OperatingLF = oCulvertData.Truck.Legal_LoadFactor;
            }
            else if (oCulvertData.Truck.Type == Evvivex.TruckTypes.Permit)
            {
                gv.Load.InventoryLF = oCulvertData.Truck.Permit_LoadFactor;
                gv.Load.OperatingLF = oCulvertData.Truck.Permit_LoadFactor;
            }

            // Runs after the truck-type choice, so for these specifications the product of beta
            // and gamma wins over any truck-type factor. For example, with gamma 1.3 and a group
            // beta of 1.67, the inventory factor becomes about 2.17.
            if (oCulvertData.IsSpecificationAREMA() || oCulvertData.IsSpecificationSTND())
            {
                // Apply Beta
                gv.Load.InventoryLF = oCulvertData.LoadFactorBetaLGroupI * oCulvertData.LoadFactorGamma;
                gv.Load.OperatingLF = oCulvertData.LoadFactorBetaLGroupIB * oCulvertData.LoadFactorGamma;
            }
            else if (oCulvertData.IsSpecificationCHBDC())
            {
                gv.Load.InventoryLF = oCulvertData.m_rLoadFactorLLMaximumCHBDC;
                gv.Load.OperatingLF = oCulvertData.m_rLoadFactorLLMaximumCHBDC;
            }
            
            // Cleared on every run, whatever value the constructor or an earlier run left behind.
            gv.Load.rFWS = gv.Load.rAddConcDL1Mag = 0.0F;
            gv.Steel.uBarSchedPrintout = gv.Results.uTenthPointPrintout = 1;

            // A new converter is built each run so the unit system follows the current project's
            // metric flag.
            oUnits = new Renledex.Converter((oCulvertData.Units == UnitTypes.Metric));

            //load the bar schedule
            for (int i = 0; i < 38; i++)
            {
                // Clears the first 38 master bar sizes and spacings before analysis mode refills
                // them from the project's schedule below; without this, bars from an earlier run
                // could remain.
                gv.Steel.iMasterRebarSizeList[i] = 0;
                gv.Steel.rMasterRebarSpacingList[i] = 0;
            }
                

            // Defaults to design mode; the analysis-mode branch below switches the flag before
            // BarSchedule reads it.
            gv.Analysis.sAnalysisDesignFlag = "DESIGN";
            oCulvert.LRFD3_6_1_3_3LandLoadReqd = false;
            // For LRFD with this agency, lane load is adjusted by bottom-slab support and clear
            // span. The rules run in order, so a single box with a full bottom slab ends with lane
            // load off even when the first rule switched it on.
            if (oCulvertData.IsSpecificationLRFD() && oCulvertData.Agency == AgencyType.NYSDOT)
            {
                if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && oCulvertData.ClearSpan > 15 && !oCulvertData.IncludeLaneLoad)
                {
                    oCulvertData.IncludeLaneLoad = true;
                    oCulvert.LRFD3_6_1_3_3LandLoadReqd = true;
                }
                if (oCulvertData.NumberOfBoxes == 1 && oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    oCulvertData.IncludeLaneLoad = false;
                if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && oCulvertData.ClearSpan <= 15)
                    oCulvertData.IncludeLaneLoad = false;
            }
            // BarSched uses AnalysisDesign Flag
            if (oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
            {
                gv.Analysis.sAnalysisDesignFlag = "ANALYZ";
                // Analysis mode fills the master bar lists from the user's schedule and computes
                // steel areas per foot before MapInputData and the design loop use them.
                BarSchedule.ConvertBarSchedule(oCulvertData, ref gv);
                CalculateSteelAreaPerFt(oCulvertData);
            }

            MapInputData(oCulvertData);

            gv.AnalysisModel.rPhiMoment = oCulvertData.ResistanceFactorMoment;
            gv.AnalysisModel.rPhiShear = oCulvertData.ResistanceFactorShear;

            // Stress results are reset before Initialize and the loop, so values from a previous
            // run are not carried into this one.
            ResetStressResults();

            Initialize(oCulvertData, oCulvert);
            oCulvert.BarSchedule.Clear();
            oCulvert.ClearCriticalSection();

            switch (oCulvertData.DesignMethod)
            {
                default:
                    // Each pass rebuilds and re-solves the frame with the current trial
                    // thicknesses. The pass either ends with the break at the bottom, or restarts
                    // through continue when a design routine reports that member depths changed.
                    while (true)
                    {
                        SetAnalysisLoopValues(oCulvertData.NumberOfBoxes, oCulvertData.ClearHeight, oCulvertData.ClearSpan, oCulvertData.BottomSlabSupport);
                        InputData StructureInputs = BuildModel.Create(oCulvertData, this, false, out Dictionary<MemberType, List<int>> StructureLoadMemberData, out List<int> StructureData);

                        // Build Analysis Model
                        AnalysisModel m = new AnalysisModel();
                        // The structural core fills m from the inputs built just above, using the
                        // current trial thicknesses.
                        SAC.ThreeD_Frame_Build_AnalysisModel(StructureInputs, ref m);

                        // Assume tot buried segments are existing segments
                        if (oCulvertData.NumberOfBoxes == 1 || oCulvertData.NumberOfBoxes == 2)
                            gv.AnalysisModel.iTotMembers = 4;
                        else
                            gv.AnalysisModel.iTotMembers = 7;

                        // All Structure Loading Inputs
                        ComputeStructureLoads(oCulvertData, oCulvert, StructureInputs, m, StructureLoadMemberData, StructureData, ref Results);
                        // Contraflexure points and critical sections must be found after the loads
                        // and member results are computed, and before the shear and moment design
                        // values are taken from them.
                        FindContraflexurePoints(oCulvertData.NumberOfBoxes, oCulvertData.DesignMethod);
                        Critical_Sections.Locations.FindCriticalSections(oCulvertData, ref gv);

                        // Shear fork section
                        if (oCulvertData.DesignMethod == DesignMethodTypes.ServiceLoad) ComputeSLDShears(oCulvertData.NumberOfBoxes);
                        if (oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor) ComputeLFDShears(oCulvertData.NumberOfBoxes);

                        ComputeDesignMoments(oCulvertData, ref Results);

                        // For span adjacent to bottom slab as single span set moments equal to positive end moments
                        if ((uint)oCulvertData.BottomSlabSupport != 0)
                        {
                            // Only index 0, the span next to the bottom slab, is replaced, both
                            // moment and thrust, for service-load and load-factor results.
                            gv.Results.rMdesignSLD[0] = gv.Results.rMposSLDTenth[0];
                            gv.Results.rPdesignSLD[0] = gv.Results.rPposSLDTenth[0];
                            gv.Results.rMdesignLFD[0] = gv.Results.rMposLFDTenth[0];
                            gv.Results.rPdesignLFD[0] = gv.Results.rPposLFDTenth[0];
                        }

                        // Scaling factor chosen from the loop count: iDesignLoop 0 or 1 gives 3, 2
                        // or 3 gives 2, and 4 or more gives 1.
                        gv.AnalysisModel.fac = 1.0F;
                        if (gv.Analysis.iDesignLoop < 4) gv.AnalysisModel.fac = 2.0F;
                        if (gv.Analysis.iDesignLoop < 2) gv.AnalysisModel.fac = 3.0F;

                        if (oCulvertData.DesignMethod == DesignMethodTypes.ServiceLoad)
                        {
                            while(true)
                            {
                                // Inner loop: design, then apply the equal-thickness rules. With
                                // the fixity flag not "VAR" it jumps straight to SkipSectionH.
                                // With "VAR" and changed depths it breaks out to restart the outer
                                // loop with a rebuilt model. With "VAR" and no change it sets
                                // "FIX" and designs once more, and that pass then takes the jump.
                                ServiceLoadDesign(oCulvertData);

                                // Use same depth on top and bottom slabs
                                if (gv.Analysis.uIndTopBotDesign == 0)
                                {
                                    if (gv.AnalysisModel.rCalcTopThick > gv.AnalysisModel.rCalcBotThick)
                                        gv.AnalysisModel.rCalcBotThick = gv.AnalysisModel.rCalcTopThick;
                                    if (gv.AnalysisModel.rCalcTopThick < gv.AnalysisModel.rCalcBotThick)
                                        gv.AnalysisModel.rCalcTopThick = gv.AnalysisModel.rCalcBotThick;
                                }

                                // Use same depth on both walls
                                if (gv.Analysis.uIndIntExtDesign == 0) gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rCalcExtThick;

                                // if (sFixityFlag = 'VAR', check to see if member depth has changed enough to CCulvert::recalc stiffness - if so, rerun design loop)
                                if (gv.AnalysisModel.sFixityFlag != "VAR") goto SkipSectionH;
                                // A change in depth changes member stiffness, so the frame must be
                                // re-solved before the design is trusted.
                                if (gv.Analysis.uMemberDepthChanged != 0)
                                {
                                    break;
                                }
                                gv.AnalysisModel.sFixityFlag = "FIX";
                            }

                            // Counts full rebuild passes. At 9 fixity is forced to "FIX", so the
                            // next pass's inner loop jumps out; once the count passes 9 the loop
                            // stops restarting and goes straight to SkipSectionH.
                            gv.Analysis.iDesignLoop++;
                            if (gv.Analysis.iDesignLoop == 9)
                                gv.AnalysisModel.sFixityFlag = "FIX";
                            if (gv.Analysis.iDesignLoop > 9)
                                goto SkipSectionH;
                            continue;
                            // With a bottom slab support value other than zero the design bottom
                            // thickness is zeroed after the loop.
                            SkipSectionH:
                            if ((uint)oCulvertData.BottomSlabSupport != 0)
                                gv.AnalysisModel.rCalcBotThick = 0.0F;
                        }

                        if (oCulvertData.IsSpecificationCHBDC())
                        {
                            // The CHBDC clause supplies both stress-block factors from f'c
                            // converted to MPa; other specifications keep the existing alpha1 and
                            // compute only beta1 below.
                            CHBDC_CSA_S6_06.Clause_8_8_3(gv.Conc.rFc.PSI_MPA(), out gv.AnalysisModel.rAlpha1, out gv.AnalysisModel.rBeta1);
                        } else
                        {
                            // Beta1 falls 0.05 for each 1000 above 4000 and is held at 0.65 above
                            // 8000. For example, f'c 5000 gives 0.85 - 0.05 = 0.80, and 8000 gives
                            // exactly 0.65.
                            gv.AnalysisModel.rBeta1 = 0.85;
                            if (gv.Conc.rFc > 4000.0) gv.AnalysisModel.rBeta1 = 0.85 - 0.05 * (gv.Conc.rFc - 4000.0F) / 1000.0F;
                            if (gv.Conc.rFc > 8000.0) gv.AnalysisModel.rBeta1 = 0.65;
                        }

                        // Balanced ratio from strain compatibility: alpha1*beta1*f'c times the
                        // concrete strain term ecu*Es, over fy times (ecu*Es + fy). The CHBDC form
                        // adds the concrete and steel resistance factors to this expression.
                        if (oCulvertData.IsSpecificationCHBDC())
                            gv.Steel.rBalSteelRatio = gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.AnalysisModel.rBeta1 * gv.Conc.rFc * gv.Conc.rEcu * gv.Steel.rEs / (oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar) / (gv.Conc.rEcu * gv.Steel.rEs + oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar);
                        else
                            gv.Steel.rBalSteelRatio = gv.Conc.rAlpha1 * gv.AnalysisModel.rBeta1 * gv.Conc.rFc * gv.Conc.rEcu * gv.Steel.rEs / gv.Steel.rFyRebar / (gv.Conc.rEcu * gv.Steel.rEs + gv.Steel.rFyRebar);

                        // The economical ratio is half the balanced ratio, and the maximum is the
                        // project coefficient times the balanced ratio; the design routines read
                        // both from gv.Steel.
                        gv.Steel.rEconSteelRatio = 0.5F * gv.Steel.rBalSteelRatio;
                        gv.Steel.rMaxSteelRatio = oCulvertData.MaxReinforcementCoeff * gv.Steel.rBalSteelRatio;

                        if (oCulvertData.DesignMethod != DesignMethodTypes.ServiceLoad)
                        {
                            while (true)
                            {
                                // Same control flow as the service-load inner loop, using the
                                // load-factor routine and SkipSectionI.
                                LoadFactorDesign(oCulvertData);
                                if (gv.Analysis.uIndTopBotDesign == 0)
                                {
                                    if (gv.AnalysisModel.rCalcTopThick > gv.AnalysisModel.rCalcBotThick)
                                        gv.AnalysisModel.rCalcBotThick = gv.AnalysisModel.rCalcTopThick;
                                    if (gv.AnalysisModel.rCalcTopThick < gv.AnalysisModel.rCalcBotThick)
                                        gv.AnalysisModel.rCalcTopThick = gv.AnalysisModel.rCalcBotThick;
                                }
                                if (gv.Analysis.uIndIntExtDesign == 0) gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rCalcExtThick;
                                if (gv.AnalysisModel.sFixityFlag != "VAR") goto SkipSectionI;
                                if (gv.Analysis.uMemberDepthChanged != 0)
                                {
                                    break;
                                }
                                gv.AnalysisModel.sFixityFlag = "FIX";
                            }

                            gv.Analysis.iDesignLoop++;
                            if (gv.Analysis.iDesignLoop == 9)
                                gv.AnalysisModel.sFixityFlag = "FIX";
                            if (gv.Analysis.iDesignLoop > 9)
                                goto SkipSectionI;
                            continue;
                            SkipSectionI:
                            if ((uint)oCulvertData.BottomSlabSupport != 0)
                                gv.AnalysisModel.rCalcBotThick = 0.0F;
                        }

                        // Reached only after the design routines stop asking for a rebuild, so the
                        // model and results left in gv belong to the final thicknesses.
                        break;
                    }
                    break;
            }

            // Fatigue section
            if (oCulvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox) { }
            else if ((oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA()))
                FatigueCheck(oCulvertData);
            else if (oCulvertData.IsSpecificationCHBDC() && (gv.Fill.rFillDepth < 2))
                FatigueCheck(oCulvertData);

            // BELNETEC D4.6.2.6.4-2
            if (oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
                SlendernessCalculations(oCulvertData);

            // Restore user's fill depth overwritten with min fill depth to generate special truck output file
            if (gv.Load.sTruckName == gv.Load.sSpecialTruckFlag) gv.Fill.rFillDepth = gv.Fill.rFillDepthSpecialLL;
            // The summary runs before the master bar sizes are cleaned up below, so it sees the
            // lists exactly as the design left them.
            DesignAnalysisSummary(oCulvertData, oCulvert, ref Results, out iSuccess);

            // Only the first 13 master entries are checked. Rebar sizes under 3 and mesh sizes
            // under 200 are zeroed as unset.
            for (int k = 0; k < 13; k++)
            {
                // if rebar schedule is not specified, initialize user entered rebar schedule to 0
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    if (gv.Steel.iMasterRebarSizeList[k] < 3)
                        gv.Steel.iMasterRebarSizeList[k] = 0;
                } else // Mesh
                {
                    if (gv.Steel.iMasterRebarSizeList[k] < 200)
                        gv.Steel.iMasterRebarSizeList[k] = 0;
                }
            }

            // Edge beam determination
            if (gv.Fill.rFillDepth < 2)
            {
                // 4.6.2.10.4
                if ((oCulvertData.ClearSpan / (gv.AnalysisModel.rCalcTopThick / 12) <= 18) && gv.AnalysisModel.rCLLength >= 4)
                    oCulvert.LRFD4_6_2_10_4_EdgeBeamReqd = false;
                else
                    oCulvert.LRFD4_6_2_10_4_EdgeBeamReqd = true;

                // 12.14.5.4
                if (gv.AnalysisModel.rCalcTopThick / 12 < (oCulvertData.ClearSpan + 10.0) / 30.0)
                    oCulvert.LRFD12_14_5_4ShearTransReqd = true;
                else
                    oCulvert.LRFD12_14_5_4ShearTransReqd = false;
            }
        } // AnalyzeCulvert sub

        // Public Routine to run design checks on an existing culvert with user specified rebar sizes and spacings
        public void CrackAnalysisOnly(CulvertProject oCulvertData, out int ialtn)
        {
            // Relies on gv.Steel already holding, for each location, the master sizes and
            // spacings, depths (fdt), covers (fcov) and the moment values read below (fdm, fdp).
            // It also relies on gv.Results holding the Z and exposure factors.
            double rTotalMoment, rDeadLoadMoment, rSteelArea;
            double rFss_Cov = 0;
            double t2 = 0;
            double rTotDepth, rCoverToSteelCenter, rS, Sc, rBetheimFactor, rFssAllowable;

            double R50 = 0, R51 = 0;

            string sSpecType = oCulvertData.Reinforcement.SpecType;

            gv.Steel.k = 0;
            // The pre-increment runs k from 1 to 9, so every array below is read at k - 1,
            // locations 0 to 8. Locations with no positive spacing are skipped.
            while (++gv.Steel.k <= 9)
            {
                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 0)
                {
                    // Uses the combined spacing from EffectiveSpacing, not the raw master spacing,
                    // so paired layers count as one.
                    rS = EffectiveSpacing((BarList)gv.Steel.k - 1);
                    gv.Steel.rBarSpacingAsMaxReqd = rS;
                    gv.Steel.iCurrBarSize = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];

                    if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        // Sc is cover plus half the bar diameter. Except under CHBDC the cover is
                        // capped at 2. For example, cover 3 with a 0.75 bar gives 2 + 0.375 =
                        // 2.375.
                        if (oCulvertData.IsSpecificationCHBDC())
                            Sc = gv.Steel.fcov[gv.Steel.k - 1] + ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, sSpecType) / 2.0F;
                        else
                            Sc = (Math.Min(gv.Steel.fcov[gv.Steel.k - 1], 2.0F)) + ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, sSpecType) / 2.0F;
                    }
                    else
                    {
                        if (oCulvertData.IsSpecificationCHBDC())
                            Sc = gv.Steel.fcov[gv.Steel.k - 1] + ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) / 2.0F;
                        else
                            Sc = (Math.Min(gv.Steel.fcov[gv.Steel.k - 1], 2)) + ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) / 2.0F;
                    }

                    if (oCulvertData.IsSpecificationCHBDC())
                    {
                        // R50 is the stress-block depth from force balance: steel force per
                        // 12-unit width (bar area / spacing * 12 * phi_s * fy) over alpha1 * phi_c
                        // * f'c * 12. Dividing by beta1 gives the neutral-axis depth R51 used for
                        // the tension area.
                        if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                            R50 = ReinforcementLibrary.BarArea(gv.Steel.iCurrBarSize, sSpecType) / gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] * 12.0F * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc * 12.0F);
                        else
                            R50 = FindMeshAs(oCulvertData.Reinforcement.SpecType) * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc * 12.0F);

                        R51 = R50 / gv.AnalysisModel.rBeta1;
                        // CHBDC tension area is the smaller of 2.5*Sc*s and one third of the depth
                        // from the steel level to the neutral axis times s.
                        if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                            gv.Conc.rAten = Math.Min(2.5F * Sc * rS, (gv.Steel.fdt[gv.Steel.k - 1] - gv.Steel.fcov[gv.Steel.k - 1] - ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, sSpecType) * 0.5F - R51) / 3.0F * rS);
                        else
                            gv.Conc.rAten = Math.Min(2.5F * Sc * rS, (gv.Steel.fdt[gv.Steel.k - 1] - gv.Steel.fcov[gv.Steel.k - 1] - ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, sSpecType) * 0.5F - R51) / 3.0F * rS);
                    }
                    else
                    {
                        // Other specifications use twice Sc times spacing. For example, Sc 1.875
                        // and spacing 6 give 22.5.
                        gv.Conc.rAten = 2 * Sc * rS;
                    }

                    if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                    {
                        if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
                        {
                            // For cast-in-place culverts the allowable stress is reduced by this
                            // factor, which grows with Sc relative to rDs. Precast culverts skip
                            // it. Both results are capped at rFsMax.
                            rBetheimFactor = 1.0F + Sc / 0.7 / gv.AnalysisModel.rDs;
                            rFssAllowable = gv.Results.rZFactor * 1000.0F / rBetheimFactor / Math.Pow(Sc * gv.Conc.rAten, 0.3333);
                        }
                        else
                        {
                            rFssAllowable = gv.Results.rZFactor * 1000.0F / Math.Pow(Sc * gv.Conc.rAten, 0.3333);
                        }

                        if (rFssAllowable > gv.Steel.rFsMax)
                            rFssAllowable = gv.Steel.rFsMax;
                    }
                    else
                    {
                        // For specifications other than STND and AREMA the allowable stress is a
                        // fixed fraction of fy, taken from the project's FssLimit.
                        rFssAllowable = oCulvertData.FssLimit * gv.Steel.rFyRebar;
                    }

                    rTotalMoment = gv.Steel.fdm[gv.Steel.k - 1];
                    rDeadLoadMoment = gv.Steel.fdp[gv.Steel.k - 1];
                    rTotDepth = gv.Steel.fdt[gv.Steel.k - 1];
                    rCoverToSteelCenter = gv.Steel.fcov[gv.Steel.k - 1];

                    if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        gv.Steel.bdi = ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, sSpecType);
                        rSteelArea = ReinforcementLibrary.BarArea(gv.Steel.iCurrBarSize, sSpecType) / (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1]) * 12.0F;
                    }
                    else
                    {
                        gv.Steel.bdi = ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType);
                        rSteelArea = FindMeshAs(oCulvertData.Reinforcement.SpecType);
                    }

                    if (oCulvertData.IsSpecificationCHBDC())
                    {
                        // The CHBDC path calls the stress routine twice. The first result, with
                        // the true flag, is saved before the second call overwrites gv.Steel.rFss,
                        // and the second result is the one used from here on.
                        CalculateRebarStress(oCulvertData, true, rTotDepth, rDeadLoadMoment, rTotalMoment, rCoverToSteelCenter, rSteelArea);
                        rFss_Cov = gv.Steel.rFss;
                    }

                    CalculateRebarStress(oCulvertData, false, rTotDepth, rDeadLoadMoment, rTotalMoment, rCoverToSteelCenter, rSteelArea);
                    // Both the allowable and the computed stress are stored divided by 1000.
                    gv.Steel.rAllowBarStress[gv.Steel.k - 1] = rFssAllowable / 1000.0F;

                    // For LRFD 5th the computed stress is capped at 60000; for LRFD 6th it is
                    // capped at rFsMax. Other specifications are not capped here.
                    if (oCulvertData.IsSpecificationLRFD5th() == true)
                        gv.Steel.rFss = Math.Min(gv.Steel.rFss, 60000);
                    else if (oCulvertData.IsSpecificationLRFD6th() == true)
                        gv.Steel.rFss = Math.Min(gv.Steel.rFss, gv.Steel.rFsMax);

                    gv.Steel.rMaxBarStress[gv.Steel.k - 1] = gv.Steel.rFss / 1000.0F;
                    if (oCulvertData.IsSpecificationCHBDC())
                    {
                        // Crack width is computed only under CHBDC and only for a nonzero stress;
                        // other specifications store the initial 0.
                        if (gv.Steel.rFss <= .01)
                        {
                            t2 = 0;
                        }
                        else
                        {
                            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                                t2 = (CHBDC_CSA_S6_06.Clause_8_12_3_2(ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, sSpecType).IN_MM(), rSteelArea.IN2_MM2(), gv.Conc.rAten.IN2_MM2(), gv.Steel.rFss.PSI_MPA(), oCulvertData.SteelElasticity.KSI_MPA(), rFss_Cov.PSI_MPA())).MM_IN();
                            else
                                t2 = (CHBDC_CSA_S6_06.Clause_8_12_3_2(ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, sSpecType).IN_MM(), rSteelArea.IN2_MM2(), gv.Conc.rAten.IN2_MM2(), gv.Steel.rFss.PSI_MPA(), oCulvertData.SteelElasticity.KSI_MPA(), rFss_Cov.PSI_MPA())).MM_IN();
                        }
                    }
                    gv.Steel.rMaxCrackWidth[gv.Steel.k - 1] = t2;
                    gv.Steel.rBarStressMoment[gv.Steel.k - 1] = rTotalMoment;
                    // The fdp value is stored negated as the thrust for this location.
                    gv.Steel.rBarStressThrust[gv.Steel.k - 1] = -rDeadLoadMoment;

                    // Allowable spacing is 700 times the exposure factor over (beta times stress),
                    // minus 2*Sc. For example, Sc 2 and depth 12 give beta = 1 + 2/7 = 1.286; at a
                    // stored stress of 24 with factor 1 the spacing is 700 / 30.86 - 4, about
                    // 18.7.
                    rBetheimFactor = 1.0F + Sc / (0.7 * (rTotDepth - Sc));
                    if (gv.Steel.rFss <= .01)
                    {
                        // With effectively no stress there is no spacing limit, so the upper bound
                        // 99.99 is used; the same cap applies to any larger result below.
                        gv.Steel.rAllowBarSpacing[gv.Steel.k - 1] = 99.99;
                    }
                    else
                    {
                        gv.Steel.rAllowBarSpacing[gv.Steel.k - 1] = 700.0F * gv.Results.rExpFactor / (rBetheimFactor * gv.Steel.rMaxBarStress[gv.Steel.k - 1]) - 2.0F * Sc;
                    }
                    if (gv.Steel.rAllowBarSpacing[gv.Steel.k - 1] > 99.99) gv.Steel.rAllowBarSpacing[gv.Steel.k - 1] = 99.99;
                    if (gv.Steel.rFss > rFssAllowable)
                    {
                        // When the stress exceeds the allowable, each mapped service-steel entry
                        // keeps the larger of its current area and the area per 12-unit width
                        // needed at the allowable spacing. Negative indices from ConvertKtoIndex
                        // are skipped.
                        foreach (int i in ConvertKtoIndex(gv.Steel.k))
                        {
                            if (i >= 0)
                            {
                                gv.Steel.ServiceSteel[i] = Math.Max(gv.Steel.ServiceSteel[i], 12.0F / gv.Steel.rAllowBarSpacing[gv.Steel.k - 1] * ReinforcementLibrary.BarArea(gv.Steel.iCurrBarSize, sSpecType));
                            }
                        }
                    }
                }
            }

            // Always set to 1 at the end.
            ialtn = 1;
        }

        /// <summary>
        /// Combines the layers stored 13 and 26 entries after the given location into one spacing.
        /// For example, 106 becomes 6; a layer at +26 halves it to 3; a layer at +13 spaced at 8
        /// then gives (3 + 8) / 2 = 5.5.
        /// </summary>
        public double EffectiveSpacing(BarList Location)
        {
            // Find effective spacing for top or inside rebar locations
            double rS = (float)gv.Steel.rMasterRebarSpacingList[(int)Location];
            // Spacings above 100 carry an extra 100, which is removed before use.
            if (rS > 100) rS -= 100;

            // double layer in slab
            if (gv.Steel.iMasterRebarSizeList[(int)Location + 26] > 0 && gv.Steel.rMasterRebarSpacingList[(int)Location + 26] > 0) rS /= 2;

            // double layer TOP or INT
            if (gv.Steel.iMasterRebarSizeList[(int)Location + 13] > 0 && gv.Steel.rMasterRebarSpacingList[(int)Location + 13] > 0)
            {
                rS += (float)gv.Steel.rMasterRebarSpacingList[(int)Location + 13];
                rS /= 2;
            }
            return rS;
        }
    }
}
