/*
 * Sizes and checks reinforced concrete culvert members and sets their minimum reinforcement, with
 * all data read from and written to the shared gv state. MemberServiceLoadDesign takes the design
 * moment, shear and axial force of one critical section. It finds a cracked-section steel area and
 * concrete compressive stress, computes an allowable shear stress, and in VAR fixity mode thickens
 * the member until deflection, shear and compression pass. MinimumCircumferenceSteel and
 * MinimumLongitudinalSteel raise the per-slot areas in gv.Steel.rAsCalc to minimums built from
 * CalculateTemperatureSteel, BaseReinfArea and distribution or shrinkage rules, and record those
 * minimums in gv.Steel.minSteel. ResetLoadArrays and ResetStressResults zero the result and stress
 * arrays.
 */
using System;
using Renledex;

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        /// <summary>
        /// Designs one critical section for service loads, working on one 12-wide strip of the
        /// member. It scales moment and axial force up on entry and back down on exit, so the
        /// caller must load gv.Results.rDesignMoment, rDesignShear and rCorrAxialForce first. In
        /// VAR fixity mode the method always returns from inside the loop. It then writes none of
        /// the per-section result arrays and leaves moment and force in their scaled values.
        /// </summary>
        private void MemberServiceLoadDesign(int nCells, double ClearSpan, double LiveLoadDeflectionCriteria, int iCurrMem, int iCritSec)
        {
            // Assigned inside the Newton loop but not read afterwards.
            double FcTrial = 0;
            // Allowable shear stress. It is declared outside the loop, so it keeps the last
            // computed value, and it stays 0 when the shear check is off.
            double t1 = 0;
            // Keeps the signed moment before the Abs below. It is stored later as rMuMApplied,
            // because rDesignMoment loses its sign here.
            gv.Results.fmonly = gv.Results.rDesignMoment;
            // Multiplies by 12000 (for example, -2.5 becomes 30000). Every stress formula below
            // uses this scaled, positive moment.
            gv.Results.rDesignMoment = Math.Abs(gv.Results.rDesignMoment * 12000);
            gv.Results.rCorrAxialForce *= 1000;
            // The slab thickness increment is the default. Members 1, 3 and 6 switch to the wall
            // increment below.
            gv.Analysis.rThickInc = gv.AnalysisModel.rSlabThickInc;
            int nCount = 0;
            // Span over deflection, with the span times 12. For example, ClearSpan 10 and
            // deflection 0.1 give 120 / 0.1 = 1200. A zero deflection gives 9999, which passes any
            // deflection limit below that value.
            if (gv.Results.rMaxDeflection != 0) gv.Results.rLLDeflectionRatio = ClearSpan * 12 / gv.Results.rMaxDeflection;
            else gv.Results.rLLDeflectionRatio = 9999;
            if ((iCurrMem == 1) || (iCurrMem == 3) || (iCurrMem == 6)) gv.Analysis.rThickInc = gv.AnalysisModel.rWallThickInc;
            bool circularLoop = false;

            // Runs once unless the fixity flag is VAR. In VAR mode each pass either thickens the
            // member and repeats, or returns.
            while (circularLoop == false)
            {
                // Shear stress over the 12-wide strip at effective depth. For example, shear 5 and
                // depth 8 give 5 * 1000 / 8 / 12 = 52.08. Only member 4 in a single-cell culvert
                // uses the bottom depth rDsBot.
                if (iCurrMem == 4 && nCells == 1) gv.CriticleSec.rDesignShearStress = Math.Abs(gv.Results.rDesignShear * 1000 / gv.AnalysisModel.rDsBot / 12.0);
                else
                {
                    gv.CriticleSec.rDesignShearStress = Math.Abs(gv.Results.rDesignShear * 1000 / gv.AnalysisModel.rDs / 12.0);
                }

                // The cube of the thickness, which equals the moment of inertia of a 12-wide
                // rectangle (12 t³ / 12).
                double tp3 = (gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick * gv.AnalysisModel.rMemberThick);

                double tp1 = 12.0 * gv.AnalysisModel.rMemberThick;
                double tp2 = gv.Results.rCorrAxialForce / tp1;
                // Uncracked extreme-fibre compression: axial force over the area 12t, plus M times
                // (t/2) over t³. The cracked case below replaces this value.
                gv.CriticleSec.rFcDesign = tp2 + gv.AnalysisModel.rMemberThick * gv.Results.rDesignMoment / tp3 / 2;
                // Uncracked stress at steel depth: bending stress at distance (ds - t/2) from
                // mid-depth, minus the axial compression. A positive value means the section is in
                // tension there and needs steel.
                double tp4 = (gv.AnalysisModel.rDs - gv.AnalysisModel.rMemberThick / 2) * gv.Results.rDesignMoment / tp3 - tp2;
                // Token area kept when no tension occurs. The shear formulas below divide with and
                // multiply by this area, so it is kept above zero.
                gv.Steel.rAs = 0.001;
                // Only a section in tension gets the cracked-section solve. Otherwise the
                // uncracked stress and the token area stand.
                if (tp4 > 0)
                {
                    // c1 and c2 are class fields, not locals. This call overwrites them, so other
                    // code that reads them sees the last section designed.
                    c1 = gv.Steel.rFaRebar * 2 / gv.Conc.rModularRatio;
                    c2 = -(6 * gv.Steel.rFaRebar * gv.AnalysisModel.rDs / gv.Conc.rModularRatio);
                    // The constant and linear terms combine the moment with the axial force moved
                    // to steel depth. tp7 = -tp6·ds completes the cubic in the neutral-axis depth
                    // x.
                    double tp6 = -(gv.Results.rDesignMoment + gv.Results.rCorrAxialForce * (gv.AnalysisModel.rDs - gv.AnalysisModel.rMemberThick / 2));
                    double tp7 = -(tp6 * gv.AnalysisModel.rDs);
                    // Derivative coefficients of the cubic, so psy2 below is f'(x) for the Newton
                    // step.
                    double px = 3.0 * c1;
                    double py = 2.0 * c2;
                    double pw = tp6;

                    // Newton start at 20% of the effective depth. gv.Steel.x1 and x2 hold the
                    // iterates in shared state.
                    gv.Steel.x1 = 0.2 * gv.AnalysisModel.rDs;
                    int iLoc = 0;
                    while (true)
                    {
                        iLoc += 1;
                        double px2 = gv.Steel.x1 * gv.Steel.x1;
                        double px3 = px2 * gv.Steel.x1;
                        double psy1 = c1 * px3 + c2 * px2 + tp6 * gv.Steel.x1 + tp7;
                        double psy2 = (px * px2 + py * gv.Steel.x1 + pw);
                        // Newton update x2 = x1 - f(x1) / f'(x1).
                        gv.Steel.x2 = gv.Steel.x1 - (psy1 / psy2);
                        FcTrial = gv.AnalysisModel.rDs - gv.Steel.x2 / 3;
                        double px4 = Math.Abs(gv.Steel.x2 - gv.Steel.x1);
                        // Stops once a step moves the root by 0.01 or less, or after 10 steps,
                        // whichever comes first. After 10 steps x2 is used even if not converged.
                        if (px4 <= 0.01) break;
                        if (iLoc >= 10) break;
                        gv.Steel.x1 = gv.Steel.x2;
                    }
                    // Concrete stress from strain compatibility: steel stress over the modular
                    // ratio, scaled by x / (ds - x), the ratio of the distances to the neutral
                    // axis.
                    gv.CriticleSec.rFcDesign = gv.Steel.rFaRebar * gv.Steel.x2 / (gv.AnalysisModel.rDs - gv.Steel.x2) / gv.Conc.rModularRatio;
                    // Force balance: the compression block force 0.5·fc·x·12, less the axial
                    // compression, is carried by steel at its allowable stress.
                    gv.Steel.rAs = (0.5 * gv.CriticleSec.rFcDesign * gv.Steel.x2 * 12 - gv.Results.rCorrAxialForce) / gv.Steel.rFaRebar;
                    // Where axial compression exceeds the block force the area would be negative,
                    // so it falls back to the token area.
                    if (gv.Steel.rAs < 0.0) gv.Steel.rAs = 0.001;
                }
                gv.Conc.rFcSqrt = Math.Sqrt(gv.Conc.rFc);
                // Shear Checks
                if (gv.Analysis.uShearCheck != 0)
                {
                    // The shear-span ratio V·d/M, capped at 1 below. It reuses gv.Steel.x1, which
                    // overwrites the Newton result. A zero moment gives 0, which drops the steel
                    // term from the allowable.
                    if (gv.Results.rDesignMoment != 0) gv.Steel.x1 = Math.Abs(gv.Results.rDesignShear * 1000 * gv.AnalysisModel.rDs / gv.Results.rDesignMoment);
                    else gv.Steel.x1 = 0.0;
                    if (gv.Steel.x1 > 1) gv.Steel.x1 = 1.0;
                    // Fill depth of 2 or more uses the first allowable formula and bounds. The
                    // branch below covers smaller fill.
                    if (gv.Fill.rDesignFillDepth >= 2)
                    {
                        // Allowable shear grows with the steel ratio. For example, with rAs 0.5,
                        // ratio term 1 and ds 8, the steel term is 2200 × 0.5 / 12 / 8 = 11.46,
                        // which is added to √f'c.
                        t1 = gv.Conc.rFcSqrt + 2200 * gv.Steel.rAs * gv.Steel.x1 / 12.0 / gv.AnalysisModel.rDs;
                        gv.Conc.rVcstressMin = t1;
                        // Single-cell culverts get a floor of 1.4√f'c. For multi-cell culverts the
                        // floor equals t1 itself, so only the 1.8√f'c cap can change it.
                        if (nCells == 1) gv.Conc.rVcstressMin = 1.4 * gv.Conc.rFcSqrt;
                        gv.Conc.rVcstressMax = 1.8 * gv.Conc.rFcSqrt;
                        if (t1 < gv.Conc.rVcstressMin) t1 = gv.Conc.rVcstressMin;
                        if (t1 > gv.Conc.rVcstressMax) t1 = gv.Conc.rVcstressMax;

                    }
                    // Less than 2 of fill uses a lower base and steel term (0.9√f'c, 1100) and
                    // bounds of 0.95 to 1.6√f'c.
                    if (gv.Fill.rDesignFillDepth < 2)
                    {
                        t1 = gv.Conc.rFcSqrt * 0.9 + 1100 * gv.Steel.rAs * gv.Steel.x1 / 12.0 / gv.AnalysisModel.rDs;
                        gv.Conc.rVcstressMin = 0.95 * gv.Conc.rFcSqrt;
                        gv.Conc.rVcstressMax = 1.6 * gv.Conc.rFcSqrt;
                        if (t1 < gv.Conc.rVcstressMin) t1 = gv.Conc.rVcstressMin;
                        if (t1 > gv.Conc.rVcstressMax) t1 = gv.Conc.rVcstressMax;
                    }
                }
                // Any fixity other than VAR leaves the loop with the current thickness and goes on
                // to store the results.
                if (gv.AnalysisModel.sFixityFlag != "VAR")
                {
                    circularLoop = true;
                    continue;
                }
                else
                {
                    // VAR mode: the overstress limit is the allowable itself. The reduced limit,
                    // 95% of the allowable, marks a section with spare capacity.
                    gv.Conc.rVcstressOver = t1;
                    // Compression limit of 0.4 f'c with a 1% tolerance.
                    double t2 = gv.Conc.rFc * 0.4 * 1.01;
                    gv.Conc.rVcstressRed = t1 * 0.95;
                    // The checks run in order: deflection, then shear, then compression. The first
                    // one that fails adds one increment to thickness, ds and rDsBot together, so
                    // their differences stay fixed.
                    if (gv.Results.rLLDeflectionRatio < LiveLoadDeflectionCriteria)
                    {
                        gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rMemberThick + gv.Analysis.rThickInc;
                        gv.AnalysisModel.rDs = gv.AnalysisModel.rDs + gv.Analysis.rThickInc;
                        gv.AnalysisModel.rDsBot = gv.AnalysisModel.rDsBot + gv.Analysis.rThickInc;
                        nCount += 1;
                        // After more than 10 increments (the 11th failure), the method gives up
                        // and returns without storing results.
                        if (nCount > 10)
                        {
                            return;
                        }
                    }
                    else if (gv.CriticleSec.rDesignShearStress > gv.Conc.rVcstressOver)
                    {
                        gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rMemberThick + gv.Analysis.rThickInc;
                        gv.AnalysisModel.rDs = gv.AnalysisModel.rDs + gv.Analysis.rThickInc;
                        gv.AnalysisModel.rDsBot = gv.AnalysisModel.rDsBot + gv.Analysis.rThickInc;
                        nCount += 1;
                        if (nCount > 10)
                        {
                            return;
                        }
                    }
                    else if (gv.CriticleSec.rFcDesign > t2)
                    {
                        gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rMemberThick + gv.Analysis.rThickInc;
                        gv.AnalysisModel.rDs = gv.AnalysisModel.rDs + gv.Analysis.rThickInc;
                        gv.AnalysisModel.rDsBot = gv.AnalysisModel.rDsBot + gv.Analysis.rThickInc;
                        nCount += 1;
                        if (nCount > 10)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // All checks passed. If both shear and compression are below 95%
                        // (compression against 0.38 f'c), the member counts as thicker than
                        // needed, and lessdt is bumped for the caller.
                        double ftp6 = gv.Conc.rFc * 0.4 * 0.95;
                        if (gv.CriticleSec.rDesignShearStress < gv.Conc.rVcstressRed && gv.CriticleSec.rFcDesign < ftp6)
                        {
                            gv.Analysis.lessdt++;
                        }
                        return; //Return to the calling function
                    }

                }
            }

            // Non-VAR path only: stores this section's results at the slot for the member and
            // critical section.
            int i = IndexIntoCriticalSectionArray(iCurrMem, iCritSec);
            gv.Results.rVstressAllow[i] = t1;
            // In ANALYZ mode the steel area is not overwritten, so the existing rSteelAreaPerFt
            // value stays.
            if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ") gv.Steel.rSteelAreaPerFt[i] = gv.Steel.rAs;
            gv.Results.rCompStressApplied[i] = gv.CriticleSec.rFcDesign;
            gv.Results.rVstressApplied[i] = gv.CriticleSec.rDesignShearStress;
            // Undoes the entry scaling. The moment stays positive because of the earlier Abs, so
            // the signed value comes from fmonly.
            gv.Results.rDesignMoment = gv.Results.rDesignMoment / 12000.0;
            gv.Results.rCorrAxialForce = gv.Results.rCorrAxialForce / 1000.0;
            gv.Results.rMuMApplied[i] = gv.Results.fmonly;
            gv.CriticleSec.rDsCritSec[i] = gv.AnalysisModel.rDs;
            gv.Results.rVuVApplied[i] = gv.Results.rDesignShear;
            gv.Results.rPuPCorr[i] = gv.Results.rCorrAxialForce;
        }

        /// <summary>
        /// Raises the eight circumferential slots 0 to 7 of rAsCalc to temperature-steel minimums
        /// and records those minimums in minSteel. Each of the four temperature values is first
        /// raised to BaseReinfArea. Slots 1 and 2 use temps[2], slots 4 and 5 use temps[3], and
        /// slots 6 and 7 use temps[0]. Slots 0 and 3 take the larger of two values.
        /// </summary>
        private void MinimumCircumferenceSteel(CulvertProject culvertData)
        {
            var minReinRequired = culvertData.BaseReinfArea;
            var temps = CalculateTemperatureSteel(culvertData);
            for (int i = 0; i < 4; i++) temps[i] = Math.Max(minReinRequired, temps[i]);

            // For example, base 0.2 and temps {0.15, 0.3, 0.25, 0.18} become {0.2, 0.3, 0.25,
            // 0.2}. Slot 0 then gets at least max(0.2, 0.25) = 0.25.
            double x1 = Math.Max(temps[0], temps[2]);
            // Math.Max keeps any larger area already computed for the slot, so this only ever
            // raises it.
            gv.Steel.rAsCalc[0] = Math.Max(gv.Steel.rAsCalc[0], x1);
            gv.Steel.minSteel[0] = x1;

            x1 = Math.Max(temps[0], temps[3]);
            gv.Steel.rAsCalc[3] = Math.Max(gv.Steel.rAsCalc[3], x1);
            gv.Steel.minSteel[3] = x1;

            gv.Steel.rAsCalc[1] = Math.Max(gv.Steel.rAsCalc[1], temps[2]);
            gv.Steel.minSteel[1] = temps[2];

            gv.Steel.rAsCalc[2] = Math.Max(gv.Steel.rAsCalc[2], temps[2]);
            gv.Steel.minSteel[2] = temps[2];

            gv.Steel.rAsCalc[4] = Math.Max(gv.Steel.rAsCalc[4], temps[3]);
            gv.Steel.minSteel[4] = temps[3];

            gv.Steel.rAsCalc[5] = Math.Max(gv.Steel.rAsCalc[5], temps[3]);
            gv.Steel.minSteel[5] = temps[3];

            gv.Steel.rAsCalc[6] = Math.Max(gv.Steel.rAsCalc[6], temps[0]);
            gv.Steel.minSteel[6] = temps[0];

            gv.Steel.rAsCalc[7] = Math.Max(gv.Steel.rAsCalc[7], temps[0]);
            gv.Steel.minSteel[7] = temps[0];
        }

        /// <summary>
        /// Sets longitudinal minimums: slot 10 for the bottom slab bottom layer, slot 11 for the
        /// bottom slab top layer, and slots 9 and 12 from the largest of four longitudinal values.
        /// The LRFD 7th-or-later branch overrides the earlier slot 10 and 11 results and the four
        /// values.
        /// </summary>
        private void MinimumLongitudinalSteel(CulvertProject culvertData)
        {
            // In analysis mode with user-defined longitudinal steel the method does nothing, and
            // the existing areas stand.
            if (culvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode && culvertData.UserDefinedLongitudinalSteel == true) return;

            var minReinRequired = culvertData.BaseReinfArea;
            double dis;
            // dis is the distribution fraction of the main steel. For parallel traffic it is
            // 1/√span, capped at 0.5. Otherwise it is 2.2/√span, capped at 0.67. For example, span
            // 16 gives 0.25 parallel and 0.55 otherwise. Span 4 gives 0.5, and 1.1 capped to 0.67.
            if (culvertData.IsSpecificationAREMA() || culvertData.IsSpecificationSTND())
            {
                double x1;
                if (culvertData.TrafficDirection == TrafficDirectionTypes.Parallel)
                {
                    x1 = 1.0 / Math.Sqrt(gv.AnalysisModel.rDesignSpan);
                    x1 = Math.Min(x1, 0.5);
                }
                else
                {
                    x1 = 2.2 / Math.Sqrt(gv.AnalysisModel.rDesignSpan);
                    x1 = Math.Min(x1, 0.67);
                }

                // AREMA and STND only: a skew above 60 forces the perpendicular formula whatever
                // the traffic direction.
                if (gv.AnalysisModel.rCenterlineSkew > 60) //AREMA Clause 8.16.7.1.5; Higher percentage required for skews greater than 60deg;
                {
                    x1 = 2.2 / Math.Sqrt(gv.AnalysisModel.rDesignSpan); //percentages reset for the skewed culverts
                    x1 = Math.Min(x1, 0.67);
                }

                dis = x1;
            }
            else if (culvertData.IsSpecificationCHBDC())
            {
                // CHBDC takes the fraction from the library clauses, with the span passed through
                // FT_M.
                if (culvertData.TrafficDirection == TrafficDirectionTypes.Parallel)
                    dis = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_18_7_Parallel(gv.AnalysisModel.rDesignSpan.FT_M());
                else
                    dis = Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_8_18_7_Perpendicular(gv.AnalysisModel.rDesignSpan.FT_M());
            }
            else
            {
                double x1;
                if (culvertData.TrafficDirection == TrafficDirectionTypes.Parallel)
                {
                    x1 = 1.0 / Math.Sqrt(gv.AnalysisModel.rDesignSpan);
                    x1 = Math.Min(x1, 0.5);
                }
                else
                {
                    x1 = 2.2 / Math.Sqrt(gv.AnalysisModel.rDesignSpan);
                    x1 = Math.Min(x1, 0.67);
                }

                dis = x1;
            }


            var temps = CalculateTemperatureSteel(culvertData);
            for (int i = 0; i < 4; i++) temps[i] = Math.Max(minReinRequired, temps[i]);

            //Bottom Slab 
            if (culvertData.DistributionSlab == false && (culvertData.FillDepth < 2 || culvertData.AlwaysIncludeDistributionSteel))
            {
                if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    // Design mode: fraction times the area per 12 of bar list entry 1, which is
                    // bar area over spacing times 12. Analysis mode uses bar mark 0's required
                    // area instead.
                    if (culvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                        gv.Steel.rAsCalc[10] = dis * ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[1], culvertData.Reinforcement.SpecType) /
                            gv.Steel.rMasterRebarSpacingList[1] * 12.0;
                    else gv.Steel.rAsCalc[10] = dis * culvertData.BarSchedule.GetBarMark(0).AsRequired;
                }
                else
                {
                    if (culvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                        gv.Steel.rAsCalc[10] = dis * culvertData.CalculateAreaPerFtMesh(BarList.A100, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                    else gv.Steel.rAsCalc[10] = dis * culvertData.BarSchedule.GetBarMark(0).AsRequired;
                }
                // minSteel records only the base minimum, not the distribution-driven area.
                gv.Steel.rAsCalc[10] = Math.Max(gv.Steel.rAsCalc[10], minReinRequired);
                gv.Steel.minSteel[10] = minReinRequired;
            }
            else
            {
                gv.Steel.rAsCalc[10] = minReinRequired;
                gv.Steel.minSteel[10] = minReinRequired;
            }

            // The NYSDOT floor of 0.20 is applied after minSteel is recorded, so minSteel does not
            // include it.
            if (culvertData.Agency == AgencyType.NYSDOT && gv.Steel.rAsCalc[10] < 0.20) gv.Steel.rAsCalc[10] = 0.20; //this overrides AREMA for NYSDOT

            //Bottom Slab - Top Layer
            if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                // Same rule as slot 10, using bar list entry 4 and bar mark 1. Without a full
                // bottom slab there is no top bottom-slab layer, so both slot 11 values are
                // zeroed.
                if (culvertData.DistributionSlab == false && (culvertData.FillDepth < 2 || culvertData.AlwaysIncludeDistributionSteel))
                {
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        if (culvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                            gv.Steel.rAsCalc[11] = dis * ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[4], culvertData.Reinforcement.SpecType) /
                                gv.Steel.rMasterRebarSpacingList[4] * 12.0;
                        else gv.Steel.rAsCalc[11] = dis * culvertData.BarSchedule.GetBarMark(1).AsRequired;
                    }
                    else
                    {
                        if (culvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                            gv.Steel.rAsCalc[11] = dis * culvertData.CalculateAreaPerFtMesh(BarList.A100, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                        else gv.Steel.rAsCalc[11] = dis * culvertData.BarSchedule.GetBarMark(1).AsRequired;
                    }
                    gv.Steel.rAsCalc[11] = Math.Max(gv.Steel.rAsCalc[11], minReinRequired);
                    gv.Steel.minSteel[11] = minReinRequired;
                }
                else
                {
                    gv.Steel.rAsCalc[11] = minReinRequired;
                    gv.Steel.minSteel[11] = minReinRequired;
                }
                if (culvertData.Agency == AgencyType.NYSDOT && gv.Steel.rAsCalc[11] < 0.20) gv.Steel.rAsCalc[11] = 0.20; //this overrides AREMA for NYSDOT
            }
            else
            {
                gv.Steel.rAsCalc[11] = 0;
                gv.Steel.minSteel[11] = 0;
            }

            //top slab, only bottom reinf calculated but is used as area for both top and bottom.
            double long2 = temps[2];
            double long3 = temps[3];
            double longbot = temps[0];
            double longtop = temps[0];
            if (culvertData.IsSpecificationLRFD7thorLater())
            {
                double longBot1;
                // Distribution steel for the bottom layer, used only by the FollowSpec method
                // below. Mesh uses MeshArea in place of BarArea with the same entry-1 size and
                // spacing.
                if ((culvertData.FillDepth < 2 || culvertData.AlwaysIncludeDistributionSteel) && culvertData.DistributionSlab == false)
                {
                    if (culvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                    {
                        if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                            longBot1 = dis * ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[1], culvertData.Reinforcement.SpecType) /
                                gv.Steel.rMasterRebarSpacingList[1] * 12.0;
                        else
                            longBot1 = dis * ReinforcementLibrary.MeshArea(gv.Steel.iMasterRebarSizeList[1], culvertData.Reinforcement.SpecType) /
                                gv.Steel.rMasterRebarSpacingList[1] * 12.0;
                    }
                    else
                        longBot1 = dis * culvertData.BarSchedule.GetBarMark(0).AsRequired;
                }
                else
                {
                    longBot1 = 0.0;
                }
                // LRFD floor: BaseReinfArea, but never below 0.03.
                double longmin = Math.Max(minReinRequired, 0.03);

                // Shrinkage-temperature area 1.3·b·h / (2(b+h)·fy), bounded to the range 0.11 to
                // 0.6. For example, b 120, h 10, fy 60 give 1560 / 15600 = 0.10, which is raised
                // to 0.11. Here h is rThickMax[2].
                double longFactor = 1.3 * MinimumWidth(culvertData.NumberOfBoxes, culvertData.ClearSpan) * gv.AnalysisModel.rThickMax[2] /
                                      (2 * (MinimumWidth(culvertData.NumberOfBoxes, culvertData.ClearSpan) + gv.AnalysisModel.rThickMax[2]) * culvertData.SteelYield);
                longFactor = Math.Max(longFactor, 0.11);
                longFactor = Math.Min(longFactor, 0.6);
                // Percentage alternative, 0.2% of h over a 12 strip: h 10 gives 0.24. It is halved
                // to 0.12 when the minimum is not required on each face.
                double longserv = 0.002 * gv.AnalysisModel.rThickMax[2] * 12;
                if (culvertData.DistributeMinReinfPerFace == false) longserv = longserv / 2.0;

                // The three methods differ. FollowSpec uses the shrinkage area only with a full
                // bottom slab longer than 16, then adds the distribution steel and, under 2 of
                // fill, the percentage area. UsePercentage uses the percentage area. The remaining
                // method always uses the shrinkage area.
                if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec)
                {
                    if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && gv.AnalysisModel.rCLLength > 16)
                        gv.Steel.rAsCalc[10] = Math.Max(longmin, longFactor);
                    else
                        gv.Steel.rAsCalc[10] = longmin;

                    gv.Steel.rAsCalc[10] = Math.Max(gv.Steel.rAsCalc[10], longBot1);

                    if (culvertData.FillDepth < 2)
                        gv.Steel.rAsCalc[10] = Math.Max(gv.Steel.rAsCalc[10], longserv);
                }
                else if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage)
                {
                    gv.Steel.rAsCalc[10] = Math.Max(longmin, longserv);
                }
                else
                {
                    gv.Steel.rAsCalc[10] = Math.Max(longmin, longFactor);
                }

                // minSteel[10] takes the full LRFD value here but still not the NYSDOT floor that
                // follows.
                gv.Steel.minSteel[10] = gv.Steel.rAsCalc[10];

                if (culvertData.Agency == AgencyType.NYSDOT && gv.Steel.rAsCalc[10] < 0.20) gv.Steel.rAsCalc[10] = 0.20; //this overrides AREMA for NYSDOT

                // long2 repeats the method choice with the same thickness but leaves out the
                // distribution and fill-depth terms used for slot 10.
                if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec)
                {
                    if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && gv.AnalysisModel.rCLLength > 16)
                        long2 = Math.Max(longmin, longFactor);
                    else
                        long2 = longmin;
                }
                else if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage)
                {
                    long2 = Math.Max(longmin, longserv);
                }
                else
                {
                    long2 = Math.Max(longmin, longFactor);
                }

                //rAsCalc(11)
                longFactor = 1.3 * MinimumWidth(culvertData.NumberOfBoxes, culvertData.ClearSpan) * gv.AnalysisModel.rThickMax[3] /
                             (2 * (MinimumWidth(culvertData.NumberOfBoxes, culvertData.ClearSpan) + gv.AnalysisModel.rThickMax[3]) * culvertData.SteelYield);
                longFactor = Math.Max(longFactor, 0.11);
                longFactor = Math.Min(longFactor, 0.6);
                longserv = 0.002 * gv.AnalysisModel.rThickMax[3] * 12;
                if (culvertData.DistributeMinReinfPerFace == false) longserv = longserv / 2.0;

                // Slot 11 is set only for a full bottom slab. Otherwise it is zeroed, while long3
                // is still computed.
                if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                {
                    if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec)
                    {
                        if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && gv.AnalysisModel.rCLLength > 16)
                            gv.Steel.rAsCalc[11] = Math.Max(longmin, longFactor);
                        else
                            gv.Steel.rAsCalc[11] = longmin;
                    }
                    else if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage)
                    {
                        gv.Steel.rAsCalc[11] = Math.Max(longmin, longserv);
                    }
                    else
                    {
                        gv.Steel.rAsCalc[11] = Math.Max(longmin, longFactor);
                    }

                    gv.Steel.minSteel[11] = gv.Steel.rAsCalc[11];
                    if (culvertData.Agency == AgencyType.NYSDOT && gv.Steel.rAsCalc[11] < 0.20) gv.Steel.rAsCalc[11] = 0.20; //this overrides AREMA for NYSDOT
                }
                else
                {
                    gv.Steel.rAsCalc[11] = 0;
                    gv.Steel.minSteel[11] = 0;
                }

                if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec)
                {
                    if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && gv.AnalysisModel.rCLLength > 16)
                        long3 = Math.Max(longmin, longFactor);
                    else
                        long3 = longmin;
                }
                else if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage)
                {
                    long3 = Math.Max(longmin, longserv);
                }
                else
                {
                    long3 = Math.Max(longmin, longFactor);
                }

                //top slab long reinf
                longFactor = 1.3 * MinimumWidth(culvertData.NumberOfBoxes, culvertData.ClearSpan) * gv.AnalysisModel.rThickMax[0] /
                             (2 * (MinimumWidth(culvertData.NumberOfBoxes, culvertData.ClearSpan) + gv.AnalysisModel.rThickMax[0]) * culvertData.SteelYield);
                longFactor = Math.Max(longFactor, 0.11);
                longFactor = Math.Min(longFactor, 0.6);
                longserv = 0.002 * gv.AnalysisModel.rThickMax[0] * 12;
                if (culvertData.DistributeMinReinfPerFace == false) longserv = longserv / 2.0;

                if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec)
                {
                    if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && gv.AnalysisModel.rCLLength > 16)
                        longbot = Math.Max(longmin, longFactor);
                    else
                        longbot = longmin;
                }
                else if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage)
                {
                    longbot = Math.Max(longmin, longserv);
                }
                else
                {
                    longbot = Math.Max(longmin, longFactor);
                }

                if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec)
                {
                    if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && gv.AnalysisModel.rCLLength > 16)
                        longtop = Math.Max(longmin, longFactor);
                    else
                        longtop = longmin;
                }
                else if (culvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage)
                {
                    longtop = Math.Max(longmin, longserv);
                }
                else
                {
                    longtop = Math.Max(longmin, longFactor);
                }
            }


            // Slot 9 rises to the largest of the four values. Slot 12 is built from the updated
            // slot 9, so it ends equal to slot 9, and its own earlier value is not used.
            gv.Steel.rAsCalc[9] = Math.Max(gv.Steel.rAsCalc[9], Math.Max(long2, Math.Max(long3, Math.Max(longtop, longbot))));
            gv.Steel.rAsCalc[12] = Math.Max(gv.Steel.rAsCalc[9], Math.Max(long2, Math.Max(long3, Math.Max(longtop, longbot))));

            if (culvertData.Agency == AgencyType.NYSDOT)
            {
                gv.Steel.rAsCalc[9] = Math.Max(0.2, gv.Steel.rAsCalc[9]); //this overrides AREMA for NYSDOT
                gv.Steel.rAsCalc[12] = Math.Max(0.2, gv.Steel.rAsCalc[12]); //this overrides AREMA for NYSDOT
            }

            // Taken after the NYSDOT floor, so unlike slot 10 these minimums include the 0.2.
            gv.Steel.minSteel[9] = Math.Max(gv.Steel.rAsCalc[9], Math.Max(long2, Math.Max(long3, Math.Max(longtop, longbot))));
            gv.Steel.minSteel[12] = Math.Max(gv.Steel.rAsCalc[9], Math.Max(long2, Math.Max(long3, Math.Max(longtop, longbot))));

        }

        /// <summary>
        /// The width used by the shrinkage formula is the smaller of the centerline length times 12
        /// and the full box width. For example, 2 boxes with clear span 8, exterior walls 10 and an
        /// interior wall 8 give 192 + 20 + 8 = 220. With rCLLength 16 (192) the result is 192.
        /// </summary>
        private double MinimumWidth(int numBoxes, double ClearSpan)
        {
            return Math.Min(gv.AnalysisModel.rCLLength * 12, ClearSpan * 12 * numBoxes + gv.AnalysisModel.rCalcExtThick * 2 +
                gv.AnalysisModel.rCalcIntThick * (numBoxes - 1));
        }
        /// <summary>
        /// Zeros the 21 unfactored moment, shear and axial arrays in gv.Results. It returns a fresh
        /// result object whose 24 arrays, including the gw set, hold 77 zeros each.
        /// </summary>
        private ResultsLibrary.DL_AnalysisResultsValue ResetLoadArrays()
        {
            ResultsLibrary.DL_AnalysisResultsValue result = new ResultsLibrary.DL_AnalysisResultsValue();
            for (int a = 1; a <= 7; a++)
            {
                for (int b = 1; b <= 11; b++)
                {
                    // Flat index over 7 blocks of 11 points: a picks the block, b the point within
                    // it. For example, a = 2, b = 1 gives 11, and a = 7, b = 11 gives 76, the last
                    // of the 77 entries.
                    gv.Results.rMdlUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rMspUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rMwpUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rMevUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rMdwUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rMlsUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rMawUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rVdlUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rVspUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rVwpUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rVevUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rVdwUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rVlsUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rVawUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rPdlUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rPspUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rPwpUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rPevUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rPdwUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rPlsUnfTenth[b - 1 + (a - 1) * 11] = 0;
                    gv.Results.rPawUnfTenth[b - 1 + (a - 1) * 11] = 0;
                }
            }

            result.rMdlUnfTenth = new double[77];
            result.rMspUnfTenth = new double[77];
            result.rMwpUnfTenth = new double[77];
            result.rMgwUnfTenth = new double[77];
            result.rMevUnfTenth = new double[77];
            result.rMdwUnfTenth = new double[77];
            result.rMlsUnfTenth = new double[77];
            result.rMawUnfTenth = new double[77];
            result.rVdlUnfTenth = new double[77];
            result.rVspUnfTenth = new double[77];
            result.rVwpUnfTenth = new double[77];
            result.rVgwUnfTenth = new double[77];
            result.rVevUnfTenth = new double[77];
            result.rVdwUnfTenth = new double[77];
            result.rVlsUnfTenth = new double[77];
            result.rVawUnfTenth = new double[77];
            result.rPdlUnfTenth = new double[77];
            result.rPspUnfTenth = new double[77];
            result.rPwpUnfTenth = new double[77];
            result.rPgwUnfTenth = new double[77];
            result.rPevUnfTenth = new double[77];
            result.rPdwUnfTenth = new double[77];
            result.rPlsUnfTenth = new double[77];
            result.rPawUnfTenth = new double[77];

            return result;
        }


        /// <summary>
        /// Zeros entries 0 through 12 of the five bar spacing and stress arrays in gv.Steel.
        /// </summary>
        private void ResetStressResults()
        {
            // Clear Stress Arrays
            for (int a = 0; a < 13; a++)
            {
                gv.Steel.rAllowBarSpacing[a] = 0;
                gv.Steel.rAllowBarStress[a] = 0;
                gv.Steel.rMaxBarStress[a] = 0;
                gv.Steel.rBarStressMoment[a] = 0;
                gv.Steel.rBarStressThrust[a] = 0;
            }
        }
    }
}
