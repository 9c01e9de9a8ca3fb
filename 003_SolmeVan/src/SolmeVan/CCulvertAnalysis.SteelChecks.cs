/*
 * Checks reinforcing steel for box-culvert member sections. It finds the service rebar stress with
 * a Newton solve for the neutral axis, gathers per-foot steel areas and minimum longitudinal
 * (temperature) steel, raises steel to the cracking-moment minimum, magnifies wall moments for
 * slenderness and builds a CHBDC axial-moment capacity. The methods share state through `gv`
 * rather than return values. `CalculateRebarStress` is the only method here that writes
 * `rMemberThick` and `rDs`, which `CheckMinSteelLFD`, `CheckMinSteelSLD`, `CheckSlenderness` and
 * `ComputeAllowableMomentCHBDC` read. `CheckMinSteelLFD` sets `gv.Steel.rAs` and then calls a
 * spec-specific allowable-moment routine, whose `gv.Results` outputs it copies into the
 * per-section arrays indexed by `IndexIntoCriticalSectionArray`.
 */
using System;
using Renledex;

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        /// <summary>
        /// Computes the service stress in the tension steel, `gv.Steel.rFss`, for one section from
        /// thickness `xdt`, axial force `xdp`, moment `xdm`, cover `xdd` and steel area `xas`.
        /// `rFss` stays 0 unless the stress check at `X5` comes out positive. It also leaves
        /// `rDesignMoment`, `rCorrAxialForce`, `rMemberThick`, `rDs` and `rFcDesign` in `gv` for
        /// later methods.
        /// </summary>
        private void CalculateRebarStress(CulvertProject oCulvertData, bool bCHBDCCheck, double xdt, double xdp, double xdm, double xdd, double xas)
        {
            gv.Steel.rFss = 0.0;
            // The moment is scaled by 12000 (12 times 1000) and made positive, except when
            // `gv.Steel.k` is 3, 6 or 8, where its sign is kept.
            gv.Results.rDesignMoment = Math.Abs(xdm * 12000.0);
            if (gv.Steel.k == 3 || gv.Steel.k == 6 || gv.Steel.k == 8)
            {
                gv.Results.rDesignMoment = xdm * 12000.0;
            }
            // The axial force is negated and scaled by 1000, so a negative `xdp` becomes a
            // positive `rCorrAxialForce`.
            gv.Results.rCorrAxialForce = -(xdp * 1000.0);
            gv.AnalysisModel.rMemberThick = xdt;
            // Effective depth is thickness minus `xdd` minus half the bar diameter. For example, t
            // = 12, xdd = 2 and bdi = 0.75 give rDs = 9.625.
            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - xdd - gv.Steel.bdi * 0.5;
            // With the CHBDC check, the moment from the analysis is replaced by a cracking moment:
            // the clause value for the concrete density class, converted to psi, times the section
            // modulus 12·t²/6 of a 12-inch strip.
            if (bCHBDCCheck)
            {
                double X;
                if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                {
                    X = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1((gv.Conc.rFc).PSI_MPA(), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.SemiLowDensity);
                }
                else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                {
                    X = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1((gv.Conc.rFc).PSI_MPA(), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.LowDensity);
                }
                else
                {
                    X = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1((gv.Conc.rFc).PSI_MPA(), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.NormalDensity);
                }
                // For t = 10 the section modulus is 12·100/6 = 200, so the moment becomes 200
                // times the converted stress.
                gv.Results.rDesignMoment = X.MPA_PSI() * 12.0 * gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick / 6.0;
            }

            // `X2` = t³ is the moment of inertia of a 12-wide strip (12·t³/12), `X3` is its area
            // and `X4` is the average axial stress P/A.
            double X2 = gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick;
            double X3 = 12.0 * gv.AnalysisModel.rMemberThick;
            double X4 = gv.Results.rCorrAxialForce / X3;
            // Extreme-fibre concrete stress is P/A + M·(t/2)/I. For example, t = 10, P = 6000 and
            // M = 60000 give 50 + 300 = 350.
            gv.CriticleSec.rFcDesign = X4 + gv.AnalysisModel.rMemberThick * gv.Results.rDesignMoment / X2 / 2.0;
            // Only a positive result, where the bending term at depth rDs/2 exceeds the average
            // axial stress, goes on to the cracked-section solution. Otherwise `rFss` stays 0.
            double X5 = gv.AnalysisModel.rDs * gv.Results.rDesignMoment / 2.0 / X2 - X4;
            if (X5 > 0.0)
            {
                // `X6` moves the moment to the tension-steel level by adding P times the distance
                // from mid-depth to the steel, rDs − t/2.
                double X6 = gv.Results.rDesignMoment + gv.Results.rCorrAxialForce * (gv.AnalysisModel.rDs - gv.AnalysisModel.rMemberThick / 2.0);
                // `x4` is the steel ratio per inch of width, As/(12·rDs).
                double x4 = xas / 12.0 / gv.AnalysisModel.rDs;
                // `c1` and `c2` are class fields, not locals, so these coefficients stay set after
                // the call. Together with `num` they define the cubic c1·x³ + c2·x² + num·x − num
                // = 0, and `num3`, `num4` and `num5` are the coefficients of its derivative.
                c1 = gv.Results.rCorrAxialForce * gv.AnalysisModel.rDs;
                c2 = 3.0 * X6 - 3.0 * gv.Results.rCorrAxialForce * gv.AnalysisModel.rDs;
                double num = 6.0 * gv.Conc.rModularRatio * X6 * x4;
                double num2 = -num;
                double num3 = 3.0 * c1;
                double num4 = 2.0 * c2;
                double num5 = num;
                int num6 = 0;
                // Newton's method starts from 0.2 times rDs.
                gv.Steel.x1 = 0.2 * gv.AnalysisModel.rDs;
                // The loop stops when a step changes x by 0.01 or less, or after 10 steps. After
                // 10 steps `x2` holds the last unconverged iterate. A zero derivative makes the
                // step infinite or NaN, and that value flows into `cj` and `rFss`.
                while (true)
                {
                    num6++;
                    double num7 = gv.Steel.x1 * gv.Steel.x1;
                    double num8 = num7 * gv.Steel.x1;
                    double num9 = c1 * num8 + c2 * num7 + num * gv.Steel.x1 + num2;
                    double num10 = num3 * num7 + num4 * gv.Steel.x1 + num5;
                    gv.Steel.x2 = gv.Steel.x1 - num9 / num10;
                    if (Math.Abs(gv.Steel.x2 - gv.Steel.x1) <= 0.01)
                    {
                        break;
                    }
                    else if (num6 >= 10)
                    {
                        break;
                    }
                    else
                    {
                        gv.Steel.x1 = gv.Steel.x2;
                    }
                }
                // `cj` is the lever-arm factor j = 1 − k/3, with k taken as the converged `x2`.
                gv.AnalysisModel.cj = 1.0 - gv.Steel.x2 / 3.0;
                // fs = n·(1/k − 1)·2·X6 / (12·ds²·k·j). For example, n = 8, k = 0.3, j = 0.9, X6 =
                // 120000 and ds = 9 give 4,480,000 / 262.44 ≈ 17,071.
                gv.Steel.rFss = gv.Conc.rModularRatio * (1.0 / gv.Steel.x2 - 1.0) * 2.0 * X6 / (12.0 * gv.AnalysisModel.rDs * gv.AnalysisModel.rDs * gv.Steel.x2 * gv.AnalysisModel.cj);
            }
        }

        /// <summary>
        /// Collects the per-foot steel area of every critical section into
        /// `gv.Steel.rSteelAreaPerFt`. It first fills a local 28-slot buffer through the helper for
        /// each member kind, then copies it section by section.
        /// </summary>
        private void CalculateSteelAreaPerFt(CulvertProject oCulvertData)
        {
            // The buffer is zero-initialised, and every index from `IndexIntoCriticalSectionArray`
            // must be below 28.
            double[] array = new double[28];
            for (int num = 1; num <= 7; num++)
            {
                // Members that `ValidCurrentMember` rejects for this box count and design type get
                // no helper call.
                if (!ValidCurrentMember(num, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                {
                    continue;
                }
                if (num == 1)
                {
                    Critical_Sections.SteelAreaPerFoot.ExteriorWalls(oCulvertData, gv, ref array, num);
                }
                if (num == 2)
                {
                    Critical_Sections.SteelAreaPerFoot.ExteriorTopSlabs(oCulvertData, gv, ref array, num);
                }
                // Members 3 and 6 share the interior-wall helper, which receives the member number
                // to tell them apart.
                if (num == 3 || num == 6)
                {
                    Critical_Sections.SteelAreaPerFoot.InteriorWalls(oCulvertData, gv, ref array, num);
                }
                if (num == 4)
                {
                    Critical_Sections.SteelAreaPerFoot.ExteriorBottomSlabs(oCulvertData, gv, ref array, num);
                }
                if (num == 5)
                {
                    Critical_Sections.SteelAreaPerFoot.InteriorTopSlabs(oCulvertData, gv, ref array, num);
                }
                if (num == 7)
                {
                    Critical_Sections.SteelAreaPerFoot.InteriorBottomSlabs(oCulvertData, gv, ref array, num);
                }
            }
            // The copy loop covers all seven members without the validity check. A skipped
            // member's sections therefore receive whatever the buffer holds, which is zero unless
            // a helper wrote that slot.
            for (int i = 1; i <= 7; i++)
            {
                int num2 = NumberOfCriticalSections(i);
                for (int j = 1; j <= num2; j++)
                {
                    int num3 = IndexIntoCriticalSectionArray(i, j);
                    gv.Steel.rSteelAreaPerFt[num3] = array[num3];
                }
            }
        }

        /// <summary>
        /// Returns four minimum longitudinal steel areas per foot, ordered exterior wall, interior
        /// wall, top slab, bottom slab as mapped into `rThickMax`. It writes
        /// `gv.AnalysisModel.rThickMax` as a side effect.
        /// </summary>
        private double[] CalculateTemperatureSteel(CulvertProject oCulvertData)
        {
            double[] array = new double[4];
            if (oCulvertData.UseIndivMemberThicknessForMinSteel)
            {
                gv.AnalysisModel.rThickMax[0] = gv.AnalysisModel.rCalcExtThick;
                gv.AnalysisModel.rThickMax[1] = gv.AnalysisModel.rCalcIntThick;
                gv.AnalysisModel.rThickMax[2] = gv.AnalysisModel.rCalcTopThick;
                gv.AnalysisModel.rThickMax[3] = gv.AnalysisModel.rCalcBotThick;
            }
            else
            {
                // One governing thickness is used for all four members. Interior thickness counts
                // only with more than one box, and bottom thickness only with a full bottom slab.
                // For example, top 10, exterior 12 and interior 14 with one box give 12.
                double num = Math.Max(gv.AnalysisModel.rCalcTopThick, gv.AnalysisModel.rCalcExtThick);
                if (oCulvertData.NumberOfBoxes > 1)
                {
                    num = Math.Max(num, gv.AnalysisModel.rCalcIntThick);
                }
                if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                {
                    num = Math.Max(num, gv.AnalysisModel.rCalcBotThick);
                }
                for (int i = 0; i < 4; i++)
                {
                    gv.AnalysisModel.rThickMax[i] = num;
                }
            }
            // `X`, `X2` and `X3` receive the table outputs in the CHBDC branch. `X` is also reused
            // as scratch in the last branch.
            double X = default(double);
            double X2 = default(double);
            double X3 = default(double);
            for (int j = 0; j < 4; j++)
            {
                // `num2` does not depend on `j`, so every pass computes the same width.
                double num2 = MinimumWidth(oCulvertData.NumberOfBoxes, oCulvertData.ClearSpan);
                if (oCulvertData.IsSpecificationAREMA())
                {
                    // For AREMA the steel ratio is 0.004 up to 10 of fill, rises linearly to 0.01
                    // at 100, and is multiplied by 12·t. For example, fill 55 and t = 12 give
                    // 0.007·144 = 1.008, which the 0.25 floor leaves unchanged and the halving
                    // turns into 0.504.
                    if (gv.Fill.rFillDepth <= 10.0)
                    {
                        array[j] = 0.004 * gv.AnalysisModel.rThickMax[j] * 12.0;
                    }
                    else if (gv.Fill.rFillDepth <= 100.0)
                    {
                        array[j] = (0.004 + 0.006 * ((gv.Fill.rFillDepth - 10.0) / 90.0)) * gv.AnalysisModel.rThickMax[j] * 12.0;
                    }
                    else
                    {
                        array[j] = 0.01 * gv.AnalysisModel.rThickMax[j] * 12.0;
                    }
                    array[j] = Math.Max(array[j], 0.25);
                    // In this branch the halving applies regardless of
                    // `DistributeMinReinfPerFace`.
                    array[j] /= 2.0;
                }
                else if (oCulvertData.IsSpecificationCHBDC())
                {
                    if (oCulvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec)
                    {
                        // Fabrication type 1 is used whenever `CulvertType` is nonzero. Fill and
                        // centreline length are converted from feet to metres, and the table areas
                        // from mm² to in². Dividing by 3.281, the feet per metre, turns a
                        // per-metre area into a per-foot one.
                        Renledex.DesignCodes.CHBDC_CSA_S6_06.Table_7_18((Renledex.DesignCodes.CHBDC_CSA_S6_06.FabricationTypesBoxSection)((oCulvertData.CulvertType != 0) ? 1 : 0), oCulvertData.FillDepth.FT_M(), gv.AnalysisModel.rCLLength.FT_M(), out X, out X2, out X3);
                        array[j] = Math.Max(X.MM2_IN2() / 3.281, X2.MM2_IN2() / 3.281);
                        // The clause is evaluated for a 12-inch (converted to mm) strip of the
                        // member's thickness, and the larger of the table and clause values is
                        // kept.
                        double num3 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_7_8_11_1(12.0.IN_MM(), gv.AnalysisModel.rThickMax[j].IN_MM()).MM2_IN2();
                        array[j] = Math.Max(array[j], num3);
                    }
                    else if (oCulvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage)
                    {
                        // For the percentage method only the clause value is used, halved unless
                        // reinforcement is distributed per face.
                        array[j] = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_7_8_11_1(12.0.IN_MM(), gv.AnalysisModel.rThickMax[j].IN_MM()).MM2_IN2();
                        if (!oCulvertData.DistributeMinReinfPerFace)
                        {
                            array[j] /= 2.0;
                        }
                    }
                    else
                    {
                        Renledex.DesignCodes.CHBDC_CSA_S6_06.Table_7_18((Renledex.DesignCodes.CHBDC_CSA_S6_06.FabricationTypesBoxSection)((oCulvertData.CulvertType != 0) ? 1 : 0), oCulvertData.FillDepth.FT_M(), gv.AnalysisModel.rCLLength.FT_M(), out X, out X2, out X3);
                        array[j] = Math.Max(X.MM2_IN2() / 3.281, X2.MM2_IN2() / 3.281);
                    }
                }
                else if (oCulvertData.IsSpecificationSTND())
                {
                    if (oCulvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec)
                    {
                        // STND with the spec method: cast-in-place gets a flat 0.125. Otherwise
                        // the area is 0.002·12·t, halved unless distributed per face. With a full
                        // bottom slab it is also floored at 0.125 when `rCLLength` exceeds 16. For
                        // example, t = 8 gives 0.192, halved to 0.096, then raised to 0.125 if
                        // long.
                        if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
                        {
                            array[j] = 0.125;
                        }
                        else if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                        {
                            array[j] = 0.002 * gv.AnalysisModel.rThickMax[j] * 12.0;
                            if (!oCulvertData.DistributeMinReinfPerFace)
                            {
                                array[j] /= 2.0;
                            }
                            if (gv.AnalysisModel.rCLLength > 16.0)
                            {
                                array[j] = Math.Max(array[j], 0.125);
                            }
                        }
                        else
                        {
                            array[j] = 0.002 * gv.AnalysisModel.rThickMax[j] * 12.0;
                            if (!oCulvertData.DistributeMinReinfPerFace)
                            {
                                array[j] /= 2.0;
                            }
                        }
                    }
                    else if (oCulvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage)
                    {
                        array[j] = 0.002 * gv.AnalysisModel.rThickMax[j] * 12.0;
                        if (!oCulvertData.DistributeMinReinfPerFace)
                        {
                            array[j] /= 2.0;
                        }
                    }
                    else
                    {
                        array[j] = 0.125;
                    }
                }
                else
                {
                    // In all remaining specifications the width-based formula 1.3·b·h / (2·(b +
                    // h)·fy), clamped to [0.11, 0.6], recurs. For example, width 120, t = 12 and
                    // SteelYield 60 give 1872/15840 ≈ 0.118.
                    if (oCulvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec)
                    {
                        if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
                        {
                            array[j] = 1.3 * num2 * gv.AnalysisModel.rThickMax[j] / (2.0 * (num2 + gv.AnalysisModel.rThickMax[j]) * oCulvertData.SteelYield);
                            array[j] = Math.Max(array[j], 0.11);
                            array[j] = Math.Min(array[j], 0.6);
                        }
                        else if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                        {
                            array[j] = 0.002 * gv.AnalysisModel.rThickMax[j] * 12.0;
                            if (!oCulvertData.DistributeMinReinfPerFace)
                            {
                                array[j] /= 2.0;
                            }
                            // Only the LRFD 2013 Interims specification adds a 0.06 floor here.
                            if (oCulvertData.Specification == SpecificationTypes.LRFD2013Interims)
                            {
                                array[j] = Math.Max(array[j], 0.06);
                            }
                            if (gv.AnalysisModel.rCLLength > 16.0)
                            {
                                X = 1.3 * num2 * gv.AnalysisModel.rThickMax[j] / (2.0 * (num2 + gv.AnalysisModel.rThickMax[j]) * oCulvertData.SteelYield);
                                X = Math.Max(X, 0.11);
                                X = Math.Min(X, 0.6);
                                array[j] = Math.Max(array[j], X);
                            }
                        }
                        else
                        {
                            array[j] = 0.002 * gv.AnalysisModel.rThickMax[j] * 12.0;
                            if (!oCulvertData.DistributeMinReinfPerFace)
                            {
                                array[j] /= 2.0;
                            }
                            X = 1.3 * num2 * gv.AnalysisModel.rThickMax[j] / (2.0 * (num2 + gv.AnalysisModel.rThickMax[j]) * oCulvertData.SteelYield);
                            X = Math.Max(X, 0.11);
                            X = Math.Min(X, 0.6);
                            array[j] = Math.Max(array[j], X);
                        }
                    }
                    else if (oCulvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage)
                    {
                        array[j] = 0.002 * gv.AnalysisModel.rThickMax[j] * 12.0;
                        if (!oCulvertData.DistributeMinReinfPerFace)
                        {
                            array[j] /= 2.0;
                        }
                    }
                    else
                    {
                        array[j] = 1.3 * num2 * gv.AnalysisModel.rThickMax[j] / (2.0 * (num2 + gv.AnalysisModel.rThickMax[j]) * oCulvertData.SteelYield);
                        array[j] = Math.Max(array[j], 0.11);
                        array[j] = Math.Min(array[j], 0.6);
                    }
                }
            }
            return array;
        }

        /// <summary>
        /// Raises the steel at one critical section to cover the cracking moment. It computes the
        /// cracking moment, converts it to a required area, chooses `rAs`, runs the spec-specific
        /// capacity routine, and stores all results under the section index.
        /// </summary>
        private void CheckMinSteelLFD(CulvertProject oCulvertData, int iCurrMem, int iCritSec)
        {
            double x;
            int num = IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
            // `num2` is the gross area of a 12-inch strip for the member's own thickness. Top-slab
            // thickness is the fallback for member numbers outside 1–7.
            double num2 = 12.0 * gv.AnalysisModel.rCalcTopThick;
            if (iCurrMem == 1)
            {
                num2 = 12.0 * gv.AnalysisModel.rCalcExtThick;
            }
            else if (iCurrMem == 2 || iCurrMem == 5)
            {
                num2 = 12.0 * gv.AnalysisModel.rCalcTopThick;
            }
            else if (iCurrMem == 3 || iCurrMem == 6)
            {
                num2 = 12.0 * gv.AnalysisModel.rCalcIntThick;
            }
            else if (iCurrMem == 4 || iCurrMem == 7)
            {
                num2 = 12.0 * gv.AnalysisModel.rCalcBotThick;
            }
            gv.Steel.rAs = gv.Steel.rSteelAreaPerFt[num];
            if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA() || oCulvertData.IsSpecificationCHBDC())
            {
                if (oCulvertData.IsSpecificationCHBDC())
                {
                    if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                    {
                        x = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1((gv.Conc.rFc).PSI_MPA(), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.SemiLowDensity);
                    }
                    else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                    {
                        x = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1((gv.Conc.rFc).PSI_MPA(), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.LowDensity);
                    }
                    else
                    {
                        x = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_4_1_8_1((gv.Conc.rFc).PSI_MPA(), Renledex.DesignCodes.CHBDC_CSA_S6_06.ConcreteTypes.NormalDensity);
                    }
                    // The clause value is converted from MPa to psi by the factor 145.
                    x *= 145.0;
                }
                else
                {
                    if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                    {
                        // For the other non-LRFD specs the rupture modulus is 6.3, 5.5 or 7.5
                        // times √f'c by concrete type.
                        x = 6.3 * gv.Conc.rFcSqrt;
                    }
                    else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                    {
                        x = 5.5 * gv.Conc.rFcSqrt;
                    }
                    else
                    {
                        x = 7.5 * gv.Conc.rFcSqrt;
                    }
                }
                // Mcr = 1.2·fr·S with S = 12·t²/6 = 2·t², divided by 12000 to undo the scaling
                // used for moments. For example, fr = 474 and t = 10 give 1.2·474·200/12000 =
                // 9.48.
                gv.Results.rMcrk = 1.2 * x * 2.0 * gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick / 12000.0;
            }
            else
            {
                if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                {
                    // For LRFD the rupture modulus uses the project factors on √(f'c/1000), scaled
                    // back by 1000.
                    x = oCulvertData.SandLtWtFrFactor * Math.Sqrt(gv.Conc.rFc / 1000.0) * 1000.0;
                }
                else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                {
                    x = oCulvertData.AllLtWtFrFactor * Math.Sqrt(gv.Conc.rFc / 1000.0) * 1000.0;
                }
                else
                {
                    if (oCulvertData.IsSpecificationLRFD5th())
                    {
                        x = oCulvertData.FrFactor2 * Math.Sqrt(gv.Conc.rFc / 1000.0) * 1000.0;
                    }
                    else
                    {
                        x = oCulvertData.FrFactor1 * gv.Conc.rConcDensModFactor * Math.Sqrt(gv.Conc.rFc / 1000.0) * 1000.0;
                    }
                }
                if (oCulvertData.IsSpecificationLRFD5th())
                {
                    gv.Results.rMcrk = 1.2 * x * 2.0 * gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick / 12000.0;
                }
                else
                {
                    // For LRFD other than 5th, the product `GetGammaFactor3()`·`GammaFactor1`
                    // replaces the fixed 1.2.
                    gv.Results.rMcrk = oCulvertData.GetGammaFactor3() * oCulvertData.GammaFactor1 * x * 2.0 * gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick / 12000.0;
                }
            }
            gv.Results.rMcr[num] = gv.Results.rMcrk;
            // The cracking moment becomes a flexural resistance coefficient, Mcr·1000/(φ·ds²). It
            // is capped just below 0.425·f'c to keep the square-root argument in check.
            double rMo = gv.Results.rMcrk / gv.AnalysisModel.rPhiMoment / gv.AnalysisModel.rDs / gv.AnalysisModel.rDs * 1000.0;
            double num3 = 0.425 * gv.Conc.rFc;
            if (rMo > num3)
            {
                rMo = num3 * 0.999;
            }
            double num4;
            // The ratio comes from ρ = α1·f'c/fy·(1 − √(1 − 2R/(α1·f'c))). A negative argument
            // falls back to the value with the root term taken as zero.
            if (1.0 - 2.0 * rMo / (gv.Conc.rAlpha1 * gv.Conc.rFc) < 0.0)
            {
                num4 = gv.Conc.rAlpha1 * gv.Conc.rFc / gv.Steel.rFyRebar;
            }
            else
            {
                num4 = gv.Conc.rAlpha1 * gv.Conc.rFc / gv.Steel.rFyRebar * (1.0 - Math.Sqrt(1.0 - 2.0 * rMo / (gv.Conc.rAlpha1 * gv.Conc.rFc)));
            }
            // The ratio times 12·ds gives the area per foot needed to reach the cracking moment,
            // which is kept in `rAsMcr`.
            gv.Steel.x1 = num4 * 12.0 * gv.AnalysisModel.rDs;
            gv.Steel.rAsMcr[num] = gv.Steel.x1;
            // If the provided area meets the cracking requirement it is kept. Otherwise the
            // required area is used when it does not exceed `rAsMinAlt`, else max(rAs, rAsMinAlt).
            // For example, rAs 0.3, x1 0.5 and rAsMinAlt 0.4 give 0.4.
            if (gv.Steel.rAs < gv.Steel.x1)
            {
                if (gv.Steel.x1 <= gv.Steel.rAsMinAlt)
                {
                    gv.Steel.as1 = gv.Steel.x1;
                }
                if (gv.Steel.x1 > gv.Steel.rAsMinAlt)
                {
                    gv.Steel.as1 = Math.Max(gv.Steel.rAs, gv.Steel.rAsMinAlt);
                }
            }
            if (gv.Steel.rAs >= gv.Steel.x1)
            {
                gv.Steel.as1 = gv.Steel.rAs;
            }
            gv.Steel.rAs = gv.Steel.as1;
            // For member 1, section 2 with negative `fmonly`, the area is forced to 0.2, and both
            // `fmonly` and the stored applied moment are zeroed.
            if (iCurrMem == 1 && iCritSec == 2 && gv.Results.fmonly < 0.0)
            {
                int num5 = IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
                gv.Steel.rAs = 0.2;
                gv.Results.rMuMApplied[num5] = (gv.Results.fmonly = 0.0);
            }
            // For LRFD 7th and later on precast, the area becomes max(0.002·gross area, stored
            // area), and the choice made above is dropped.
            if (oCulvertData.IsSpecificationLRFD7thorLater() && oCulvertData.CulvertType == CulvertTypes.Precast)
            {
                gv.Steel.rAs = Math.Max(0.002 * num2, gv.Steel.rSteelAreaPerFt[num]);
            }
            if (oCulvertData.IsSpecificationLRFD())
            {
                ComputeAllowableMomentLRFD(oCulvertData);
            }
            else if (oCulvertData.IsSpecificationCHBDC())
            {
                ComputeAllowableMomentCHBDC(oCulvertData);
            }
            else
            {
                ComputeAllowableMomentSTND(oCulvertData);
            }
            // The chosen area is written back only when the flag is not "ANALYZ", so pure analysis
            // runs keep the input areas.
            if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
            {
                gv.Steel.rSteelAreaPerFt[num] = gv.Steel.rAs;
            }
            if (oCulvertData.IsSpecificationLRFD7thorLater() && oCulvertData.CulvertType == CulvertTypes.Precast)
            {
                gv.Steel.rAsMin[num] = 0.002 * num2;
            }
            else
            {
                gv.Steel.rAsMin[num] = Math.Min(gv.Steel.rAsMcr[num], gv.Steel.rAsMinAlt);
            }
            // These values come from the capacity routine called above. Ones it does not set on
            // its path, such as `rPo`/`rPb`/`rMb` on the CHBDC equation path, carry over from
            // earlier calls.
            gv.Results.rP0Eccent[num] = gv.Results.rPo;
            gv.Results.rMuPureFlexure[num] = gv.Results.rPureFlexure;
            gv.CriticleSec.rDsCritSec[num] = gv.AnalysisModel.rDs;
            gv.Results.rMbal[num] = gv.Results.rMb;
            gv.Results.rPbal[num] = gv.Results.rPb;
            gv.Results.rMuAllow[num] = gv.Results.rAllowMoment;
        }

        /// <summary>
        /// Does something only for service-load design: it raises the stored area toward the
        /// cracking requirement, limited to 4/3 of the existing area.
        /// </summary>
        private void CheckMinSteelSLD(int iCurrMem, int iCritSec, DesignMethodTypes method)
        {
            int num = IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
            if (method == DesignMethodTypes.ServiceLoad)
            {
                // The required area is 1.714·t²·√f'c/(ds²·fa), times 12·ds.
                gv.Steel.x1 = 1.714 * gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick * gv.Conc.rFcSqrt / (gv.AnalysisModel.rDs * gv.AnalysisModel.rDs * gv.Steel.rFaRebar);
                gv.Steel.x1 *= gv.AnalysisModel.rDs * 12.0;
                gv.Steel.rAsMcr[num] = gv.Steel.x1;
                // If the stored area already meets the requirement, nothing else changes,
                // including the reset below.
                if (gv.Steel.x1 <= gv.Steel.rSteelAreaPerFt[num])
                {
                    return;
                }
                gv.Steel.x2 = 1.333 * gv.Steel.rSteelAreaPerFt[num];
                if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                {
                    // The new area is min(required, 1.333·stored). For example, stored 0.3 and
                    // required 0.5 give 0.4.
                    if (gv.Steel.x1 >= gv.Steel.x2)
                    {
                        gv.Steel.rSteelAreaPerFt[num] = gv.Steel.x2;
                    }
                    if (gv.Steel.x1 < gv.Steel.x2)
                    {
                        gv.Steel.rSteelAreaPerFt[num] = gv.Steel.x1;
                    }
                }
                if (iCurrMem == 1 && iCritSec == 2 && gv.Results.fmonly < 0.0)
                {
                    int num2 = IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
                    if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                    {
                        gv.Steel.rSteelAreaPerFt[num2] = 0.2;
                    }
                    gv.Results.rMuMApplied[num2] = (gv.Results.fmonly = 0.0);
                }
            }
        }

        /// <summary>
        /// Applies a minimum eccentricity to the design moment, then magnifies the wall moment for
        /// slenderness. It works only on `gv.Results.rDesignMoment`.
        /// </summary>
        private void CheckSlenderness(CulvertProject oCulvertData, int iCurrMem)
        {
            // Eccentricity is M·12/P. With zero axial force it is infinite or NaN, the comparison
            // below fails and no minimum is applied.
            double num = gv.Results.rDesignMoment * 12.0 / gv.Results.rCorrAxialForce;
            // The minimum eccentricity is 0.1·t but never below 1. For example, t = 8 gives 1.0
            // and t = 14 gives 1.4.
            double num2 = 0.1 * gv.AnalysisModel.rMemberThick;
            if (num2 < 1.0)
            {
                num2 = 1.0;
            }
            // Before LRFD 7th, a smaller eccentricity is replaced by P·emin/12, keeping the
            // moment's sign.
            if (!oCulvertData.IsSpecificationLRFD7thorLater() && Math.Abs(num) < num2)
            {
                double rDesignMoment = gv.Results.rCorrAxialForce * num2 / 12.0;
                if (gv.Results.rDesignMoment < 0.0)
                {
                    rDesignMoment = 0.0 - rDesignMoment;
                }
                gv.Results.rDesignMoment = rDesignMoment;
            }
            // Only members 1, 3 and 6, which use the exterior and interior wall helpers, are
            // checked for slenderness.
            int num20;
            switch (iCurrMem)
            {
                case 1:
                case 3:
                    num20 = 1;
                    break;
                default:
                    num20 = ((iCurrMem == 6) ? 1 : 0);
                    break;
            }
            if (num20 == 1)
            {
                // The radius of gyration is taken as 0.3·t converted to feet. Magnification
                // applies above k·lu/r = 22. For example, t = 12, K = 1 and height 8 give 8/0.3 ≈
                // 26.7.
                double num3 = 0.3 * gv.AnalysisModel.rMemberThick / 12.0;
                double num4 = oCulvertData.KFactor * oCulvertData.ClearHeight / num3;
                if (num4 > 22.0)
                {
                    double num5 = gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick;
                    double num6 = 1.0 + gv.AnalysisModel.rBetad;
                    // Effective stiffness is Ec·I/2.5/(1 + βd), with I = t³ for the 12-inch strip.
                    // The critical load is π²·EI/(K·lu)², with the height converted to inches.
                    double num7 = gv.Conc.rEc * num5 / 2.5 / num6;
                    double num8 = oCulvertData.KFactor * oCulvertData.ClearHeight * 12.0;
                    num8 *= num8;
                    double num9 = Math.PI * Math.PI * num7 / num8;
                    double num10 = gv.Results.rCorrAxialForce / 0.75;
                    double num11 = 1.0 - num10 / num9;
                    // δ = 1/(1 − P/(0.75·Pc)), floored at 1. When P exceeds 0.75·Pc, δ turns
                    // negative and the floor gives 1. A NaN δ leaves the moment unchanged.
                    double num12 = 1.0 / num11;
                    if (num12 < 1.0)
                    {
                        num12 = 1.0;
                    }
                    gv.Results.rDesignMoment = (double.IsNaN(num12) ? gv.Results.rDesignMoment : (num12 * gv.Results.rDesignMoment));
                }
            }
        }

        /// <summary>
        /// Builds the CHBDC section capacity from `gv.Steel.rAs` and the current axial force. It
        /// sets `rAllowMoment` and `rPureFlexure`, and on the second path also `rPo`, `rPb` and
        /// `rMb`.
        /// </summary>
        private void ComputeAllowableMomentCHBDC(CulvertProject oCulvertData)
        {
            double num;
            if (oCulvertData.UseLRFDEq12_10_4_2_4a_1)
            {
                // `num` is the stress-block depth a = (Nu multiplier·P·1000 +
                // As·φs·fy)/(α1·φc·12·f'c).
                num = (oCulvertData.NuMultiplier * gv.Results.rCorrAxialForce * 1000.0 + gv.Steel.rAs * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar) / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * 12.0 * gv.Conc.rFc);
                gv.Results.rAllowMoment = gv.Steel.rAs * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - num / 2.0) / 12000.0 + oCulvertData.NuMultiplier * gv.Results.rCorrAxialForce * (gv.AnalysisModel.rMemberThick - num) / 24.0;
                double num2 = 0.67;
                // The stress-block factor is max(0.67, 0.85 − 0.0015·f'c) with f'c in MPa. For
                // example, 35 MPa gives 0.7975.
                num2 = (0.67).Max(0.85 - 0.0015 * oCulvertData.ConcreteStrength_Bot.KSI_MPA());
                double num3 = num2 * oCulvertData.m_rResistanceFactorConcreteCHBDC * 12.0 * oCulvertData.ConcreteStrength_Bot;
                // With T = As·φs·fy/1000 and a = (T + P)/num3, the expanded expression equals
                // −2·[(T + P)·(ds − a/2) − P·(ds − t/2)]. After /24 and Abs, `rAllowMoment` is
                // that moment about the steel divided by 12.
                double num4 = gv.Steel.rAs * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar / 1000.0 - num3 * gv.AnalysisModel.rDs + gv.Results.rCorrAxialForce;
                num4 = num4.Power(2.0) / num3 - num3 * gv.AnalysisModel.rDs * gv.AnalysisModel.rDs + 2.0 * gv.Results.rCorrAxialForce * (gv.AnalysisModel.rDs - gv.AnalysisModel.rMemberThick / 2.0);
                num4 /= 24.0;
                gv.Results.rAllowMoment = (1.0 * num4).Abs();
                // The pure-flexure capacity uses a block depth with no axial force.
                num = gv.Steel.rAs * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc * 12.0);
                gv.Results.rPureFlexure = gv.Steel.rAs * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - 0.5 * num) / 12000.0;
            }
            else
            {
                // Pure axial capacity is 0.7·(0.85·f'c·(Ag − As) + As·fy)/1000.
                gv.Results.rPo = 0.7 * (0.85 * gv.Conc.rFc * (12.0 * gv.AnalysisModel.rMemberThick - gv.Steel.rAs) + gv.Steel.rAs * gv.Steel.rFyRebar) / 1000.0;
                // Balanced stress-block depth is β1·ds·εcu·Es/(εcu·Es + fy). For example, εcu =
                // 0.003, Es = 29e6 and fy = 60000 give 87000/147000 ≈ 0.592·ds before β1.
                double num5 = gv.Conc.rEcu * gv.Steel.rEs / (gv.Conc.rEcu * gv.Steel.rEs + gv.Steel.rFyRebar) * gv.AnalysisModel.rBeta1 * gv.AnalysisModel.rDs;
                if (oCulvertData.IsSpecificationAREMA())
                {
                    // This writes the shared φ, so the 0.9 persists for later users of
                    // `rPhiFactor`.
                    gv.Analysis.rPhiFactor = 0.9;
                }
                gv.Results.rPb = gv.Analysis.rPhiFactor * (0.85 * gv.Conc.rFc * 12.0 * num5 - gv.Steel.rAs * gv.Steel.rFyRebar) / 1000.0;
                gv.Results.rMb = gv.Analysis.rPhiFactor * (0.85 * gv.Conc.rFc * 12.0 * num5 * (gv.AnalysisModel.rMemberThick - num5) * 0.5 + gv.Steel.rAs * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - 0.5 * gv.AnalysisModel.rMemberThick)) / 12000.0;
                num = gv.Steel.rAs * gv.Steel.rFyRebar / 0.85 / gv.Conc.rFc / 12.0;
                gv.Results.rPureFlexure = gv.AnalysisModel.rPhiMoment * gv.Steel.rAs * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - 0.5 * num) / 12000.0;
                // Capacity interpolates linearly between pure flexure and the balance point below
                // Pb, and between the balance point and Po above it. For example, Po 500, Pb 200,
                // Mb 40 and P 350 give 150·40/300 = 20.
                if (!oCulvertData.IgnoreAxialThrust)
                {
                    if (gv.Results.rCorrAxialForce == gv.Results.rPb)
                    {
                        gv.Results.rAllowMoment = gv.Results.rMb;
                    }
                    if (gv.Results.rCorrAxialForce > gv.Results.rPb)
                    {
                        gv.Results.rAllowMoment = (gv.Results.rPo - gv.Results.rCorrAxialForce) * gv.Results.rMb / (gv.Results.rPo - gv.Results.rPb);
                    }
                    if (gv.Results.rCorrAxialForce < gv.Results.rPb)
                    {
                        gv.Results.rAllowMoment = (gv.Results.rMb - gv.Results.rPureFlexure) * gv.Results.rCorrAxialForce / gv.Results.rPb + gv.Results.rPureFlexure;
                    }
                }
                else
                {
                    gv.Results.rAllowMoment = gv.Results.rPureFlexure;
                }
            }
        }
    }
}
