using System;

namespace SolmeVan.LoadRating
{
    /// <summary>
    /// Picks the rating routine for the project's design method and specification, then applies the
    /// "NC" flag, clamps and rounds the four ratings.
    /// </summary>
    public static class General
    {
        /// <summary>
        /// ComputeLoadRating.cs: After a combination is solved, this subroutine calculate the LFD
        /// ratings for the sections which had the min and max moments and the positive and negative shears
        /// </summary>
        /// <param name="oCulvertData"> Reference to project parameters </param>
        /// <param name="rMomModifier">Phi*Phi for moment flexure calculation</param>
        /// <param name="rShrModifier">Phi*Phi for moment shear calculation</param>
        /// <param name="rInvRatingMom">Inventory moment flexure rating for this truck</param>
        /// <param name="rOperRatingMom">Operational moment flexure rating for this truck</param>
        /// <param name="rInvRatingShr">Inventory moment shear rating for this truck</param>
        /// <param name="rOperRatingShr">Operator moment shear rating for this truck</param>
        public static void ComputeLoadRating(CulvertProject oCulvertData, GlobalVariables gv,
                                int iCurrMem, int iCritSec, double rMomModifier, double rShrModifier,
                                out double rInvRatingMom, out double rOperRatingMom, out double rInvRatingShr, out double rOperRatingShr)
        {
            // Only the exact text "NC" is tested later. Any other value means the ratings are
            // clamped normally.
            string sNC_moment = "  ", sNC_shear = "  ";

            int iCritSecArrayPosition = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, iCritSec);

            // These zeros stand when DesignMethod is neither LoadFactor nor ServiceLoad.
            rOperRatingShr = rInvRatingShr = rOperRatingMom = rInvRatingMom = 0.0F;

            // Under load factor, STND and AREMA share Standard, CHBDC has its own routine, and
            // every other specification goes to LRFD. Only LRFD uses rMomModifier and
            // rShrModifier.
            if (oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
            {
                //  Calculate the rating for the positive and negative moments for the member.
                if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                    Standard.CalculateRatings(iCurrMem, iCritSec, iCritSecArrayPosition,
                        oCulvertData.BottomSlabSupport, gv, oCulvertData.LoadFactorGamma,
                        out rInvRatingMom, out rOperRatingMom, out rInvRatingShr, out rOperRatingShr, ref sNC_moment, ref sNC_shear);
                else if (oCulvertData.IsSpecificationCHBDC())
                    CHBDC.CalculateRatings(iCurrMem, iCritSec, iCritSecArrayPosition, gv, oCulvertData,
                        out rInvRatingMom, out rOperRatingMom, out rInvRatingShr, out rOperRatingShr, ref sNC_moment, ref sNC_shear);
                else
                    LRFD.CalculateRatings(iCurrMem, iCritSec, iCritSecArrayPosition, rMomModifier, rShrModifier, gv, oCulvertData,
                        out rInvRatingMom, out rOperRatingMom, out rInvRatingShr, out rOperRatingShr, ref sNC_moment, ref sNC_shear);
            }
            // ASD METHOD
            if (oCulvertData.DesignMethod == DesignMethodTypes.ServiceLoad)
            {
                // The two moment capacities differ only in the leading factor, so the operating
                // capacity is 36/24 = 1.5 times the inventory one.
                double rMoment_Inventory = 24.0 * gv.Steel.rAs * gv.AnalysisModel.cj * gv.AnalysisModel.rDs / 12.0;
                double rMoment_Operating = 36.0 * gv.Steel.rAs * gv.AnalysisModel.cj * gv.AnalysisModel.rDs / 12.0;
                double rShear_Inventory = gv.Results.rVstressAllow[iCritSecArrayPosition] * gv.AnalysisModel.rDs * 12.0 / 1000.0;

                // rv is capped at 160. An rFc of 4000 gives 200, which is cut to 160, while 3000
                // gives 150.
                double rv = 0.05 * gv.Conc.rFc;
                if (rv > 160) rv = 160.0;
                double rShear_Operating = rv * gv.AnalysisModel.rDs * 12.0 / 1000.0;

                // Service load ratings carry no load factors: capacity minus the non-live effect,
                // over the live effect. No "NC" flag is ever set on this path, so these values are
                // always clamped.
                if (System.Math.Abs(gv.Results.rMllSumUnfSLD[iCritSecArrayPosition]) > 0.00001)      //  make sure a combination has been selected
                {
                    //  Set rating to minimum value [ Muallow - abs(1.0*Md1 + 1.0*Ms + 1.0*Mll)]/[Mll]
                    rInvRatingMom = (rMoment_Inventory - gv.Results.rMnonllSumUnfSLD[iCritSecArrayPosition]) /
                                    System.Math.Abs(gv.Results.rMllSumUnfSLD[iCritSecArrayPosition]);

                    rOperRatingMom = (rMoment_Operating - gv.Results.rMnonllSumUnfSLD[iCritSecArrayPosition]) /
                                    System.Math.Abs(gv.Results.rMllSumUnfSLD[iCritSecArrayPosition]);
                    if ((iCurrMem == 1) && (iCritSec == 1) && oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports)
                        rOperRatingMom = rInvRatingMom = 0.0F;
                }
                if (System.Math.Abs(gv.Results.rVllSumUnfSLD[iCritSecArrayPosition]) > 0.00001)      //  make sure a combination has been selected
                {
                    //  Set rating to minimum value [ Muallow - abs(1.0*Md1 + 1.0*Ms + 1.0*Mll)]/[Mll]
                    rInvRatingShr = (rShear_Inventory - System.Math.Abs(gv.Results.rVnonllSumUnfSLD[iCritSecArrayPosition])) /
                                    System.Math.Abs(gv.Results.rVllSumUnfSLD[iCritSecArrayPosition]);
                    // Operating shear uses the rv capacity rather than rVstressAllow, so the
                    // inventory and operating shear ratings need not keep a fixed ratio.
                    rOperRatingShr = (rShear_Operating - System.Math.Abs(gv.Results.rVnonllSumUnfSLD[iCritSecArrayPosition])) /
                                    System.Math.Abs(gv.Results.rVllSumUnfSLD[iCritSecArrayPosition]);
                }
            }

            // "NC" replaces both ratings with 1000. That value lies outside the ±99.99 clamp
            // range, so it cannot be confused with a computed rating. Otherwise a rating of 250
            // becomes 99.99 and -250 becomes -99.99.
            if (sNC_shear != "NC")
            {
                rInvRatingShr = rInvRatingShr > 99.99 ? 99.99 : rInvRatingShr;
                rInvRatingShr = rInvRatingShr < -99.99 ? -99.99 : rInvRatingShr;

                rOperRatingShr = rOperRatingShr > 99.99 ? 99.99 : rOperRatingShr;
                rOperRatingShr = rOperRatingShr < -99.99 ? -99.99 : rOperRatingShr;
            }
            else
            {
                rOperRatingShr = rInvRatingShr = 1000.0;
            }
            if (sNC_moment != "NC")
            {
                rInvRatingMom = rInvRatingMom > 99.99 ? 99.99 : rInvRatingMom;
                rInvRatingMom = rInvRatingMom < -99.99 ? -99.99 : rInvRatingMom;

                rOperRatingMom = rOperRatingMom > 99.99 ? 99.99 : rOperRatingMom;
                rOperRatingMom = rOperRatingMom < -99.99 ? -99.99 : rOperRatingMom;
            }
            else
            {
                rOperRatingMom = rInvRatingMom = 1000.0;
            }

            // Rounding comes after clamping: three places, midpoints away from zero. 2.0006
            // becomes 2.001, and 1000 is left unchanged.
            rInvRatingMom = Math.Round(rInvRatingMom, 3, MidpointRounding.AwayFromZero);
            rOperRatingMom = Math.Round(rOperRatingMom, 3, MidpointRounding.AwayFromZero);
            rInvRatingShr = Math.Round(rInvRatingShr, 3, MidpointRounding.AwayFromZero);
            rOperRatingShr = Math.Round(rOperRatingShr, 3, MidpointRounding.AwayFromZero);
        }
    }
}
