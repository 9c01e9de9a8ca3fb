/*
 * Turns per-member unfactored analysis results into service and factored load-combination
 * envelopes, and supplies helpers that build and fill culvert load structures.
 * SumServiceLoadCombos visits eleven points of each valid member. At each point it forms service
 * sums, replaces the f-arrays with factored sums under load-factor design, then folds the f- and
 * x-arrays into per-member envelopes. All steps share gv.Results arrays, indexed 11 per member for
 * analysis results and 12 per member for live load and envelopes. General allocates the
 * static-load container, interpolates linear loads along members and stores results by fill depth.
 */
using SAC2;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SolmeVan
{
    /// <summary>
    ///     Contains different load combinations based on load factor or service loads
    /// </summary>
    /// 

    namespace LoadCombinations
    {
        /// <summary>
        /// Static combination routines that take GlobalVariables by ref and pass data only through
        /// its Results arrays, so the call order in SumServiceLoadCombos decides which values reach
        /// the envelopes.
        /// </summary>
        public static class Standard
        {
            /// <summary>
            ///     Culvert loads based on LFD specification for members of current box
            /// </summary>
            /// <param name="oCulvertData">  Project data </param>
            /// <param name="gv">  Global variables </param>
            /// <returns></returns>
            public static void SumServiceLoadCombos(CulvertProject oCulvertData, ref GlobalVariables gv)
            {
                // Members are numbered from 1, matching the (iCurrMem - 1) offsets in the index
                // arithmetic below.
                for (int iCurrMem = 1; iCurrMem <= gv.AnalysisModel.iTotMembers; iCurrMem++)
                {
                    // Members rejected by ValidCurrentMember for this box count and design type
                    // are skipped, leaving their result slots untouched.
                    if (CCulvertAnalysis.ValidCurrentMember(iCurrMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                    {
                        // Eleven result points per member, nn = 0 to 10.
                        for (int nn = 0; nn < 11; nn++)
                        {
                            // Analysis arrays hold 11 entries per member and summed arrays 12. For
                            // member 3 at nn = 4 this gives 4 + 2*11 = 26 and 4 + 2*12 = 28, and
                            // this loop never reaches the twelfth summed slot of a member.
                            int AnalysisResultIndx = nn + ((iCurrMem - 1) * 11);
                            int iSummedResultIndx = nn + ((iCurrMem - 1) * 12);

                            // Service sums run first because they also fill the x-arrays with
                            // service moments and axials. Those copies stay intact when the
                            // factored step later overwrites the f-arrays.
                            ServiceLoadCombination_1(ref gv, oCulvertData.DesignMethod, AnalysisResultIndx, iSummedResultIndx);

                            // Only load-factor design replaces the service values in the f-arrays
                            // with factored ones; for any other method the envelopes are built
                            // from the service sums alone.
                            switch (oCulvertData.DesignMethod)
                            {
                                case (DesignMethodTypes.LoadFactor):
                                    SumLoadFactorCombos(oCulvertData, ref gv, AnalysisResultIndx, iSummedResultIndx);
                                    break;
                                default:
                                    break;
                            }

                            // Runs after every combination for this point, so the envelopes at the
                            // summed index see the final f- and x-values.
                            SaveLoadCombinationResults(AnalysisResultIndx, iSummedResultIndx, ref gv);

                        }// nn


                    }//valid member
                }//iCurrMem
            }


            /// <summary>
            /// Applies the factored combination. For vertical boxes with joint testing it then
            /// applies combination 2, which compares directly against the envelope arrays at
            /// index12 instead of the f-arrays.
            /// </summary>
            private static void SumLoadFactorCombos(CulvertProject oCulvertData, ref GlobalVariables gv, int index11, int index12)
            {
                // Load Combination 1 (now part of the requirement for LFD under AREMA and BELNETEC)
                FactoredLoadCombinations(oCulvertData, ref gv, index11, index12);

                // Load Combination 2 (Joint testing for crack width)
                if ((oCulvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox) && oCulvertData.JointTested)
                {
                    // Writes into the LFD envelope arrays rather than the f-arrays, so its values
                    // compete with whatever the envelopes already hold at index12.
                    LoadCombination_2(oCulvertData, ref gv, index11, index12);
                }
                // Load Combination 3 (Deleted in Std 2004)

                // Flextural check is part of prelim design

            }

            /// <summary>
            /// Builds factored positive and negative moment, axial and shear values for one point
            /// into fmomp, fmomn, fpldp, fpldn, fshrp and fshrn. Soil and surcharge terms keep full
            /// weight when they act in the sought direction and are scaled by ks otherwise. Water
            /// terms keep only the governing sign, and live load uses the positive or negative
            /// result at the summed index.
            /// </summary>
            private static void FactoredLoadCombinations(CulvertProject oCulvertData, ref GlobalVariables gv, int index11, int index12)
            {
                //------------------ MOMENTS ------------------
                // Axial Response <= 1 for all components of load
                double ks = (oCulvertData.IsSpecificationAREMA()) ?
                    oCulvertData.LateralPressureCoefficientMin / oCulvertData.LateralPressureCoefficientMax : gv.Fill.rSoilPressRatio;

                // Strength_I trucks use rBetaLISTND as the live-load multiplier; every other load
                // factor type uses rBetaLIbSTND.
                double Beta_LL_co1 = (oCulvertData.Truck.LoadFactorType == Evvivex.TruckLoadFactors.Strength_I) ? gv.AnalysisModel.rBetaLISTND : gv.AnalysisModel.rBetaLIbSTND;
                double dLoadModifier;
                // Positive case: a soil-plus-surcharge moment of zero or more keeps factor 1, a
                // negative one is scaled by ks; with ks = 0.5 a sum of -8 contributes -4.
                dLoadModifier = (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11]) >= 0 ? 1 : ks;

                double memberForce;

                // DL + EV + DW + ES + LL+IM + WA + LS
                // Load Combination 1 - Maximum Positive Moment (Unfactored)
                double DL = gv.Results.rMdlUnfTenth[index11];
                double EV = gv.Results.rMevUnfTenth[index11];
                double DW = gv.Results.rMdwUnfTenth[index11];
                double EH = dLoadModifier * gv.Results.rMspUnfTenth[index11];
                double LS = dLoadModifier * gv.Results.rMlsUnfTenth[index11];
                // Only the larger of the internal and external water moments counts, and only when
                // positive; WP = -3 and GW = 2 give WA = 2, while two negatives give 0.
                double WA = Math.Max(0, (Math.Max(gv.Results.rMwpUnfTenth[index11], gv.Results.rMgwUnfTenth[index11])));
                // Live-load results are read with the 12-per-member summed index, unlike every
                // other component here.
                double LL = Beta_LL_co1 * gv.Results.rMllposUnfTenth[index12];

                // Worked: gamma 1.3, betaD 1.0, component sum 10 and LL 5 give 1.3 * (10 + 5) =
                // 19.5.
                memberForce = STND_LoadCombination(oCulvertData.LoadFactorGamma, gv.AnalysisModel.rBetaDSTND, DL, EV, DW, EH, LS, WA, LL);


                // Environmental factors apply only to the two moment results; the axial and shear
                // sums below are never scaled.
                if (oCulvertData.ACI350_Flexure.ApplyEnvironmentalFactors)
                {
                    // Absolute components with gamma and betaD of 1.0 give the unfactored total.
                    // It goes with the magnitude of the factored moment to the ACI 350 durability
                    // analysis.
                    double[] obj = ApplyEnvironmentalDuribilityFactors(oCulvertData, Math.Abs(memberForce), 1.0, 1.0
                        , Math.Abs(DL), Math.Abs(EV), Math.Abs(DW), Math.Abs(EH), Math.Abs(LS), Math.Abs(WA), Math.Abs(LL));

                    // Only the first element of the returned array is used, multiplying the signed
                    // factored moment.
                    memberForce *= obj[0];
                }
                // Overwrites the service moment ServiceLoadCombination_1 stored here; xmomp still
                // holds it.
                gv.Results.fmomp[index11] = memberForce;


                // Load Combination 2 - Maximum Negative Moment (Unfactored)
                dLoadModifier = (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11]) >= 0 ? ks : 1;
                // Dead, earth and wearing-surface components are the same as in the positive case;
                // only the lateral, water and live terms switch.
                DL = gv.Results.rMdlUnfTenth[index11];
                EV = gv.Results.rMevUnfTenth[index11];
                DW = gv.Results.rMdwUnfTenth[index11];
                EH = dLoadModifier * gv.Results.rMspUnfTenth[index11];
                LS = dLoadModifier * gv.Results.rMlsUnfTenth[index11];
                // Mirrors the positive case: the more negative water moment counts, and only when
                // below zero.
                WA = Math.Min(0, (Math.Min(gv.Results.rMwpUnfTenth[index11], gv.Results.rMgwUnfTenth[index11])));
                // Negative live-load moment from the summed index, with the same beta multiplier.
                LL = Beta_LL_co1 * gv.Results.rMllnegUnfTenth[index12];

                memberForce = STND_LoadCombination(oCulvertData.LoadFactorGamma, gv.AnalysisModel.rBetaDSTND, DL, EV, DW, EH, LS, WA, LL);

                if (oCulvertData.ACI350_Flexure.ApplyEnvironmentalFactors)
                {
                    double[] obj = ApplyEnvironmentalDuribilityFactors(oCulvertData, Math.Abs(memberForce), 1.0, 1.0
                        , Math.Abs(DL), Math.Abs(EV), Math.Abs(DW), Math.Abs(EH), Math.Abs(LS), Math.Abs(WA), Math.Abs(LL));

                    memberForce *= obj[0];
                }
                // Negative factored moment replaces the service value; xmomn keeps the service
                // one.
                gv.Results.fmomn[index11] = memberForce;


                //------------------ AXIAL LOADS ------------------
                // Axial Response <= 1 for all components of load
                dLoadModifier = (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11]) >= 0 ? 1 : ks;

                // DL + EV + DW + ES + LS + WA + LL+IM
                // Load Combination 1 - Maximum Positive Axial Load (Unfactored)
                DL = gv.Results.rPdlUnfTenth[index11];
                EV = gv.Results.rPevUnfTenth[index11];
                DW = gv.Results.rPdwUnfTenth[index11];
                // The modifier here comes from the sign of the moment soil-and-surcharge sum, not
                // the axial one, so each axial result pairs with the matching moment case.
                EH = dLoadModifier * gv.Results.rPspUnfTenth[index11];
                LS = dLoadModifier * gv.Results.rPlsUnfTenth[index11];
                // Same governing-water rule as for moments, applied to axial forces.
                WA = Math.Max(0, (Math.Max(gv.Results.rPwpUnfTenth[index11], gv.Results.rPgwUnfTenth[index11])));
                LL = Beta_LL_co1 * gv.Results.rPllposUnfTenth[index12];

                // Positive factored axial load, which the envelopes later pair with the positive
                // moment.
                gv.Results.fpldp[index11] = STND_LoadCombination(oCulvertData.LoadFactorGamma, gv.AnalysisModel.rBetaDSTND, DL, EV, DW, EH, LS, WA, LL);


                // Load Combination 2 - Maximum Negative Axial Load (Unfactored)
                dLoadModifier = (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11]) >= 0 ? ks : 1;
                // DL, EV and DW still hold the axial components set for the positive case and are
                // reused unchanged.
                EH = dLoadModifier * gv.Results.rPspUnfTenth[index11];
                LS = dLoadModifier * gv.Results.rPlsUnfTenth[index11];
                WA = Math.Min(0, (Math.Min(gv.Results.rPwpUnfTenth[index11], gv.Results.rPgwUnfTenth[index11])));
                LL = Beta_LL_co1 * gv.Results.rPllnegUnfTenth[index12];

                // Negative factored axial, before the AREMA alternatives below may lower it.
                gv.Results.fpldn[index11] = STND_LoadCombination(oCulvertData.LoadFactorGamma, gv.AnalysisModel.rBetaDSTND, DL, EV, DW, EH, LS, WA, LL);

                // Under AREMA the extra combinations are merged with Math.Min, so they can only
                // lower fpldn.
                if (oCulvertData.IsSpecificationAREMA())
                {
                    // Load Combination 3 - Maximum Negative Axial Load (Unfactored, impact, load modifier 1.75 vs 1.35, gamma 0.9)
                    EH = ks * gv.Results.rPspUnfTenth[index11];
                    // Combination 3 scales both EH and LS by ks whatever their sign, keeping the
                    // negative-case water and live terms.
                    LS = ks * gv.Results.rPlsUnfTenth[index11];

                    // Same gamma and betaD as the other combinations; only the lateral terms
                    // differ from combination 2.
                    double loadCombination                  = STND_LoadCombination(oCulvertData.LoadFactorGamma, gv.AnalysisModel.rBetaDSTND, DL, EV, DW, EH, LS, WA, LL);
                    // Keeps the smaller, more negative, of the two axial results.
                    gv.Results.fpldn[index11] = Math.Min(gv.Results.fpldn[index11], loadCombination);

                    // Load Combination 1/A (Maximum Negative Axial Load (Unfactored, impact, load modifier 1.75 vs 1.35, gamma 1.3)
                    if (oCulvertData.IncludeAREMA1ACombination)
                    {
                        // Combination 1A drops the live-load beta multiplier and uses the raw
                        // negative live-load axial.
                        LL                                                      = gv.Results.rPllnegUnfTenth[index12];
                        // LoadFactorGamma1A replaces LoadFactorGamma, while EH and LS keep the ks
                        // scaling from combination 3.
                        loadCombination                                         = STND_LoadCombination(oCulvertData.LoadFactorGamma1A, gv.AnalysisModel.rBetaDSTND, DL, EV, DW, EH, LS, WA, LL);
                        // Again only lowers fpldn; an existing -12 and a new -15 leave -15.
                        gv.Results.fpldn[index11]                               = Math.Min(gv.Results.fpldn[index11], loadCombination);      
                    }
                }

                //------------------ SHEAR ------------------
                // Moments not included (not applied to diagonal tension calcs)
                dLoadModifier = (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11]) >= 0 ? 1 : ks;

                // DL + EV + DW + ES + LL+IM + WA + LS
                // Load Combination 1 - Maximum Positive Shear (Unfactored)
                DL = gv.Results.rVdlUnfTenth[index11];
                EV = gv.Results.rVevUnfTenth[index11];
                DW = gv.Results.rVdwUnfTenth[index11];
                // Shear has its own soil-and-surcharge sign test, computed just above, unlike the
                // axial terms, which follow the moment test.
                EH = dLoadModifier * gv.Results.rVspUnfTenth[index11];
                LS = dLoadModifier * gv.Results.rVlsUnfTenth[index11];
                // Governing positive water shear, or 0.
                WA = Math.Max(0, (Math.Max(gv.Results.rVwpUnfTenth[index11], gv.Results.rVgwUnfTenth[index11])));
                LL = Beta_LL_co1 * gv.Results.rVllposUnfTenth[index12];

                // Positive factored shear replaces the service value, and it is this value that
                // SaveLoadCombinationResults also copies into the SLD shear envelope.
                gv.Results.fshrp[index11] = STND_LoadCombination(oCulvertData.LoadFactorGamma, gv.AnalysisModel.rBetaDSTND, DL, EV, DW, EH, LS, WA, LL);

                // Load Combination 2 - Maximum Negative Shear (Unfactored)
                dLoadModifier = (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11]) >= 0 ? ks : 1;
                // DL, EV and DW keep the shear values set for the positive case.
                EH = dLoadModifier * gv.Results.rVspUnfTenth[index11];
                LS = dLoadModifier * gv.Results.rVlsUnfTenth[index11];
                WA = Math.Min(0, (Math.Min(gv.Results.rVwpUnfTenth[index11], gv.Results.rVgwUnfTenth[index11])));
                LL = Beta_LL_co1 * gv.Results.rVllnegUnfTenth[index12];

                // Negative factored shear into fshrn.
                gv.Results.fshrn[index11] = STND_LoadCombination(oCulvertData.LoadFactorGamma, gv.AnalysisModel.rBetaDSTND, DL, EV, DW, EH, LS, WA, LL);
            }




            /// <summary>
            /// Adds all non-live components, scales that sum by betaD, adds live load unscaled by
            /// betaD, then multiplies the whole by gamma.
            /// </summary>
            private static double STND_LoadCombination(double gamma, double betaD, double DL, double EV, double DW, double EH, double LS, double WA, double LL)
            {
                return gamma* (betaD * (DL + EV + DW + EH + LS + WA) + LL);
            }

            /// <summary>
            /// Wraps the ACI 350 durability analysis. The component magnitudes are recombined with
            /// the given gamma and betaD, 1.0 from both callers, to form the envelope compared
            /// against factoredMoment.
            /// </summary>
            private static double[] ApplyEnvironmentalDuribilityFactors(CulvertProject cp, double factoredMoment, double gamma, double betaD, double DL, double EV, double DW, double EH, double LS, double WA, double LL)
            {
                double allenvelope = STND_LoadCombination(gamma, betaD, DL, EV, DW, EH, LS, WA, LL);

                // Returns the analysis array as is; callers use element 0 as a moment multiplier.
                return cp.ACI350_Flexure.EnvironmentalDuribilityAnalysis(cp.SteelYield, allenvelope, factoredMoment);

            }

            /// <summary>
            /// Joint-tested combination: dead load plus internal water only, factored by gamma and
            /// betaD and merged into the LFD envelopes at index12. A larger positive or smaller
            /// negative moment replaces the stored one with its paired axial; the shear envelopes
            /// widen on their own.
            /// </summary>
            private static void LoadCombination_2(CulvertProject oCulvertData, ref GlobalVariables gv, int index11, int index12)
            {
                // All Component Loads

                // Moments
                double MWP = gv.Results.rMwpUnfTenth[index11];


                // Shear
                double VWP = gv.Results.rVwpUnfTenth[index11];

                // Axials
                double PWP = gv.Results.rPwpUnfTenth[index11];

                // 2(a) Total DL + WA
                double Mtemp_strength2a = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rMdlUnfTenth[index11] + MWP));
                // The same 2(a) sum is formed for shear and axial from the matching DL and WP
                // components.
                double Vtemp_strength2a = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rVdlUnfTenth[index11] + VWP));
                double Ptemp_strength2a = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rPdlUnfTenth[index11] + PWP));

                // Moment and axial are replaced together so the stored axial stays paired with the
                // governing moment.
                if (gv.Results.rMposLFDTenth[index12] < Mtemp_strength2a)
                {
                    gv.Results.rMposLFDTenth[index12] = Mtemp_strength2a;
                    gv.Results.rPposLFDTenth[index12] = Ptemp_strength2a;
                }

                // The same single moment is tested against the negative envelope too, so one value
                // can update both sides.
                if (gv.Results.rMnegLFDTenth[index12] > Mtemp_strength2a)
                {
                    gv.Results.rMnegLFDTenth[index12] = Mtemp_strength2a;
                    gv.Results.rPnegLFDTenth[index12] = Ptemp_strength2a;
                }

                // Shear has no paired axial; each side simply takes the max or the min.
                gv.Results.rVposLFDTenth[index12] = Math.Max(gv.Results.rVposLFDTenth[index12], Vtemp_strength2a);
                gv.Results.rVnegLFDTenth[index12] = Math.Min(gv.Results.rVnegLFDTenth[index12], Vtemp_strength2a);
            }

            /// <summary>
            ///     Culvert loads per service combination 1
            ///     Summation of the load results
            /// </summary>
            /// <param name="gv">  Global variables </param>
            /// <param name="method">  Design method </param>
            /// <param name="index11">  Analysis result index </param>
            /// <param name="index12">  Summed result index </param>
            /// <returns></returns>
            private static void ServiceLoadCombination_1(ref GlobalVariables gv, DesignMethodTypes method, int index11, int index12)
            {
                // The default soil scaling for the positive case is the ratio; it is raised to 1
                // below when the soil-plus-surcharge moment is zero or more.
                double dLoadModifier = gv.Fill.rSoilPressRatio;
                // Internal water counts only when its moment is non-negative; external water (gw)
                // results do not enter these service sums.
                double dGroundWaterMod = 0.0;

                //------------------ MOMENTS ------------------
                // Load Combination 1A - Maximum Positive Moment (Unfactored)
                if ((gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11]) /*mPS + mLS*/ >= 0)
                    dLoadModifier = 1.0;

                // The positive case keeps water only when it adds a zero or positive moment.
                if (gv.Results.rMwpUnfTenth[index11] >= 0.0)
                    dGroundWaterMod = 1.0;

                // Unfactored positive moment: every component at weight 1 except soil and
                // surcharge (1 or the ratio) and water (1 or 0), plus the positive live load from
                // the summed index.
                gv.Results.fmomp[index11]  = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] +
                                                                      gv.Results.rMdwUnfTenth[index11] + dLoadModifier * gv.Results.rMspUnfTenth[index11] + dLoadModifier * gv.Results.rMlsUnfTenth[index11] +
                                                                      dGroundWaterMod * gv.Results.rMwpUnfTenth[index11] + gv.Results.rMllposUnfTenth[index12];
                
                // LOAD COMBINATION 3 Store Temporary Moment for (LL+IM)/Dv calculation
                gv.Results.fpldp[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] +
                                                                      gv.Results.rPdwUnfTenth[index11] + dLoadModifier * gv.Results.rPspUnfTenth[index11] + dLoadModifier * gv.Results.rPlsUnfTenth[index11] +
                                                                      dGroundWaterMod * gv.Results.rPwpUnfTenth[index11] + gv.Results.rPllposUnfTenth[index12];

                // The axial above reuses the moment modifiers. These x-copies keep the service
                // moment and axial, because FactoredLoadCombinations overwrites fmomp and fpldp
                // under load-factor design.
                gv.Results.xmomp[index11] = gv.Results.fmomp[index11];
                gv.Results.xpldp[index11] = gv.Results.fpldp[index11];


                // Load Combination 1B - Maximum Negative Moment (Unfactored)
                dLoadModifier = dGroundWaterMod = 1.0;
                // The negative case flips the choice: soil and surcharge drop to the ratio when
                // their moment sum is non-negative and stay at 1 when it is negative.
                if ((gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11]) >= 0)
                    dLoadModifier = gv.Fill.rSoilPressRatio;

                // Water is removed when its moment is non-negative and kept at full weight when
                // negative.
                if (gv.Results.rMwpUnfTenth[index11] >= 0.0)
                    dGroundWaterMod = 0.0;

                // Unfactored negative moment with the negative live-load result; the axial that
                // follows reuses these same modifiers.
                gv.Results.fmomn[index11] = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] +
                                                                      gv.Results.rMdwUnfTenth[index11] + dLoadModifier * gv.Results.rMspUnfTenth[index11] + dLoadModifier * gv.Results.rMlsUnfTenth[index11] +
                                                                      dGroundWaterMod * gv.Results.rMwpUnfTenth[index11] + gv.Results.rMllnegUnfTenth[index12];
                
                // LOAD COMBINATION 3 Store Temporary Moment for Dv calculation
                gv.Results.fpldn[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] +
                                                                      gv.Results.rPdwUnfTenth[index11] + dLoadModifier * gv.Results.rPspUnfTenth[index11] + dLoadModifier * gv.Results.rPlsUnfTenth[index11] +
                                                                      dGroundWaterMod * gv.Results.rPwpUnfTenth[index11] + gv.Results.rPllnegUnfTenth[index12];

                // Service negative moment and axial kept in the x-arrays for the SLD envelopes.
                gv.Results.xmomn[index11] = gv.Results.fmomn[index11];
                gv.Results.xpldn[index11] = gv.Results.fpldn[index11];

                //------------------ SHEAR ------------------
                // Load Combination 1C - Maximum Shear (Unfactored)
                dLoadModifier = gv.Fill.rSoilPressRatio;
                // Shear modifiers are recomputed from the shear components, independent of the
                // moment tests above.
                dGroundWaterMod = 0.0;
                // For example, soil shear 4 and surcharge shear -6 sum to -2, so soil and
                // surcharge are scaled by the ratio.
                if ((gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11]) >= 0)
                    dLoadModifier = 1.0;

                if (gv.Results.rVwpUnfTenth[index11] >= 0.0)
                    dGroundWaterMod = 1.0;

                // Positive service shear. There is no x-copy for shear, so under load-factor
                // design the factored value later replaces it.
                gv.Results.fshrp[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] +
                                                                      gv.Results.rVdwUnfTenth[index11] + dLoadModifier * gv.Results.rVspUnfTenth[index11] + dLoadModifier * gv.Results.rVlsUnfTenth[index11] +
                                                                      dGroundWaterMod * gv.Results.rVwpUnfTenth[index11] + gv.Results.rVllposUnfTenth[index12];

                // Load Combination 1D - Minimum (Maximum Negative) Vertical Shear
                // Load factor applied to horizontal stuff only, therefore reverses sign of LL on one side of the struct
                // Both members have different shear values to check
                dLoadModifier = dGroundWaterMod = 1.0;

                // The negative-shear test looks at the soil shear only, without the surcharge
                // term.
                if ((gv.Results.rVspUnfTenth[index11]) >= 0)
                    dLoadModifier = gv.Fill.rSoilPressRatio;

                // Water shear is dropped when non-negative, as for negative moment.
                if (gv.Results.rVwpUnfTenth[index11] >= 0.0)
                    dGroundWaterMod = 0.0;

                // Negative service shear.
                gv.Results.fshrn[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] +
                                                                      gv.Results.rVdwUnfTenth[index11] + dLoadModifier * gv.Results.rVspUnfTenth[index11] + dLoadModifier * gv.Results.rVlsUnfTenth[index11] +
                                                                      dGroundWaterMod * gv.Results.rVwpUnfTenth[index11] + gv.Results.rVllnegUnfTenth[index12];

                // faldmp and faldmn receive the service moments as computed here, before any
                // factored overwrite.
                gv.Results.faldmp[index11] = gv.Results.fmomp[index11];
                gv.Results.faldmn[index11] = gv.Results.fmomn[index11];
            }

            /// <summary>
            ///     Culvert loads per Load Factor combination 2 ( if Joint Tested )
            ///     Summation of the load results
            /// </summary>
            /// <param name="CP"> Project data </param>
            /// <param name="gv">  Global variables </param>
            /// <param name="index11">  Analysis result index </param>
            /// <param name="index12">  Summed result index </param>
            /// <returns></returns>
            public static void TESTING_LoadFactorCombination2(CulvertProject CP, ref GlobalVariables gv, int index11, int index12, double c2)
            {
                // Calls the private joint-test combination directly with caller-supplied indices.
                LoadCombination_2(CP, ref gv, index11, index12);
            }
  
            public static void TESTING_ServiceLoadCombination1(int iCurrMem, ref GlobalVariables gv, int nn)
            {
                // Same index arithmetic as SumServiceLoadCombos, so a caller can address a member
                // and point exactly as the main loop does.
                int AnalysisResultIndx = nn + ((iCurrMem - 1) * 11);
                int iSummedResultIndx = nn + ((iCurrMem - 1) * 12);

                ServiceLoadCombination_1(ref gv, DesignMethodTypes.LoadFactor, AnalysisResultIndx, iSummedResultIndx);
            }


            public static void TESTING_LoadFactorCombination1(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
            {
                // Runs only the factored step, which overwrites moments, axials and shears at
                // index11 without touching the x-arrays.
                FactoredLoadCombinations(CP, ref gv, index11, index12);
            }
            /// <summary>
            /// Folds the current point into the per-member envelopes at index12. LFD envelopes come
            /// from the f-arrays, and SLD envelopes from the x-arrays for moment and axial but from
            /// the f-arrays for shear.
            /// </summary>
            private static void SaveLoadCombinationResults(int index11, int index12, ref GlobalVariables gv)
            {
                // Store these for ST checks or dv calculation using min and max moment offset
                if (gv.Analysis.iResetStorage <= 1)
                {
                    // When iResetStorage is 1 or less the envelopes are assigned outright.
                    // Anything stored before at index12 is discarded, including values
                    // LoadCombination_2 wrote for this point.
                    gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                    gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                    gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];
                    gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];
                    gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
                    gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];

                    // Identical Service Loading
                    gv.Results.rMposSLDTenth[index12] = gv.Results.xmomp[index11];
                    gv.Results.rMnegSLDTenth[index12] = gv.Results.xmomn[index11];
                    gv.Results.rPposSLDTenth[index12] = gv.Results.xpldp[index11];
                    gv.Results.rPnegSLDTenth[index12] = gv.Results.xpldn[index11];
                    // SLD shear takes the f-array shears, which hold factored values whenever the
                    // load-factor step ran.
                    gv.Results.rVposSLDTenth[index12] = gv.Results.fshrp[index11];
                    gv.Results.rVnegSLDTenth[index12] = gv.Results.fshrn[index11];
                }
                else
                {
                    // Otherwise envelopes only grow: a larger positive moment replaces the stored
                    // one along with its axial, so stored 40 and new 45 gives 45.
                    if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index11])
                    {
                        gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                        gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];

                        // Identical Service Loading
                        gv.Results.rMposSLDTenth[index12] = gv.Results.xmomp[index11];
                        gv.Results.rPposSLDTenth[index12] = gv.Results.xpldp[index11];
                    }

                    // A more negative moment replaces the negative envelope, and its axial and
                    // service counterparts move with it.
                    if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index11])
                    {
                        gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                        gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];

                        // Identical Service Loading
                        gv.Results.rMnegSLDTenth[index12] = gv.Results.xmomn[index11];
                        gv.Results.rPnegSLDTenth[index12] = gv.Results.xpldn[index11];
                    }

                    // SLD shear is updated only when the LFD shear envelope changes, so both stay
                    // tied to the same combination.
                    if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index11])
                    {
                        gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];

                        // Identical Service Loading
                        gv.Results.rVposSLDTenth[index12] = gv.Results.fshrp[index11];
                    }

                    // Same rule for negative shear: only a smaller value replaces both envelopes.
                    if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index11])
                    {
                        gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];

                        // Identical Service Loading
                        gv.Results.rVnegSLDTenth[index12] = gv.Results.fshrn[index11];
                    }
                }
            }
        }
    }

    namespace Culvert_Loads
    {
        /// <summary>
        ///     Performs culvert loads analysis
        /// </summary>
        public static class General
        {
            /// <summary>
            ///     Allocates the initial load data structures
            /// </summary>
            /// <param name="AnalysisModel">  Analysis model input data </param>
            public static AnalysisStaticLoads AllocateInitialDataStructures(InputData AnalysisModel)
            {
                // Builds an empty static-load container sized from the connectivity and coordinate
                // tables of the analysis model.
                AnalysisStaticLoads Loads = new AnalysisStaticLoads();
                // One row per row of CON; xyzRows counts the rows of XYZ.
                int rows = AnalysisModel.CON.GetLength(0);
                int xyzRows = AnalysisModel.XYZ.GetLength(0);
                int[,] DrawPointer = new int[rows, 3];

                for (int a1 = 0; a1 < rows; a1++)
                {
                    // Columns 0 and 1 copy the first two CON columns for each row; column 2 holds
                    // the row's own index.
                    DrawPointer[a1, 0] = AnalysisModel.CON[a1, 0];
                    DrawPointer[a1, 1] = AnalysisModel.CON[a1, 1];
                    DrawPointer[a1, 2] = a1;
                }

                int[,] AllocMemPointer = new int[rows, 4];

                for (int a1 = 0; a1 < rows; a1++)
                {
                    // Each row of this pointer starts as [a1, a1, -1, 0].
                    AllocMemPointer[a1, 0] = a1;
                    AllocMemPointer[a1, 1] = a1;
                    AllocMemPointer[a1, 2] = -1;
                    AllocMemPointer[a1, 3] = 0;
                }

                // Filled below with [-1, a1, a1, -1] per row, while the global pointer gets [a1,
                // a1, a1, -1].
                int[,] AllocMem2Pointer = new int[rows, 4];

                int[,] globalAllocMemPointer = new int[rows, 4];

                // Projected and other member loads start as a single row of -1 values rather than
                // one row per member.
                int[,] globalAllocMemProjected = new int[1, 2] { { -1, -1 } };

                int[,] globalAllocMemOthers = new int[1, 3] { { -1, -1, -1 } };

                for (int a1 = 0; a1 < rows; a1++)
                {
                    globalAllocMemPointer[a1, 0] = a1;
                    globalAllocMemPointer[a1, 1] = a1;
                    globalAllocMemPointer[a1, 2] = a1;
                    globalAllocMemPointer[a1, 3] = -1;

                    AllocMem2Pointer[a1, 0] = -1;
                    AllocMem2Pointer[a1, 1] = a1;
                    AllocMem2Pointer[a1, 2] = a1;
                    AllocMem2Pointer[a1, 3] = -1;
                }

                // Uniform global loads: three zero values per member row.
                double[,] globalAllocMemUniform = new double[rows, 3];

                LoadStruct globalAllocMemTrapezoidal = new LoadStruct();
                LoadStruct globalAllocMemPoint = new LoadStruct();

                // Point and trapezoidal pointers are set to -1 in all three columns for every row.
                globalAllocMemPoint.Pointer = new int[rows, 3];
                globalAllocMemTrapezoidal.Pointer = new int[rows, 3];

                for (int memRowNum = 0; memRowNum < rows; memRowNum++)
                {
                    for (int memColNum = 0; memColNum < 3; memColNum++)
                    {
                        globalAllocMemPoint.Pointer[memRowNum, memColNum] = -1;
                        globalAllocMemTrapezoidal.Pointer[memRowNum, memColNum] = -1;
                    }
                }

                // These arrays hold null List references; no per-member list is created here.
                globalAllocMemPoint.X = new List<double>[rows];
                globalAllocMemPoint.Y = new List<double>[rows];

                globalAllocMemTrapezoidal.Y = new List<double>[rows];
                globalAllocMemTrapezoidal.X = new List<double>[rows];

                // The local trapezoidal structure gets only a pointer and Y lists;
                // AllocateMemberTrapezoidalLoad creates a member's list when needed.
                LoadStruct localAllocMemTrapezoidal = new LoadStruct();

                int[,] localAllocTrapPointer = new int[rows, 3];

                for (int memRowNum = 0; memRowNum < rows; memRowNum++)
                {
                    for (int memColNum = 0; memColNum < 3; memColNum++)
                        localAllocTrapPointer[memRowNum, memColNum] = -1;
                }

                localAllocMemTrapezoidal.Pointer = localAllocTrapPointer;

                // Null per-member lists, which AllocateMemberTrapezoidalLoad checks before
                // allocating.
                List<double>[] localMemberY = new List<double>[rows];

                localAllocMemTrapezoidal.Y = localMemberY;

                // Local point loads likewise get a -1 pointer and null Y lists, with no X array.
                LoadStruct localAllocMemPoint = new LoadStruct();

                localAllocMemPoint.Pointer = new int[rows, 3];

                for (int memRowNum = 0; memRowNum < rows; memRowNum++)
                {
                    for (int memColNum = 0; memColNum < 3; memColNum++)
                        localAllocMemPoint.Pointer[memRowNum, memColNum] = -1;
                }

                localAllocMemPoint.Y = new List<double>[rows];

                // Nodal loads: six values per coordinate row, all zero.
                double[,] Joint = new double[xyzRows, 6];

                // Imposed loads start as a 0 by 0 array.
                double[,] Imposed = new double[0, 0];

                // The arrays go into Loads by reference, so later writes through Loads change
                // these same arrays.
                Loads.Pointer = DrawPointer;
                Loads.NodalLoads = Joint;
                Loads.Imposed = Imposed;

                Loads.mem.Pointer = AllocMemPointer;

                Loads.mem.projected.Pointer = globalAllocMemProjected;
                Loads.mem.others.Pointer = globalAllocMemOthers;

                Loads.mem.global.Pointer = globalAllocMemPointer;

                Loads.mem.global.Uniform = globalAllocMemUniform;
                Loads.mem.global.Trapezoidal = globalAllocMemTrapezoidal;
                Loads.mem.global.Point = globalAllocMemPoint;

                Loads.mem.local.Pointer = AllocMem2Pointer;

                Loads.mem.local.Trapezoidal = localAllocMemTrapezoidal;
                Loads.mem.local.Point = localAllocMemPoint;
                Loads.mem.local.Point = localAllocMemPoint;

                return Loads;
            }

            /// <summary>
            ///     Sums the culvert results
            /// </summary>
            public static void SumResults(double[] array1, /* output */ref double[] array2)
            {
                // Adds array1 into array2 element by element over array2's length; [1, 2] added
                // into [10, 20] leaves [11, 22]. A shorter array1 throws IndexOutOfRangeException.
                for (int ii = 0; ii < array2.GetLength(0); ii++)
                    array2[ii] += array1[ii];
            }

            /// <summary>
            /// Creates the member's local trapezoidal list only if none exists, so repeated calls
            /// keep earlier entries. mem must be a valid row of the arrays from
            /// AllocateInitialDataStructures.
            /// </summary>
            public static void AllocateMemberTrapezoidalLoad(int mem, /* output */ref AnalysisStaticLoads Loads)
            {
                if (null == Loads.mem.local.Trapezoidal.Y[mem])
                {
                    Loads.mem.local.Trapezoidal.Y[mem] = new List<double>();
                    // Column 1 of the local trapezoidal pointer, -1 after allocation, now records
                    // the member index.
                    Loads.mem.local.Trapezoidal.Pointer[mem, 1] = mem;
                }
            }

            /// <summary>
            /// Interpolates linearly from BottomLoad at height 0 to TopLoad at CulvertHeight, at
            /// the member's start and end. Height 10, top 2 and bottom 6 give slope -0.4, so
            /// positions 0 and 5 give 6 and 4. A zero CulvertHeight gives infinite or NaN loads.
            /// </summary>
            public static void CalculateVerticalLoadOnMember(double CulvertHeight, double memberStart, double memberEnd, double TopLoad, double BottomLoad, out double startLoad, out double endLoad)
            {
                //In local coordinates
                double C1 = (TopLoad - BottomLoad) / (CulvertHeight);
                double C2 = BottomLoad;
                startLoad = C1 * memberStart + C2;
                endLoad = C1 * memberEnd + C2;
              
            }

            /// <summary>
            /// Clips a linearly varying load band between BotLoc and TopLoc to the member span, all
            /// heights first divided by TotalHeight. Returns the overlap's start and end as
            /// fractions of member length from memberStart, with the load magnitudes there; no
            /// overlap returns all zeros.
            /// </summary>
            public static (double start, double botMag, double end, double topMag) CalculateHorizontalLoadOnMember(double TotalHeight, double memberStart, double memberEnd, double TopMag, double BotMag, double TopLoc, double BotLoc)
            {
                double yStart = memberStart / TotalHeight;
                double yEnd = memberEnd / TotalHeight;
                double BotFilter = BotLoc / TotalHeight;
                double TopFilter = TopLoc / TotalHeight;

                // Overlap in normalised height: the higher of the two bottoms and the lower of the
                // two tops.
                double lowerValue = Math.Max(yStart, BotFilter);
                double highValue = Math.Min(yEnd, TopFilter);

                // The tests are strict, so a band that only touches one end of the member yields
                // no load.
                if (lowerValue < yEnd && yStart < highValue)
                {
                    double length = memberEnd - memberStart;
                    // Worked: TotalHeight 10, member 2 to 8, band 4 to 10 give yStart 0.2, lower
                    // 0.4, high 0.8 and length 6. So start = 0.2*10/6 ≈ 0.333 and end = 0.6*10/6 =
                    // 1.
                    double start = (lowerValue - yStart) * TotalHeight / length;
                    double end = (highValue - yStart) * TotalHeight / length;

                    // Line through (BotFilter, BotMag) and (TopFilter, TopMag); BotMag 6 and
                    // TopMag 0 over 0.4 to 1 give slope -10 and intercept 10.
                    double C1 = (TopMag - BotMag) / (TopFilter - BotFilter);
                    double C2 = BotMag - C1 * BotFilter;

                    // Continuing the example, the magnitudes at 0.4 and 0.8 are 6 and 2, so the
                    // result is (0.333, 6, 1, 2).
                    double botMag = C1 * lowerValue + C2;
                    double topMag = C1 * highValue + C2;

                    return (start, botMag, end, topMag);
                }
                // Zero tuple when the band misses the member.
                return (0, 0, 0, 0);
            }

            /// <summary>
            ///     Stores results to general structure
            /// </summary>
            /// <param name="oCulvertData"> Culvert Project data </param>
            /// <param name="gv"> Global variables </param>
            /// <param name="DL"> Input Data </param>
            /// <param name="Results"> Results library for general containter </param>
            public static void StoreAnalysisResults(CulvertProject oCulvertData, GlobalVariables gv, ref ResultsLibrary.DL_AnalysisResultsValue DL, ref ResultsLibrary Results)
            {
                DL.rPdlUnfTenth = gv.Results.rPdlUnfTenth;
                DL.rVdlUnfTenth = gv.Results.rVdlUnfTenth;
                DL.rMdlUnfTenth = gv.Results.rMdlUnfTenth;
                DL.rPevUnfTenth = gv.Results.rPevUnfTenth;
                DL.rVevUnfTenth = gv.Results.rVevUnfTenth;
                DL.rMevUnfTenth = gv.Results.rMevUnfTenth;
                DL.rPdwUnfTenth = gv.Results.rPdwUnfTenth;
                DL.rVdwUnfTenth = gv.Results.rVdwUnfTenth;
                DL.rMwpUnfTenth = gv.Results.rMdwUnfTenth;

                DL.rPspUnfTenth = gv.Results.rPspUnfTenth;
                DL.rVspUnfTenth = gv.Results.rVspUnfTenth;
                DL.rMwpUnfTenth = gv.Results.rMspUnfTenth;

                DL.rPlsUnfTenth = gv.Results.rPlsUnfTenth;
                DL.rVlsUnfTenth = gv.Results.rVlsUnfTenth;
                DL.rMlsUnfTenth = gv.Results.rMlsUnfTenth;

                DL.rPawUnfTenth = gv.Results.rPawUnfTenth;
                DL.rVawUnfTenth = gv.Results.rVawUnfTenth;
                DL.rMawUnfTenth = gv.Results.rMawUnfTenth;

                DL.rPwpUnfTenth = gv.Results.rPwpUnfTenth;
                DL.rVwpUnfTenth = gv.Results.rVwpUnfTenth;
                DL.rMwpUnfTenth = gv.Results.rMwpUnfTenth;

                DL.rPgwUnfTenth = gv.Results.rPgwUnfTenth;
                DL.rVgwUnfTenth = gv.Results.rVgwUnfTenth;
                DL.rMgwUnfTenth = gv.Results.rMgwUnfTenth;
                                                                
                // Earthquake lateral and vertical results pass through as they are; the sign flip
                // below does not touch them.
                DL.rPeqUnfTenthPos_lat = gv.Results.rPeqUnfTenthPos_lat;
                DL.rPeqUnfTenthNeg_lat = gv.Results.rPeqUnfTenthNeg_lat;
                DL.rVeqUnfTenthPos_lat = gv.Results.rVeqUnfTenthPos_lat;
                DL.rVeqUnfTenthNeg_lat = gv.Results.rVeqUnfTenthNeg_lat;
                DL.rMeqUnfTenthPos_lat = gv.Results.rMeqUnfTenthPos_lat;
                DL.rMeqUnfTenthNeg_lat = gv.Results.rMeqUnfTenthNeg_lat;
                
                DL.rPeqUnfTenthPos_vert = gv.Results.rPeqUnfTenthPos_vert;
                DL.rPeqUnfTenthNeg_vert = gv.Results.rPeqUnfTenthNeg_vert;
                DL.rVeqUnfTenthPos_vert = gv.Results.rVeqUnfTenthPos_vert;
                DL.rVeqUnfTenthNeg_vert = gv.Results.rVeqUnfTenthNeg_vert;
                DL.rMeqUnfTenthPos_vert = gv.Results.rMeqUnfTenthPos_vert;
                DL.rMeqUnfTenthNeg_vert = gv.Results.rMeqUnfTenthNeg_vert;

                // With a full bottom slab, moment and shear results of every third member from
                // member 4 (4, 7, 10, ...) change sign. Axial results and the earthquake arrays
                // stay as they are.
                if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                {
                    for (int k = 4; k <= gv.AnalysisModel.iTotMembers; k += 3)
                        for (int ll = 1; ll <= 11; ll++)
                        {
                            // Same stride-11 index as the combinations; member 4 at ll = 1 gives 0
                            // + 3*11 = 33.
                            int n = ll - 1 + ((k - 1) * 11);
                            // The flip changes gv.Results itself, so any combination run on these
                            // arrays afterwards sees the reversed signs.
                            gv.Results.rMdlUnfTenth[n] *= -1;
                            gv.Results.rMevUnfTenth[n] *= -1;
                            gv.Results.rMdwUnfTenth[n] *= -1;
                            gv.Results.rMspUnfTenth[n] *= -1;
                            gv.Results.rMlsUnfTenth[n] *= -1;
                            gv.Results.rMwpUnfTenth[n] *= -1;
                            gv.Results.rMgwUnfTenth[n] *= -1;
                            gv.Results.rMawUnfTenth[n] *= -1;

                            gv.Results.rVdlUnfTenth[n] *= -1;
                            gv.Results.rVevUnfTenth[n] *= -1;
                            gv.Results.rVdwUnfTenth[n] *= -1;
                            gv.Results.rVspUnfTenth[n] *= -1;
                            gv.Results.rVlsUnfTenth[n] *= -1;
                            gv.Results.rVwpUnfTenth[n] *= -1;
                            gv.Results.rVgwUnfTenth[n] *= -1;
                            gv.Results.rVawUnfTenth[n] *= -1;
                        }
                }

                // Moment and shear entries are assigned again after the flip, from the same
                // gv.Results arrays.
                DL.rMdlUnfTenth = gv.Results.rMdlUnfTenth;
                DL.rMevUnfTenth = gv.Results.rMevUnfTenth;
                DL.rMdwUnfTenth = gv.Results.rMdwUnfTenth;

                DL.rMspUnfTenth = gv.Results.rMspUnfTenth;
                DL.rMlsUnfTenth = gv.Results.rMlsUnfTenth;
                DL.rMwpUnfTenth = gv.Results.rMwpUnfTenth;

                DL.rMeqUnfTenthPos_lat = gv.Results.rMeqUnfTenthPos_lat;
                DL.rMeqUnfTenthNeg_lat = gv.Results.rMeqUnfTenthNeg_lat;
                DL.rMeqUnfTenthPos_vert = gv.Results.rMeqUnfTenthPos_vert;
                DL.rMeqUnfTenthNeg_vert = gv.Results.rMeqUnfTenthNeg_vert;

                DL.rVdlUnfTenth = gv.Results.rVdlUnfTenth;
                DL.rVevUnfTenth = gv.Results.rVevUnfTenth;
                DL.rVdwUnfTenth = gv.Results.rVdwUnfTenth;

                DL.rVspUnfTenth = gv.Results.rVspUnfTenth;
                DL.rVlsUnfTenth = gv.Results.rVlsUnfTenth;
                DL.rVwpUnfTenth = gv.Results.rVwpUnfTenth;
                
                DL.rVeqUnfTenthPos_lat = gv.Results.rVeqUnfTenthPos_lat;
                DL.rVeqUnfTenthNeg_lat = gv.Results.rVeqUnfTenthNeg_lat;
                DL.rVeqUnfTenthPos_vert = gv.Results.rVeqUnfTenthPos_vert;
                DL.rVeqUnfTenthNeg_vert = gv.Results.rVeqUnfTenthNeg_vert;

                // Scalar load settings stored alongside the result arrays.
                DL.BypassLL = gv.Analysis.uBypassLiveLoad;
                DL.Fe = gv.Fill.rFe;

                DL.DepthOfSurcharge = gv.Load.rLiveLoadSurcharge;
                DL.LLS_top = gv.Load.rTopLLSurcharge;

                DL.AWDepth = gv.Load.rAWDepth;
                DL.AWMagnitude = gv.Load.rAWMagnitude;

                // Horizontal soil, surcharge, internal water and external water pressures at top
                // and bottom, with the water band limits.
                ResultsLibrary.AppHorizLoads HL = new ResultsLibrary.AppHorizLoads();

                HL.HE_bot = gv.Fill.rBotHorizSoilLoad;
                HL.HE_top = gv.Fill.rTopHorizSoilLoad;
                HL.LLS_bot = gv.Load.rBotLLSurcharge;
                HL.LLS_top = gv.Load.rTopLLSurcharge;

                HL.WP_bot = gv.Fill.rBotIntWaterPressure;
                HL.WP_top = gv.Fill.rTopIntWaterPressure;
                HL.WP_botLoc = gv.Fill.rBotIntWaterPressureLoc;
                HL.WP_topLoc = gv.Fill.rTopIntWaterPressureLoc;

                HL.GW_bot = gv.Fill.rBotExtWaterPressure;
                HL.GW_top = gv.Fill.rTopExtWaterPressure;
                HL.GW_botLoc = gv.Fill.rBotExtWaterPressureLoc;
                HL.GW_topLoc = gv.Fill.rTopExtWaterPressureLoc;

                // Both entries are keyed by the project's fill depth.
                Results.AddNewDictionaryEntry(oCulvertData.FillDepth, DL);
                Results.AddNewDictionaryEntry(oCulvertData.FillDepth, HL);

                // Resets the ratio read by ServiceLoadCombination_1, and by
                // FactoredLoadCombinations outside AREMA. Under AREMA it is 1 with live-load
                // surcharge, else LateralPressureCoefficientMin over Max. Elsewhere it is minimum
                // over maximum soil pressure, so 30 over 60 gives 0.5.
                if (oCulvertData.IsSpecificationAREMA())
                    gv.Fill.rSoilPressRatio = oCulvertData.IncludeLLSurcharge ? 1.0 : (oCulvertData.LateralPressureCoefficientMin / oCulvertData.LateralPressureCoefficientMax);
                else
                    gv.Fill.rSoilPressRatio = gv.Fill.rMinSoilPressure / gv.Fill.rMaxSoilPressure;
            }
        }
    }
}
