/*
 * Turns a culvert project's inputs into shared analysis state, then sizes and checks one member's
 * critical section at a time. MapInputData copies the project into the gv groups. It picks given
 * or minimum thicknesses by the analysis/design flag and multiplies many inputs by 1000.
 * MemberLoadFactorDesign finds flexural steel and shear stress, and with variable fixity it
 * thickens the member until moment and shear pass. MemberFatigueCheck tests the service stress
 * range on the cracked section and grows steel in design mode. Both methods address per-section
 * arrays through IndexIntoCriticalSectionArray, and the fatigue check reads gv.Results.fmonly,
 * which MemberLoadFactorDesign sets from the signed design moment.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Renledex;

namespace SolmeVan
{
    /// <summary>
    /// Contains the engine for computing the dimensions of a culvert.
    /// </summary>
    public partial class CCulvertAnalysis
    {
        #region "Analysis Methods"

        /// <summary>
        /// Maps data from the GUI to the Global variables for use throughout the analysis
        /// </summary>
        /// <param name="oCulvertData">Project Data Container</param>
        private void MapInputData(CulvertProject oCulvertData)
        {

            // Map parameters on "Geometry" form
            gv.Fill.rFillDepth = oCulvertData.FillDepth;
            gv.AnalysisModel.rCLLength = oCulvertData.Length;
            // In "ANALYZ" mode the entered member thicknesses become the starting thicknesses; any
            // other flag value starts from the optional minimum values instead.
            if (gv.Analysis.sAnalysisDesignFlag == "ANALYZ")
            {
                gv.AnalysisModel.rMinTopThick = oCulvertData.TopSlabThickness;
                gv.AnalysisModel.rMinBotThick = oCulvertData.BottomSlabThickness;
                gv.AnalysisModel.rMinExtThick = oCulvertData.ExteriorWallThickness;
                gv.AnalysisModel.rMinIntThick = oCulvertData.InteriorWallThickness;
            }
            else
            {
                gv.AnalysisModel.rMinTopThick = oCulvertData.OptionalMinValueTopSlab;
                gv.AnalysisModel.rMinBotThick = oCulvertData.OptionalMinValueBottomSlab;
                gv.AnalysisModel.rMinExtThick = oCulvertData.OptionalMinValueExteriorWall;
                gv.AnalysisModel.rMinIntThick = oCulvertData.OptionalMinValueInteriorWall;
            }
            gv.AnalysisModel.rCenterlineSkew = oCulvertData.CulvertSkewAngle;
            gv.AnalysisModel.rLeftEndSkew = oCulvertData.LeftEndSkewAngle;
            gv.AnalysisModel.rRightEndSkew = oCulvertData.RightEndSkewAngle;
            // These strengths, densities and moduli are multiplied by 1000 as they enter gv, while
            // covers, thicknesses, angles and distances are copied unscaled, so code reading gv
            // sees two scales.
            gv.Conc.rFc = oCulvertData.ConcreteStrength_Bot * 1000;
            gv.Conc.rConcUnitWt = oCulvertData.ConcreteDensity_Bot * 1000;
            gv.Conc.rEc = oCulvertData.ConcreteElasticity_Bot * 1000;
            gv.Steel.rEs = oCulvertData.SteelElasticity * 1000;
            gv.Steel.rFyRebar = oCulvertData.SteelYield * 1000;
            gv.Steel.rFaRebar = oCulvertData.SteelAllowStress * 1000;
            gv.Fill.rSoilUnitWeight = oCulvertData.SoilDensity * 1000;
            gv.Conc.rCoverTop = oCulvertData.CoverExteriorTopSlab;
            gv.Conc.rCoverBot = oCulvertData.CoverExteriorBottomSlab;
            gv.Conc.rCoverExt = oCulvertData.CoverExteriorWalls;
            gv.Conc.rCoverInt = oCulvertData.CoverInterior;
            gv.Conc.rCoverIntTop = oCulvertData.CoverInteriorTop;
            gv.Conc.rCoverIntBot = oCulvertData.CoverInteriorBottom;
            // A fixity code of 0 becomes "F"; any other code becomes a single space.
            gv.AnalysisModel.sFixedTopThick = (oCulvertData.FixityCodeTopSlab == 0) ? "F" : " ";
            gv.AnalysisModel.sFixedBotThick = (oCulvertData.FixityCodeBottomSlab == 0) ? "F" : " ";
            gv.AnalysisModel.sFixedExtThick = (oCulvertData.FixityCodeExteriorWall == 0) ? "F" : " ";
            gv.AnalysisModel.sFixedIntThick = (oCulvertData.FixityCodeInteriorWall == 0) ? "F" : " ";
            // Each boolean option is stored as a 1/0 flag in gv.Analysis.
            if (oCulvertData.IndividualTopAndBottomSlabDesign)
                gv.Analysis.uIndTopBotDesign = 1;
            else
                gv.Analysis.uIndTopBotDesign = 0;

            if (oCulvertData.IndividualInteriorAndExteriorWallDesign)
                gv.Analysis.uIndIntExtDesign = 1;
            else
                gv.Analysis.uIndIntExtDesign = 0;

            if (oCulvertData.CheckStressesAtZeroFill)
                gv.Analysis.uCheckStressZeroFill = 1;
            else
                gv.Analysis.uCheckStressZeroFill = 0;

            if (oCulvertData.IncludeInfluenceLinePrintout)
                gv.Analysis.uInfluenceLinePrintout = 1;
            else
                gv.Analysis.uInfluenceLinePrintout = 0;

            gv.Load.rAddUniformDL = oCulvertData.AddedUniformDeadLoad * 1000;
            gv.Load.rFWS = oCulvertData.FutureWearingSurface * 1000;
            gv.Load.rAddConcDL1Mag = oCulvertData.ConcentratedLoad1Magnitude * 1000;
            gv.Load.rAddConcDL1Loc = oCulvertData.ConcentratedLoad1Distance;
            gv.Load.rAddConcDL2Mag = oCulvertData.ConcentratedLoad2Magnitude * 1000;
            gv.Load.rAddConcDL2Loc = oCulvertData.ConcentratedLoad2Distance;
            gv.Load.rAddConcDL3Mag = oCulvertData.ConcentratedLoad3Magnitude * 1000;
            gv.Load.rAddConcDL3Loc = oCulvertData.ConcentratedLoad3Distance;
            // The equivalent fluid pressures are copied without the 1000 factor applied to soil
            // density.
            gv.Fill.rMaxSoilPressure = oCulvertData.SoilEquivalentFluidPressureMax;
            gv.Fill.rMinSoilPressure = oCulvertData.SoilEquivalentFluidPressureMin;

            gv.Load.rDCmax = oCulvertData.LoadFactorDCMaximum;
            gv.Load.rDCmin = oCulvertData.LoadFactorDCMinimum;
            gv.Load.rDWmax = oCulvertData.LoadFactorDWMaximum;
            gv.Load.rDWmin = oCulvertData.LoadFactorDWMinimum;
            gv.Load.rEVmax = oCulvertData.LoadFactorEVMaximum;
            gv.Load.rEVmin = oCulvertData.LoadFactorEVMinimum;
            gv.Load.rEHmax = oCulvertData.LoadFactorEHMaximum;
            gv.Load.rEHmin = oCulvertData.LoadFactorEHMinimum;
            gv.Load.rWAmax = oCulvertData.LoadFactorWAMaximum;
            gv.Load.rLLI = oCulvertData.LoadFactorStrengthILL;
            gv.Load.rLLII = oCulvertData.LoadFactorStrengthIILL;
            gv.Load.rLegal = oCulvertData.LoadFactorLegal;
            gv.AnalysisModel.rBetaDSTND = oCulvertData.LoadFactorBetaD;
            gv.AnalysisModel.rBetaLISTND = oCulvertData.LoadFactorBetaLGroupI;
            gv.AnalysisModel.rBetaLIbSTND = oCulvertData.LoadFactorBetaLGroupIB;
            // The non-earth load modifier is ductility × importance × redundancy, raised to at
            // least 0.95. Example: 1.05 × 1.0 × 1.0 gives 1.05, while a product of 0.9 gives 0.95.
            gv.Load.rLoadModMax_nonEarth = oCulvertData.LoadModifierDuctility * oCulvertData.LoadModifierImportance * oCulvertData.LoadModifierRedundancy_nonEarth;
            gv.Load.rLoadModMax_nonEarth = Math.Max(gv.Load.rLoadModMax_nonEarth, 0.95);
            // The minimum modifier is the reciprocal capped at 1, so 1.05 gives about 0.952 and
            // 0.9 gives 1; a zero product yields positive infinity in double arithmetic, which
            // Math.Min caps to 1.
            gv.Load.rLoadModMin_nonEarth = 1 / (oCulvertData.LoadModifierDuctility * oCulvertData.LoadModifierImportance * oCulvertData.LoadModifierRedundancy_nonEarth);
            gv.Load.rLoadModMin_nonEarth = Math.Min(gv.Load.rLoadModMin_nonEarth, 1);
            // Earth modifiers follow the same floor and cap, using the earth redundancy factor.
            gv.Load.rLoadModMax_Earth = oCulvertData.LoadModifierDuctility * oCulvertData.LoadModifierImportance * oCulvertData.LoadModifierRedundancy_Earth;
            gv.Load.rLoadModMax_Earth = Math.Max(gv.Load.rLoadModMax_Earth, 0.95);
            gv.Load.rLoadModMin_Earth = 1 / (oCulvertData.LoadModifierDuctility * oCulvertData.LoadModifierImportance * oCulvertData.LoadModifierRedundancy_Earth);
            gv.Load.rLoadModMin_Earth = Math.Min(gv.Load.rLoadModMin_Earth, 1);
        }

        /// <summary>
        /// Checks the fatigue stresses against allowed limits
        /// </summary>
        private bool MemberFatigueCheck(CulvertProject oCulvertData, double ddd, int iCurrMem, int iCritSec)
        {
            // Flat index of this member/section pair, used for every per-section array below.
            int iCSec = IndexIntoCriticalSectionArray(iCurrMem, iCritSec);

            // -- No Fatigue check for Ignore Fatigue
            if (oCulvertData.IsSpecificationCHBDC() && oCulvertData.m_bIgnoreFatigue) return false;

            bool fatigueflag = false;
            double rFLiveForceTop = gv.Results.famp[iCSec];
            // rFLiveForceTop keeps whichever of famp and famn is smaller in magnitude, famp on a
            // tie; it lowers the allowable stress in the positive branch. Example: famp = 4, famn
            // = -1 gives -1.
            if (Math.Abs(gv.Results.famp[iCSec]) > Math.Abs(gv.Results.famn[iCSec]))
                rFLiveForceTop = gv.Results.famn[iCSec];
            // iCount is shared by both branches; only one branch runs, since the product is either
            // non-negative or negative.
            int iCount = 0;

            // Check for tension and compression in TCS or BCS
            double rProduct = gv.Results.famp[iCSec] * gv.Results.famn[iCSec];

            // Check TCS and BCS at mid span
            gv.Steel.rAs = gv.Steel.rSteelAreaPerFt[iCSec];
            // The stress checks are skipped only for member 1 at section 2 when fmonly is zero or
            // negative; then only the 0.2 floor and the stores below apply.
            if (iCurrMem != 1 || iCritSec != 2 || gv.Results.fmonly > 0)
            {
                // A non-negative product means famp and famn share a sign or one is zero, and the
                // stress range is their difference. Example: famp = 5, famn = 2 gives force 3.
                if (rProduct >= 0)
                { // Members with positive flexure
                    double force = Math.Abs(gv.Results.famp[iCSec] - gv.Results.famn[iCSec]);
                    // Each pass recomputes the cracked-section factor k = sqrt(2n + n²) − n, with
                    // n = steel ratio × modular ratio, and j = 1 − k/3. Example: n = 0.1 gives k ≈
                    // 0.358 and j ≈ 0.881.
                    while (true)
                    {
                        double denom = gv.Steel.rAs / gv.AnalysisModel.rDs / 12.0;
                        double n = denom * gv.Conc.rModularRatio;
                        double curlyc = Math.Sqrt(2.0 * n + n * n) - n;
                        gv.AnalysisModel.cj = 1.0 - curlyc / 3.0;
                        // Moment range × 12000 over j·d·As gives the steel stress range; rFcDesign
                        // converts it to a concrete stress through k/(1−k)/modular ratio.
                        double rCompStress = force * 12000.0 / (gv.AnalysisModel.cj * gv.AnalysisModel.rDs * gv.Steel.rAs);
                        gv.CriticleSec.rFcDesign = rCompStress * curlyc / (1.0 - curlyc) / gv.Conc.rModularRatio;
                        double rActualFTens = rFLiveForceTop * 12000.0 / (gv.AnalysisModel.cj * gv.AnalysisModel.rDs * gv.Steel.rAs);
                        // CHBDC uses a fixed 125 MPa converted through MPA_PSI; otherwise the
                        // limit is 23400 − 0.33 × the minimum-force stress. Example: a minimum
                        // stress of 3000 gives 22410.
                        double rAllowableFTens = oCulvertData.IsSpecificationCHBDC() ? 125.0.MPA_PSI() :
                            21000.0 - 0.33 * rActualFTens + 2400.0;
                        if (rCompStress <= rAllowableFTens)
                            break;
                        // In design mode steel grows 5% per failed pass. In ANALYZ mode As stays
                        // put, so a failing section repeats identical values until iCount passes
                        // 10, and the failure is reported through fatigueflag.
                        if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                            gv.Steel.rAs *= 1.05;
                        fatigueflag = true;
                        iCount += 1;
                        // The break comes after the eleventh failed pass, so design mode can raise
                        // As by at most 1.05^11 ≈ 1.71 here.
                        if (iCount > 10)
                            break;
                    }
                } // end of positive flexure

                // Opposite signs on famp and famn mean a reversal; tension and compression
                // contributions are added into one stress.
                if (rProduct < 0)
                { // Members with negative flexure
                    // asn is the opposite-face steel used for the compression term.
                    gv.Steel.asn = gv.Steel.rSteelAreaPerFt[iCSec];
                    double amp = Math.Abs(gv.Results.famn[iCSec]);
                    double amn = Math.Abs(gv.Results.famp[iCSec]);

                    // At section 2 famp and famn keep their own roles, and asn takes the larger
                    // stored steel area of sections 1 and 3 of the same member.
                    if (iCritSec == 2)
                    {
                        amp = Math.Abs(gv.Results.famp[iCSec]);
                        amn = Math.Abs(gv.Results.famn[iCSec]);
                        int CSIndexBottSlab = IndexIntoCriticalSectionArray(iCurrMem, 1);
                        int CSIndexTopSlab = IndexIntoCriticalSectionArray(iCurrMem, 3);
                        gv.Steel.asn = Math.Max(gv.Steel.rSteelAreaPerFt[CSIndexBottSlab], gv.Steel.rSteelAreaPerFt[CSIndexTopSlab]);
                    }

                    while (true)
                    {
                        double denom = gv.Steel.rAs / gv.AnalysisModel.rDs / 12.0;
                        double n = denom * gv.Conc.rModularRatio;
                        double curlyc = Math.Sqrt(2 * n + n * n) - n;
                        gv.AnalysisModel.cj = 1 - curlyc / 3;
                        double rFTens = amp * 12000.0 / (gv.AnalysisModel.cj * gv.AnalysisModel.rDs * gv.Steel.rAs);
                        // The compression term scales by k − ddd/d/(1−k), so a larger ddd lowers
                        // it; the summed stress is compared against 23400 + 0.33 × rFComp, or the
                        // CHBDC constant.
                        double rFComp = amn * 12000.0 / (gv.Steel.asn * gv.AnalysisModel.cj * gv.AnalysisModel.rDs) *
                            (curlyc - ddd / gv.AnalysisModel.rDs / (1.0 - curlyc));
                        rFTens += rFComp;
                        gv.CriticleSec.rFcDesign = rFTens * curlyc / (1.0 - curlyc) / gv.Conc.rModularRatio;
                        double rCompStress = oCulvertData.IsSpecificationCHBDC() ? 125.0.MPA_PSI() : 21000.0 + 0.33 * rFComp + 2400.0;
                        if (rFTens <= rCompStress)
                            break;
                        if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                            gv.Steel.rAs *= 1.05;
                        fatigueflag = true;
                        iCount += 1;
                        if (iCount > 10)
                            break;
                    }
                } // end of negative flexure
            }

            // The 0.2 floor applies in both modes, but only design mode writes As back to
            // rSteelAreaPerFt.
            if (gv.Steel.rAs < 0.2)
                gv.Steel.rAs = 0.2;
            if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                gv.Steel.rSteelAreaPerFt[iCSec] = gv.Steel.rAs;
            // When the stress checks were skipped, cj is whatever value earlier work left in gv.
            gv.Results.pcj[iCSec] = gv.AnalysisModel.cj;

            return fatigueflag;
        }

        /// <summary>
        /// Member 1 takes the exterior-wall PM diagram factor, members 3 and 6 the interior-wall
        /// factor, and every other member number the slab factor.
        /// </summary>
        private double GetPhiFactor(int mem, CulvertProject CP)
        {
            if (mem == 1)
                return CP.PMDiagramExteriorWalls;
            else if (mem == 3 || mem == 6)
                return CP.PMDiagramInteriorWalls;
            else
                return CP.PMDiagramSlabs;
        }

        /// <summary>
        /// Complete design checks
        /// </summary>
        private void MemberLoadFactorDesign(CulvertProject oCulvertData, int iCurrMem, int iCritSec, ref bool bCheckedFlag)
        {
            // These locals are filled by ComputeAllowableShear; if the shear check is off they
            // stay zero and are stored as zero.
            uint uPhiV = 0;
            double rMaxShear = 0;
            double rVcAllow = 0;
            double rVsAllow = 0;
            double rAv = 0;
            double rAvMin = 0;
            double rSpacing = 0;
            double rBeta = 0;
            double rTheta = 0;
            double rMMcheck = 0;
            double VsMax;
            int iCount = 0;
            int iCSec = IndexIntoCriticalSectionArray(iCurrMem, iCritSec);

            // Span-to-deflection ratio: ClearSpan × 12 over the maximum deflection, or 9999 when
            // the deflection is zero. Example: ClearSpan 10 and deflection 0.15 give 800.
            gv.Results.rLLDeflectionRatio = gv.Results.rMaxDeflection != 0.0 ? oCulvertData.ClearSpan * 12.0 / gv.Results.rMaxDeflection : 9999.0;

            // fmonly keeps the signed moment before the absolute value is taken;
            // MemberFatigueCheck reads its sign and it is stored as rMuMApplied.
            gv.Results.fmonly = gv.Results.rDesignMoment;
            gv.Results.rDesignMoment = Math.Abs(gv.Results.rDesignMoment);
            gv.Results.rCorrMomentShr = Math.Abs(gv.Results.rCorrMomentShr);
            gv.Analysis.rPhiFactor = GetPhiFactor(iCurrMem, oCulvertData);

            // Members 1, 3 and 6 use the wall increment, matching GetPhiFactor's wall grouping;
            // all others use the slab increment.
            gv.Analysis.rThickInc = iCurrMem == 3 || iCurrMem == 1 || iCurrMem == 6 ? gv.AnalysisModel.rWallThickInc : gv.AnalysisModel.rSlabThickInc;

            // One pass sizes steel and computes shear stress. With a fixity flag other than "VAR"
            // the loop leaves after that pass; otherwise it may thicken the member and repeat.
            while (true)
            {
                double rKnProvMax;
                // Kn = Mu × 1000 / d², also divided by the moment phi outside CHBDC, where the
                // concrete and steel resistance factors enter rKs instead.
                if (oCulvertData.IsSpecificationCHBDC())
                    rKnProvMax = gv.Results.rDesignMoment / gv.AnalysisModel.rDs / gv.AnalysisModel.rDs * 1000.0;
                else
                    rKnProvMax = gv.Results.rDesignMoment / gv.AnalysisModel.rPhiMoment / gv.AnalysisModel.rDs / gv.AnalysisModel.rDs * 1000.0;
                // Steel ratio from the rectangular stress block, (α·fc/fy)·(1 − sqrt(1 −
                // 2Kn/(α·fc))). When the radicand drops below zero (at or below zero outside
                // CHBDC), the square-root term is dropped and the full α·fc/fy ratio is used.
                double rKs;
                if (oCulvertData.IsSpecificationCHBDC())
                {
                    if (1 - 2 * rKnProvMax / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc) < 0)
                        rKs = (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc) / (oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar);
                    else
                        rKs = (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc) / (oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar) *
                            (1 - Math.Sqrt(1 - 2 * rKnProvMax / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc)));
                }
                else
                {
                    if (1 - 2 * rKnProvMax / gv.Conc.rAlpha1 / gv.Conc.rFc <= 0)
                        rKs = gv.Conc.rAlpha1 * gv.Conc.rFc / gv.Steel.rFyRebar;
                    else
                        rKs = gv.Conc.rAlpha1 * gv.Conc.rFc / gv.Steel.rFyRebar *
                            (1 - Math.Sqrt(1 - 2 * rKnProvMax / gv.Conc.rAlpha1 / gv.Conc.rFc));
                }
                // The ratio is capped at the economical ratio, then converted to area over a
                // 12-inch width.
                if (rKs > gv.Steel.rEconSteelRatio)
                    rKs = gv.Steel.rEconSteelRatio;
                gv.Steel.rAs = rKs * gv.AnalysisModel.rDs * 12;

                // --New code added for getting more accurately the required area of steel
                // --Using the implicit eq'n from LRFD
                if (oCulvertData.UseLRFDEq12_10_4_2_4a_1)
                {
                    // The implicit LRFD equation solves a quadratic that includes axial force
                    // scaled by NuMultiplier. The root is subtracted only when the radicand is
                    // positive, and the result replaces As only when positive.
                    double rK = gv.Conc.rAlpha1 * 12.0 * gv.Conc.rFc;
                    double rD = gv.AnalysisModel.rPhiMoment * gv.AnalysisModel.rDs;
                    double rRad = rK * (rK * rD * rD - oCulvertData.NuMultiplier * gv.Results.rCorrAxialForce * 1000.0 *
                        (2.0 * rD - gv.AnalysisModel.rMemberThick) - 2.0 * gv.Results.rDesignMoment * 12000.0);
                    double rVal = rK * rD - oCulvertData.NuMultiplier * gv.Results.rCorrAxialForce * 1000.0;
                    if (rRad > 0)
                        rVal -= Math.Sqrt(rRad);
                    double rTempAs = rVal / gv.Steel.rFyRebar;
                    if (rTempAs > 0)
                        gv.Steel.rAs = rTempAs;
                }

                gv.Steel.rAsMaxAllow = gv.Steel.rMaxSteelRatio * gv.AnalysisModel.rDs * 12;
                // rAsMinAlt is kept at 4/3 of As and follows each increase in the loop below.
                gv.Steel.rAsMinAlt = gv.Steel.rAs * 1.3333;
                gv.Steel.rAs = Math.Min(gv.Steel.rAs, gv.Steel.rAsMaxAllow);

                // A near-zero area skips the capacity loop, leaving rMMcheck and rAllowMoment from
                // earlier work.
                if (gv.Steel.rAs > 1E-6)
                {
                    // Raises As 1% per pass until the design moment is within 1.01 × capacity or
                    // As reaches rAsMaxAllow; the last step can leave As up to 1% above the cap.
                    // Example: a capacity of 100 accepts moments up to 101.
                    while (true)
                    {
                        if (oCulvertData.IsSpecificationLRFD())
                            ComputeAllowableMomentLRFD(oCulvertData);
                        else if (oCulvertData.IsSpecificationCHBDC())
                            ComputeAllowableMomentCHBDC(oCulvertData);
                        else
                            ComputeAllowableMomentSTND(oCulvertData);
                        rMMcheck = 1.01 * gv.Results.rAllowMoment;
                        if (gv.Results.rDesignMoment <= rMMcheck)
                            break;
                        if (gv.Steel.rAs >= gv.Steel.rAsMaxAllow)
                            break;
                        gv.Steel.rAs *= 1.01;
                        gv.Steel.rAsMinAlt = gv.Steel.rAs * 1.3333;
                    }
                }

                double rBlockDepth;
                // Design mode uses the newly sized As for the block depth; ANALYZ mode uses the
                // entered steel area.
                if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                    rBlockDepth = gv.Steel.rAs * gv.Steel.rFyRebar / gv.Conc.rAlpha1 / gv.Conc.rFc / 12;
                else
                    rBlockDepth = gv.Steel.rSteelAreaPerFt[iCSec] * gv.Steel.rFyRebar / gv.Conc.rAlpha1 / gv.Conc.rFc / 12;

                // --- Check Max Vu
                VsMax = Math.Max(0.9 * gv.AnalysisModel.rDs,
                    0.72 * gv.AnalysisModel.rMemberThick);

                // LRFD also allows d − a/2 as the shear depth when it is larger.
                if (oCulvertData.IsSpecificationLRFD())
                    VsMax = Math.Max(gv.AnalysisModel.rDs - rBlockDepth / 2, VsMax);

                // Shear stress is V × 1000 / 12 / φv / depth. AREMA and STND use the effective
                // depth directly, taking rDsBot for member 4 of a single-box culvert; the other
                // paths divide by VsMax.
                if (oCulvertData.IsSpecificationAREMA() || oCulvertData.IsSpecificationSTND())
                {
                    if (iCurrMem == 4 && oCulvertData.NumberOfBoxes == 1)
                        gv.CriticleSec.rDesignShearStress = Math.Abs((gv.Results.rDesignShear * 1000) / 12 / gv.AnalysisModel.rPhiShear / gv.AnalysisModel.rDsBot);
                    else
                        gv.CriticleSec.rDesignShearStress = Math.Abs((gv.Results.rDesignShear * 1000) / 12 / gv.AnalysisModel.rPhiShear / gv.AnalysisModel.rDs);
                }
                else if (oCulvertData.IsSpecificationCHBDC())
                {
                    // For member 4 of a single-box culvert, VsMax is rebuilt from rDsBot and from
                    // the thickness plus rFishBot.
                    if (iCurrMem == 4 && oCulvertData.NumberOfBoxes == 1)
                    {
                        //Check Max Vu
                        VsMax = Math.Max(0.9 * gv.AnalysisModel.rDsBot,
                            0.72 * (gv.AnalysisModel.rMemberThick + gv.AnalysisModel.rFishBot));
                        gv.CriticleSec.rDesignShearStress = Math.Abs((gv.Results.rDesignShear * 1000) / 12 / gv.AnalysisModel.rPhiShear / VsMax);
                    }
                    else
                    {
                        gv.CriticleSec.rDesignShearStress = Math.Abs((gv.Results.rDesignShear * 1000) / 12 / gv.AnalysisModel.rPhiShear / VsMax);
                    }
                }
                else
                {
                    if (iCurrMem == 4 && oCulvertData.NumberOfBoxes == 1)
                    {
                        // --- Check Max Vu
                        VsMax = Math.Max(0.9 * gv.AnalysisModel.rDsBot,
                            0.72 * (gv.AnalysisModel.rMemberThick + gv.AnalysisModel.rFishBot));
                        // Outside CHBDC, the rebuilt depth again takes d − a/2 when larger, using
                        // rDs.
                        VsMax = Math.Max(gv.AnalysisModel.rDs - rBlockDepth / 2, VsMax);
                        gv.CriticleSec.rDesignShearStress = Math.Abs((gv.Results.rDesignShear * 1000) / 12 / gv.AnalysisModel.rPhiShear / VsMax);
                    }
                    else
                    {
                        gv.CriticleSec.rDesignShearStress = Math.Abs((gv.Results.rDesignShear * 1000) / 12 / gv.AnalysisModel.rPhiShear / VsMax);
                    }
                }

                gv.Conc.rFcSqrt = Math.Sqrt(gv.Conc.rFc);

                // Only do this if the shear check is enabled
                if (gv.Analysis.uShearCheck != 0)
                    ComputeAllowableShear(oCulvertData, iCurrMem, iCritSec, VsMax, ref uPhiV, ref rAv, ref rAvMin,
                        ref rSpacing, ref rBeta, ref rTheta, ref rVcAllow, ref rVsAllow, true);

                // Only non-"VAR" fixity reaches the result stores after the loop; the "VAR" path
                // always leaves through return, so its per-section arrays are not written here.
                if (gv.AnalysisModel.sFixityFlag != "VAR")
                    break;
                // The over limit is the full allowable concrete shear stress, and the reduced
                // limit is 95% of it, used only for the spare-capacity count.
                gv.Conc.rVcstressOver = rVcAllow;
                gv.Conc.rVcstressRed = rVcAllow * 0.95;
                // While bCheckedFlag is false, a span-to-deflection ratio under
                // LiveLoadDeflectionCriteria thickens the member. The second such thickening sets
                // the flag and returns, and after the first this pass goes on to the shear and
                // moment tests with values computed before thickening.
                if (!bCheckedFlag)
                {
                    if (gv.Results.rLLDeflectionRatio < oCulvertData.LiveLoadDeflectionCriteria)
                    {
                        gv.AnalysisModel.rMemberThick += gv.Analysis.rThickInc;
                        gv.AnalysisModel.rDs += gv.Analysis.rThickInc;
                        gv.AnalysisModel.rDsBot += gv.Analysis.rThickInc;
                        iCount += 1;
                        if (iCount > 1)
                        {
                            bCheckedFlag = true;
                            return;
                        }
                    }
                }
                // Shear above the allowable concrete stress adds one increment to thickness, rDs
                // and rDsBot and re-runs the pass. Once iCount, shared with the deflection and
                // moment steps, exceeds 10, bCheckedFlag is set and the method returns.
                if (gv.CriticleSec.rDesignShearStress > gv.Conc.rVcstressOver)
                {
                    gv.AnalysisModel.rMemberThick += gv.Analysis.rThickInc;
                    gv.AnalysisModel.rDs += gv.Analysis.rThickInc;
                    gv.AnalysisModel.rDsBot += gv.Analysis.rThickInc;
                    iCount += 1;
                    if (iCount > 10)
                    {
                        bCheckedFlag = true;
                        return;
                    }
                    else
                        continue;
                }
                // The moment step grows thickness, Ds and rDsBot. The tiny tolerance keeps a moment
                // equal to the capacity from thickening.
                if (rMMcheck < gv.Results.rDesignMoment && Math.Abs(rMMcheck - gv.Results.rDesignMoment) > 0.0000000001)
                {
                    gv.AnalysisModel.rMemberThick += gv.Analysis.rThickInc;
                    gv.AnalysisModel.rDs += gv.Analysis.rThickInc;
                    gv.AnalysisModel.rDsBot += gv.Analysis.rThickInc;
                    iCount += 1;
                    if (iCount > 10)
                    {
                        bCheckedFlag = true;
                        return;
                    }
                    else
                        continue;
                }

                // A section passing both tests, with moment under 97.5% of capacity and shear
                // under the reduced limit, increments gv.Analysis.lessdt as having spare capacity.
                double rMidVallow = 0.975 * gv.Results.rAllowMoment;
                if (gv.Results.rDesignMoment < rMidVallow && gv.CriticleSec.rDesignShearStress < gv.Conc.rVcstressRed)
                    gv.Analysis.lessdt += 1;
                return;
            }

            gv.Results.rVstressAllow[iCSec] = rVcAllow + rVsAllow;
            gv.Results.rMuMApplied[iCSec] = gv.Results.fmonly;
            gv.Results.rMuCorr[iCSec] = gv.Results.rCorrMomentShr;
            gv.Results.rVuVApplied[iCSec] = gv.Results.rDesignShear;
            gv.Results.rPuPCorr[iCSec] = gv.Results.rCorrAxialForce;
            // ANALYZ mode keeps the entered steel area, while rAsflex always receives the flexural
            // As.
            if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                gv.Steel.rSteelAreaPerFt[iCSec] = gv.Steel.rAs;
            gv.Steel.rAsflex[iCSec] = gv.Steel.rAs;
            gv.Results.rP0Eccent[iCSec] = gv.Results.rPo;                            // BELNETEC 8.15.2.1
            gv.CriticleSec.rDsCritSec[iCSec] = gv.AnalysisModel.rDs;
            // uPhiV is the flag set by ComputeAllowableShear, and it stays 0 when the shear check
            // is off.
            uLRFDDvFlag[iCSec] = uPhiV;

            gv.Results.rMuPureFlexure[iCSec] = gv.Results.rPureFlexure;
            gv.Results.rMbal[iCSec] = gv.Results.rMb;
            gv.Results.rPbal[iCSec] = gv.Results.rPb;
            gv.Results.rVstressApplied[iCSec] = gv.CriticleSec.rDesignShearStress;
            gv.Results.rMuAllow[iCSec] = gv.Results.rAllowMoment;
            gv.Results.rVcstressAllow[iCSec] = rVcAllow;
            gv.Steel.rVsstressAllow[iCSec] = rVsAllow;
            gv.Steel.rAvProvided[iCSec] = rAv;
            gv.Steel.rAvMin[iCSec] = rAvMin;
            gv.Steel.rAvSpacing[iCSec] = rSpacing;
            gv.Analysis.rBetaShear[iCSec] = rBeta;
            gv.Analysis.rThetaShear[iCSec] = rTheta;
        }
        #endregion
    }
}
