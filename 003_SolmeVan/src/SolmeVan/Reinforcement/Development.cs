/*
 * Computes the tension development length and the splice length for one reinforcement position of
 * a culvert. The position is chosen by the 1-based index gv.Steel.k into the master size and
 * spacing lists. CalculateDevelopmentLength picks one of three private routines by the project's
 * specification: an LRFD path that AREMA2017 also takes, a CHBDC path that works in metric through
 * Renledex conversions and clause methods, and a Standard path for every other specification. Each
 * routine branches on deformed bars versus welded or non-welded mesh, builds a base length from
 * bar or wire size and steel and concrete strength, then applies multipliers, caps and floors.
 * Results go into shared state: gv.Steel.rLd, gv.Steel.rClassCSpliceLength, sometimes
 * gv.Steel.rLdMin, and for k equal to 1 also oCulvertData.Mdim_2factor; the LRFD routine also
 * stores the splice length in gv.Steel.rClassCSpliceLengths.
 */
namespace SolmeVan.Reinforcement
{
    using System;

    /// <summary>
    /// Holds no state of its own: every input is read from the two arguments and every result is
    /// written back into them, so each call overwrites the rLd and rClassCSpliceLength left by the
    /// previous call.
    /// </summary>
    public static class Development
    {
        /// <summary>
        /// gv.Steel.k must be at least 1 before the call, since every routine indexes the master
        /// lists with k - 1. The checks run in this order, so an LRFD or AREMA2017 specification
        /// never reaches the CHBDC test, and anything matching neither test falls through to
        /// Standard.
        /// </summary>
        public static void CalculateDevelopmentLength(CulvertProject oCulvertData, ref GlobalVariables gv)
        {
            if (oCulvertData.IsSpecificationLRFD() || oCulvertData.Specification == SpecificationTypes.AREMA2017)
            {
                LRFD(oCulvertData, ref gv);
            }
            else if (oCulvertData.IsSpecificationCHBDC())
            {
                CHBDC(oCulvertData, ref gv);
            }
            else
            {
                Standard(oCulvertData, ref gv);
            }
        }

        /// <summary>
        /// Metric path. Inputs are converted with PSI_MPA, KSI_MPA, IN_MM and IN2_MM2 before they
        /// go to the CHBDC_CSA_S6_06 clause methods, whose result is treated as millimetres. It is
        /// converted back with MM_IN before it is stored, so callers get the same units as from the
        /// other routines.
        /// </summary>
        private static void CHBDC(CulvertProject oCulvertData, ref GlobalVariables gv)
        {
            double fym;
            double spacing;
            double num10;
            // Starts false and is set only inside the coating test below, so a project without
            // coated bars passes false to the clause.
            bool epoxyCoated = false;

            // fym is rFyRebar divided by 1000 and is handed to KSI_MPA, so rFyRebar is read here
            // as psi; gv.Conc.rFc goes straight to PSI_MPA.
            fym = gv.Steel.rFyRebar / 1000.0;
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                // Coating applies when all bars are coated, or when only top bars are coated and
                // the fill depth is below 2.0. Even then only positions k = 1, 3 and 13 are
                // flagged, so with TopBarsOnly and a fill of 1.5, k = 3 is coated but k = 2 is
                // not.
                if ((gv.Fill.rFillDepth < 2.0 && oCulvertData.EpoxyType == BarEpoxyTypes.TopBarsOnly) || (oCulvertData.EpoxyType == BarEpoxyTypes.All))
                {
                    if ((gv.Steel.k == 1) || (gv.Steel.k == 3) || (gv.Steel.k == 13))
                    {
                        epoxyCoated = true;
                    }
                    else
                    {
                        epoxyCoated = false;
                    }
                }

                // num10 comes from Clause_8_4_1_8_1 with f'c in MPa and a density class.
                // SandLightweight maps to SemiLowDensity, AllLightweight to LowDensity, and every
                // other concrete type to NormalDensity. The same three-way choice is repeated in
                // both mesh branches below.
                if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                {
                    num10 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1(Renledex.DoubleExtensionMethods.PSI_MPA(gv.Conc.rFc), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.SemiLowDensity);
                }
                else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                {
                    num10 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1(Renledex.DoubleExtensionMethods.PSI_MPA(gv.Conc.rFc), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.LowDensity);
                }
                else
                {
                    num10 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1(Renledex.DoubleExtensionMethods.PSI_MPA(gv.Conc.rFc), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.NormalDensity);
                }

                // The bar diameter for the size at index k - 1 and the project's SpecType is
                // converted to millimetres and passed with fy in MPa, num10 and the coating flag;
                // the returned rLd is in millimetres at this point.
                gv.Steel.rLd = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_15_2_3(Renledex.DoubleExtensionMethods.KSI_MPA(fym), Renledex.DoubleExtensionMethods.IN_MM(ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType)), num10, epoxyCoated);
                // The splice must be taken before the next line overwrites rLd with its inch
                // value, because the 1.3 factor and the 300 floor are both in millimetres. For a
                // clause result of 400 mm the splice is max(520, 300) = 520 mm before conversion.
                gv.Steel.rClassCSpliceLength = Renledex.DoubleExtensionMethods.MM_IN(Math.Max(1.3 * gv.Steel.rLd, 300.0));
                // rLd is floored at 300 mm and then converted, so a clause result of 250 mm is
                // stored as the inch equivalent of 300 mm.
                gv.Steel.rLd = Renledex.DoubleExtensionMethods.MM_IN(Math.Max(300.0, gv.Steel.rLd));
                // Only the first position, k = 1, updates Mdim_2factor, here with the development
                // length alone.
                if ((gv.Steel.k - 1) == 0)
                {
                    oCulvertData.Mdim_2factor = gv.Steel.rLd;
                }
            }
            else
            {
                // A stored mesh spacing may carry an added 100; that offset is removed. A zero or
                // negative spacing becomes 0.01 so the later IN_MM and clause calls get a positive
                // value. No wire count is derived in this routine, unlike the LRFD and Standard
                // mesh paths.
                spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                if (spacing > 100.0)
                {
                    spacing -= 100.0;
                }
                else if (spacing <= 0.0)
                {
                    spacing = 0.01;
                }

                // Welded mesh repeats the deformed-bar steps with MeshDiameter in place of
                // BarDiameter, using the same coating test, the same 1.3 splice factor and the
                // same 300 mm floors.
                if (oCulvertData.MeshType == Renledex.Reinforcement.Mesh.MeshTypes.Welded)
                {
                    if ((gv.Fill.rFillDepth < 2.0 && oCulvertData.EpoxyType == BarEpoxyTypes.TopBarsOnly) || (oCulvertData.EpoxyType == BarEpoxyTypes.All))
                    {
                        if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 13))
                        {
                            epoxyCoated = true;
                        }
                        else
                        {
                            epoxyCoated = false;
                        }
                    }

                    if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                    {
                        num10 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1(Renledex.DoubleExtensionMethods.PSI_MPA(gv.Conc.rFc), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.SemiLowDensity);
                    }
                    else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                    {
                        num10 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1(Renledex.DoubleExtensionMethods.PSI_MPA(gv.Conc.rFc), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.LowDensity);
                    }
                    else
                    {
                        num10 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1(Renledex.DoubleExtensionMethods.PSI_MPA(gv.Conc.rFc), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.NormalDensity);
                    }
                    gv.Steel.rLd = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_15_2_3(Renledex.DoubleExtensionMethods.KSI_MPA(fym), Renledex.DoubleExtensionMethods.IN_MM(ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType)), num10, epoxyCoated);
                    gv.Steel.rClassCSpliceLength = Renledex.DoubleExtensionMethods.MM_IN(Math.Max(1.3 * gv.Steel.rLd, 300.0));
                    gv.Steel.rLd = Renledex.DoubleExtensionMethods.MM_IN(Math.Max(300.0, gv.Steel.rLd));
                    if ((gv.Steel.k - 1) == 0)
                    {
                        // For welded mesh at k = 1, Mdim_2factor takes the larger of the two
                        // lengths. With the 1.3 factor and equal 300 mm floors, that is the splice
                        // length for any non-negative clause result.
                        oCulvertData.Mdim_2factor = Math.Max(gv.Steel.rClassCSpliceLength, gv.Steel.rLd);
                    }
                }
                else
                {
                    // Non-welded mesh uses Clause_8_15_7_2, which takes the mesh area and the
                    // decoded spacing instead of a diameter and is given no coating flag.
                    if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                    {
                        num10 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1(Renledex.DoubleExtensionMethods.PSI_MPA(gv.Conc.rFc), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.SemiLowDensity);
                    }
                    else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                    {
                        num10 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1(Renledex.DoubleExtensionMethods.PSI_MPA(gv.Conc.rFc), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.LowDensity);
                    }
                    else
                    {
                        num10 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1(Renledex.DoubleExtensionMethods.PSI_MPA(gv.Conc.rFc), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.NormalDensity);
                    }
                    gv.Steel.rLd = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_15_7_2(Renledex.DoubleExtensionMethods.IN2_MM2(ReinforcementLibrary.MeshArea(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType)), Renledex.DoubleExtensionMethods.KSI_MPA(fym), Renledex.DoubleExtensionMethods.IN_MM(spacing), num10);
                    // Here the splice factor is 1.5 and both floors are 150 mm, and again the
                    // splice is taken from the millimetre value before rLd is converted. A clause
                    // result of 90 mm gives a splice of max(135, 150) = 150 mm and an rLd of 150
                    // mm, both then converted.
                    gv.Steel.rClassCSpliceLength = Renledex.DoubleExtensionMethods.MM_IN(Math.Max(1.5 * gv.Steel.rLd, 150.0));
                    gv.Steel.rLd = Renledex.DoubleExtensionMethods.MM_IN(Math.Max(150.0, gv.Steel.rLd));
                    if ((gv.Steel.k - 1) == 0)
                    {
                        oCulvertData.Mdim_2factor = gv.Steel.rLd;
                    }
                }
            }
        }

        /// <summary>
        /// Two formula families are chosen by IsSpecificationLRFD7thorLater or AREMA2017. The newer
        /// one multiplies a base length by the capped product of the thickness factor num9 and the
        /// coating factor num10 and by a clamped cover ratio, then divides by rConcDensModFactor.
        /// The older one applies successive multipliers to a base length with a 1.7 cap. Each
        /// family has separate bar, welded-mesh and non-welded-mesh branches, and every branch ends
        /// by storing the splice length for index k - 1.
        /// </summary>
        private static void LRFD(CulvertProject oCulvertData, ref GlobalVariables gv)
        {
            int num;
            double num2;
            double num3;
            // num4 and num5 are rFyRebar and rFc divided by 1000, so the formulas below take ksi,
            // while the Standard routine takes psi.
            double num4 = gv.Steel.rFyRebar / 1000.0;
            double num5 = gv.Conc.rFc / 1000.0;
            double num6;
            double rCover;
            double num7;
            double num8;
            double num9;
            double num10;
            double num11;
            double num12;
            double num13;
            double num14;
            double num16;
            double num17;
            string specType = oCulvertData.Reinforcement.SpecType;
            // rCover, the clear cover read only by the newer formulas, is chosen by position k -
            // 1. Positions 0 and 3 take the smaller of a face cover and rCoverExt, position 9
            // takes the smallest of all six cover fields, and any index above 12 uses rCoverExt.
            switch ((gv.Steel.k - 1))
            {
                case 0:
                    rCover = Math.Min(gv.Conc.rCoverTop, gv.Conc.rCoverExt);
                    break;

                case 1:
                    rCover = gv.Conc.rCoverIntTop;
                    break;

                case 2:
                    rCover = gv.Conc.rCoverTop;
                    break;

                case 3:
                    rCover = Math.Min(gv.Conc.rCoverBot, gv.Conc.rCoverExt);
                    break;

                case 4:
                    rCover = gv.Conc.rCoverIntBot;
                    break;

                case 5:
                    rCover = gv.Conc.rCoverBot;
                    break;

                case 6:
                    rCover = gv.Conc.rCoverExt;
                    break;

                case 7:
                    rCover = gv.Conc.rCoverInt;
                    break;

                case 8:
                    rCover = gv.Conc.rCoverInt;
                    break;

                case 9:
                    rCover = Math.Min(gv.Conc.rCoverTop, Math.Min(gv.Conc.rCoverBot, Math.Min(gv.Conc.rCoverInt, Math.Min(gv.Conc.rCoverExt, Math.Min(gv.Conc.rCoverIntTop, gv.Conc.rCoverIntBot)))));
                    break;

                case 10:
                    rCover = gv.Conc.rCoverIntTop;
                    break;

                case 11:
                    rCover = gv.Conc.rCoverIntBot;
                    break;

                case 12:
                    rCover = gv.Conc.rCoverTop;
                    break;

                default:
                    rCover = gv.Conc.rCoverExt;
                    break;
            }

            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                // Newer formula. num8 is the base length 2.4 · d · fy / √f'c; with d = 0.625, fy =
                // 60 and f'c = 4 it is 2.4 × 0.625 × 60 / 2 = 45.
                if (oCulvertData.IsSpecificationLRFD7thorLater() || oCulvertData.Specification == SpecificationTypes.AREMA2017)
                {
                    num8 = 2.4 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType) * num4 / Math.Sqrt(num5);
                    num9 = 1.0;
                    // num9 becomes 1.3 only for k = 1, 3 and 5 when gv.Steel.kin is 0. The top
                    // thickness less the bar diameter, 2 × hafbar, rCoverTop and rCoverInt must
                    // also exceed 12, or rFc must exceed 10000. The | operators evaluate every
                    // operand but give the same result as ||.
                    if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 5))
                    {
                        if (gv.Steel.kin == 0)
                        {
                            if (((gv.AnalysisModel.rCalcTopThick - ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) - (gv.Steel.hafbar * 2.0)) - gv.Conc.rCoverTop - gv.Conc.rCoverInt > 12.0 | gv.Conc.rFc > 10000.0)
                            {
                                num9 = 1.3;
                            }
                        }
                    }

                    num10 = 1.0;
                    // Coating factor num10 is 1.2 under the same coating test as the CHBDC
                    // routine. It rises to 1.5 when the cover minus hafbar is under 3 bar
                    // diameters or the master spacing is under 6 bar diameters. k = 1 checks both
                    // rCoverTop and rCoverExt, while k = 3 and 13 check only rCoverTop.
                    if ((gv.Fill.rFillDepth < 2.0 && oCulvertData.EpoxyType == BarEpoxyTypes.TopBarsOnly) || (oCulvertData.EpoxyType == BarEpoxyTypes.All))
                    {
                        if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 13))
                        {
                            num10 = 1.2;
                            if (gv.Steel.k == 1)
                            {
                                if (((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) | (gv.Conc.rCoverExt - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))) | ((gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1]) < (6.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))))
                                {
                                    num10 = 1.5;
                                }
                            }

                            if ((gv.Steel.k == 3) | (gv.Steel.k == 13))
                            {
                                if (((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))) | ((gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] < (6.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))))) num10 = 1.5;
                            }
                        }
                    }

                    // The combined factor is capped at 1.7, so num9 = 1.3 with num10 = 1.5 gives
                    // 1.7 rather than 1.95.
                    num11 = Math.Min((double)(num10 * num9), (double)1.7);
                    num12 = 1.0;
                    num16 = 0.2;
                    num17 = 12.0;
                    // num12 divides the diameter by the cover plus 40 × 0.2 / 12 ≈ 0.667 and is
                    // clamped to [0.4, 1.0]. With d = 0.625 and rCover = 2 the ratio is 0.625 /
                    // 2.667 ≈ 0.234, so 0.4 is used. num13 stays 1.0 and leaves the product
                    // unchanged.
                    num12 = ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType) / (rCover + (40.0 * num16 / num17));
                    num12 = Math.Max(((double)0.4), Math.Min(((double)1.0), num12));
                    num13 = 1.0;
                    // Continuing the example with num11 = 1.0 and rConcDensModFactor = 1.0 gives
                    // 45 × 1.0 × 0.4 × 1.0 = 18, above the 12 floor. The splice is then max(1.3 ×
                    // 18, 12) = 23.4. Because the floor is applied before the splice here, the
                    // splice is never below 15.6.
                    gv.Steel.rLd = (((num8 * num11) * num12) * num13) / gv.Conc.rConcDensModFactor;
                    if (gv.Steel.rLd < 12.0) gv.Steel.rLd = 12.0;
                    gv.Steel.rClassCSpliceLength = Math.Max(1.3 * gv.Steel.rLd, 12.0);
                    if ((gv.Steel.k - 1) == 0)
                    {
                        oCulvertData.Mdim_2factor = gv.Steel.rLd;
                    }
                }
                else
                {
                    // Older formula. rLd starts at 1.25 · A · fy / √f'c and is raised to rLdMin =
                    // 0.4 · d · fy. With A = 0.31, d = 0.625, fy = 60 and f'c = 4, that is 1.25 ×
                    // 0.31 × 60 / 2 = 11.625 against a minimum of 15, so rLd = 15.
                    gv.Steel.rLd = ((1.25 * ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) * num4) / Math.Sqrt(num5);
                    gv.Steel.rLdMin = 0.4 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType) * num4;
                    if (gv.Steel.rLd < gv.Steel.rLdMin) gv.Steel.rLd = gv.Steel.rLdMin;
                    // num2 keeps this base value, and the 1.7 cap further down is measured against
                    // it, not against the factored length.
                    num2 = gv.Steel.rLd;
                    // Positions k = 1, 3 and 5 with kin equal to 0 get a 1.4 factor when
                    // rCalcTopThick exceeds 14.5.
                    if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 5))
                    {
                        if (gv.Steel.kin == 0)
                        {
                            if (gv.AnalysisModel.rCalcTopThick > 14.5)
                            {
                                num3 = 1.4;
                                gv.Steel.rLd = num2 * num3;
                            }
                        }
                    }

                    // num6 holds the length after the 1.4 step. The 1.2 and 1.5 coating factors
                    // each replace the other against num6 rather than compounding, and the cover
                    // and spacing tests match those of the newer formula.
                    num6 = gv.Steel.rLd;
                    if ((gv.Fill.rFillDepth < 2.0 && oCulvertData.EpoxyType == BarEpoxyTypes.TopBarsOnly) || (oCulvertData.EpoxyType == BarEpoxyTypes.All))
                    {
                        if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 13))
                        {
                            gv.Steel.rLd = 1.2 * num6;
                            if (gv.Steel.k == 1)
                            {
                                if ((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) || (gv.Conc.rCoverExt - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) || (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1]) < (6.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)))
                                {
                                    gv.Steel.rLd = 1.5 * num6;
                                }
                            }

                            if ((gv.Steel.k == 3) | (gv.Steel.k == 13))
                            {
                                if (((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))) || ((gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] < (6.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)))))
                                {
                                    gv.Steel.rLd = 1.5 * num6;
                                }
                            }
                        }
                    }

                    // Caps the result at 1.7 × num2: a base of 15 with the 1.4 and 1.5 factors
                    // would give 31.5, which is cut to 25.5.
                    if (gv.Steel.rLd > (num2 * 1.7))
                    {
                        gv.Steel.rLd = num2 * 1.7;
                    }

                    // The lightweight multiplier is applied after the cap, so it can carry the
                    // length past 1.7 × num2.
                    if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                    {
                        num7 = 1.2;
                    }
                    else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                    {
                        num7 = 1.3;
                    }
                    else
                    {
                        num7 = 1.0;
                    }

                    gv.Steel.rLd *= num7;
                    // A master spacing of 6 or more reduces the length by 20 percent. The spacing
                    // is read from the list as stored, without the offset decoding used for mesh.
                    if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] >= 6.0)
                    {
                        gv.Steel.rLd = 0.8 * gv.Steel.rLd;
                    }

                    // The splice is taken from the reduced length before the 12 floor on rLd and
                    // has its own 12 floor, so an rLd of 10 gives a splice of 17 and is then
                    // raised to 12.
                    gv.Steel.rClassCSpliceLength = Math.Max(1.7 * gv.Steel.rLd, 12.0);
                    if (gv.Steel.rLd < 12.0) gv.Steel.rLd = 12.0;
                    if ((gv.Steel.k - 1) == 0)
                    {
                        oCulvertData.Mdim_2factor = gv.Steel.rLd;
                    }
                }
            }
            else
            {
                num14 = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                // A stored spacing above 100 carries an offset of 100 and marks a count of 2. That
                // count multiplies the mesh area in both smooth-mesh formulas. A spacing of
                // zero or less becomes 0.01 so the divisions stay finite, and its count of 0 makes
                // those formulas yield zero.
                if (num14 > 100.0)
                {
                    num14 -= 100.0;
                    num = 2;
                }
                else if (num14 > 0.0)
                {
                    num = 1;
                }
                else
                {
                    num14 = 0.01;
                    num = 0;
                }

                // The mesh branches below use the decoded spacing num14 wherever the bar branches
                // read the master spacing list.
                if (oCulvertData.IsSpecificationLRFD7thorLater() || oCulvertData.Specification == SpecificationTypes.AREMA2017)
                {
                    if (oCulvertData.MeshType == Renledex.Reinforcement.Mesh.MeshTypes.Welded)
                    {
                        // Welded mesh under the newer formula repeats the bar steps with
                        // MeshDiameter, and Math.Pow(num5, 0.5) is the same square root as before.
                        num8 = 2.4 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType) * num4 / Math.Pow(num5, 0.5);
                        num9 = 1.0;
                        if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 5))
                        {
                            if (gv.Steel.kin == 0)
                            {
                                if (((gv.AnalysisModel.rCalcTopThick - ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType)) - (gv.Steel.hafbar * 2.0)) - gv.Conc.rCoverTop - gv.Conc.rCoverInt > 12.0 | gv.Conc.rFc > 10000.0)
                                {
                                    num9 = 1.3;
                                }
                            }
                        }

                        num10 = 1.0;
                        if ((gv.Fill.rFillDepth < 2.0 && oCulvertData.EpoxyType == BarEpoxyTypes.TopBarsOnly) || (oCulvertData.EpoxyType == BarEpoxyTypes.All))
                        {
                            if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 13))
                            {
                                num10 = 1.2;
                                if (gv.Steel.k == 1)
                                {
                                    if (((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType)) | (gv.Conc.rCoverExt - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType))) | ((num14) < (6.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType))))
                                    {
                                        num10 = 1.5;
                                    }
                                }

                                if ((gv.Steel.k == 3) | (gv.Steel.k == 13))
                                {
                                    if (((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType))) | (num14) < (6.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType)))
                                    {
                                        num10 = 1.5;
                                    }
                                }
                            }
                        }

                        num11 = Math.Min(num10 * num9, 1.7);
                        num12 = 1.0;
                        num17 = 8.0;
                        // For mesh the cover term is rCover + 16 · A / 8, the cover plus twice the
                        // mesh area. With d = 0.25, A = 0.05 and rCover = 1, the ratio is 0.25 /
                        // 1.1 ≈ 0.227, which is clamped to 0.4.
                        num12 = (ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) / (rCover + (16.0 * ReinforcementLibrary.MeshArea(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) / num17);
                        num12 = Math.Max(((double)0.4), Math.Min(((double)1.0), num12));
                        num13 = 1.0;
                        gv.Steel.rLd = (((num8 * num11) * num12) * num13) / gv.Conc.rConcDensModFactor;
                        if (gv.Steel.rLd < 12.0) gv.Steel.rLd = 12.0;
                        gv.Steel.rClassCSpliceLength = Math.Max(1.3 * gv.Steel.rLd, 12.0);
                        if ((gv.Steel.k - 1) == 0)
                        {
                            oCulvertData.Mdim_2factor = gv.Steel.rLd;
                        }
                    }
                    else
                    {
                        // As in the older formula below, the count num scales the wire area and
                        // num14 is the divisor.
                        gv.Steel.rLd = 8.5 * ((num * ReinforcementLibrary.MeshArea(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType) / num14)) * (num4 / (gv.Conc.rConcDensModFactor * Math.Sqrt(num5)));
                        // The splice comes from the unfloored rLd but can't fall below 2 plus
                        // MaxCrossWireSpacing, nor below 6. rLd is then raised to that same 2 plus
                        // MaxCrossWireSpacing and to 6; with a cross-wire spacing of 12, both
                        // floors come to 14.
                        gv.Steel.rClassCSpliceLength = Math.Max(Math.Max(1.5 * gv.Steel.rLd, 2.0 + oCulvertData.MaxCrossWireSpacing), 6.0);
                        gv.Steel.rLdMin = 2.0 + oCulvertData.MaxCrossWireSpacing;
                        if (gv.Steel.rLd < gv.Steel.rLdMin) gv.Steel.rLd = gv.Steel.rLdMin;
                        if (gv.Steel.rLd < 6.0) gv.Steel.rLd = 6.0;
                        if ((gv.Steel.k - 1) == 0)
                        {
                            oCulvertData.Mdim_2factor = gv.Steel.rLd;
                        }
                    }
                }
                else
                {
                    if (oCulvertData.MeshType == Renledex.Reinforcement.Mesh.MeshTypes.Welded)
                    {
                        // Older welded mesh has a base of 0.95 · d · fy / √f'c. It then takes the
                        // same 1.4, coating, 1.7 cap, lightweight and spacing steps as older bars,
                        // with num14 in place of the list spacing.
                        gv.Steel.rLd = (0.95 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType)) * num4 / Math.Sqrt(num5);
                        num2 = gv.Steel.rLd;
                        if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 5))
                        {
                            if (gv.Steel.kin == 0)
                            {
                                if (gv.AnalysisModel.rCalcTopThick > 14.5)
                                {
                                    num3 = 1.4;
                                    gv.Steel.rLd = num2 * num3;
                                }
                            }
                        }

                        num6 = gv.Steel.rLd;
                        if ((gv.Fill.rFillDepth < 2.0 && oCulvertData.EpoxyType == BarEpoxyTypes.TopBarsOnly) || (oCulvertData.EpoxyType == BarEpoxyTypes.All))
                        {
                            if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 13))
                            {
                                gv.Steel.rLd = 1.2 * num6;
                                if (gv.Steel.k == 1)
                                {
                                    if ((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) || (gv.Conc.rCoverExt - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) || (num14) < (6.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)))
                                    {
                                        gv.Steel.rLd = 1.5 * num6;
                                    }
                                }

                                if ((gv.Steel.k == 3) | (gv.Steel.k == 13))
                                {
                                    if (((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))) || ((num14) < (6.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))))
                                    {
                                        gv.Steel.rLd = 1.5 * num6;
                                    }
                                }
                            }
                        }

                        if (gv.Steel.rLd > (num2 * 1.7))
                        {
                            gv.Steel.rLd = num2 * 1.7;
                        }

                        if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                        {
                            num7 = 1.2;
                        }
                        else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                        {
                            num7 = 1.3;
                        }
                        else
                        {
                            num7 = 1.0;
                        }

                        gv.Steel.rLd *= num7;
                        if (num14 >= 6.0)
                        {
                            gv.Steel.rLd = 0.8 * gv.Steel.rLd;
                        }

                        gv.Steel.rClassCSpliceLength = Math.Max(1.7 * gv.Steel.rLd, 12.0);
                        if (gv.Steel.rLd < 12.0) gv.Steel.rLd = 12.0;
                        if ((gv.Steel.k - 1) == 0)
                        {
                            oCulvertData.Mdim_2factor = gv.Steel.rLd;
                        }
                    }
                    else
                    {
                        // Older non-welded mesh uses 8.5 · (count · A / spacing) · fy / √f'c with
                        // a floor of 6. With count 1, A = 0.1, spacing 6, fy = 60 and f'c = 4,
                        // this is 8.5 × 0.0167 × 30 ≈ 4.25, raised to 6. A count of 0 yields 0,
                        // which the floor also lifts to 6.
                        gv.Steel.rLdMin = 6.0;
                        gv.Steel.rLd = 8.5 * ((num * ReinforcementLibrary.MeshArea(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) / num14) * (num4 / Math.Sqrt(num5));
                        if (gv.Steel.rLd < gv.Steel.rLdMin) gv.Steel.rLd = gv.Steel.rLdMin;
                        if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                        {
                            num7 = 1.2;
                        }
                        else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                        {
                            num7 = 1.3;
                        }
                        else
                        {
                            num7 = 1.0;
                        }

                        // The lightweight multiplier applies after the first floor, then the
                        // splice is 1.5 × rLd with a floor of 6; in the example that is 1.5 × 6 =
                        // 9.
                        gv.Steel.rLd *= num7;
                        gv.Steel.rClassCSpliceLength = Math.Max((double)(1.5 * gv.Steel.rLd), (double)6.0);
                        if (gv.Steel.rLd < 6.0) gv.Steel.rLd = 6.0;
                        if ((gv.Steel.k - 1) == 0)
                        {
                            oCulvertData.Mdim_2factor = gv.Steel.rLd;
                        }
                    }
                }
            }

            // Reached from every branch of this routine, it saves this position's splice length at
            // index k - 1 of the per-position array.
            gv.Steel.rClassCSpliceLengths[gv.Steel.k - 1] = gv.Steel.rClassCSpliceLength;
        }

        /// <summary>Calculate development length(Standard Specifications)</summary>
        private static void Standard(CulvertProject oCulvertData, ref GlobalVariables gv)
        {
            // Works in psi: rFyRebar is used as stored, and the square root of f'c is read from
            // gv.Conc.rFcSqrt rather than computed. The steps mirror the older LRFD formulas with
            // different constants, a 1.15 coating factor, and 1.18 or 1.33 lightweight multipliers
            // applied before the top-thickness step.
            int kfrommesh;
            double num4;
            double num5;
            double num6;
            double num7;
            double num8;
            string specType = oCulvertData.Reinforcement.SpecType;
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                // rLd = 0.04 · A · fy / √f'c, raised to 0.0004 · d · fy. With A = 0.31, d = 0.625,
                // fy = 60000 and √f'c = 63.25, that is 0.04 × 0.31 × 60000 / 63.25 ≈ 11.76 against
                // a minimum of 15, so rLd = 15.
                gv.Steel.rLd = 0.04 * ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType) * gv.Steel.rFyRebar / gv.Conc.rFcSqrt;
                gv.Steel.rLdMin = 0.0004 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType) * gv.Steel.rFyRebar;
                if (gv.Steel.rLd < gv.Steel.rLdMin) gv.Steel.rLd = gv.Steel.rLdMin;
                if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                {
                    num8 = 1.18;
                }
                else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                {
                    num8 = 1.33;
                }
                else
                {
                    num8 = 1.0;
                }

                gv.Steel.rLd *= num8;
                // num5 is taken after the lightweight multiplier, so the 1.7 cap below includes
                // it, unlike the older LRFD bar path, where the cap comes before the lightweight
                // step.
                num5 = gv.Steel.rLd;
                if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 5))
                {
                    if (gv.Steel.kin == 0)
                    {
                        if (gv.AnalysisModel.rCalcTopThick > 14.5)
                        {
                            num4 = 1.4;
                            gv.Steel.rLd = num5 * num4;
                        }
                    }
                }

                num6 = gv.Steel.rLd;
                // Coating uses 1.15, or 1.5 when a cover or spacing test fails; each replaces the
                // other against num6 rather than compounding.
                if ((gv.Fill.rFillDepth < 2.0 && oCulvertData.EpoxyType == BarEpoxyTypes.TopBarsOnly) || (oCulvertData.EpoxyType == BarEpoxyTypes.All))
                {
                    if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 13))
                    {
                        gv.Steel.rLd = 1.15 * num6;
                        if (gv.Steel.k == 1)
                        {
                            if ((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) || (gv.Conc.rCoverExt - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) || (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1]) < (6.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)))
                            {
                                gv.Steel.rLd = 1.5 * num6;
                            }
                        }

                        if ((gv.Steel.k == 3) | (gv.Steel.k == 13))
                        {
                            if (((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))) || ((gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] < (6.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)))))
                            {
                                gv.Steel.rLd = 1.5 * num6;
                            }
                        }
                    }
                }

                // With num5 = 15, the 1.4 and 1.5 steps give 31.5, capped to 25.5, and a spacing
                // of 6 or more then reduces this to 20.4.
                if (gv.Steel.rLd > (num5 * 1.7))
                {
                    gv.Steel.rLd = num5 * 1.7;
                }

                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] >= 6.0)
                {
                    gv.Steel.rLd = 0.8 * gv.Steel.rLd;
                }

                // The splice comes from the reduced length before the 12 floor: 1.7 × 20.4 = 34.68
                // in the running example.
                gv.Steel.rClassCSpliceLength = Math.Max(1.7 * gv.Steel.rLd, 12.0);
                if (gv.Steel.rLd < 12.0) gv.Steel.rLd = 12.0;
                if ((gv.Steel.k - 1) == 0)
                {
                    // For bars at k = 1, Mdim_2factor takes the larger of the splice and
                    // development lengths.
                    oCulvertData.Mdim_2factor = Math.Max(gv.Steel.rClassCSpliceLength, gv.Steel.rLd);
                }
            }
            else
            {
                // A stored spacing above 100 loses the offset and gives kfrommesh = 2, a positive
                // value gives 1, and zero or less becomes 0.01 with kfrommesh = 0, which zeroes
                // the non-welded formula.
                num7 = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                if (num7 > 100.0)
                {
                    num7 -= 100.0;
                    kfrommesh = 2;
                }
                else if (num7 > 0.0)
                {
                    kfrommesh = 1;
                }
                else
                {
                    num7 = 0.01;
                    kfrommesh = 0;
                }

                if (oCulvertData.MeshType == Renledex.Reinforcement.Mesh.MeshTypes.Welded)
                {
                    // Welded mesh has a base of 0.03 · d · fy / √f'c, and the bar steps are then
                    // repeated with MeshDiameter and the decoded spacing num7.
                    gv.Steel.rLd = (0.03 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType)) * gv.Steel.rFyRebar / gv.Conc.rFcSqrt;
                    if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                    {
                        num8 = 1.18;
                    }
                    else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                    {
                        num8 = 1.33;
                    }
                    else
                    {
                        num8 = 1.0;
                    }

                    gv.Steel.rLd *= num8;
                    num5 = gv.Steel.rLd;
                    if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 5))
                    {
                        if (gv.Steel.kin == 0)
                        {
                            if (gv.AnalysisModel.rCalcTopThick > 14.5)
                            {
                                num4 = 1.4;
                                gv.Steel.rLd = num5 * num4;
                            }
                        }
                    }

                    num6 = gv.Steel.rLd;
                    if ((gv.Fill.rFillDepth < 2.0 && oCulvertData.EpoxyType == BarEpoxyTypes.TopBarsOnly) || (oCulvertData.EpoxyType == BarEpoxyTypes.All))
                    {
                        if ((gv.Steel.k == 1) | (gv.Steel.k == 3) | (gv.Steel.k == 13))
                        {
                            gv.Steel.rLd = 1.15 * num6;
                            if (gv.Steel.k == 1)
                            {
                                if ((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) || (gv.Conc.rCoverExt - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) || (num7) < (6.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)))
                                {
                                    gv.Steel.rLd = 1.5 * num6;
                                }
                            }

                            if ((gv.Steel.k == 3) | (gv.Steel.k == 13))
                            {
                                if (((gv.Conc.rCoverTop - gv.Steel.hafbar) < (3.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))) || (num7 < (6.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType))))
                                {
                                    gv.Steel.rLd = 1.5 * num6;
                                }
                            }
                        }
                    }

                    if (gv.Steel.rLd > (num5 * 1.7))
                    {
                        gv.Steel.rLd = num5 * 1.7;
                    }

                    if (num7 >= 6.0)
                    {
                        gv.Steel.rLd = 0.8 * gv.Steel.rLd;
                    }

                    gv.Steel.rClassCSpliceLength = Math.Max(1.7 * gv.Steel.rLd, 12.0);
                    if (gv.Steel.rLd < 12.0) gv.Steel.rLd = 12.0;
                    if ((gv.Steel.k - 1) == 0)
                    {
                        // Unlike the bar path, welded mesh at k = 1 stores only the development
                        // length.
                        oCulvertData.Mdim_2factor = gv.Steel.rLd;
                    }
                }
                else
                {
                    gv.Steel.rLdMin = 6.0;
                    // Non-welded mesh uses 0.27 · (kfrommesh · A / spacing) · fy / √f'c, floored
                    // at 6. With a stored spacing of 106 (decoded to 6, kfrommesh 2), A = 0.1, fy
                    // = 60000 and √f'c = 63.25, this is 0.27 × 0.0333 × 948.6 ≈ 8.54.
                    gv.Steel.rLd = 0.27 * ((kfrommesh * ReinforcementLibrary.MeshArea(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], specType)) / num7) * (gv.Steel.rFyRebar / gv.Conc.rFcSqrt);
                    if (gv.Steel.rLd < gv.Steel.rLdMin) gv.Steel.rLd = gv.Steel.rLdMin;
                    if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                    {
                        num8 = 1.18;
                    }
                    else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                    {
                        num8 = 1.33;
                    }
                    else
                    {
                        num8 = 1.0;
                    }

                    gv.Steel.rLd *= num8;
                    // The splice is 1.5 × rLd after the lightweight multiplier, floored at 6, so
                    // the 8.54 above gives 12.81 for normal-density concrete.
                    gv.Steel.rClassCSpliceLength = Math.Max((double)(1.5 * gv.Steel.rLd), (double)6.0);
                    if (gv.Steel.rLd < 6.0) gv.Steel.rLd = 6.0;
                    if ((gv.Steel.k - 1) == 0)
                    {
                        oCulvertData.Mdim_2factor = gv.Steel.rLd;
                    }
                }
            }
        }
    }
}
