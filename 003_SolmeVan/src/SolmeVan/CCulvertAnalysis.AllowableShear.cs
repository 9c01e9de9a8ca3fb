/*
 * Computes the allowable concrete shear stress (Vc) and the steel shear stress (Vs) for one member
 * at one critical section, and returns them with the stirrup limits through ref parameters. Three
 * branches are chosen by specification: STND or AREMA, CHBDC, and an LRFD path for every other
 * specification. Each branch also writes shared gv state: x1, the Vc lower and upper bounds, the
 * shear method label and, in design runs, rAs, rAsMinAlt and the design shear stress. In the CHBDC
 * branch and the general LRFD branch, a design run can raise rAs by 5% per pass until Vc covers
 * the design shear stress or a limit stops it. The two helpers at the end pick out top and bottom
 * slab members next to a wall joint, which lowers the one-box Vc bound.
 */
using System;
using System.Windows;
using System.Windows.Forms;

using Renledex;
using Renledex.DesignCodes;


namespace SolmeVan
{
    #region CCulvertAnalysis class

    public partial class CCulvertAnalysis
    {
        #region Method that computes Allowable Shear for CCulvertAnalysis
        /// <summary>
        /// iCurrMem is a member index: 1 is the exterior wall, 2 and 5 the top slab, 3 and 6 the
        /// interior wall, 4 and 7 the bottom slab. rDv is passed by value, so the design loop's
        /// changes to it stay local to this method. Every branch sets uLRFDDvFlagLoc. rAvProvd,
        /// rAvMinReqd and rAvMaxSpacing are written only when shear steel is included in analysis
        /// mode; otherwise the caller's values are left as they were. rBeta and rTheta are set only
        /// on beta-based paths.
        /// </summary>
        void ComputeAllowableShear( CulvertProject oCulvertData,
                                    int iCurrMem,
                                    int iCritSec,
                                    double rDv,
                                    ref UInt32 uLRFDDvFlagLoc,
                                    ref double rAvProvd,
                                    ref double rAvMinReqd,
                                    ref double rAvMaxSpacing,
                                    ref double rBeta,
                                    ref double rTheta,
                                    ref double rVcstressAll,
                                    ref double rVsstressAll,
                                    bool bRunFlag)
        {
            // a is used only by the LRFD design loops, to recompute dv from the stepped-up steel.
            double a, rConc1, rConc0_25Fc, rConcTemp;
            int iCritSecIndex;
            // The flat index is needed only to read rSteelAreaPerFt when an analysis run restores
            // the provided steel.
            iCritSecIndex = IndexIntoCriticalSectionArray(iCurrMem, iCritSec);

            // STND and AREMA share one path. Its Vc and Vs are already at the final scale, so,
            // unlike the other two branches, they are not multiplied by 1000 at the end.
            if (oCulvertData.IsSpecificationSTND() == true || oCulvertData.IsSpecificationAREMA() == true)
            {
                // use standard BELNETEC method
                uLRFDDvFlagLoc = 0; // no LRFD phi Vc's
                // This path applies no phi factor to Vc, which is why the flag is 0.
                gv.Analysis.eShearCalcMethod = ShearCalculationMethods.Standard;

                // x1 = moment/depth/shear
                if (oCulvertData.UseMaxMomentWithMaxShear)
                    gv.Steel.x1 = Math.Abs(gv.Results.rDesignShear * gv.AnalysisModel.rDs /
                                            gv.Results.rDesignMoment / 12.0);
                else
                    gv.Steel.x1 = Math.Abs(gv.Results.rDesignShear * gv.AnalysisModel.rDs /
                                            gv.Results.rCorrMomentShr / 12.0);

                // x1 is |V·ds / (M·12)|, with M taken from rDesignMoment or rCorrMomentShr.
                // Example: V=10, ds=8, M=5 gives 80/60 = 1.333, which is capped to 1.0. A zero
                // moment with nonzero shear gives infinity, and this cap also reduces that to 1.0.
                if (gv.Steel.x1 > 1.0)   // allowable limit
                    gv.Steel.x1 = 1.0;

                // The fill-depth tests at 2.0 split the cases into deep fill and shallow fill, and
                // each sets its own formula and bounds.
                if (gv.Fill.rDesignFillDepth >= 2.0)
                {
                    // Vc rises with rAs and x1.
                    rVcstressAll = 2.14 * gv.Conc.rFcSqrt + 4600.0 * gv.Steel.rAs * gv.Steel.x1 / 12.0 / gv.AnalysisModel.rDs;
                    // Vc is set as its own lower bound, so with more than one box the lower clamp
                    // has no effect.
                    gv.Conc.rVcstressMin = rVcstressAll; // 1/26/2019, modified for Double Box

                    // For a single box, the lower bound is 2.5·√fc when the member is a slab next
                    // to a wall joint, and 3.0·√fc otherwise.
                    if (oCulvertData.NumberOfBoxes == 1)
                    {
                        if (IsTopMemberWithJoint(oCulvertData.WallJointLocation, iCurrMem)) // one-box Culvert with Max Allowable 2.5SQRT(fc`), page 5.14-13
                            gv.Conc.rVcstressMin = 2.5 * gv.Conc.rFcSqrt;
                        else if (IsBottomMemberWithJoint(oCulvertData.WallJointLocation, iCurrMem)) // one-box Culvert with Max Allowable 2.5SQRT(fc`), page 5.14-13
                            gv.Conc.rVcstressMin = 2.5 * gv.Conc.rFcSqrt;
                        else
                            gv.Conc.rVcstressMin = 3.0 * gv.Conc.rFcSqrt;
                    }

                    // The clamps run lower bound first, then upper. Example: rFcSqrt=60 gives
                    // bounds of 180 (150 next to a joint) and 240, so a computed 260 becomes 240.
                    gv.Conc.rVcstressMax = 4.0 * gv.Conc.rFcSqrt;
                    if (rVcstressAll < gv.Conc.rVcstressMin)
                        rVcstressAll = gv.Conc.rVcstressMin;
                    if (rVcstressAll > gv.Conc.rVcstressMax)
                        rVcstressAll = gv.Conc.rVcstressMax;
                }

                // The shallow-fill formula uses smaller coefficients and fixed bounds of 2.0·√fc
                // and 3.5·√fc for any number of boxes.
                if (gv.Fill.rDesignFillDepth < 2.0)
                {
                    rVcstressAll = 1.9 * gv.Conc.rFcSqrt + 2500.0 * gv.Steel.rAs * gv.Steel.x1 / 12.0 / gv.AnalysisModel.rDs;

                    gv.Conc.rVcstressMin = 2.0 * gv.Conc.rFcSqrt; // 1/26/2019, modified for Double Box
                    gv.Conc.rVcstressMax = 3.5 * gv.Conc.rFcSqrt;

                    if (rVcstressAll < gv.Conc.rVcstressMin)
                        rVcstressAll = gv.Conc.rVcstressMin;
                    if (rVcstressAll > gv.Conc.rVcstressMax)
                        rVcstressAll = gv.Conc.rVcstressMax;
                }

                // Provided stirrups count only in analysis mode with shear steel included. Every
                // other case gives Vs = 0.
                if (oCulvertData.IncludeShearSteel == true &&
                    oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
                {
                    rAvProvd = FindAvProvd(oCulvertData, iCurrMem, iCritSec);
                    // The provided Av is scaled by yield × 1000 / 144, so it matches the scale of
                    // Vc on this path.
                    rVsstressAll = rAvProvd * oCulvertData.ShearSteelYield * 1000.0 / 144.0;

                    // The minimum Av depends only on the shear steel yield, on the same ×1000
                    // scale.
                    rAvMinReqd = 7200.0 / (oCulvertData.ShearSteelYield * 1000.0);

                    // Vs max may not exceed 8.0 * SQRT(fc`)
                    rConcTemp = 8.0 * gv.Conc.rFcSqrt;  // flip rVsstressMax, 10/3/2016
                    // Example: rFcSqrt=60 caps Vs at 480.
                    rVsstressAll = Math.Min(rVsstressAll, rConcTemp);

                    // max spacing is d/2
                    if (iCurrMem == 4 && oCulvertData.NumberOfBoxes == 1)     // one-box culvert bottom slab
                        rAvMaxSpacing = gv.AnalysisModel.rDsBot / 2.0;
                    else
                        rAvMaxSpacing = gv.AnalysisModel.rDs / 2.0;

                    // The spacing is d/2, using rDsBot for the single-box bottom slab (member 4),
                    // and is capped at 24. Example: rDs=10 gives 5.
                    rAvMaxSpacing = Math.Min(rAvMaxSpacing, 24.0);

                    // halve the maximum spacing when Vs exceeds 4.0 * SQRT(fc`)
                    if (rVsstressAll > 4.0 * gv.Conc.rFcSqrt)
                        rAvMaxSpacing = rAvMaxSpacing / 2.0;
                }
                else
                {
                    // With no stirrups counted, Vs is zero, and the Av outputs keep the caller's
                    // values.
                    rVsstressAll = 0.0;
                }
            }
            ///////////////////////////////////////////////////////////
            //#####?#####   CHBDC Section   #####?#####
            ///////////////////////////////////////////////////////////
            else if (oCulvertData.IsSpecificationCHBDC() == true)
            {
                // use CHBDC method

                double rConcDensModFactor;
                // rFc is in psi per the existing comment, so rConc1 is in ksi. It sets the
                // 0.25·φ·fc caps on this path.
                rConc1 = gv.Conc.rFc / 1000.0;// convert psi to ksi

                // x1 = moment/depth/shear
                gv.Steel.x1 = Math.Abs(gv.Results.rDesignShear * gv.AnalysisModel.rDs / gv.Results.rDesignMoment / 12.0);

                // On this path x1 always uses rDesignMoment, whatever UseMaxMomentWithMaxShear
                // says.
                if (gv.Steel.x1 > 1.0)   // allowable limit
                    gv.Steel.x1 = 1.0;

                // This path applies a phi factor to Vc, which is why the flag is 1.
                uLRFDDvFlagLoc = 1; // phi Vc based on LRFD

                // In an analysis rerun, rAs is restored from the stored steel at this critical
                // section, so the loop starts from the steel actually provided.
                if (bRunFlag == true && gv.Analysis.sAnalysisDesignFlag == "ANALYZ") gv.Steel.rAs = gv.Steel.rSteelAreaPerFt[iCritSecIndex];

                // loop required to increment steel for shear if necessary
                while (true)
                {
                    // Both the simplified and the table methods record IterativeBeta as the method
                    // used.
                    if (uUseSimplifiedShearMethod == 1)
                    {
                        gv.Analysis.eShearCalcMethod = ShearCalculationMethods.IterativeBeta;
                        double rTempDv, rStep4, rE_s;

                        rTempDv = rDv;
                        rStep4 = CHBDC_CSA_S6_06.Clause_8_9_3_6(rTempDv.IN_MM()).MM_IN();
                        rStep4 = Math.Max(rStep4, 0.85 * rTempDv);

                        // rTempDv is reused here as the moment term max(|M|·12, |V|·d). In the
                        // else case d is rDs, not rDv.
                        if (oCulvertData.UseMaxMomentWithMaxShear)
                            rTempDv = Math.Max(Math.Abs(gv.Results.rDesignMoment) * 12.0, Math.Abs(gv.Results.rDesignShear) * rDv);
                        else
                            rTempDv = Math.Max(Math.Abs(gv.Results.rCorrMomentShr) * 12.0, Math.Abs(gv.Results.rDesignShear) * gv.AnalysisModel.rDs);

                        // The strain is found in SI units: N·mm, mm, N, MPa and mm².
                        rE_s = CHBDC_CSA_S6_06.Clause_8_9_3_8(rTempDv.KIPIN_NM().M_MM(), // Pass N-mm
                            rDv.IN_MM(),
                            gv.Results.rDesignShear.KIP_N(), gv.Results.rCorrAxialForce.KIP_N(),
                            oCulvertData.SteelElasticity.KSI_MPA(), gv.Steel.rAs.IN2_MM2());

                        // The strain is clamped to the range 0 to 0.003 before beta and theta are
                        // looked up.
                        rE_s = Math.Min(rE_s, 0.003);
                        rE_s = Math.Max(rE_s, 0.0);

                        CHBDC_CSA_S6_06.Clause_8_9_3_7(rE_s, rStep4.IN_MM(),
                            out rBeta, out rTheta);
                    }
                    else
                    {
                        // The table method finds theta by fixed-point iteration and then reads
                        // beta from a second table.
                        gv.Analysis.eShearCalcMethod = ShearCalculationMethods.IterativeBeta;

                        double rTempSize, rTransReinDens, thetaOld, rTempDv;

                        // This value selects the table row and is capped at 80. Example: dv=10 and
                        // aggregate 0.75 give 13.8 / 1.38 = 10.
                        rTempSize = rDv * 1.38 / (oCulvertData.AggregateMaximumSize + 0.63);
                        rTempSize = Math.Min(rTempSize, 80.0);

                        // The iteration starts with theta at 25.4 degrees.
                        rTheta = 25.4;

                        thetaOld = 999.9;

                        int i;
                        rTransReinDens = 0.0;   // default value

                        // The loop runs at most 50 times and stops as soon as theta moves less
                        // than 0.1 between passes.
                        for (i = 0; i < 50; i++)
                        {
                            rTempDv = Math.Max(Math.Abs(gv.Results.rDesignMoment) * 12.0, Math.Abs(gv.Results.rDesignShear) * rDv);

                            // The strain is (M/dv − 0.5·N + 0.5·|V|·cot θ) / (Es·As), using the
                            // current theta.
                            rTransReinDens = ((rTempDv / rDv - .5 * gv.Results.rCorrAxialForce + .5 * Math.Abs(gv.Results.rDesignShear) *
                                           (1.0 / Math.Tan(rTheta * Math.PI / 180.0))) / (oCulvertData.SteelElasticity *
                                           gv.Steel.rAs));
                            // When the strain is negative, it is recomputed with the concrete
                            // stiffness over half the member depth added to the steel stiffness,
                            // and halved.
                            if (rTransReinDens < 0.0)
                            {
                                double adjDepth;
                                adjDepth = 12.0 * gv.AnalysisModel.rMemberThick / 2.0;
                                rTransReinDens = ((rTempDv / rDv - .5 * gv.Results.rCorrAxialForce + .5 * Math.Abs(gv.Results.rDesignShear) *
                                               (1.0 / Math.Tan(rTheta * Math.PI / 180.0))) / 2.0 / (oCulvertData.ConcreteElasticity_Bot * adjDepth +
                                               oCulvertData.SteelElasticity * gv.Steel.rAs));
                            }

                            // The strain is capped at 0.002 and passed to the table in
                            // thousandths, so the column value is at most 2.
                            rTransReinDens = Math.Min(rTransReinDens, 0.002);

                            thetaOld = rTheta;
                            // The theta table is read by row (the size value) and by column (the
                            // strain × 1000).
                            rTheta = TableLookup(rThetaLessThanMinTransReinfTable, rThetaLessThanMinTransReinfRowHeader,
                                                    rThetaLessThanMinTransReinfColHeader, rTempSize,
                                                    rTransReinDens * 1000.0);
                            if (Math.Abs(rTheta - thetaOld) < 0.1)
                            {
                                break;
                            }
                        }
                        // i reaches 50 only when no pass met the 0.1 tolerance. In that case,
                        // unless the strain sat at its cap, the last two theta values are
                        // averaged.
                        if (i == 50 && rTransReinDens != 0.002)  // Can average between Theta values if converging between values, but not if Theta not Converged - 9/30/2015
                            rTheta = (rTheta + thetaOld) / 2.0;
                        // Beta comes from the table at the final strain, using the same row and
                        // column headers as the theta table.
                        rBeta = TableLookup(rBetaLessThanMinTransReinfTable, rThetaLessThanMinTransReinfRowHeader,
                                                rThetaLessThanMinTransReinfColHeader, rTempSize, rTransReinDens * 1000.0);
                    }
                    // change units of concrete stress to ksi

                    if (oCulvertData.ConcreteType == ConcreteTypes.SandLightweight) // 4/11/2018, flip from om_vAllowableShearCalc
                        rConcDensModFactor = CHBDC_CSA_S6_06.Clause_8_4_1_8_1(gv.Conc.rFc.PSI_MPA(), CHBDC_CSA_S6_06.ConcreteTypes.SemiLowDensity);
                    else if (oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                        rConcDensModFactor = CHBDC_CSA_S6_06.Clause_8_4_1_8_1(gv.Conc.rFc.PSI_MPA(), CHBDC_CSA_S6_06.ConcreteTypes.LowDensity);
                    else
                        rConcDensModFactor = CHBDC_CSA_S6_06.Clause_8_4_1_8_1(gv.Conc.rFc.PSI_MPA(), CHBDC_CSA_S6_06.ConcreteTypes.NormalDensity);

                    rVcstressAll = CHBDC_CSA_S6_06.Clause_8_9_3_4(rBeta, oCulvertData.m_rResistanceFactorConcreteCHBDC, rConcDensModFactor);

                    rVcstressAll = rVcstressAll.MPA_KSI();

                    // The lower bound records the uncapped vc. The upper bound is 0.25·φc·fc in
                    // ksi.
                    gv.Conc.rVcstressMin = rVcstressAll;
                    gv.Conc.rVcstressMax = 0.25 * oCulvertData.m_rResistanceFactorConcreteCHBDC * rConc1;
                    if (rVcstressAll > gv.Conc.rVcstressMax)
                        rVcstressAll = gv.Conc.rVcstressMax;   // Used phi * vc * fc

                    // Only a design run, one with bRunFlag set and the flag other than "ANALYZ",
                    // goes on to step up steel.
                    if (bRunFlag == false || gv.Analysis.sAnalysisDesignFlag == "ANALYZ")
                    {
                        break;
                    }

                    // no reinforcement required for shear

                    if ((gv.CriticleSec.rDesignShearStress <= (rVcstressAll * 1000.0)))
                    {
                        // The design shear stress is on the ×1000 scale, so vc, still in ksi, is
                        // scaled to compare with it.
                        break;
                    }

                    // shear reinforcement is required - check allowable As

                    if (gv.Steel.rAs * 1.05 >= gv.Steel.rAsMaxAllow)
                    {
                        // Steel is not stepped once another 5% would reach rAsMaxAllow.
                        break;
                    }

                    // if this amount of reinforcement was not used in
                    // computing the shear allowable, try stepping up
                    if (gv.Steel.rAs * 1.05 >= oCulvertData.AsMaxUsedInVcCalcs)
                    {
                        // Steel is not stepped past the largest As that AsMaxUsedInVcCalcs allows
                        // in Vc calculations.
                        break;
                    }

                    // Fixity is chosen by member index. Any index outside 1 to 7 stays Fixed,
                    // which ends the loop.
                    FixityCodeTypes eFx1;
                    eFx1 = FixityCodeTypes.Fixed;

                    if (iCurrMem == 1)
                        eFx1 = oCulvertData.FixityCodeExteriorWall;
                    else if (iCurrMem == 2 || iCurrMem == 5)
                        eFx1 = oCulvertData.FixityCodeTopSlab;
                    else if (iCurrMem == 3 || iCurrMem == 6)
                        eFx1 = oCulvertData.FixityCodeInteriorWall;
                    else if (iCurrMem == 4 || iCurrMem == 7)
                        eFx1 = oCulvertData.FixityCodeBottomSlab;

                    // don't bother with this if it is a fixed condition
                    if (eFx1 == FixityCodeTypes.Fixed)
                    {
                        // Fixed members keep their steel, so Vc stays as computed.
                        break;
                    }

                    // Each pass raises As by 5%, for example 0.40 to 0.42 to 0.441, and sets
                    // rAsMinAlt to 1.3333 times the new value. The next pass recomputes beta and
                    // vc. This loop does not update dv or the design shear stress.
                    gv.Steel.rAs = gv.Steel.rAs * 1.05;
                    gv.Steel.rAsMinAlt = gv.Steel.rAs * 1.3333;
                }

                if (oCulvertData.IncludeShearSteel == true  &&
                    oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
                {
                    // Provided Av is used for Vs only in analysis mode with shear steel included.
                    rAvProvd = FindAvProvd(oCulvertData, iCurrMem, iCritSec);

                    rVsstressAll = CHBDC_CSA_S6_06.Clause_8_9_3_5(
                                        oCulvertData.m_rResistanceFactorSteelCHBDC,
                                        oCulvertData.ShearSteelYield.KSI_MPA(),
                                        rAvProvd.IN2_MM2(),
                                        rDv.IN_MM(),
                                        Math.PI / 4.0,
                                        12.0.IN_MM()
                                        );

                    // The clause result is converted from newtons to kips and then divided by
                    // 12·dv, giving a stress comparable with vc in ksi.
                    rVsstressAll = rVsstressAll / 1.0.KIP_N();

                    rVsstressAll = rVsstressAll / (12.0 * rDv);

                    // The minimum Av uses the density factor from the loop's last pass. The loop
                    // always runs at least once, so the factor is always set.
                    rAvMinReqd = CHBDC_CSA_S6_06.Clause_8_9_1_3(
                        rConcDensModFactor,
                        12.0.IN_MM(),
                        12.0.IN_MM(),
                        oCulvertData.ShearSteelYield.KSI_MPA());

                    // The total of vc and Vs is held within 0.25·φc·fc, so Vs is capped at that
                    // limit minus vc.
                    rConc0_25Fc = oCulvertData.m_rResistanceFactorConcreteCHBDC * rConc1 / 4.0;

                    rConcTemp = rConc0_25Fc - rVcstressAll;
                    rVsstressAll = Math.Min(rVsstressAll, rConcTemp);

                    // The maximum spacing comes from Clause 8.14.6 and is converted from mm to
                    // inches.
                    rAvMaxSpacing = CHBDC_CSA_S6_06.Clause_8_14_6(
                        gv.Conc.rFc.PSI_MPA(),
                        rDv.IN_MM(),
                        12.0.IN_MM(),
                        gv.Results.rDesignShear,
                        oCulvertData.m_rResistanceFactorConcreteCHBDC).MM_IN();
                }
                else
                {
                    rVsstressAll = 0.0;
                }
                // Vc and Vs are scaled from ksi by 1000, matching the STND path's outputs and the
                // design shear stress compared above.
                rVcstressAll = rVcstressAll * 1000.0;
                rVsstressAll = rVsstressAll * 1000.0;
            }
            ///////////////////////////////////////////////////////////
            //#####?#####   BELNETEC LRFD Section   #####?#####
            ///////////////////////////////////////////////////////////
            else
            {
                // use BELNETEC LRFD method

                rConc1 = gv.Conc.rFc / 1000.0;// convert psi to ksi

                // x1 = moment/depth/shear
                if (oCulvertData.UseMaxMomentWithMaxShear)
                    gv.Steel.x1 = Math.Abs(gv.Results.rDesignShear * gv.AnalysisModel.rDs / gv.Results.rDesignMoment / 12.0);
                else
                    gv.Steel.x1 = Math.Abs(gv.Results.rDesignShear * gv.AnalysisModel.rDs / gv.Results.rCorrMomentShr / 12.0);

                // As on the STND path, x1 uses rDesignMoment or rCorrMomentShr according to
                // UseMaxMomentWithMaxShear, and is capped at 1.0.
                if (gv.Steel.x1 > 1.0)   // allowable limit
                    gv.Steel.x1 = 1.0;

                bool bCalls_No_LRFDCalcs;
                // The inner test is "ideal OR (not ideal AND flag)", so it reduces to three
                // conditions: fill of at least 2 ft, a slab member (2, 4, 5 or 7), and either
                // a full bottom slab or UseLRFD5_14_5_3. Every other case takes the
                // general LRFD path.
                if (gv.Fill.rDesignFillDepth >= 2.0 &&
                    (iCurrMem == 2 || iCurrMem == 4 || iCurrMem == 5 || iCurrMem == 7)  // Omit ConcStd Vc for Interior Wall, 2/6/2018
                    && (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab ||
                        (oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab &&
                        oCulvertData.UseLRFD5_14_5_3 == true)))
                    bCalls_No_LRFDCalcs = true;
                else
                    bCalls_No_LRFDCalcs = false;

                // This box-culvert case applies no phi-based Vc and does not step up steel.
                if (bCalls_No_LRFDCalcs)
                {
                    uLRFDDvFlagLoc = 0; // no LRFD phi Vc's
                    gv.Analysis.eShearCalcMethod = ShearCalculationMethods.BoxCulvert;

                    // Vc scales with the density factor times √fc in ksi, plus a steel term. Its
                    // own value is the default lower bound.
                    rVcstressAll = 0.0676 * gv.Conc.rConcDensModFactor * Math.Sqrt(rConc1) + 4.6 * gv.Steel.rAs * gv.Steel.x1 / (12 * gv.AnalysisModel.rDs);

                    gv.Conc.rVcstressMin = rVcstressAll; // One box culvert is 0.0948
                    // For a single box, the lower bound is 0.0791 for slabs next to a wall joint
                    // and 0.0948 otherwise, times λ·√fc. Example: fc=4 ksi and λ=1 give 0.1582 or
                    // 0.1896, against an upper bound of 0.252.
                    if (oCulvertData.NumberOfBoxes == 1)
                    {
                        if (IsTopMemberWithJoint(oCulvertData.WallJointLocation, iCurrMem)) // one-box Culvert with Max Allowable 0.0791, page 5.14-13
                            gv.Conc.rVcstressMin = 0.0791 * gv.Conc.rConcDensModFactor * Math.Sqrt(rConc1);
                        else if (IsBottomMemberWithJoint(oCulvertData.WallJointLocation, iCurrMem)) // one-box Culvert with Max Allowable 0.0791, page 5.14-13
                            gv.Conc.rVcstressMin = 0.0791 * gv.Conc.rConcDensModFactor * Math.Sqrt(rConc1);
                        else
                            gv.Conc.rVcstressMin = 0.0948 * gv.Conc.rConcDensModFactor * Math.Sqrt(rConc1);
                    }
                    gv.Conc.rVcstressMax = 0.126 * gv.Conc.rConcDensModFactor * Math.Sqrt(rConc1);
                    if (rVcstressAll < gv.Conc.rVcstressMin)
                        rVcstressAll = gv.Conc.rVcstressMin;
                    if (rVcstressAll > gv.Conc.rVcstressMax)
                        rVcstressAll = gv.Conc.rVcstressMax;
                }
                else
                {
                    // Every case that is not the box-culvert case uses a phi-based Vc, which is
                    // why the flag is 1.
                    uLRFDDvFlagLoc = 1; // phi Vc based on LRFD

                    // Added line of codes below to state that for any thickness less than 16" the constant beta method should be used, 3/2/2020
                    if (gv.AnalysisModel.rMemberThick < 16.0 && gv.Results.rCorrAxialForce >= 0.0)
                    {
                        // Members thinner than 16 with non-negative axial force use a constant
                        // beta. Example: fc=4 ksi and λ=1 give vc = 0.1264, well under the 1.0
                        // cap.
                        gv.Analysis.eShearCalcMethod = ShearCalculationMethods.ConstantBeta;

                        rVcstressAll = 0.0632 * gv.Conc.rConcDensModFactor * Math.Sqrt(rConc1);

                        // set allowable stress
                        gv.Conc.rVcstressMin = rVcstressAll;
                        gv.Conc.rVcstressMax = 0.25 * rConc1;
                        if (rVcstressAll > gv.Conc.rVcstressMax)
                            rVcstressAll = gv.Conc.rVcstressMax;
                    }
                    else
                    {
                        // loop required to increment steel for shear if necessary
                        if (bRunFlag == true && gv.Analysis.sAnalysisDesignFlag == "ANALYZ") gv.Steel.rAs = gv.Steel.rSteelAreaPerFt[iCritSecIndex];

                        // The loop mirrors the CHBDC loop. The difference is that stepping up
                        // steel here also recomputes dv and the design shear stress.
                        while (true)
                        {
                            // The simplified method computes beta in closed form and does not set
                            // rTheta or the method label.
                            if (uUseSimplifiedShearMethod == 1)
                            {
                                double rTempDv, rStep4, rE_s;

                                rTempDv = rDv;
                                // This size term is held between 12 and 80.
                                rStep4 = rTempDv * 1.38 / (oCulvertData.AggregateMaximumSize + .63);
                                rStep4 = Math.Min(rStep4, 80.0);
                                rStep4 = Math.Max(rStep4, 12.0);

                                if (oCulvertData.UseMaxMomentWithMaxShear)
                                    rTempDv = Math.Max(Math.Abs(gv.Results.rDesignMoment) * 12.0, Math.Abs(gv.Results.rDesignShear) * rDv);
                                else
                                    rTempDv = Math.Max(Math.Abs(gv.Results.rCorrMomentShr) * 12.0, Math.Abs(gv.Results.rDesignShear) * rDv);
                                // This strain uses |V| in full, with no cot θ term, and then is
                                // clamped to the range 0 to 0.006.
                                rE_s = (rTempDv / rDv - .5 * gv.Results.rCorrAxialForce + Math.Abs(gv.Results.rDesignShear)) /
                                        (oCulvertData.SteelElasticity * gv.Steel.rAs);

                                rE_s = Math.Min(rE_s, .6 / 100);
                                rE_s = Math.Max(rE_s, 0);

                                // Example: zero strain with a size term of 12 gives beta = 4.8. A
                                // strain of 0.001 with the same size term gives 4.8 / 1.75 =
                                // 2.743.
                                rBeta = (4.8 / (1 + 750 * rE_s)) * (51 / (39 + rStep4));
                            }
                            else
                            {
                                // This is the same table iteration as in the CHBDC branch, except
                                // that here the moment term follows UseMaxMomentWithMaxShear and
                                // always uses rDv.
                                gv.Analysis.eShearCalcMethod = ShearCalculationMethods.IterativeBeta;

                                double rTempSize, rTransReinDens, thetaOld, rTempDv;

                                rTempSize = rDv * 1.38 / (oCulvertData.AggregateMaximumSize + 0.63);
                                rTempSize = Math.Min(rTempSize, 80.0);

                                rTheta = 25.4;

                                thetaOld = 999.9;

                                int i;
                                rTransReinDens = 0.0;   // default value

                                for (i = 0; i < 50; i++)
                                {
                                    if (oCulvertData.UseMaxMomentWithMaxShear)
                                        rTempDv = Math.Max(Math.Abs(gv.Results.rDesignMoment) * 12.0, Math.Abs(gv.Results.rDesignShear) * rDv);
                                    else
                                        rTempDv = Math.Max(Math.Abs(gv.Results.rCorrMomentShr) * 12.0, Math.Abs(gv.Results.rDesignShear) * rDv);

                                    // The strain is recomputed from the current theta on each
                                    // pass.
                                    rTransReinDens = ((rTempDv / rDv - .5 * gv.Results.rCorrAxialForce + .5 * Math.Abs(gv.Results.rDesignShear) *
                                                    (1.0 / Math.Tan(rTheta * Math.PI / 180.0))) / (oCulvertData.SteelElasticity *
                                                    gv.Steel.rAs));
                                    if (rTransReinDens < 0.0)
                                    {
                                        double adjDepth;
                                        adjDepth = 12.0 * gv.AnalysisModel.rMemberThick / 2.0;
                                        rTransReinDens = ((rTempDv / rDv - .5 * gv.Results.rCorrAxialForce + .5 * Math.Abs(gv.Results.rDesignShear) *
                                                       (1.0 / Math.Tan(rTheta * Math.PI / 180.0))) / 2.0 / (oCulvertData.ConcreteElasticity_Bot * adjDepth +
                                                       oCulvertData.SteelElasticity * gv.Steel.rAs));
                                    }

                                    // Capping the strain keeps the table column at no more than 2.
                                    rTransReinDens = Math.Min(rTransReinDens, 0.002);

                                    thetaOld = rTheta;
                                    rTheta = TableLookup(rThetaLessThanMinTransReinfTable, rThetaLessThanMinTransReinfRowHeader,
                                                            rThetaLessThanMinTransReinfColHeader, rTempSize,
                                                            rTransReinDens * 1000.0);
                                    if (Math.Abs(rTheta - thetaOld) < 0.1)
                                    {
                                        break;
                                    }
                                }
                                // Averaging happens only after 50 passes without convergence and
                                // with the strain below its cap.
                                if (i == 50 && rTransReinDens != 0.002)  // Can average between Theta values if converging between values, but not if Theta not Converged - 9/30/2015
                                    rTheta = (rTheta + thetaOld) / 2.0;
                                rBeta = TableLookup(rBetaLessThanMinTransReinfTable, rThetaLessThanMinTransReinfRowHeader,
                                                        rThetaLessThanMinTransReinfColHeader, rTempSize, rTransReinDens * 1000.0);
                            }

                            // calc vc
                            rVcstressAll = 0.0316 * rBeta * gv.Conc.rConcDensModFactor * Math.Sqrt(rConc1);

                            // set allowable stress
                            gv.Conc.rVcstressMin = rVcstressAll;
                            // vc is 0.0316·β·λ·√fc. The lower bound keeps the uncapped value, and
                            // vc is capped at 0.25·fc.
                            gv.Conc.rVcstressMax = 0.25 * rConc1;
                            if (rVcstressAll > gv.Conc.rVcstressMax)
                                rVcstressAll = gv.Conc.rVcstressMax;

                            if (bRunFlag == false || gv.Analysis.sAnalysisDesignFlag == "ANALYZ")
                            {
                                // Analysis runs and non-run calls leave steel as it is.
                                break;
                            }

                            // no reinforcement required for shear

                            if ((gv.CriticleSec.rDesignShearStress <= (rVcstressAll * 1000.0)))
                            {
                                // No stirrups are needed once the ×1000 vc covers the design shear
                                // stress.
                                break;
                            }

                            // shear reinforcement is required - check allowable As

                            if (gv.Steel.rAs * 1.05 >= gv.Steel.rAsMaxAllow)
                            {
                                // Stepping stops at the allowed maximum As.
                                break;
                            }

                            // if this amount of reinforcement was not used in
                            // computing the shear allowable, try stepping up
                            if (gv.Steel.rAs * 1.05 >= oCulvertData.AsMaxUsedInVcCalcs)
                            {
                                // Stepping stops at the largest As used in Vc calculations.
                                break;
                            }

                            // Only non-fixed members have their steel stepped up. The index
                            // mapping is the same as on the CHBDC path.
                            FixityCodeTypes eFx1;
                            eFx1 = FixityCodeTypes.Fixed;

                            if (iCurrMem == 1)
                                eFx1 = oCulvertData.FixityCodeExteriorWall;
                            else if (iCurrMem == 2 || iCurrMem == 5)
                                eFx1 = oCulvertData.FixityCodeTopSlab;
                            else if (iCurrMem == 3 || iCurrMem == 6)
                                eFx1 = oCulvertData.FixityCodeInteriorWall;
                            else if (iCurrMem == 4 || iCurrMem == 7)
                                eFx1 = oCulvertData.FixityCodeBottomSlab;

                            // don't bother with this if it is a fixed condition
                            if (eFx1 == FixityCodeTypes.Fixed)
                            {
                                break;
                            }

                            // As rises by 5%, and rAsMinAlt follows at 1.3333 times As.
                            gv.Steel.rAs = gv.Steel.rAs * 1.05;
                            gv.Steel.rAsMinAlt = gv.Steel.rAs * 1.3333;

                            // a is the depth of the compression block for the new As. It shortens
                            // dv through ds − a/2.
                            a = gv.Steel.rAs * gv.Steel.rFyRebar / gv.Conc.rAlpha1 / gv.Conc.rFc / 12.0;
                            // dv is the largest of 0.9·ds, 0.72·h and ds − a/2. Example: ds=10,
                            // h=12 and a=0.6 give max(9, 8.64, 9.7) = 9.7.
                            rDv = Math.Max(0.9 * gv.AnalysisModel.rDs, 0.72 * gv.AnalysisModel.rMemberThick);
                            rDv = Math.Max(gv.AnalysisModel.rDs - a / 2.0, rDv);
                            // The design shear stress is refreshed with the new dv, so the next
                            // pass compares against an updated demand.
                            gv.CriticleSec.rDesignShearStress = Math.Abs(gv.Results.rDesignShear * 1000.0 / 12.0 / gv.AnalysisModel.rPhiShear / rDv);
                        }
                    }
                }

                // Optionally also run the iterative beta method and keep its result when it gives a higher Vc
                if (oCulvertData.AlwaysCheckIterativeBetaMethod && gv.Steel.rAs > 0.0)
                {
                    // The trial works on local copies, so gv and rDv change only if its result is
                    // adopted.
                    double minRetVc, rBeta_Temp, ns_theta, retVcTemp, rConc3_Temp, rAsOriginal, rAsOriginalMinAlt, rOriginalRDesignShearStress, rOriginalRDv;
                    rAsOriginal = gv.Steel.rAs;
                    rAsOriginalMinAlt = gv.Steel.rAsMinAlt;
                    rOriginalRDesignShearStress = gv.CriticleSec.rDesignShearStress;
                    rOriginalRDv = rDv;
                    // An analysis rerun starts the trial from the stored provided steel at this
                    // section.
                    if (bRunFlag == true && gv.Analysis.sAnalysisDesignFlag == "ANALYZ") rAsOriginal = gv.Steel.rSteelAreaPerFt[iCritSecIndex];
                    // This loop repeats the iterative beta loop but skips the fixity check, so it
                    // steps up steel for fixed members too.
                    while (true)
                    {
                        double rTempSize, rTransReinDens, thetaOld, rTempDv;

                        // The row value uses the trial dv, which is updated when the trial steel
                        // is stepped up.
                        rTempSize = rOriginalRDv * 1.38 / (oCulvertData.AggregateMaximumSize + 0.63);
                        rTempSize = Math.Min(rTempSize, 80.0);

                        ns_theta = 25.4;

                        thetaOld = 999.9;

                        int i;
                        rTransReinDens = 0.0;   // default value

                        for (i = 0; i < 50; i++)
                        {
                            if (oCulvertData.UseMaxMomentWithMaxShear)
                                rTempDv = Math.Max(Math.Abs(gv.Results.rDesignMoment) * 12.0, Math.Abs(gv.Results.rDesignShear) * rOriginalRDv);
                            else
                                rTempDv = Math.Max(Math.Abs(gv.Results.rCorrMomentShr) * 12.0, Math.Abs(gv.Results.rDesignShear) * rOriginalRDv);

                            // The strain uses the trial dv and the trial As, not the gv values.
                            rTransReinDens = ((rTempDv / rOriginalRDv - .5 * gv.Results.rCorrAxialForce + .5 * Math.Abs(gv.Results.rDesignShear) *
                                            (1.0 / Math.Tan(ns_theta * Math.PI / 180.0))) / (oCulvertData.SteelElasticity *
                                            rAsOriginal));

                            if (rTransReinDens < 0.0)
                            {
                                double adjDepth;
                                adjDepth = 12.0 * gv.AnalysisModel.rMemberThick / 2.0;

                                // Written as division by 2·(stiffness), this is the same
                                // negative-strain fallback as the other loops.
                                rTransReinDens = ((rTempDv / rOriginalRDv - .5 * gv.Results.rCorrAxialForce + .5 * Math.Abs(gv.Results.rDesignShear) *
                                               (1.0 / Math.Tan(ns_theta * Math.PI / 180.0))) / (2.0 * (oCulvertData.ConcreteElasticity_Bot * adjDepth +
                                               oCulvertData.SteelElasticity * rAsOriginal)));
                            }

                            rTransReinDens = Math.Min(rTransReinDens, 0.002);

                            thetaOld = ns_theta;
                            ns_theta = TableLookup(rThetaLessThanMinTransReinfTable, rThetaLessThanMinTransReinfRowHeader,
                                                    rThetaLessThanMinTransReinfColHeader, rTempSize,
                                                    rTransReinDens * 1000.0);
                            if (Math.Abs(ns_theta - thetaOld) < 0.1)
                            {
                                break;
                            }
                        }
                        // The same averaging rule applies when theta does not converge within 50
                        // passes.
                        if (i == 50 && rTransReinDens != 0.002)  // Can average between Theta values if converging between values, but not if Theta not Converged - 9/30/2015
                            ns_theta = (ns_theta + thetaOld) / 2.0;
                        rBeta_Temp = TableLookup(rBetaLessThanMinTransReinfTable, rThetaLessThanMinTransReinfRowHeader,
                                                rThetaLessThanMinTransReinfColHeader, rTempSize, rTransReinDens * 1000.0);

                        // calc vc
                        retVcTemp = 0.0316 * rBeta_Temp * gv.Conc.rConcDensModFactor * Math.Sqrt(rConc1);
                        // minRetVc keeps the uncapped value, so it can become the lower bound if
                        // the trial is adopted.
                        minRetVc = retVcTemp;

                        // set allowable stress
                        rConc3_Temp = 0.25 * rConc1;
                        // The cap is 0.25·fc in ksi.
                        if (retVcTemp > rConc3_Temp)
                            retVcTemp = rConc3_Temp;

                        if (bRunFlag == false || gv.Analysis.sAnalysisDesignFlag == "ANALYZ")
                        {
                            // In analysis or non-run calls the trial is evaluated once, without
                            // stepping up steel.
                            break;
                        }

                        // no reinforcement required for shear
                        if ((rOriginalRDesignShearStress <= (retVcTemp * 1000.0)))
                        {
                            // The trial stops once its vc covers its own design shear stress.
                            break;
                        }

                        // shear reinforcement is required - check allowable As
                        if (rAsOriginal * 1.05 >= gv.Steel.rAsMaxAllow)
                        {
                            break;
                        }

                        // if this amount of reinforcement was not used in
                        // computing the shear allowable, try stepping up
                        if (rAsOriginal * 1.05 >= oCulvertData.AsMaxUsedInVcCalcs)
                        {
                            break;
                        }

                        // The trial steel, dv and design shear stress are stepped up together,
                        // just as in the main loop.
                        rAsOriginal = rAsOriginal * 1.05;
                        rAsOriginalMinAlt = rAsOriginal * 1.3333;
                        a = rAsOriginal * gv.Steel.rFyRebar / gv.Conc.rAlpha1 / gv.Conc.rFc / 12.0;
                        rOriginalRDv = Math.Max(0.9 * gv.AnalysisModel.rDs, 0.72 * gv.AnalysisModel.rMemberThick);
                        rOriginalRDv = Math.Max(gv.AnalysisModel.rDs - a / 2.0, rOriginalRDv);
                        rOriginalRDesignShearStress = Math.Abs(gv.Results.rDesignShear * 1000.0 / 12.0 / gv.AnalysisModel.rPhiShear / rOriginalRDv);
                    }
                    // The trial is adopted only when its capped vc is strictly higher; a tie keeps
                    // the first result. Adoption replaces the method label, theta, beta, the
                    // bounds, the steel, dv and the design shear stress together.
                    if (retVcTemp > rVcstressAll)
                    {
                        gv.Analysis.eShearCalcMethod = ShearCalculationMethods.IterativeBeta;
                        rTheta = ns_theta;
                        rBeta = rBeta_Temp;
                        rVcstressAll = retVcTemp;
                        gv.Conc.rVcstressMin = minRetVc;
                        gv.Conc.rVcstressMax = rConc3_Temp;
                        gv.Steel.rAs = rAsOriginal;
                        gv.Steel.rAsMinAlt = rAsOriginalMinAlt;
                        rDv = rOriginalRDv;
                        gv.CriticleSec.rDesignShearStress = rOriginalRDesignShearStress;
                    }
                }

                if (oCulvertData.IncludeShearSteel == true &&
                    oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
                {
                    // Provided Av is used only in analysis mode with shear steel included.
                    rAvProvd = FindAvProvd(oCulvertData, iCurrMem, iCritSec);

                    // Here vc is still in ksi, and Vs is computed on that scale as Av·fy/144.
                    rVsstressAll = rAvProvd * oCulvertData.ShearSteelYield / 144.0;

                    // The minimum Av grows with √fc and falls as the stirrup yield rises.
                    rAvMinReqd =  0.0316 * gv.Conc.rConcDensModFactor * Math.Sqrt(rConc1) * 12 * 12 / oCulvertData.ShearSteelYield;

                    // The total of vc and Vs is held within 0.25·fc, so Vs is capped at that limit
                    // minus vc.
                    rConcTemp = 0.25 * rConc1 - rVcstressAll;
                    rVsstressAll = Math.Min(rVsstressAll, rConcTemp);

                    // The design shear stress is divided by 1000 to compare with 0.125·fc in ksi.
                    // Lower stress allows 0.8·dv up to 24; higher stress allows 0.4·dv up to 12.
                    // Example: dv=9.7 gives 7.76 or 3.88.
                    if (gv.CriticleSec.rDesignShearStress / 1000.0 < 0.125 * rConc1)
                    {
                        rAvMaxSpacing = 0.8 * rDv;
                        rAvMaxSpacing = Math.Min(rAvMaxSpacing, 24.0);
                    }
                    else
                    {
                        rAvMaxSpacing = 0.4 * rDv;
                        rAvMaxSpacing = Math.Min(rAvMaxSpacing, 12.0);
                    }
                }
                else
                {
                    rVsstressAll = 0.0;
                }
                // Both results are scaled by 1000 to match the other branches and the design shear
                // stress.
                rVcstressAll = rVcstressAll * 1000.0;
                rVsstressAll = rVsstressAll * 1000.0;
            }
        }
        /// <summary>
        /// Returns true only for top slab members 2 or 5 when a wall joint is at the top or at both
        /// ends. This selects the lower one-box Vc bound.
        /// </summary>
        private bool IsTopMemberWithJoint(WallJointLocations joint, int mem)
        {
            if ((joint == WallJointLocations.Top || joint == WallJointLocations.TopAndBottom) &&
                (mem == 2 || mem == 5))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Returns true only for bottom slab members 4 or 7 when a wall joint is at the bottom or
        /// at both ends.
        /// </summary>
        private bool IsBottomMemberWithJoint(WallJointLocations joint, int mem)
        {
            if ((joint == WallJointLocations.Bottom || joint == WallJointLocations.TopAndBottom) &&
                (mem == 4 || mem == 7))
                return true;
            else
                return false;
        }
        #endregion
    }

    #endregion
}
