/*
 * Prepares the shared analysis state in gv before a culvert run. It reads the project settings
 * from oCulvertData and fills zero-valued material, fill and cover inputs with defaults. It
 * derives specification-dependent factors and flags, builds the parallel label lists used for
 * result output, and computes starting trial thicknesses for the top slab, bottom slab, exterior
 * wall and interior wall. The order of steps matters: cover defaults are applied before the
 * half-bar adjustment, and default wall thicknesses are set before the vertical load factor that
 * uses them. The soil weight is scaled before the top load is formed, and the calculated
 * thicknesses exist before the interior wall loop refines them.
 */
using System;
using System.Collections;
using SolmeVan;
using Evvivex;

namespace SolmeVan {
    public partial class CCulvertAnalysis {
        /// <summary>
        /// Writes gv, the class lists, c1, c2, uUseSimplifiedShearMethod and
        /// oCulvert.m_bDeflectionCheckReqd; nothing is returned.
        /// </summary>
        void Initialize(CulvertProject oCulvertData, CCulvert oCulvert) {
            // Each local is taken from gv.CriticleSec, and the chained assignment below sets dn5
            // through dn12 to zero, one pair of fields per local.
            GlobalVariables.CriticleSections critSec1 = gv.CriticleSec;
            GlobalVariables.CriticleSections critSec2 = gv.CriticleSec;
            GlobalVariables.CriticleSections critSec3 = gv.CriticleSec;
            GlobalVariables.CriticleSections critSec4 = gv.CriticleSec;
            GlobalVariables.CriticleSections critSec5 = gv.CriticleSec;
            GlobalVariables.CriticleSections critSec6 = gv.CriticleSec;
            GlobalVariables.CriticleSections critSec7 = gv.CriticleSec;
            double totalWidth, spanHeightRatio, fillCoef, spanCoef, baseThick, trial;
            int rounded;
            double slabThick, topLoad, value;
            critSec1.dn12 = (value = 0);
            critSec7.dn11 = (critSec6.dn10 = (critSec5.dn9 = (critSec4.dn8 = (critSec3.dn7 = (critSec2.dn6 = (critSec1.dn5 = value))))));
            gv.AnalysisModel.uEdgeBeamWarn = 0;
            // Throughout this method a value of exactly zero is treated as "not entered" and
            // replaced by a default; a genuine zero input therefore cannot be kept.
            if (gv.Conc.rFc == 0d)
                gv.Conc.rFc = 5000;
            // For LRFD 7th edition or later, alpha1 drops 0.02 per 1000 above 10000 and is floored
            // at 0.75. For example, fc 12000 gives 0.85 - 2*0.02 = 0.81, and fc 20000 would give
            // 0.65, which is raised to 0.75.
            if (oCulvertData.IsSpecificationLRFD7thorLater() && gv.Conc.rFc > 10000) {
                gv.Conc.rAlpha1 = 0.85 - (gv.Conc.rFc - 10000) / 1000 * 0.02;
                gv.Conc.rAlpha1 = Math.Max(gv.Conc.rAlpha1, 0.75);
            } else {
                gv.Conc.rAlpha1 = 0.85;
            }
            if (gv.Fill.rSoilUnitWeight == 0d)
                gv.Fill.rSoilUnitWeight = 120;
            if (gv.Fill.rMaxSoilPressure == 0d)
                gv.Fill.rMaxSoilPressure = 60;
            if (gv.Fill.rMinSoilPressure == 0d)
                gv.Fill.rMinSoilPressure = 30;
            if (gv.Conc.rCoverTop == 0d)
                gv.Conc.rCoverTop = 2;
            if (gv.Conc.rCoverBot == 0d)
                gv.Conc.rCoverBot = 1;
            if (gv.Conc.rCoverExt == 0d)
                gv.Conc.rCoverExt = 1;
            if (gv.Conc.rCoverInt == 0d)
                gv.Conc.rCoverInt = 1;
            if (gv.Conc.rCoverIntTop == 0d)
                gv.Conc.rCoverIntTop = 1;
            if (gv.Conc.rCoverIntBot == 0d)
                gv.Conc.rCoverIntBot = 1;
            if (gv.Steel.rFyRebar == 0d)
                gv.Steel.rFyRebar = 60000;
            // This runs after the yield default, so an unset yield becomes 60000 and an unset
            // allowable becomes 24000; any other yield gets 20000 from the next check.
            if (gv.Steel.rFaRebar == 0d && gv.Steel.rFyRebar == 60000)
                gv.Steel.rFaRebar = 24000;
            if (gv.Steel.rFaRebar == 0d)
                gv.Steel.rFaRebar = 20000;
            gv.Conc.rEcu = oCulvertData.Ecu;
            // The first two bands both give 0.005, so any yield below 80000 uses 0.005, 80000 up
            // to 100000 uses 0.0056, and 100000 or more uses 0.008.
            if (gv.Steel.rFyRebar < 75000)
                gv.Steel.rEtl = 0.005;
            else if (gv.Steel.rFyRebar < 80000)
                gv.Steel.rEtl = 0.005;
            else if (gv.Steel.rFyRebar < 100000)
                gv.Steel.rEtl = 0.0056;
            else
                gv.Steel.rEtl = 0.008;
            if (gv.AnalysisModel.rSlabThickInc == 0d)
                gv.AnalysisModel.rSlabThickInc = 1;
            if (gv.AnalysisModel.rWallThickInc == 0d)
                gv.AnalysisModel.rWallThickInc = 1;
            // Z for categories
            if (oCulvertData.ExposureFactorType == ExposureFactorTypes.Class1OrModerate)
                gv.Results.rZFactor = 170;
            else if (oCulvertData.ExposureFactorType == ExposureFactorTypes.Class2OrSevere)
                gv.Results.rZFactor = 130;
            else
                gv.Results.rZFactor = oCulvertData.ExposureFactorUserDefinedValueSTND;
            // Exposure Factor for LRFD
            if (oCulvertData.ExposureFactorType == ExposureFactorTypes.Class1OrModerate)
                gv.Results.rExpFactor = 1;
            else if (oCulvertData.ExposureFactorType == ExposureFactorTypes.Class2OrSevere)
                gv.Results.rExpFactor = 0.75;
            else
                gv.Results.rExpFactor = oCulvertData.ExposureFactorUserDefinedValueLRFD;
            // CHBDC is the only specification that switches on the simplified shear method here.
            if (oCulvertData.IsSpecificationCHBDC())
                uUseSimplifiedShearMethod = 1;
            else
                uUseSimplifiedShearMethod = 0;
            // The warning is raised only when span exceeds four times height for a cast-in-place
            // culvert with no bottom slab on pinned supports. For example, a 20 span by 4 height
            // gives a ratio of 5 and sets the warning.
            spanHeightRatio = oCulvertData.ClearSpan / oCulvertData.ClearHeight;
            if (spanHeightRatio > 4 && oCulvertData.CulvertType == CulvertTypes.CastInPlace && oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports) {
                gv.Analysis.uSpanHeightWarn = 1;
            }
            else
            {
                gv.Analysis.uSpanHeightWarn = 0;
            }
            gv.Analysis.uOverstressWarn = 0;
            gv.Results.rMaxDeflection = 0;
            gv.Analysis.bDeflectionCheckReqd = false;
            oCulvert.m_bDeflectionCheckReqd = false;
            // Under LRFD, deflection is checked only for a single box whose bottom slab support is
            // not the enum default. Other specifications check any single box, and
            // AlwaysCalculateDeflection below forces it on in every case. The gv and oCulvert
            // flags are always set together.
            if (oCulvertData.IsSpecificationLRFD()) {
                if (oCulvertData.NumberOfBoxes == 1 && oCulvertData.BottomSlabSupport != default(BottomSlabSupportTypes))
                {
                    gv.Analysis.bDeflectionCheckReqd = true;
                    oCulvert.m_bDeflectionCheckReqd = true;
                }
            }
            else
            {

                if (oCulvertData.NumberOfBoxes == 1)
                {
                    gv.Analysis.bDeflectionCheckReqd = true;
                    oCulvert.m_bDeflectionCheckReqd = true;
                }
            }

            if (oCulvertData.AlwaysCalculateDeflection)
            {
                gv.Analysis.bDeflectionCheckReqd = true;
                oCulvert.m_bDeflectionCheckReqd = true;
            }
            // The label list gets 8 rows, or 10 when deflection is checked, with top slab rows
            // first and then bottom slab rows in the same sequence.
            oPositionLabelList.Clear();
            oPositionLabelList.Add("Maximum +Moment in Top Slab");
            oPositionLabelList.Add("Maximum -Moment in Top Slab");
            oPositionLabelList.Add("Maximum +Shear in Top Slab");
            oPositionLabelList.Add("Maximum -Shear in Top Slab");
            if (gv.Analysis.bDeflectionCheckReqd)
                oPositionLabelList.Add("Maximum Deflection in Top Slab");
            oPositionLabelList.Add("Maximum +Moment in Bottom Slab");
            oPositionLabelList.Add("Maximum -Moment in Bottom Slab");
            oPositionLabelList.Add("Maximum +Shear in Bottom Slab");
            oPositionLabelList.Add("Maximum -Shear in Bottom Slab");
            if (gv.Analysis.bDeflectionCheckReqd)
                oPositionLabelList.Add("Maximum Deflection in Bottom Slab");
            // oPositionMaxLoad, oPositionCorrMaxLoad and oUnitLabel receive one entry per row in
            // the same order as oPositionLabelList. The "xxx" entries fill the deflection rows so
            // later rows stay aligned.
            oPositionMaxLoad.Clear();
            oPositionCorrMaxLoad.Clear();
            oPositionMaxLoad.Add("Maximum +Moment             :");
            oPositionCorrMaxLoad.Add("Corresponding Moment at End :");
            // Units are k-ft or k for US units; any other unit type gets kN-m or kN.
            oUnitLabel.Add(oCulvertData.Units == UnitTypes.US ? "k-ft" : "kN-m");
            oPositionMaxLoad.Add("Maximum -Moment             :");
            oPositionCorrMaxLoad.Add("Corresponding Moment at Mid :");
            oUnitLabel.Add(oCulvertData.Units == UnitTypes.US ? "k-ft" : "kN-m");
            oPositionMaxLoad.Add("Maximum +Shear              :");
            oPositionCorrMaxLoad.Add("Corresponding Shear at Mid  :");
            oUnitLabel.Add(oCulvertData.Units == UnitTypes.US ? "k" : "kN");
            oPositionMaxLoad.Add("Maximum -Shear              :");
            oPositionCorrMaxLoad.Add("Corresponding Shear at Mid  :");
            oUnitLabel.Add(oCulvertData.Units == UnitTypes.US ? "k" : "kN");
            if (gv.Analysis.bDeflectionCheckReqd) {
                oPositionMaxLoad.Add("xxx");
                oPositionCorrMaxLoad.Add("xxx");
                oUnitLabel.Add("xxx");
            }
            oPositionMaxLoad.Add("Maximum +Moment             :");
            oPositionCorrMaxLoad.Add("Corresponding Moment at End :");
            oUnitLabel.Add(oCulvertData.Units == UnitTypes.US ? "k-ft" : "kN-m");
            oPositionMaxLoad.Add("Maximum -Moment             :");
            oPositionCorrMaxLoad.Add("Corresponding Moment at Mid :");
            oUnitLabel.Add(oCulvertData.Units == UnitTypes.US ? "k-ft" : "kN-m");
            oPositionMaxLoad.Add("Maximum +Shear              :");
            oPositionCorrMaxLoad.Add("Corresponding Shear at Mid  :");
            oUnitLabel.Add(oCulvertData.Units == UnitTypes.US ? "k" : "kN");
            oPositionMaxLoad.Add("Maximum -Shear              :");
            oPositionCorrMaxLoad.Add("Corresponding Shear at Mid  :");
            oUnitLabel.Add(oCulvertData.Units == UnitTypes.US ? "k" : "kN");
            if (gv.Analysis.bDeflectionCheckReqd) {
                oPositionMaxLoad.Add("xxx");
                oPositionCorrMaxLoad.Add("xxx");
                oUnitLabel.Add("xxx");
            }
            // A surcharge applies when fill is under 2 or when Use2FeetOfSurcharge is set. Under
            // LRFD with ComputeLLSurchargeHt, -1 is stored instead of the entered depth. In every
            // other case without a surcharge the value is 0.
            if (oCulvertData.IsSpecificationLRFD()) {
                if (gv.Fill.rFillDepth < 2 || oCulvertData.Use2FeetOfSurcharge) {
                    if (oCulvertData.ComputeLLSurchargeHt)
                        gv.Load.rLiveLoadSurcharge = -1;
                    else
                        gv.Load.rLiveLoadSurcharge = oCulvertData.SurchargeDepth;
                }
                else
                {
                    gv.Load.rLiveLoadSurcharge = 0;
                }
            }
            else
            {
                if (gv.Fill.rFillDepth < 2 || oCulvertData.Use2FeetOfSurcharge)
                    gv.Load.rLiveLoadSurcharge = oCulvertData.SurchargeDepth;
                else
                    gv.Load.rLiveLoadSurcharge = 0;
            }
            gv.Analysis.uShearCheck = 1;
            // Each cover grows by half the bar diameter. This must follow the cover defaults above
            // so that defaulted covers are adjusted too. For example, a top cover of 2 with a 1
            // diameter bar becomes 2.5.
            gv.Steel.hafbar = oCulvertData.ReinforcingDiameter / 2;
            gv.Conc.rCoverTop = gv.Conc.rCoverTop + gv.Steel.hafbar;
            gv.Conc.rCoverBot = gv.Conc.rCoverBot + gv.Steel.hafbar;
            gv.Conc.rCoverExt = gv.Conc.rCoverExt + gv.Steel.hafbar;
            gv.Conc.rCoverInt = gv.Conc.rCoverInt + gv.Steel.hafbar;
            gv.Conc.rCoverIntTop = gv.Conc.rCoverIntTop + gv.Steel.hafbar;
            gv.Conc.rCoverIntBot = gv.Conc.rCoverIntBot + gv.Steel.hafbar;
            // For the special truck, the fill depth used by every later step, including Fe, zfill
            // and the top load, is switched to the special live-load fill depth.
            if (gv.Load.sTruckName == gv.Load.sSpecialTruckFlag)
                gv.Fill.rFillDepth = gv.Fill.rFillDepthSpecialLL;
            // The centre-line length is floored at 1.
            if (gv.AnalysisModel.rCLLength < 1)
                gv.AnalysisModel.rCLLength = 1;
            // The chained assignment through these locals sets all four default thicknesses to 6
            // before the specification-specific overrides.
            GlobalVariables.AnalysisModelParameters model1 = gv.AnalysisModel;
            GlobalVariables.AnalysisModelParameters model2 = gv.AnalysisModel;
            GlobalVariables.AnalysisModelParameters model3 = gv.AnalysisModel;
            gv.AnalysisModel.rDefaultIntThick = (value = 6);
            model3.rDefaultBotThick = (model2.rDefaultExtThick = (model1.rDefaultTopThick = value));
            // For STND and CHBDC with no bottom slab on pinned supports and fill of at least 2,
            // the top default is 12*(span+10)/30; for example, span 20 gives 12.
            if (oCulvertData.IsSpecificationSTND()) {
                if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports && gv.Fill.rFillDepth >= 2)
                    gv.AnalysisModel.rDefaultTopThick = 12 * (oCulvertData.ClearSpan + 10) / 30;
            }
            else if (oCulvertData.IsSpecificationLRFD()) {
                // For LRFD single boxes whose bottom slab support is not the enum default, the
                // exterior default is 8 below span 24 and 10 otherwise.
                if (oCulvertData.NumberOfBoxes == 1 && oCulvertData.BottomSlabSupport != default(BottomSlabSupportTypes)) {
                    if (CMathLib.LESS_THAN(oCulvertData.ClearSpan, 24f))
                        gv.AnalysisModel.rDefaultExtThick = 8;
                    else
                        gv.AnalysisModel.rDefaultExtThick = 10;
                }
            } else if (oCulvertData.IsSpecificationCHBDC()) {
                if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports && gv.Fill.rFillDepth >= 2)
                    gv.AnalysisModel.rDefaultTopThick = 12 * (oCulvertData.ClearSpan + 10) / 30;
            }
            else
            {
                // A specification matching none of the checks above gets 10 for all four defaults.
                GlobalVariables.AnalysisModelParameters model4 = gv.AnalysisModel;
                GlobalVariables.AnalysisModelParameters model5 = gv.AnalysisModel;
                GlobalVariables.AnalysisModelParameters model6 = gv.AnalysisModel;
                gv.AnalysisModel.rDefaultIntThick = (value = 10);
                model6.rDefaultBotThick = (model5.rDefaultExtThick = (model4.rDefaultTopThick = value));
            }
            // These span bands run after the specification branches and override their exterior
            // and interior values. Span 8 to under 14 gives 8, 14 to under 20 gives 10, and 20 or
            // more gives 12; below 8 the earlier values stay.
            if (oCulvertData.ClearSpan >= 8) {
                GlobalVariables.AnalysisModelParameters model7 = gv.AnalysisModel;
                gv.AnalysisModel.rDefaultIntThick = (value = 8);
                model7.rDefaultExtThick = value;
            }
            if (oCulvertData.ClearSpan >= 14) {
                GlobalVariables.AnalysisModelParameters model8 = gv.AnalysisModel;
                gv.AnalysisModel.rDefaultIntThick = (value = 10);
                model8.rDefaultExtThick = value;
            }
            if (oCulvertData.ClearSpan >= 20) {
                GlobalVariables.AnalysisModelParameters model9 = gv.AnalysisModel;
                gv.AnalysisModel.rDefaultIntThick = (value = 12);
                model9.rDefaultExtThick = value;
            }
            // The vertical load factor Fe multiplies the soil unit weight once. CHBDC takes it
            // directly from the vertical arching factor.
            if (oCulvertData.IsSpecificationCHBDC()) {
                gv.Fill.rFe = oCulvertData.VerticalArchingFactor;
                gv.Fill.rSoilUnitWeight *= gv.Fill.rFe;
            }
            else {
                if (!(oCulvertData.FeFactorType == FeFactorTypes.UserDefined)) {
                    if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA()) {
                        // Total width adds the box spans to the wall thicknesses divided by 12.
                        // For example, 2 boxes of span 10 with exterior and interior walls of 8
                        // give 20 + 16/12 + 8/12 = 22. With fill 11 this makes Fe = 1 + 0.2*11/22
                        // = 1.1, capped at FeFactor.
                        totalWidth = oCulvertData.NumberOfBoxes * oCulvertData.ClearSpan + 2 * gv.AnalysisModel.rDefaultExtThick / 12 + checked(oCulvertData.NumberOfBoxes - 1) * gv.AnalysisModel.rDefaultIntThick / 12;
                        gv.Fill.rFe = 1 + 0.2 * gv.Fill.rFillDepth / totalWidth;
                        if (gv.Fill.rFe > oCulvertData.FeFactor)
                            gv.Fill.rFe = oCulvertData.FeFactor;
                    }
                    else
                    {
                        // Same formula and cap as the STND/AREMA branch.
                        totalWidth = oCulvertData.NumberOfBoxes * oCulvertData.ClearSpan + 2 * gv.AnalysisModel.rDefaultExtThick / 12 + checked(oCulvertData.NumberOfBoxes - 1) * gv.AnalysisModel.rDefaultIntThick / 12;
                        gv.Fill.rFe = 1 + 0.2 * gv.Fill.rFillDepth / totalWidth;
                        if (gv.Fill.rFe > oCulvertData.FeFactor)
                            gv.Fill.rFe = oCulvertData.FeFactor;
                    }
                }
                else
                    gv.Fill.rFe = oCulvertData.FeFactor;
                gv.Fill.rSoilUnitWeight *= gv.Fill.rFe;
            }
            // A negative interior water pressure is raised to 0.
            if (gv.Fill.rIntWaterPressure < 0)
                gv.Fill.rIntWaterPressure = 0;
            // Any bottom slab support other than the enum default switches on the bar schedule
            // printout and clears the minimum bottom thickness.
            if (oCulvertData.BottomSlabSupport != default(BottomSlabSupportTypes)) {
                gv.Steel.uBarSchedPrintout = 1;
                gv.AnalysisModel.rMinBotThick = 0;
            }
            // Precast culverts are set square at both ends here, which then makes the edge beam
            // not required below.
            if (oCulvertData.CulvertType == CulvertTypes.Precast) {
                GlobalVariables.AnalysisModelParameters model10 = gv.AnalysisModel;
                gv.AnalysisModel.rLeftEndSkew = (value = 90);
                model10.rRightEndSkew = value;
            }
            // The required flag starts as "YES". A cast-in-place culvert with either end skew at
            // 90, or any precast culvert, changes it to "NO " with a trailing space. The string
            // comparisons below must keep that exact form.
            gv.AnalysisModel.sEdgeBeamReqd = "YES";
            if (oCulvertData.CulvertType == CulvertTypes.CastInPlace) {
                if (gv.AnalysisModel.rLeftEndSkew == 90)
                    gv.AnalysisModel.sEdgeBeamReqd = "NO ";
                if (gv.AnalysisModel.rRightEndSkew == 90)
                    gv.AnalysisModel.sEdgeBeamReqd = "NO ";
            }
            if (oCulvertData.CulvertType == CulvertTypes.Precast)
                gv.AnalysisModel.sEdgeBeamReqd = "NO ";
            if (gv.AnalysisModel.sEdgeBeamReqd == "NO ")
                gv.Analysis.uEdgeBeamReqd = 0;
            if (gv.AnalysisModel.sEdgeBeamReqd == "YES")
                gv.Analysis.uEdgeBeamReqd = 1;

            if (gv.Conc.rConcUnitWt == 0d) gv.Conc.rConcUnitWt = 150;

            // For LRFD 7th edition or later, the density factor is 7.5*wc/1000 clamped to the
            // range 0.75 to 1. For example, 120 gives 0.9 and 150 gives 1.125, which is clamped to
            // 1.
            if (oCulvertData.IsSpecificationLRFD7thorLater()) {
                gv.Conc.rConcDensModFactor = 7.5 * gv.Conc.rConcUnitWt / 1000;
                gv.Conc.rConcDensModFactor = Math.Max(gv.Conc.rConcDensModFactor, 0.75);
                gv.Conc.rConcDensModFactor = Math.Min(gv.Conc.rConcDensModFactor, 1);
            }
            else {
                gv.Conc.rConcDensModFactor = 1;
            }

            // The modular ratio divides rEs by rEc, and no default is supplied for either here.
            gv.Conc.rModularRatio = gv.Steel.rEs / gv.Conc.rEc;
            uint un;
            // In "ANALYZ" mode all four members are held at their given thicknesses. Otherwise
            // only members whose fixed flag is "F" are held, and the rest are free to be sized.
            if (gv.Analysis.sAnalysisDesignFlag == "ANALYZ") {
                GlobalVariables.AnalysisVaribles analysis1 = gv.Analysis;
                GlobalVariables.AnalysisVaribles analysis2 = gv.Analysis;
                GlobalVariables.AnalysisVaribles analysis3 = gv.Analysis;
                gv.Analysis.uFixedIntThick = (un = 1);
                analysis3.uFixedExtThick = (analysis2.uFixedBotThick = (analysis1.uFixedTopThick = un));
            }
            else
            {
                GlobalVariables.AnalysisVaribles analysis4 = gv.Analysis;
                GlobalVariables.AnalysisVaribles analysis5 = gv.Analysis;
                GlobalVariables.AnalysisVaribles analysis6 = gv.Analysis;
                gv.Analysis.uFixedIntThick = (un = 0);
                analysis6.uFixedExtThick = (analysis5.uFixedBotThick = (analysis4.uFixedTopThick = un));
                if (gv.AnalysisModel.sFixedTopThick == "F")
                    gv.Analysis.uFixedTopThick = 1;
                if (gv.AnalysisModel.sFixedBotThick == "F")
                    gv.Analysis.uFixedBotThick = 1;
                if (gv.AnalysisModel.sFixedExtThick == "F")
                    gv.Analysis.uFixedExtThick = 1;
                if (gv.AnalysisModel.sFixedIntThick == "F")
                    gv.Analysis.uFixedIntThick = 1;
            }

            // A minimum thickness above 0 either raises a free member's default to at least that
            // minimum or, for a fixed member, replaces the default outright. The same rule repeats
            // for bottom, exterior and interior.
            if (gv.AnalysisModel.rMinTopThick > 0) {
                if (gv.Analysis.uFixedTopThick == 0) {
                    if (gv.AnalysisModel.rMinTopThick > gv.AnalysisModel.rDefaultTopThick)
                        gv.AnalysisModel.rDefaultTopThick = gv.AnalysisModel.rMinTopThick;
                }

                if (gv.Analysis.uFixedTopThick != 0)
                    gv.AnalysisModel.rDefaultTopThick = gv.AnalysisModel.rMinTopThick;
            }

            if (gv.AnalysisModel.rMinBotThick > 0) {
                if (gv.Analysis.uFixedBotThick == 0) {
                    if (gv.AnalysisModel.rMinBotThick > gv.AnalysisModel.rDefaultBotThick)
                        gv.AnalysisModel.rDefaultBotThick = gv.AnalysisModel.rMinBotThick;
                }

                if (gv.Analysis.uFixedBotThick != 0)
                    gv.AnalysisModel.rDefaultBotThick = gv.AnalysisModel.rMinBotThick;
            }

            if (gv.AnalysisModel.rMinExtThick > 0) {
                if (gv.Analysis.uFixedExtThick == 0) {
                    if (gv.AnalysisModel.rMinExtThick > gv.AnalysisModel.rDefaultExtThick)
                        gv.AnalysisModel.rDefaultExtThick = gv.AnalysisModel.rMinExtThick;
                }

                if (gv.Analysis.uFixedExtThick != 0)
                    gv.AnalysisModel.rDefaultExtThick = gv.AnalysisModel.rMinExtThick;
            }

            if (gv.AnalysisModel.rMinIntThick > 0) {
                if (gv.Analysis.uFixedIntThick == 0) {
                    if (gv.AnalysisModel.rMinIntThick > gv.AnalysisModel.rDefaultIntThick)
                        gv.AnalysisModel.rDefaultIntThick = gv.AnalysisModel.rMinIntThick;
                }

                if (gv.Analysis.uFixedIntThick != 0)
                    gv.AnalysisModel.rDefaultIntThick = gv.AnalysisModel.rMinIntThick;
            }

            // Calculated thicknesses start from the defaults, and fixed members take their
            // minimum. A fixed member is skipped by the slab and wall sizing below, except for the
            // interior wall in the last step.
            gv.AnalysisModel.rCalcTopThick = gv.AnalysisModel.rDefaultTopThick;
            gv.AnalysisModel.rCalcBotThick = gv.AnalysisModel.rDefaultBotThick;
            gv.AnalysisModel.rCalcExtThick = gv.AnalysisModel.rDefaultExtThick;
            gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rDefaultIntThick;
            if (gv.Analysis.uFixedTopThick != 0)
                gv.AnalysisModel.rCalcTopThick = gv.AnalysisModel.rMinTopThick;
            if (gv.Analysis.uFixedBotThick != 0)
                gv.AnalysisModel.rCalcBotThick = gv.AnalysisModel.rMinBotThick;
            if (gv.Analysis.uFixedExtThick != 0)
                gv.AnalysisModel.rCalcExtThick = gv.AnalysisModel.rMinExtThick;
            if (gv.Analysis.uFixedIntThick != 0)
                gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rMinIntThick;
            // zfill is a span-dependent fill threshold that selects the heavier-fill formulas
            // below. With span 10 it is 54 - (5.6 - 1.7)*10 = 15 for multiple boxes, and 73 - (8 -
            // 2.5)*10 = 18 for one box.
            gv.Fill.zfill = 54 - (5.6 - 0.17 * oCulvertData.ClearSpan) * oCulvertData.ClearSpan;
            if (oCulvertData.NumberOfBoxes == 1)
                gv.Fill.zfill = 73 - (8 - 0.25 * oCulvertData.ClearSpan) * oCulvertData.ClearSpan;

            // c1 and c2 are class-level fields set here, while the other coefficients are local.
            // Single boxes use the first set of values.
            if (oCulvertData.NumberOfBoxes == 1) {
                c1 = 0.7;
                c2 = 10.6;
                fillCoef = 0.04;
                spanCoef = 0.8;
                baseThick = 7;
            }
            else {
                c1 = 0.88;
                c2 = 10;
                fillCoef = 0.056;
                spanCoef = 1;
                baseThick = 10;
            }

            // Below zfill the trial is span*c1 + c2; at or above it the fill depth enters the
            // formula. The rounding step halves the trial and rounds half up, and the checked cast
            // throws if the result leaves the int range. For example, one box with span 10 and
            // fill 5: trial 17.6, 17.6/2 + 0.5 = 9.3, giving 9.
            trial = oCulvertData.ClearSpan * c1 + c2;
            if (gv.Fill.rFillDepth >= gv.Fill.zfill)
                trial = oCulvertData.ClearSpan * (gv.Fill.rFillDepth * fillCoef + spanCoef) + baseThick;
            rounded = checked((int)(trial / 2 + 0.5));
            slabThick = rounded;
            // The slab estimate replaces the calculated thickness only if it beats the default and
            // the member is free. Because the comparison is against the default, a larger minimum
            // already in the calculated value can be lowered to the estimate.
            if (slabThick > gv.AnalysisModel.rDefaultTopThick && gv.Analysis.uFixedTopThick == 0)
                gv.AnalysisModel.rCalcTopThick = slabThick;
            if (slabThick > gv.AnalysisModel.rDefaultBotThick && gv.Analysis.uFixedBotThick == 0)
                gv.AnalysisModel.rCalcBotThick = slabThick;
            // The exterior wall is half the top slab (times 1.2 for one box), rounded, plus 3, and
            // never below its default. For example, a top slab of 9 for one box gives 10.8/2 + 0.5
            // = 5.9, then 5 + 3 = 8.
            if (gv.Analysis.uFixedExtThick == 0) {
                trial = gv.AnalysisModel.rCalcTopThick;
                if (oCulvertData.NumberOfBoxes == 1)
                    trial = 1.2 * gv.AnalysisModel.rCalcTopThick;
                rounded = checked((int)(trial / 2 + 0.5));
                trial = rounded;
                gv.AnalysisModel.rCalcExtThick = trial + 3;
                if (gv.AnalysisModel.rDefaultExtThick > gv.AnalysisModel.rCalcExtThick)
                    gv.AnalysisModel.rCalcExtThick = gv.AnalysisModel.rDefaultExtThick;
            }

            // The top load uses the Fe-scaled soil weight, so it must come after the Fe step. The
            // concrete term converts the top thickness with /12.
            topLoad = gv.Fill.rFillDepth * gv.Fill.rSoilUnitWeight + gv.Conc.rConcUnitWt * gv.AnalysisModel.rCalcTopThick / 12;
            if (oCulvertData.NumberOfBoxes == 1)
                gv.AnalysisModel.rCalcIntThick = 0;
            // A free interior wall starts at 8 and adds half the height above 10, truncated, and
            // is never below its default. For example, height 15 adds 2.5, truncated to 2, giving
            // 10.
            if (!(oCulvertData.NumberOfBoxes == 1)) {
                if (gv.Analysis.uFixedIntThick == 0) {
                    gv.AnalysisModel.rCalcIntThick = 8;
                    if (oCulvertData.ClearHeight > 10) {
                        trial = (oCulvertData.ClearHeight - 10) * 0.5;
                        rounded = checked((int)trial);
                        trial = rounded;
                        gv.AnalysisModel.rCalcIntThick = 8 + trial;
                    }

                    if (gv.AnalysisModel.rCalcIntThick < gv.AnalysisModel.rDefaultIntThick)
                        gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rDefaultIntThick;
                }
            }

            if (!(oCulvertData.NumberOfBoxes == 1)) {
                // The loop runs only for multiple boxes at or above zfill, since its entry test
                // does not change inside. Each pass works out an allowable stress reduced by the
                // slenderness height/(thickness/12)/40 and a wall load from the top load over the
                // design span plus self weight. It then derives a required thickness and grows the
                // interior wall by 1 until that requirement is met. A fixed interior wall stops
                // after the first pass, which still stores rDesignSpan.
                while (true) {
                    if (!(gv.Fill.rFillDepth >= gv.Fill.zfill))
                        break;
                    double wallThickFt = gv.AnalysisModel.rCalcIntThick / 12;
                    double slenderness = oCulvertData.ClearHeight / wallThickFt / 40d;
                    double allowStress = (1 - slenderness * slenderness) * 0.4d * gv.Conc.rFc * 0.6875d;
                    gv.AnalysisModel.rDesignSpan = oCulvertData.ClearSpan + (gv.AnalysisModel.rCalcExtThick + gv.AnalysisModel.rCalcIntThick) / 24d;
                    double effSpan = gv.AnalysisModel.rDesignSpan;
                    // With more than two boxes the effective span is reduced by (exterior -
                    // interior)/48.
                    if (oCulvertData.NumberOfBoxes > 2)
                        effSpan -= (gv.AnalysisModel.rCalcExtThick - gv.AnalysisModel.rCalcIntThick) / 48d;
                    double wallLoad = effSpan * topLoad * 1.07d + oCulvertData.ClearHeight * gv.AnalysisModel.rCalcIntThick * 12.5d;
                    trial = wallLoad / allowStress / 12d - 0.05d;
                    if (trial <= gv.AnalysisModel.rCalcIntThick || gv.Analysis.uFixedIntThick != 0)
                        break;
                    gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rCalcIntThick + 1;
                }

                // The exterior wall is raised to match a thicker interior wall when the exterior
                // is free. Unless interior and exterior are designed independently, the interior
                // is then set equal to the exterior even if it was fixed.
                if (gv.AnalysisModel.rCalcIntThick > gv.AnalysisModel.rCalcExtThick && gv.Analysis.uFixedExtThick == 0)
                    gv.AnalysisModel.rCalcExtThick = gv.AnalysisModel.rCalcIntThick;
                if (gv.Analysis.uIndIntExtDesign == 0)
                    gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rCalcExtThick;
            }

            // "FIX" is set only when all four members are fixed; otherwise the flag stays "VAR".
            // The design loop counter is reset to 0.
            gv.AnalysisModel.sFixityFlag = "VAR";
            gv.Analysis.iDesignLoop = 0;
            if (gv.Analysis.uFixedTopThick != 0 && gv.Analysis.uFixedBotThick != 0 && gv.Analysis.uFixedExtThick != 0 && gv.Analysis.uFixedIntThick != 0)
                gv.AnalysisModel.sFixityFlag = "FIX";
        }
    }
}
