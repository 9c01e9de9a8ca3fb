/*
 * Computes rating factors for the STND and AREMA specifications at one critical-section slot,
 * using one formula per effect: (capacity − gamma × rBetaDSTND × |sum of every non-truck effect|)
 * / |truck effect × InventoryLF|. The operating rating is that value times
 * InventoryLF/OperatingLF.
 */
using System;

namespace SolmeVan.LoadRating
{
    /// <summary>
    /// Standard.cs: After a combination is solved, this subroutine calculate the LFD
    /// ratings for the sections which had the min and max moments and the positive and negative shears
    /// </summary>
    public static class Standard
    {
        /// <summary>
        /// Moment and shear are handled independently: a zero truck effect flags only its own
        /// result NC and leaves its ratings at 0.
        /// </summary>
        public static void CalculateRatings(int iCurrMem, int iCritSec, int index, BottomSlabSupportTypes BottomSlab, GlobalVariables gv, float gamma,
            out double rInvRatingMom, out double rOperRatingMom, out double rInvRatingShr, out double rOperRatingShr,
            ref string sNC_moment, ref string sNC_shear)
        {
            rOperRatingShr = rInvRatingShr = rOperRatingMom = rInvRatingMom = 0.0F;

            // The permanent sum includes the rMls results, so they are factored together with the
            // other non-truck effects. Example: rAllowMoment 100, gamma 1.3, rBetaDSTND 1.0, sum
            // 20, rMll 10 and InventoryLF 2 give (100 − 26) / 20 = 3.7.
            if (System.Math.Abs(gv.Results.rMllSumUnfLFD[index]) > 0.00001)      //  make sure a combination has been selected
            {
                //  Set rating to minimum value [ Muallow - abs(1.0*Md1 + 1.0*Ms + 1.0*Mll)]/[Mll]
                rInvRatingMom = ((double)gv.Results.rAllowMoment - 
                                       gamma * ((double)gv.AnalysisModel.rBetaDSTND * System.Math.Abs((double)gv.Results.rMdcSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rMevSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rMdwSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rMehSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rMwaSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rMlsSumUnfLFD[index])))
                                       / (double)System.Math.Abs(gv.Results.rMllSumUnfLFD[index] * gv.Load.InventoryLF);
                
                rOperRatingMom = (double)((double)gv.Load.InventoryLF / gv.Load.OperatingLF) * rInvRatingMom;

                // Member 1, section 1 with no bottom slab and pinned supports is reported as 0,
                // without an NC flag.
                if ((iCurrMem == 1) && (iCritSec == 1) && BottomSlab == BottomSlabSupportTypes.NoBottomSlabPinnedSupports)
                    rOperRatingMom = rInvRatingMom = 0.0F;
            }
            else
            {
                sNC_moment = "NC";
            }
            // Shear follows the moment formula with gv.CriticleSec.vu as capacity; there is no
            // bottom-slab override for shear.
            if (System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) > 0.00001)      //  make sure a combination has been selected
            {
                //  Set rating to minimum value [ Vuallow - abs(1.0*Vdc1 + 1.0*Vws + 1.0*Vll)]/[Vll]
                rInvRatingShr = ((double)gv.CriticleSec.vu -
                                       gamma * ((double)gv.AnalysisModel.rBetaDSTND * System.Math.Abs((double)gv.Results.rVdcSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rVevSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rVdwSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rVehSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rVwaSumUnfLFD[index] +
                                                                                                      (double)gv.Results.rVlsSumUnfLFD[index])))
                                       / (double)System.Math.Abs(gv.Results.rVllSumUnfLFD[index] * gv.Load.InventoryLF);
                
                rOperRatingShr = ((double)gv.Load.InventoryLF / gv.Load.OperatingLF) * rInvRatingShr;
            }
            else
            {
                sNC_shear = "NC";
            }
        }
    }
}
