/*
 * Computes LRFD rating factors for moment and shear at one critical-section slot. Flexure and
 * Shear each form up to three candidates: the truck effect with maximum permanent factors, the
 * alternate live effect rIn_Q (AW or LS results, chosen by UseRatingAW) with minimum permanent
 * factors, and both live effects together with maximum factors. Capacity is rAllowMoment or
 * gv.CriticleSec.vu scaled by the modifier passed in. The smallest candidate is the inventory
 * rating, and InventoryLF/OperatingLF times it is the operating rating. At some sections Flexure
 * also uses the signs of the factored effects to decide whether a candidate applies and whether
 * the permanent effect adds to or takes from capacity.
 */
using System;
using System.Linq;

namespace SolmeVan.LoadRating
{
    public static class LRFD
    {
        /// <summary>
        /// rMomModifier multiplies the moment capacity and rShrModifier the shear capacity; both
        /// halves read the same index into the gv.Results arrays, and any NC flag they set makes
        /// General report 1000 instead of a clamped value.
        /// </summary>
        public static void CalculateRatings(int iCurrMem, int iCritSec, int index, double rMomModifier, double rShrModifier,
            GlobalVariables gv, CulvertProject CP, out double rInvRatingMom, out double rOperRatingMom, out double rInvRatingShr, out double rOperRatingShr,
            ref string sNC_moment, ref string sNC_shear)
        {
            //  Calculate the rating for the positive and negative moments for the member.
            Flexure(iCurrMem, iCritSec, index, rMomModifier, gv, CP, out rInvRatingMom, out rOperRatingMom, ref sNC_moment);
            //  Calculate the rating for the positive and negative shear for the member.
            Shear(iCurrMem, iCritSec, index, rShrModifier, gv, CP, out rInvRatingShr, out rOperRatingShr, ref sNC_shear);
        }
        private static void Flexure(int iCurrMem, int iCritSec, int index, double rMomModifier,
            GlobalVariables gv, CulvertProject CP, out double rInvRatingMom, out double rOperRatingMom, ref string sNC_moment)
        {
            double r1, r2, r3;
            r1 = r2 = r3 = 99.99;                                                       //  set defaults to high values
            double f1 = 0.0, f2 = 0.0, fP = 0.0;                                        //  check for loads to have been calculated
            // For each candidate, iSign1 and iSign2 record the signs of the permanent term f1 and
            // the live term f2. bFlag says whether the candidate is used, and rFlip whether |f1|
            // is added to capacity (+1) or subtracted from it (−1). Every candidate block sets all
            // of them again before use.
            int iSign1 = 1, iSign2 = 1;
            bool bFlag = true;
            double rFlip = 1.0, ssEarthMin, rIn_Q;
            // Outputs stay 0 when the block below is skipped, and in that case the moment is also
            // flagged NC.
            rOperRatingMom = rInvRatingMom = 0.0F;

            // rIn_Q is the second live moment: it comes from the AW results when UseRatingAW is
            // set and from the LS results otherwise.
            if(CP.UseRatingAW)
               { rIn_Q = gv.Results.rMawSumUnfLFD[index]; }
            else
               { rIn_Q = gv.Results.rMlsSumUnfLFD[index]; }

            // ssEarthMin is the EH factor paired with the minimum earth modifier. For at-rest
            // pressure it is rEHmax times the soil pressure ratio, e.g. 1.35 × 0.5 = 0.675;
            // otherwise it is rEHmin.
            if (CP.EarthPressureType == EarthPressureCalculations.AtRest)
               ssEarthMin = gv.Load.rEHmax * gv.Fill.rSoilPressRatio;
            else
               ssEarthMin = gv.Load.rEHmin;

            // Under the LRFD 5th specification, rEHmin is used whatever the earth pressure type.
            if (CP.IsSpecificationLRFD5th())
                { ssEarthMin = gv.Load.rEHmin; }

            // Ratings are computed only when at least one live moment is nonzero and rMuMApplied
            // for the slot is nonzero; otherwise the moment is flagged NC with zero ratings.
            if ((System.Math.Abs(gv.Results.rMllSumUnfLFD[index]) > 0.00001 || System.Math.Abs(rIn_Q) > 0.00001) && gv.Results.rMuMApplied[index] != 0)      //  make sure a combination was selected
            {
                double pressure_sign;
                // pressure_sign removes the WA term from every f1 and fP below unless water
                // pressure acts from the exterior.
                if (CP.WaterPressure == WaterPressureDirections.Exterior)
                    pressure_sign = 1.0;
                else
                    pressure_sign = 0.0;

                // The first candidate rates the truck moment against maximum DC, DW, WA and EV
                // factors, with the minimum earth modifier and ssEarthMin on the EH term.
                if (System.Math.Abs(gv.Results.rMllSumUnfLFD[index]) > 0.00001)
                {
                    //  If bending truck is not zero
                    f1 = gv.Load.rLoadModMax_nonEarth * ((gv.Load.rDCmax * gv.Results.rMdcSumUnfLFD[index]) +
                                                         (gv.Load.rDWmax * gv.Results.rMdwSumUnfLFD[index]) +
                                                         (pressure_sign * gv.Load.rWAmax * gv.Results.rMwaSumUnfLFD[index])) +
                         (gv.Load.rLoadModMax_Earth * gv.Load.rEVmax * gv.Results.rMevSumUnfLFD[index]) +
                         (gv.Load.rLoadModMin_Earth * ssEarthMin * gv.Results.rMehSumUnfLFD[index]);
                    f2 = gv.Load.rLoadModMax_nonEarth * gv.Results.rMllSumUnfLFD[index] * gv.Load.InventoryLF;
                    // Members 1, 2 and 4 at sections 2 and 3 get the sign checks; everywhere else
                    // the candidate always applies and |f1| is subtracted.
                    if ((iCurrMem == 1 || iCurrMem == 2 || iCurrMem == 4) && (iCritSec == 2 || iCritSec == 3))
                    {
                        if (iCritSec == 2)
                        {
                            // fP is the total factored moment f1 + f2; at section 2 the candidate
                            // is dropped when fP is negative, so r1 keeps 99.99.
                            fP = gv.Load.rLoadModMax_nonEarth * ((gv.Load.rDCmax * gv.Results.rMdcSumUnfLFD[index]) +
                                                                 (gv.Load.rDWmax * gv.Results.rMdwSumUnfLFD[index]) +
                                                                 (pressure_sign * gv.Load.rWAmax * gv.Results.rMwaSumUnfLFD[index])) +
                                 (gv.Load.rLoadModMax_Earth * gv.Load.rEVmax * gv.Results.rMevSumUnfLFD[index]) +
                                 (gv.Load.rLoadModMin_Earth * ssEarthMin * gv.Results.rMehSumUnfLFD[index]) +
                                 gv.Load.rLoadModMax_nonEarth * gv.Results.rMllSumUnfLFD[index] * gv.Load.InventoryLF;
                            if (fP < 0) bFlag = false;
                            else bFlag = true;
                        }
                        else if (iCritSec == 3)
                        {
                            // At section 3 the test is reversed: the candidate is dropped when the
                            // total factored moment is positive.
                            fP = gv.Load.rLoadModMax_nonEarth * ((gv.Load.rDCmax * gv.Results.rMdcSumUnfLFD[index]) +
                                                                 (gv.Load.rDWmax * gv.Results.rMdwSumUnfLFD[index]) +
                                                                 (pressure_sign * gv.Load.rWAmax * gv.Results.rMwaSumUnfLFD[index])) +
                                 (gv.Load.rLoadModMax_Earth * gv.Load.rEVmax * gv.Results.rMevSumUnfLFD[index]) +
                                 (gv.Load.rLoadModMin_Earth * ssEarthMin * gv.Results.rMehSumUnfLFD[index]) +
                                 gv.Load.rLoadModMax_nonEarth * gv.Results.rMllSumUnfLFD[index] * gv.Load.InventoryLF;
                            if (fP > 0) bFlag = false;
                            else bFlag = true;
                        }
                        iSign1 = Math.Sign(f1);
                        iSign2 = Math.Sign(f2);
                        rFlip = 1.0;
                        // Math.Sign returns 0 for zero, so zero counts with the non-negative side.
                        // Like signs (or zeros) subtract |f1| from capacity, and unlike signs add
                        // it.
                        if (iSign1 > -1 && iSign2 > -1 || (iSign2 < 0 && iSign1 < 0))
                            rFlip = -1.0;
                    }
                    else
                    {
                        bFlag = true;
                        rFlip = -1.0;
                    }
                    if (bFlag == true)
                    {
                        // Example: rMomModifier 0.9, rAllowMoment 100, f1 30 and f2 20 have like
                        // signs, giving (90 − 30) / 20 = 3.0. With f1 at −30 the signs differ, so
                        // rFlip is +1 and r1 = (90 + 30) / 20 = 6.0.
                        r1 = (rMomModifier * gv.Results.rAllowMoment + rFlip * System.Math.Abs(f1)) /
                             System.Math.Abs(f2);
                    }
                }
                // The second candidate rates rIn_Q against minimum DC, DW and EV factors under the
                // minimum non-earth and earth modifiers, with maximum EH under the maximum earth
                // modifier.
                if (System.Math.Abs(rIn_Q) > 0.00001)
                {
                    if (CP.WaterPressure == WaterPressureDirections.Exterior)
                        pressure_sign = 1.0;
                    else
                        pressure_sign = 0.0;
                    //  If bending truck is not zero
                    f1 = (gv.Load.rLoadModMin_nonEarth * ((gv.Load.rDCmin * gv.Results.rMdcSumUnfLFD[index]) +
                                                          (gv.Load.rDWmin * gv.Results.rMdwSumUnfLFD[index]) +
                                                          (pressure_sign * gv.Load.rWAmax * gv.Results.rMwaSumUnfLFD[index]))) +
                          (gv.Load.rLoadModMin_Earth * (gv.Load.rEVmin * gv.Results.rMevSumUnfLFD[index])) +
                          (gv.Load.rLoadModMax_Earth * (gv.Load.rEHmax * gv.Results.rMehSumUnfLFD[index]));
                    // The live term keeps the maximum non-earth modifier even though the permanent
                    // factors in this candidate are minimums.
                    f2 = gv.Load.rLoadModMax_nonEarth * rIn_Q * gv.Load.InventoryLF;
                    if ((iCurrMem == 1 || iCurrMem == 2 || iCurrMem == 4) && (iCritSec == 2 || iCritSec == 3))
                    {
                        if (iCritSec == 2)
                        {
                            fP = gv.Load.rLoadModMin_nonEarth * ((gv.Load.rDCmin * gv.Results.rMdcSumUnfLFD[index]) +
                                                                 (gv.Load.rDWmin * gv.Results.rMdwSumUnfLFD[index]) +
                                                                 (pressure_sign * gv.Load.rWAmax * gv.Results.rMwaSumUnfLFD[index])) +
                                 (gv.Load.rLoadModMin_Earth * (gv.Load.rEVmin * gv.Results.rMevSumUnfLFD[index])) +
                                 (gv.Load.rLoadModMax_Earth * (gv.Load.rEHmax * gv.Results.rMehSumUnfLFD[index])) +
                                 gv.Load.rLoadModMax_nonEarth * rIn_Q * gv.Load.InventoryLF;
                            if (fP < 0) bFlag = false;
                            else bFlag = true;
                        }
                        else if (iCritSec == 3)
                        {
                            fP = gv.Load.rLoadModMin_nonEarth * ((gv.Load.rDCmin * gv.Results.rMdcSumUnfLFD[index]) +
                                                                 (gv.Load.rDWmin * gv.Results.rMdwSumUnfLFD[index]) +
                                                                 (pressure_sign * gv.Load.rWAmax * gv.Results.rMwaSumUnfLFD[index])) +
                                 (gv.Load.rLoadModMin_Earth * (gv.Load.rEVmin * gv.Results.rMevSumUnfLFD[index])) +
                                 (gv.Load.rLoadModMax_Earth * (gv.Load.rEHmax * gv.Results.rMehSumUnfLFD[index])) +
                                 gv.Load.rLoadModMax_nonEarth * rIn_Q * gv.Load.InventoryLF;
                            if (fP > 0) bFlag = false;
                            else bFlag = true;
                        }
                        iSign1 = Math.Sign(f1);
                        iSign2 = Math.Sign(f2);
                        rFlip = 1.0;
                        if ((iSign1 > -1 && iSign2 > -1) || (iSign2 < 0 && iSign1 < 0))
                            rFlip = -1.0;
                    }
                    else
                    {
                        bFlag = true;
                        rFlip = -1.0;
                    }
                    if (bFlag == true)
                    {
                        r2 = (rMomModifier * gv.Results.rAllowMoment + rFlip * System.Math.Abs(f1)) /
                             System.Math.Abs(f2);
                    }
                }
                // The third candidate rates both live moments together with every permanent factor
                // at its maximum, and is computed whenever either live moment is nonzero.
                if ((System.Math.Abs(gv.Results.rMllSumUnfLFD[index]) > 0.00001 ||
                     System.Math.Abs(rIn_Q) > 0.00001))
                {
                    if (CP.WaterPressure == WaterPressureDirections.Exterior)
                        pressure_sign = 1.0;
                    else
                        pressure_sign = 0.0;
                    //  If bending truck is not zero
                    f1 = (gv.Load.rLoadModMax_nonEarth * ((gv.Load.rDCmax * gv.Results.rMdcSumUnfLFD[index]) +
                                                          (gv.Load.rDWmax * gv.Results.rMdwSumUnfLFD[index]) +
                                                          (pressure_sign * gv.Load.rWAmax * gv.Results.rMwaSumUnfLFD[index]))) +
                          (gv.Load.rLoadModMax_Earth * (gv.Load.rEHmax * gv.Results.rMehSumUnfLFD[index] +
                                                        gv.Load.rEVmax * gv.Results.rMevSumUnfLFD[index]));
                    // rMll and rIn_Q are added with their signs before factoring, so opposing live
                    // moments partly cancel in f2.
                    f2 = gv.Load.rLoadModMax_nonEarth * ((gv.Results.rMllSumUnfLFD[index] +
                                                         rIn_Q) * gv.Load.InventoryLF);
                    if ((iCurrMem == 1 || iCurrMem == 2 || iCurrMem == 4) && (iCritSec == 2 || iCritSec == 3))
                    {
                        if (iCritSec == 2)
                        {
                            fP = gv.Load.rLoadModMax_nonEarth * ((gv.Load.rDCmax * gv.Results.rMdcSumUnfLFD[index]) +
                                                                 (gv.Load.rDWmax * gv.Results.rMdwSumUnfLFD[index]) +
                                                                 (pressure_sign * gv.Load.rWAmax * gv.Results.rMwaSumUnfLFD[index])) +
                                 (gv.Load.rLoadModMax_Earth * (gv.Load.rEHmax * gv.Results.rMehSumUnfLFD[index] +
                                                               gv.Load.rEVmax * gv.Results.rMevSumUnfLFD[index])) +
                                 ((gv.Load.rLoadModMax_nonEarth * gv.Results.rMllSumUnfLFD[index] +
                                   rIn_Q) * gv.Load.InventoryLF);
                            if (fP < 0) bFlag = false;
                            else bFlag = true;
                        }
                        else if (iCritSec == 3)
                        {
                            fP = gv.Load.rLoadModMax_nonEarth * ((gv.Load.rDCmax * gv.Results.rMdcSumUnfLFD[index]) +
                                                                 (gv.Load.rDWmax * gv.Results.rMdwSumUnfLFD[index]) +
                                                                 (pressure_sign * gv.Load.rWAmax * gv.Results.rMwaSumUnfLFD[index])) +
                                 (gv.Load.rLoadModMax_Earth * (gv.Load.rEHmax * gv.Results.rMehSumUnfLFD[index] +
                                                               gv.Load.rEVmax * gv.Results.rMevSumUnfLFD[index])) +
                                 ((gv.Load.rLoadModMax_nonEarth * gv.Results.rMllSumUnfLFD[index] +
                                   rIn_Q) * gv.Load.InventoryLF);
                            if (fP > 0) bFlag = false;
                            else bFlag = true;
                        }
                        iSign1 = Math.Sign(f1);
                        iSign2 = Math.Sign(f2);
                        rFlip = 1.0;
                        if (iSign1 > -1 && iSign2 > -1 || (iSign2 < 0 && iSign1 < 0))
                            rFlip = -1.0;
                    }
                    else
                    {
                        bFlag = true;
                        rFlip = -1.0;
                    }
                    if (bFlag == true)
                    {
                        r3 = (rMomModifier * gv.Results.rAllowMoment + rFlip * System.Math.Abs(f1)) /
                             System.Math.Abs(f2);
                    }
                }
                // Resetting to 99.99 rates member 1 at section 3 from the truck-only candidate
                // alone, and at section 2 (next line) without it.
                if ((iCritSec == 3 && iCurrMem == 1)) r2 = r3 = 99.99;
                if ((iCritSec == (2) && iCurrMem == (1))) r1 = 99.99;
                //  Set rating to minimum value [ Muallow - abs(1.25*Mdl + 1.5*Ms + 1.75*Ml)]/[1.75*Ml]
                rInvRatingMom = System.Math.Min(System.Math.Min(r1, r2), r3);
                //  find the operating rating factor
                rOperRatingMom = gv.Load.OperatingLF == 0 ? 99.99 : (gv.Load.InventoryLF / gv.Load.OperatingLF) * rInvRatingMom;
                //  if an invert slab unsupported length does exist 
                if (iCurrMem == (1) && iCritSec == (1) && CP.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports)
                {
                    // An OperatingLF of 0 sets the operating rating above to 99.99, so no division
                    // by zero occurs. Member 1, section 1 with no bottom slab and pinned supports
                    // is reported as 0.
                    rOperRatingMom = rInvRatingMom = 0.0F;
                }
                // The moment is flagged NC when the minimum is negative or still exactly 99.99,
                // meaning no candidate was kept; the 0 forced just above is neither, so it is
                // reported as 0.
                if (rInvRatingMom < 0 || rInvRatingMom == 99.99)
                    sNC_moment = "NC";
            }
            else
                sNC_moment = "NC";
        }
        /// <summary>
        /// Uses the three candidate families of Flexure without sign tests. Each candidate is
        /// (rShrModifier × vu − |factored permanent shear|) / (maximum non-earth modifier × |live
        /// shear| × InventoryLF).
        /// </summary>
        private static void Shear(int iCurrMem, int iCritSec, int index, double rShrModifier,
            GlobalVariables gv, CulvertProject CP, out double rInvRatingShr, out double rOperRatingShr, ref string sNC_shear)
        {
            double r1, r2, r3;
            r1 = r2 = r3 = 99.99;                       			//  set defaults to high values
            // Outputs stay 0 when both live shears are effectively zero, and that case is also
            // flagged NC.
            rInvRatingShr = rOperRatingShr = 0.0F;

            double rIn_Q;
            // rIn_Q is the AW or LS shear for the slot, using the same switch as Flexure.
            if (CP.UseRatingAW)
                { rIn_Q = gv.Results.rVawSumUnfLFD[index]; }
            else
                { rIn_Q = gv.Results.rVlsSumUnfLFD[index]; }

            double ssEarthMin;
            // ssEarthMin is chosen exactly as in Flexure.
            if (CP.EarthPressureType == EarthPressureCalculations.AtRest)
               ssEarthMin = gv.Load.rEHmax * gv.Fill.rSoilPressRatio;
            else
               ssEarthMin = gv.Load.rEHmin;

            if(CP.IsSpecificationLRFD5th())
                { ssEarthMin = gv.Load.rEHmin; }

            // Rating proceeds if either live shear is nonzero; each candidate then checks its own
            // divisor.
            if (System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) > 0.00001 || System.Math.Abs(rIn_Q) > 0.00001)
            {
                //  If perpendicular shear from liveload is not zero
                if (System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) > 0.00001)
                    r1 = ((rShrModifier * gv.CriticleSec.vu) -
                          System.Math.Abs(gv.Load.rLoadModMax_nonEarth *
                                          ((gv.Load.rDCmax * gv.Results.rVdcSumUnfLFD[index]) +
                                           (gv.Load.rDWmax * gv.Results.rVdwSumUnfLFD[index]) +
                                           (gv.Load.rWAmax * gv.Results.rVwaSumUnfLFD[index])) +
                                          gv.Load.rLoadModMax_Earth * (gv.Load.rEVmax * gv.Results.rVevSumUnfLFD[index]) +
                                          gv.Load.rLoadModMin_Earth * (ssEarthMin * gv.Results.rVehSumUnfLFD[index]))
                         )
                         /
                         (gv.Load.rLoadModMax_nonEarth * System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) * gv.Load.InventoryLF);
                // r2 applies minimum DC, DW and EV factors with maximum EH to rIn_Q, and has no WA
                // term.
                if (System.Math.Abs(rIn_Q) > 0.00001)
                    r2 = ((rShrModifier * gv.CriticleSec.vu) -
                          System.Math.Abs(gv.Load.rLoadModMin_nonEarth *
                                          ((gv.Load.rDCmin * gv.Results.rVdcSumUnfLFD[index]) +
                                           (gv.Load.rDWmin * gv.Results.rVdwSumUnfLFD[index])) +
                                          gv.Load.rLoadModMin_Earth * (gv.Load.rEVmin * gv.Results.rVevSumUnfLFD[index]) +
                                          gv.Load.rLoadModMax_Earth * (gv.Load.rEHmax * gv.Results.rVehSumUnfLFD[index]))
                         )
                         /
                         (gv.Load.rLoadModMax_nonEarth * System.Math.Abs(rIn_Q) *
                          gv.Load.InventoryLF);
                // r3 shares the outer block's condition, so it is always computed once this block
                // is entered.
                if ((System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) > 0.00001 || System.Math.Abs(rIn_Q) > 0.00001))
                {
                    // r3 takes the magnitudes of the DC+DW and EV+EH groups separately, so the two
                    // groups cannot cancel, while the live shears are summed with their signs
                    // first. Example: vu 50, rShrModifier 0.9, grouped permanent magnitude 15,
                    // rVll 10, rIn_Q −4, modifiers 1 and InventoryLF 1.5 give (45 − 15) / (6 ×
                    // 1.5) = 3.33.
                    r3 = ((rShrModifier * gv.CriticleSec.vu) -
                          System.Math.Abs((gv.Load.rLoadModMax_nonEarth * System.Math.Abs((gv.Load.rDCmax * gv.Results.rVdcSumUnfLFD[index]) +
                                                                                           (gv.Load.rDWmax * gv.Results.rVdwSumUnfLFD[index])) +
                                           gv.Load.rLoadModMax_Earth * System.Math.Abs((gv.Load.rEVmax * gv.Results.rVevSumUnfLFD[index]) +
                                                                                        (gv.Load.rEHmax * gv.Results.rVehSumUnfLFD[index]))))
                         )
                         /
                         (gv.Load.rLoadModMax_nonEarth * System.Math.Abs(gv.Results.rVllSumUnfLFD[index] + rIn_Q) * gv.Load.InventoryLF);                    //  Set rating to minimum value [ Vuallow - abs(1.25*Vdc1 + 1.5*Vws + 1.7*Vl)]/[1.7*Vl]
                }
                // As in Flexure, member 1 at section 3 keeps only r1, and member 1 at section 2
                // loses r1.
                if ((iCritSec == 3 && iCurrMem == 1)) r2 = r3 = 99.99;
                if ((iCritSec == 2 && iCurrMem == 1)) r1 = 99.99;
                rInvRatingShr = System.Math.Min(System.Math.Min(r1, r2), r3);
                // An OperatingLF of 0 gives an operating rating of 99.99 instead of a division by
                // zero.
                rOperRatingShr = gv.Load.OperatingLF == 0 ? 99.99 : (gv.Load.InventoryLF / gv.Load.OperatingLF) * rInvRatingShr;
                // An inventory minimum still at 99.99 means no candidate remained, so the shear is
                // flagged NC.
                if (rInvRatingShr == 99.99)
                    sNC_shear = "NC";
                // Negative shear ratings are flagged NC only when wall joints exist, whereas LRFD
                // Flexure flags any negative rating.
                if ((CP.WallJointLocation != WallJointLocations.None))
                {
                    if (rInvRatingShr < 0)
                        sNC_shear = "NC";
                }
            }
            else
            {
                // Neither live shear is present, so the zero ratings are flagged NC and General
                // reports 1000.
                sNC_shear = "NC";
            }
        }
    }
}
