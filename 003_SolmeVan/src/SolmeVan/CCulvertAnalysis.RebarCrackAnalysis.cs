/*
 * Runs the load analyses of a culvert for one truck and fill depth, then sizes reinforcement at up
 * to nine design locations using service-stress, bar-spacing or crack-width checks.
 * ComputeStructureLoads runs every load case in a fixed order. It works through the shared gv
 * state and the ResultsLibrary passed by ref, calls RunLiveLoadAnalysis for moving loads, and sums
 * service load combinations for the chosen specification. It then makes a second pass so service
 * results exist for crack analysis. CrackAnalysisAndFillList first finds a master bar size and
 * spacing from the default reinforcement table. It then walks locations k = 1 to 9, reusing the
 * master spacing at some and choosing a table row at others, while ConvertKtoIndex maps each k to
 * the ServiceSteel entries raised when a location fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using SolmeVan.Culvert_Loads;
using Renledex;
using Renledex.DesignCodes;
using SAC2;
using SolmeVan.Structural_Model;
using SolmeVan.Results;

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        /// <summary>
        /// Runs every load case on the model already built and stores the results for the current
        /// truck and fill depth. The body is a loop that exits only at the return in its else
        /// branch. When gv.Analysis.iMainLoopFlag is 0 or 1 on entry, the whole sequence runs
        /// twice; when it is already above 1, it runs once. The live load bypass is computed once
        /// before the loop, so anything that sets it during the first pass still holds in the
        /// second.
        /// </summary>
        private void ComputeStructureLoads(CulvertProject oCulvertData, CCulvert oCulvert, InputData CulvertInputs, AnalysisModel SAC2_AnalysisModel, Dictionary<MemberType, List<int>> MemberLocations, List<int> WallJointNodes, ref ResultsLibrary Results)
        {
            ResultsLibrary.DL_AnalysisResultsValue ByVarVar = new();

            // Initial bypass of LL analysis = state dependent
            gv.Analysis.uBypassLiveLoad = oCulvertData.NeglectLL.NeglectLiveLoad(oCulvertData.FillDepth, oCulvertData.ClearSpan, gv.AnalysisModel.rDesignSpan, oCulvertData.NumberOfBoxes);
            while (true)
            {
                // Incremented once per pass, so a call that makes two passes raises it by 2.
                gv.Analysis.iResetStorage += 1;
                // Reset Load Arrays
                ByVarVar = ResetLoadArrays();
                // Clears the stored FEM and joint reactions for this truck and fill pair before
                // the load cases write them again, so each pass writes them anew.
                Results.ResetFEMReactionForTruckFillPair(oCulvertData.Truck.Name, oCulvertData.FillDepth);
                Results.ResetJointReactionForTruckFillPair(oCulvertData.Truck.Name, oCulvertData.FillDepth);

                // Get bottom of wall nodes
                var BottomOfWallNodes = Structural_Model.BuildModel.GetBottomOfWallNodes(CulvertInputs);

                // Only dead load, vertical earth load and wearing surface return values here. They
                // are gathered into one BottomSlabLoads record, which is stored under the fill
                // depth once all cases, live load included, have run. Every other case below
                // reports only through the ref gv and Results arguments.
                ResultsLibrary.BottomSlabLoads ResultsBottomSlab = new()
                {
                    // Dead Load
                    DL = Culvert_Loads.DeadLoad.RunAnalysis(oCulvertData, this, ref gv, ref Results, 
                        CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes),

                    // Vertical Earth Load
                    EV = Culvert_Loads.SoilLoads.RunVerticalAnalysis(oCulvertData, this, ref gv, ref Results, 
                        CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes),

                    // Wearing Surface Load
                    DW = WearingSurface.RunAnalysis(oCulvertData, this, ref gv, ref Results, 
                        CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes)
                };

                // Horizontal Load cases
                Culvert_Loads.SoilLoads.RunHorizontalAnalysis(oCulvertData, this, ref gv, ref Results,
                    CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes);

                // Surcharge Load Cases
                Surcharge.RunAnalysis(oCulvertData, this, ref gv, ref Results, 
                    CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes);
                // Approach Slab Analysis
                Surcharge.RunAnalysis_ApproachingWheelLoad(oCulvertData, this, ref gv, ref Results, 
                    CulvertInputs, SAC2_AnalysisModel, MemberLocations);
                // Water Table Immersion Load Cases
                WaterPressure.RunInteriorAnalysis(oCulvertData, this, ref gv, ref Results, 
                    CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes);

                WaterPressure.RunExteriorAnalysis(oCulvertData, this, ref gv, ref Results, 
                    CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes);

                // Uniform Load Cases
                UniformLoad.RunVerticalAnalysis(oCulvertData, this, ref gv, ref Results,
                    CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes);
                
                UniformLoad.RunHorizontalAnalysis(oCulvertData, this, ref gv, ref Results,
                    CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes);
                
                // Seismic takes its arguments in a different order from the other cases and does
                // not receive the bottom-of-wall or wall joint nodes.
                Seismic.RunAnalysis(oCulvertData, this, ref gv, MemberLocations, CulvertInputs, SAC2_AnalysisModel, ref Results);

                // Buoyancy is checked after the dead, soil, surcharge, water, uniform and seismic
                // cases of this pass and before live load; it receives no model or node arguments.
                WaterPressure.RunBuoyancyCheck(oCulvertData, ref gv, ref Results);

                // Live load runs last among the cases. It may switch the bypass flag on in gv, and
                // when moving loads are applied it builds its own model instead of using
                // SAC2_AnalysisModel.
                RunLiveLoadAnalysis(oCulvertData, ref oCulvert, ref gv, ref Results, 
                    CulvertInputs, SAC2_AnalysisModel, MemberLocations, BottomOfWallNodes, WallJointNodes);

                // The bottom slab record keyed by fill depth and the reaction sum for the truck
                // and fill pair are written only after every case of the pass has run.
                Results.AddNewDictionaryEntry(oCulvertData.FillDepth, ResultsBottomSlab);
                Results.SumAllReactionForces(oCulvertData.Truck.Name, oCulvertData.FillDepth);
                // Copies the pass results into the ByVarVar produced by ResetLoadArrays, before
                // the load combinations below.
                Culvert_Loads.General.StoreAnalysisResults(oCulvertData, gv, ref ByVarVar, ref Results);


                //###############################
                //combine all cases
                //###############################
                if (oCulvertData.IsSpecificationSTND())
                    LoadCombinations.Standard.SumServiceLoadCombos(oCulvertData, ref gv);
                else if (oCulvertData.IsSpecificationAREMA())
                {
                    // Specification is tested in the order STND, AREMA, CHBDC, and any other
                    // specification falls to LRFD; only the LRFD summation is also given Results.
                    LoadCombinations.AREMA.SumServiceLoadCombos(oCulvertData, ref gv);
                }
                else if (oCulvertData.IsSpecificationCHBDC())
                    LoadCombinations.CHBDC.SumServiceLoadCombos(oCulvertData, ref gv);
                else
                    LoadCombinations.LRFD.SumServiceLoadCombos(oCulvertData, ref gv, ref Results);

                // Loop so crack analysis is performed (crack analysis requires service limit state)
                if (gv.Analysis.iMainLoopFlag <= 1)
                {
                    // Setting the flag to 2 here is what ends the loop, because the next pass
                    // finds it above 1 and returns. The design fill depth is copied from the fill
                    // depth only on this path.
                    gv.Analysis.iMainLoopFlag = 2;
                    gv.Fill.rDesignFillDepth = gv.Fill.rFillDepth;
                }
                else
                {
                    // Second pass, or a call entered with the flag already above 1; results stay
                    // in gv and Results for the caller.
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the live load envelope arrays and handles the inverted three-sided case with one
        /// static analysis. Then, unless live load is bypassed, it builds a fresh model and runs
        /// the moving load calculation. The gv here is a ref parameter, so writes reach the object
        /// the caller passed. MemberLocations and WallJointNodes are replaced by the new model's
        /// values only inside this method, since they are not ref parameters.
        /// </summary>
        private void RunLiveLoadAnalysis(CulvertProject oCulvertData, ref CCulvert oCulvert, ref GlobalVariables gv, ref ResultsLibrary Results, 
            InputData CulvertInputs, AnalysisModel SAC2_AnalysisModel, Dictionary<MemberType, List<int>> MemberLocations, int[] BottomOfWallNodes, List<int> WallJointNodes)
        {
            // Using unified approach, so total vehicle response is initialized as zero
            for (int i = 1; i <= gv.AnalysisModel.iTotMembers; ++i)
            {
                // Each member owns 12 slots; stations 0 to 10 fill the first 11 and the 12th is
                // not touched here. Example: member 2, station 10 gives k = 10 + 12 = 22, and slot
                // 23 is left as it was.
                for (int j = 0; j <= 10; ++j)
                {
                    int k = j + (i-1) * 12;
                    gv.Results.rMllposUnfTenth[k] = 0;
                    gv.Results.rMllnegUnfTenth[k] = 0;
                    gv.Results.rPllposUnfTenth[k] = 0;
                    gv.Results.rPllnegUnfTenth[k] = 0;
                    gv.Results.rVllposUnfTenth[k] = 0;
                    gv.Results.rVllnegUnfTenth[k] = 0;
                }
            }

            // The inverted three-sided branch fills the envelopes from a single static run. The
            // bypass test below still runs afterwards, so the moving load path can also run for
            // this type.
            if (oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
            {
                AnalysisStaticLoads LiveLoadAnalysisInput = Culvert_Loads.LiveLoad.Apply_InvertedThreeSided(oCulvertData, this, CulvertInputs, MemberLocations);
                // One static frame analysis of the inverted three-sided live load on the caller's
                // model and inputs.
                StaticOutput LiveLoadAnalysisOutput = SAC.ThreeD_Frame_Static_Analysis(CulvertInputs, LiveLoadAnalysisInput, SAC2_AnalysisModel);
                // The positive moment, shear and thrust arrays are replaced by out arrays from
                // post-processing, which drops the arrays zeroed above.
                PostProcessingResults.StoreIntermediateResults_InvertedThreeSidedLL(oCulvertData, this, CulvertInputs, LiveLoadAnalysisInput, LiveLoadAnalysisOutput, oCulvertData.BottomSlabSupport, out gv.Results.rMllposUnfTenth, out gv.Results.rVllposUnfTenth, out gv.Results.rPllposUnfTenth);

                // Assignment copies array references, so each negative array is the same object as
                // its positive one and a write to either shows in both.
                gv.Results.rMllnegUnfTenth = gv.Results.rMllposUnfTenth;
                gv.Results.rVllnegUnfTenth = gv.Results.rVllposUnfTenth;
                gv.Results.rPllnegUnfTenth = gv.Results.rPllposUnfTenth;

                // The plain and the D-suffixed fields all point at the same three arrays, and the
                // record is added under the truck name and fill depth.
                ResultsLibrary.LL_AnalysisResultsValue ByVarVar;
                ByVarVar = new ResultsLibrary.LL_AnalysisResultsValue();
                ByVarVar.rMllposUnfTruckTenth = gv.Results.rMllposUnfTenth;
                ByVarVar.rMllnegUnfTruckTenth = gv.Results.rMllnegUnfTenth;
                ByVarVar.rVllposUnfTruckTenth = gv.Results.rVllposUnfTenth;
                ByVarVar.rVllnegUnfTruckTenth = gv.Results.rVllnegUnfTenth;
                ByVarVar.rPllposUnfTruckTenth = gv.Results.rPllposUnfTenth;
                ByVarVar.rPllnegUnfTruckTenth = gv.Results.rPllnegUnfTenth;
                ByVarVar.rMllposUnfTruckTenthD = gv.Results.rMllposUnfTenth;
                ByVarVar.rMllnegUnfTruckTenthD = gv.Results.rMllnegUnfTenth;
                ByVarVar.rVllposUnfTruckTenthD = gv.Results.rVllposUnfTenth;
                ByVarVar.rVllnegUnfTruckTenthD = gv.Results.rVllnegUnfTenth;
                ByVarVar.rPllposUnfTruckTenthD = gv.Results.rPllposUnfTenth;
                ByVarVar.rPllnegUnfTruckTenthD = gv.Results.rPllnegUnfTenth;
                Results.AddNewDictionaryEntry(oCulvertData.Truck.Name, oCulvertData.FillDepth, ByVarVar);
            }

            // A truck named Zero, or a VerticalBox design, forces the bypass on; because the flag
            // lives in gv it stays on for a later pass of ComputeStructureLoads.
            if (oCulvertData.Truck.Name == "Zero" || oCulvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                gv.Analysis.uBypassLiveLoad = true;

            if (!gv.Analysis.uBypassLiveLoad)//if live load to be considered
            {
                ResetLaneLoads();
                ResetTandemLoads();
                ResetTruckLoads();

                // A separate live load model is built from the current project data with the
                // deflection-check setting in gv. Its member locations and wall joint nodes
                // overwrite the local parameters, while BottomOfWallNodes from the caller is
                // passed on unchanged.
                InputData CulvertInputsLL = Structural_Model.BuildModel.Create(oCulvertData, this, gv.Analysis.bDeflectionCheckReqd, out MemberLocations, out WallJointNodes);
                AnalysisModel SAC2_AnalysisModelLL = new();
                // The analysis model must be built from the new inputs before CalculateLiveLoads
                // receives the pair.
                SAC.ThreeD_Frame_Build_AnalysisModel(CulvertInputsLL, ref SAC2_AnalysisModelLL);

                CalculateLiveLoads(CulvertInputsLL, SAC2_AnalysisModelLL, oCulvertData, MemberLocations, ref Results, BottomOfWallNodes, WallJointNodes);


                // Only single-box culverts record a lateral displacement: the sum of the largest
                // horizontal truck and lane movements held in oMovingAnalysis. It is stored as a
                // live load displacement for this truck and fill depth, with 0 as the third
                // argument.
                if (oCulvertData.NumberOfBoxes == 1)
                {
                    double side_load = oMovingAnalysis.m_rMaxHorizMoveTruck + oMovingAnalysis.m_rMaxHorizMoveLane;
                    Results.AddNewDisplacement(oCulvertData.Truck.Name, oCulvertData.FillDepth, 0, side_load,   ReactionForces.ForceTypes.LL);
                }
            }




        }

        /// <summary>
        /// Chooses bar size and spacing for up to nine design locations and records their service
        /// stresses, allowed spacing and crack width in gv.Steel. xdt, xdp, xdm and xdd feed only
        /// the first search; later each location reads its own values from fdt, fdp, fdm and fcov.
        /// iSuccess starts at 1 and becomes 0 if no table row passes the first search, which ends
        /// the method with nothing stored. It also becomes 0 if any location has no passing choice,
        /// though that location's last attempt is still stored.
        /// </summary>
        private void CrackAnalysisAndFillList(CulvertProject oCulvertData, double xdt, double xdp, double xdm, double xdd, out int iSuccess)
        {
            // Holds rFss from the CalculateRebarStress call made with true; only the CHBDC crack
            // width formula reads it.
            double Fc_Crack = 0;
            double CrackWidthTransformed = 0;
            // 99.99 is the spacing used when steel stress is near zero, and also the ceiling
            // applied to every stored allowed spacing.
            double temporaryBarSpacing = 99.99;
            double tempBarSpc = 0.0;
            string specType = oCulvertData.Reinforcement.SpecType;

            double allowableFs = 0.0;

            // For CHBDC the library maximum is further limited to 250 mm expressed in inches, so
            // table spacings must satisfy both.
            double maxAllowedSpacing = oCulvertData.Reinforcement.rMaxBarSpacing;
            if (oCulvertData.IsSpecificationCHBDC())
                maxAllowedSpacing = DoubleExtensionMethods.Min(maxAllowedSpacing, 250.0.MM_IN());

            iSuccess = 1;

            // Master Reinforcement: selecting optimal reinforcement for a given Max As
            bool bOptimalFound = false;
            // First search: scan the default table in stored order and stop at the first row that
            // passes. A row passes if its area covers rAsMaxReq, its spacing and bar size are
            // within limits, and it meets the specification's check. l is 1-based, hence l - 1.
            for (int l = 1; l <= oCulvertData.Reinforcement.DefaultSteelAreaList.Count; l++)
            {
                if (oCulvertData.Reinforcement.DefaultSteelAreaList[l - 1] >= gv.Steel.rAsMaxReq)
                {
                    tempBarSpc = oCulvertData.Reinforcement.DefaultBarSpacingList[l - 1];
                    // The master spacing is recorded as soon as the area test passes, before the
                    // spacing and size limits are checked. After a failed search it holds the
                    // spacing of the last row with enough area.
                    gv.Steel.rBarSpacingAsMaxReqd = tempBarSpc;
                    
                    // Spacing must lie between the library minimum and maxAllowedSpacing, and bar
                    // size between iMinBarSize and iMaxBarSize; a row failing either is skipped
                    // without a stress check.
                    if (tempBarSpc >= oCulvertData.ReinforcementLib.MinimumBarSpacing && tempBarSpc <= maxAllowedSpacing)
                    {
                        gv.Steel.iCurrBarSize = oCulvertData.Reinforcement.DefaultBarSizeList[l - 1];
                        // Check Max/Min Bar Size in defaults, use first pair that fits all elevations
                        if (gv.Steel.iCurrBarSize >= oCulvertData.Reinforcement.iMinBarSize && gv.Steel.iCurrBarSize <= oCulvertData.Reinforcement.iMaxBarSize)
                        {
                            // Initiate crack checking
                            double Cover;
                            // CHBDC uses the full xdd; other specifications cap it at 2 before
                            // adding half the bar diameter. Example: xdd 3 and a 0.75 bar give 2 +
                            // 0.375 = 2.375.
                            if (oCulvertData.IsSpecificationCHBDC())
                                Cover = xdd + ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType) / 2.0;
                            else
                                Cover = Math.Min(xdd, 2) + ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType) / 2.0;

                            if (oCulvertData.IsSpecificationCHBDC())
                            {
                                // Compression block depth from the row's area per 12 of width with
                                // the CHBDC resistance factors. Dividing by rBeta1 gives the depth
                                // subtracted in the second bound on the tension area.
                                var rStressBlockBdepth_CHBDC = (oCulvertData.Reinforcement.DefaultSteelAreaList[l - 1] * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar) / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc * 12);
                                var rStressBlockBdepth_CHBDC2 = rStressBlockBdepth_CHBDC / gv.AnalysisModel.rBeta1;
                                //' pg 63 15.2 Layout of Reinforcement in Collins & Mitchell
                                gv.Conc.rAten = Math.Min(2.5 * Cover * gv.Steel.rBarSpacingAsMaxReqd, 
                                    (xdt - xdd - ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType) * 0.5 - rStressBlockBdepth_CHBDC2) / 3.0 * gv.Steel.rBarSpacingAsMaxReqd);
                            }
                            else
                            {
                                // Outside CHBDC the tension area is twice the cover times the
                                // spacing. Example: cover 2.375 at spacing 6 gives 28.5.
                                gv.Conc.rAten = 2 * Cover * gv.Steel.rBarSpacingAsMaxReqd;
                            }

                            double e;
                            // STND and AREMA derive the allowable stress from rZFactor and the
                            // cover-area product, and cast-in-place sections also divide by e.
                            // Other specifications take FssLimit times the yield stress.
                            if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                            {
                                if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
                                {
                                    e = 1.0 + (Cover / 0.7) / gv.AnalysisModel.rDs;
                                    // Example for the form without e: rZFactor 170, cover 2.375
                                    // and area 28.5 give a product of about 67.7 and a cube root
                                    // of about 4.08. That makes allowableFs about 41,700 before
                                    // the rFsMax cap.
                                    allowableFs = (gv.Results.rZFactor * 1000.0 / e) / Math.Pow(Cover * gv.Conc.rAten, 0.3333);
                                }
                                else
                                    allowableFs = gv.Results.rZFactor * 1000.0 / Math.Pow(Cover * gv.Conc.rAten, 0.3333);

                                if (allowableFs > gv.Steel.rFsMax)
                                    allowableFs = gv.Steel.rFsMax;
                            }
                            else
                            {
                                allowableFs = oCulvertData.FssLimit * gv.Steel.rFyRebar;
                            }

                            // Variable heights and crack width calcs =============================================
                            gv.Steel.bdi = ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType);

                            // Stress is computed for the table row's own area, not for the
                            // required area.
                            double sectionAs = oCulvertData.Reinforcement.DefaultSteelAreaList[l - 1];

                            if (oCulvertData.IsSpecificationCHBDC())
                            {
                                // For CHBDC the stress routine runs twice, first with true,
                                // keeping its rFss as Fc_Crack, then with false; the second rFss
                                // is the one every check below uses.
                                CalculateRebarStress(oCulvertData, true, xdt, xdp, xdm, xdd, sectionAs);
                                Fc_Crack = gv.Steel.rFss;
                            }

                            CalculateRebarStress(oCulvertData, false, xdt, xdp, xdm, xdd, sectionAs);

                            // e is recomputed for the spacing formula from xdt minus cover and
                            // replaces the value from the cast-in-place branch above.
                            e = 1.0 + Cover / (0.7 * (xdt - Cover));
                            // A near-zero stress gives spacing 99.99 and also makes the CHBDC
                            // crack width 0, so the row passes the spacing and crack checks.
                            if (gv.Steel.rFss <= 0.01)
                                // steel stress low, set bar spacing high to bypass
                                temporaryBarSpacing = 99.99;
                            else
                            {
                                // LRFD 5th caps the stress at 60000 and LRFD 6th at rFsMax before
                                // the spacing formula; the capped value is what later checks and
                                // storage see.
                                if (oCulvertData.IsSpecificationLRFD5th())
                                    gv.Steel.rFss = Math.Min(gv.Steel.rFss, 60000.0);
                                else if (oCulvertData.IsSpecificationLRFD6th())
                                    gv.Steel.rFss = Math.Min(gv.Steel.rFss, gv.Steel.rFsMax);

                                // Stress is turned into ksi by dividing by 1000. Example: cover
                                // 2.375, xdt 12, rFss 30000 and rExpFactor 1.0 give e = 1 + 2.375
                                // / 6.7375, about 1.353. Then 700 / (1.353 × 30) is about 17.25,
                                // and minus 4.75 gives about 12.5, so spacings up to 12.5 pass.
                                temporaryBarSpacing = 700.0 * gv.Results.rExpFactor / (e * (gv.Steel.rFss / 1000.0)) - 2 * Cover;
                            }

                            // CHBDC crack width calc=============
                            if (oCulvertData.IsSpecificationCHBDC())
                            {
                                // Inputs go to the clause function in mm, mm² and MPa, and the
                                // width it returns is converted back to inches for comparison with
                                // MaximumCrackWidthCHBDC.
                                if (gv.Steel.rFss <= 0.01)
                                    // steel stress low, set bar spacing high to bypass
                                    CrackWidthTransformed = 0.0;
                                else
                                {
                                    // Convert to IN
                                    CrackWidthTransformed = CHBDC_CSA_S6_06.Clause_8_12_3_2(
                                        ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType).IN_MM(),
                                        (oCulvertData.Reinforcement.DefaultSteelAreaList[l - 1]).IN2_MM2(),
                                        gv.Conc.rAten.IN2_MM2(),
                                        gv.Steel.rFss.PSI_MPA(),
                                        oCulvertData.SteelElasticity.KSI_MPA(),
                                        Fc_Crack.PSI_MPA()).MM_IN();
                                }
                            }
                            

                            //######################################################
                            // Checking for Max Bar Stress, and Maximum Bar spacing
                            //######################################################
                            if (oCulvertData.IsSpecificationCHBDC())
                            {
                                // CHBDC checks crack width only, and STND and AREMA check stress
                                // only. LRFD 7th or later needs both stress and spacing, and any
                                // other specification checks spacing only.
                                if (CrackWidthTransformed < oCulvertData.MaximumCrackWidthCHBDC)
                                    bOptimalFound = true;
                            }
                            else if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                            {
                                if (gv.Steel.rFss < allowableFs)
                                    bOptimalFound = true;
                            }
                            else if (oCulvertData.IsSpecificationLRFD7thorLater())
                            {
                                if (gv.Steel.rFss < allowableFs && tempBarSpc <= temporaryBarSpacing)
                                    bOptimalFound = true;
                            }
                            else
                            {
                                if (tempBarSpc <= temporaryBarSpacing)
                                    bOptimalFound = true;
                            }

                            // The first passing row ends the search, so a later row never replaces
                            // it.
                            if (bOptimalFound)
                                break;
                        }
                    }
                }
            }
            // end of OPTIMAL BAR SPACING

            if (!bOptimalFound)
            {
                // No row passed, so the master spacing and the k-indexed arrays keep whatever they
                // held.
                iSuccess = 0;
                return;
            }

            // If an optimal design was found, store the results in the master reinforcement arrays
            gv.Steel.k = 1;
            // k is 1-based and indexes the per-location arrays at k - 1. bUseMasterSpacing decides
            // whether this location keeps the master spacing and searches bar sizes, or searches
            // the default table.
            bool bUseMasterSpacing = true;

            // One pass per design location; the inner loop at the end advances k and returns once
            // it passes 9.
            while (true)
            {
                if (bUseMasterSpacing)
                {
                    bool bRecalcMaster = false;
                    bool bMasterPassed = false;
                    // Master path: spacing stays at rBarSpacingAsMaxReqd while bar sizes are tried
                    // in BarSizes order; sizes of 0 or less are skipped.
                    foreach (int j in oCulvertData.Reinforcement.BarSizes)
                    {
                        if (j > 0)
                        {
                            gv.Steel.iCurrBarSize = j;
                            // Area per 12 of width at the master spacing, rounded to two decimals
                            // by adding 0.005 and truncating. Example: bar area 0.31 at spacing 9
                            // gives 0.4133 + 0.005 = 0.4183; times 100 is 41.83, truncated to 41,
                            // so oA = 0.41.
                            double oA = (ReinforcementLibrary.BarArea(gv.Steel.iCurrBarSize, specType) * 12.0 / gv.Steel.rBarSpacingAsMaxReqd + 0.005) * 100.0;

                            int top_int = (int)oA;
                            oA = top_int;
                            oA /= 100;

                            // Sizes whose rounded area is below this location's rAsCalc are
                            // skipped without setting either flag.
                            if (gv.Steel.rAsCalc[gv.Steel.k - 1] <= oA)
                            {
                                // To check for spacing criteria
                                // Initiate crack checking
                                double Cover;
                                if (oCulvertData.IsSpecificationCHBDC())
                                    Cover = gv.Steel.fcov[gv.Steel.k - 1] + ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType) / 2.0;
                                else
                                    Cover = Math.Min(gv.Steel.fcov[gv.Steel.k - 1], 2) + ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType) / 2.0;

                                if (oCulvertData.IsSpecificationCHBDC())
                                {
                                    var rStressBlockBdepth_CHBDC = (oA * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar) / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc * 12);
                                    var rStressBlockBdepth_CHBDC2 = rStressBlockBdepth_CHBDC / gv.AnalysisModel.rBeta1;
                                    //' pg 63 15.2 Layout of Reinforcement in Collins & Mitchell
                                    gv.Conc.rAten = Math.Min(2.5 * Cover * gv.Steel.rBarSpacingAsMaxReqd, (gv.Steel.fdt[gv.Steel.k - 1] - gv.Steel.fcov[gv.Steel.k - 1] - ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType) * 0.5 - rStressBlockBdepth_CHBDC2) / 3.0 * gv.Steel.rBarSpacingAsMaxReqd);
                                }
                                else
                                {
                                    gv.Conc.rAten = 2 * Cover * gv.Steel.rBarSpacingAsMaxReqd;
                                }

                                
                                // Here the allowable stress uses the form without e and is capped
                                // at rFsMax. It is raised to 24000 when gv.Analysis.iz is 1, and
                                // for LRFD 7th or later it is replaced by FssLimit times yield.
                                allowableFs = gv.Results.rZFactor * 1000.0 / Math.Pow(Cover * gv.Conc.rAten, 0.3333);
                                if (allowableFs > gv.Steel.rFsMax)
                                    allowableFs = gv.Steel.rFsMax;

                                if (gv.Analysis.iz == 1 && allowableFs < 24000.0)
                                    allowableFs = 24000.0;
                                //allow the user to control allowableFs for eta other than 1
                                if (oCulvertData.IsSpecificationLRFD7thorLater())
                                    allowableFs = oCulvertData.FssLimit * gv.Steel.rFyRebar;

                                // Variable heights and crack width calcs ---------------
                                xdm = gv.Steel.fdm[gv.Steel.k - 1];
                                // The parameters are overwritten with this location's values, so
                                // the moment and thrust stored below belong to location k.
                                xdp = gv.Steel.fdp[gv.Steel.k - 1];
                                xdt = gv.Steel.fdt[gv.Steel.k - 1];
                                xdd = gv.Steel.fcov[gv.Steel.k - 1];

                                gv.Steel.bdi = ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType);

                                // The rounded area oA is the section area used for both stress and
                                // crack width.
                                double sectionAs = oA;
                                if (oCulvertData.IsSpecificationCHBDC())
                                {
                                    CalculateRebarStress(oCulvertData, true, xdt, xdp, xdm, xdd, sectionAs);
                                    Fc_Crack = gv.Steel.rFss;
                                }
                                CalculateRebarStress(oCulvertData, false, xdt, xdp, xdm, xdd, sectionAs);

                                double e = 1.0 + Cover / (0.7 * (xdt - Cover));
                                if (gv.Steel.rFss <= 0.01)
                                {
                                    // steel stress low, set bar spacing high to bypass
                                    temporaryBarSpacing = 99.99;
                                }
                                else
                                {
                                    if (oCulvertData.IsSpecificationLRFD5th())
                                        gv.Steel.rFss = Math.Min(gv.Steel.rFss, 60000.0);
                                    else if (oCulvertData.IsSpecificationLRFD6th())
                                        gv.Steel.rFss = Math.Min(gv.Steel.rFss, gv.Steel.rFsMax);

                                    temporaryBarSpacing = 700.0 * gv.Results.rExpFactor / (e * (gv.Steel.rFss / 1000.0)) - 2.0 * Cover;
                                }

                                // CHBDC crack width calc=============
                                if (oCulvertData.IsSpecificationCHBDC())
                                {
                                    if (gv.Steel.rFss <= 0.01)
                                        // steel stress low, set bar spacing high to bypass
                                        CrackWidthTransformed = 0.0;
                                    else
                                    {
                                        CrackWidthTransformed = CHBDC_CSA_S6_06.Clause_8_12_3_2(
                                            ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType).IN_MM(),
                                            oA.IN2_MM2(),
                                            gv.Conc.rAten.IN2_MM2(),
                                            gv.Steel.rFss.PSI_MPA(),
                                            oCulvertData.SteelElasticity.KSI_MPA(),
                                            Fc_Crack.PSI_MPA()).MM_IN();
                                    }
                                }


                                // Checking For Max Bar Stress, and Maximum Bar Spacing------------
                                if (oCulvertData.IsSpecificationCHBDC())
                                {
                                    // A failure sets a recalculation flag that stays set even if a
                                    // later bar size passes. For LRFD 7th or later, a stress pass
                                    // with a spacing failure sets neither flag.
                                    if (CrackWidthTransformed < oCulvertData.MaximumCrackWidthCHBDC)
                                        bMasterPassed = true;
                                    else
                                        bRecalcMaster = true;
                                }
                                else if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                                {
                                    if (gv.Steel.rFss < allowableFs)
                                        bMasterPassed = true;
                                    else
                                        bRecalcMaster = true;
                                }
                                else if (oCulvertData.IsSpecificationLRFD7thorLater())
                                {
                                    if (gv.Steel.rFss < allowableFs)
                                    {
                                        if (gv.Steel.rBarSpacingAsMaxReqd <= temporaryBarSpacing)
                                            bMasterPassed = true;
                                    }
                                    else
                                        bRecalcMaster = true;
                                }
                                else
                                {
                                    if (gv.Steel.rBarSpacingAsMaxReqd <= temporaryBarSpacing)
                                        bMasterPassed = true;
                                    else
                                        bRecalcMaster = true;
                                }

                                // The first bar size that passes ends the search and keeps its
                                // values for storage.
                                if (bMasterPassed)
                                    break;
                            }
                        }
                    }

                    // With no passing size the bar size is limited to 11 and iSuccess drops to 0,
                    // but the method continues and still stores this location's results.
                    if (!bMasterPassed)
                    {
                        if (gv.Steel.iCurrBarSize > 11)
                            gv.Steel.iCurrBarSize = 11;

                        iSuccess = 0;
                    }

                    // The ServiceSteel entries for this location are raised to at least the area
                    // the last tried bar gives at the last computed allowed spacing. Example:
                    // allowed spacing 8 and bar area 0.44 give 12 / 8 × 0.44 = 0.66. A -1 index
                    // means no entry.
                    if (bRecalcMaster)
                    {
                        // this has to be a separate if statement due to internal logic
                        // if k = 1 convert to index 4, 5 in ServiceSteel
                        foreach (int iK in ConvertKtoIndex(gv.Steel.k))
                        {
                            if (iK >= 0)
                                gv.Steel.ServiceSteel[iK] = Math.Max(gv.Steel.ServiceSteel[iK], 12 / temporaryBarSpacing * ReinforcementLibrary.BarArea(gv.Steel.iCurrBarSize, specType));
                        }
                    }

                    // copy variable to array
                    gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] = gv.Steel.rBarSpacingAsMaxReqd;
                    gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1] = gv.Steel.iCurrBarSize;
                    // Stresses are stored divided by 1000, the same ksi scale as in the spacing
                    // formula, and thrust is stored with its sign reversed.
                    gv.Steel.rAllowBarStress[gv.Steel.k - 1] = allowableFs / 1000.0;
                    gv.Steel.rMaxBarStress[gv.Steel.k - 1] = gv.Steel.rFss / 1000.0;
                    gv.Steel.rMaxCrackWidth[gv.Steel.k - 1] = CrackWidthTransformed;
                    gv.Steel.rBarStressMoment[gv.Steel.k - 1] = xdm;
                    gv.Steel.rBarStressThrust[gv.Steel.k - 1] = -xdp;

                    // The allowed spacing is stored no higher than 99.99, whatever the formula
                    // gave.
                    if (temporaryBarSpacing > 99.99)
                        temporaryBarSpacing = 99.99;

                    gv.Steel.rAllowBarSpacing[gv.Steel.k - 1] = temporaryBarSpacing;

                    tempBarSpc = 0.0;
                }
                else
                {
                    // Table path: like the first search, but against this location's rAsCalc. The
                    // row's own spacing drives the tension area, the spacing check and the stored
                    // spacing, and rBarSpacingAsMaxReqd is left unchanged.
                    bool bRecalcMasterSub = false;
                    bool bSubPassed = false;

                    for (int l = 1; l <= oCulvertData.Reinforcement.DefaultSteelAreaList.Count; l++)
                    {
                        if (oCulvertData.Reinforcement.DefaultSteelAreaList[l - 1] >= gv.Steel.rAsCalc[gv.Steel.k - 1])
                        {
                            tempBarSpc = oCulvertData.Reinforcement.DefaultBarSpacingList[l - 1];
                            if (tempBarSpc >= oCulvertData.ReinforcementLib.MinimumBarSpacing && tempBarSpc <= maxAllowedSpacing)
                            {
                                gv.Steel.iCurrBarSize = oCulvertData.Reinforcement.DefaultBarSizeList[l - 1];
                                // Check Max/Min Bar Size in defaults, use first pair that fits all elevations
                                if (gv.Steel.iCurrBarSize >= oCulvertData.Reinforcement.iMinBarSize && gv.Steel.iCurrBarSize <= oCulvertData.Reinforcement.iMaxBarSize)
                                {
                                    // Initiate crack checking
                                    double Cover;
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        Cover = gv.Steel.fcov[gv.Steel.k - 1] + ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType) / 2.0;
                                    else
                                        Cover = Math.Min(gv.Steel.fcov[gv.Steel.k - 1], 2) + ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType) / 2.0;

                                    if (oCulvertData.IsSpecificationCHBDC())
                                    {
                                        var rStressBlockBdepth_CHBDC = (oCulvertData.Reinforcement.DefaultSteelAreaList[l - 1] * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar) / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc * 12);
                                        var rStressBlockBdepth_CHBDC2 = rStressBlockBdepth_CHBDC / gv.AnalysisModel.rBeta1;
                                        //' pg 63 15.2 Layout of Reinforcement in Collins & Mitchell
                                        gv.Conc.rAten = Math.Min(2.5 * Cover * tempBarSpc, (gv.Steel.fdt[gv.Steel.k - 1] - gv.Steel.fcov[gv.Steel.k - 1] - ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType) * 0.5 - rStressBlockBdepth_CHBDC2) / 3.0 * tempBarSpc);
                                    }
                                    else
                                    {
                                        gv.Conc.rAten = 2 * Cover * tempBarSpc;
                                    }

                                    // Same allowable stress rules as the master path: no e term,
                                    // rFsMax cap, 24000 floor when iz is 1, and FssLimit times
                                    // yield for LRFD 7th or later.
                                    allowableFs = gv.Results.rZFactor * 1000.0 / Math.Pow(Cover * gv.Conc.rAten, 0.3333);
                                    if (allowableFs > gv.Steel.rFsMax)
                                        allowableFs = gv.Steel.rFsMax;
                                    if (gv.Analysis.iz == 1 && allowableFs < 24000.0)
                                        allowableFs = 24000.0;
                                    //allow the user to control allowableFs for eta other than 1
                                    if (oCulvertData.IsSpecificationLRFD7thorLater())
                                        allowableFs = oCulvertData.FssLimit * gv.Steel.rFyRebar;

                                    // Variable heights and crack width calcs ---------------
                                    xdm = gv.Steel.fdm[gv.Steel.k - 1];
                                    xdp = gv.Steel.fdp[gv.Steel.k - 1];
                                    xdt = gv.Steel.fdt[gv.Steel.k - 1];
                                    xdd = gv.Steel.fcov[gv.Steel.k - 1];

                                    gv.Steel.bdi = ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType);

                                    // Stress and crack width use the table row's area rather than
                                    // a rounded area.
                                    double sectionAs = oCulvertData.Reinforcement.DefaultSteelAreaList[l - 1];
                                    if (oCulvertData.IsSpecificationCHBDC())
                                    {
                                        CalculateRebarStress(oCulvertData, true, xdt, xdp, xdm, xdd, sectionAs);
                                        Fc_Crack = gv.Steel.rFss;
                                    }
                                    CalculateRebarStress(oCulvertData, false, xdt, xdp, xdm, xdd, sectionAs);

                                    double e = 1.0 + Cover / (0.7 * (xdt - Cover));
                                    if (gv.Steel.rFss <= 0.01)
                                    {
                                        // steel stress low, set bar spacing high to bypass
                                        temporaryBarSpacing = 99.99;
                                    }
                                    else
                                    {
                                        if (oCulvertData.IsSpecificationLRFD5th())
                                            gv.Steel.rFss = Math.Min(gv.Steel.rFss, 60000.0);
                                        else if (oCulvertData.IsSpecificationLRFD6th())
                                            gv.Steel.rFss = Math.Min(gv.Steel.rFss, gv.Steel.rFsMax);

                                        temporaryBarSpacing = 700.0 * gv.Results.rExpFactor / (e * (gv.Steel.rFss / 1000.0)) - 2.0 * Cover;
                                    }

                                    // CHBDC crack width calc=============
                                    if (oCulvertData.IsSpecificationCHBDC())
                                    {
                                        if (gv.Steel.rFss <= 0.01)
                                            // steel stress low, set bar spacing high to bypass
                                            CrackWidthTransformed = 0.0;
                                        else
                                        {
                                            CrackWidthTransformed = CHBDC_CSA_S6_06.Clause_8_12_3_2(
                                                ReinforcementLibrary.BarDiameter(gv.Steel.iCurrBarSize, specType).IN_MM(),
                                                (oCulvertData.Reinforcement.DefaultSteelAreaList[l - 1]).IN2_MM2(),
                                                gv.Conc.rAten.IN2_MM2(),
                                                gv.Steel.rFss.PSI_MPA(),
                                                oCulvertData.SteelElasticity.KSI_MPA(),
                                                Fc_Crack.PSI_MPA()).MM_IN();
                                        }
                                    }


                                    // Checking For Max Bar Stress, and Maximum Bar Spacing------------
                                    if (oCulvertData.IsSpecificationCHBDC())
                                    {
                                        if (CrackWidthTransformed < oCulvertData.MaximumCrackWidthCHBDC)
                                            bSubPassed = true;
                                        else
                                            bRecalcMasterSub = true;
                                    }
                                    else if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                                    {
                                        if (gv.Steel.rFss < allowableFs)
                                            bSubPassed = true;
                                        else
                                            bRecalcMasterSub = true;
                                    }
                                    else if (oCulvertData.IsSpecificationLRFD7thorLater())
                                    {
                                        // As in the master path, a stress pass with a spacing
                                        // failure sets neither flag, so the scan moves on to the
                                        // next row.
                                        if (gv.Steel.rFss < allowableFs)
                                        {
                                            if (tempBarSpc <= temporaryBarSpacing)
                                                bSubPassed = true;
                                        }
                                        else
                                            bRecalcMasterSub = true;
                                    }
                                    else
                                    {
                                        if (tempBarSpc <= temporaryBarSpacing)
                                            bSubPassed = true;
                                        else
                                            bRecalcMasterSub = true;
                                    }

                                    if (bSubPassed)
                                        break;
                                }
                            }
                        }
                    }

                    // A location with no passing row still stores the values of the last row
                    // tried, with iSuccess set to 0.
                    if (!bSubPassed)
                        iSuccess = 0;

                    if (bRecalcMasterSub)
                    {
                        // this has to be a separate if statement due to internal logic
                        // if k = 1 convert to index 4, 5 in ServiceSteel
                        foreach (int iK in ConvertKtoIndex(gv.Steel.k))
                        {
                            if (iK >= 0)
                                gv.Steel.ServiceSteel[iK] = Math.Max(gv.Steel.ServiceSteel[iK], 12 / temporaryBarSpacing * ReinforcementLibrary.BarArea(gv.Steel.iCurrBarSize, specType));
                        }
                    }


                    // copy variable to array
                    gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] = tempBarSpc;
                    // tempBarSpc holds the passing row's spacing, or if none passed, that of the
                    // last row whose area was enough.
                    gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1] = gv.Steel.iCurrBarSize;
                    gv.Steel.rAllowBarStress[gv.Steel.k - 1] = allowableFs / 1000.0;
                    gv.Steel.rMaxBarStress[gv.Steel.k - 1] = gv.Steel.rFss / 1000.0;
                    gv.Steel.rMaxCrackWidth[gv.Steel.k - 1] = CrackWidthTransformed;
                    gv.Steel.rBarStressMoment[gv.Steel.k - 1] = xdm;
                    gv.Steel.rBarStressThrust[gv.Steel.k - 1] = -xdp;

                    if (temporaryBarSpacing > 99.99)
                        temporaryBarSpacing = 99.99;

                    gv.Steel.rAllowBarSpacing[gv.Steel.k - 1] = temporaryBarSpacing;
                }

                // Advance to the next location that applies: k 5 and 6 are skipped without a full
                // bottom slab, k 3, 6 and 9 for a single box, and k 7 when ClearHeight is under
                // 6.0. Passing 9 ends the method. Example: a single box with a full bottom slab
                // and ClearHeight 8 visits k = 1, 2, 4, 5, 7, 8.
                while (true)
                {
                    gv.Steel.k += 1;
                    // End k Loop 
                    if (gv.Steel.k > 9)
                        return;

                    // bypass slab if unfilled
                    if (oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab && (gv.Steel.k == 5 || gv.Steel.k == 6))
                        continue;

                    // if bottom slab is bypassed, bypass vertical slab also
                    if (oCulvertData.NumberOfBoxes == 1 && (gv.Steel.k == 3 || gv.Steel.k == 6 || gv.Steel.k == 9))
                        continue;

                    // don't consider interior wall if not needed
                    if (gv.Steel.k == 7 && oCulvertData.ClearHeight < 6.0)
                        continue;

                    // After this exit the master path is chosen for k 3, 4, 6 and 7 and the table
                    // path for 2, 5, 8 and 9; k 1 takes the master path from the initial setting.
                    break;
                }

                // bypassed due to filling in 2018 SDR
                bUseMasterSpacing = gv.Steel.k == 3 || gv.Steel.k == 4 || gv.Steel.k == 6 || gv.Steel.k == 7;
            }
        }
        // convert now bypasses all of the wasted -1 rows - ks originally assigned indexes
        private int[] ConvertKtoIndex(int k)
        {
            // Each k maps to zero-based ServiceSteel indices, with k 1 and 4 mapping to two
            // entries each. k 3, 6, and any k above 8 or below 1 yield only -1, which callers
            // skip, so those locations never raise ServiceSteel.
            if (k == 1)
                return [3, 4]; // end walls
            else if (k == 2)
                return [5]; // top slab
            else if (k == 3)
                return [-1]; // vert center wall
            else if (k == 4)
                return [0, 12]; // end walls
            else if (k == 5)
                return [13]; // bottom slab
            else if (k == 6)
                return [-1]; // center walls
            else if (k == 7)
                return [2]; // interior wall
            else if (k == 8)
                return [1];
            else
                return [-1];
        }
    }
}
