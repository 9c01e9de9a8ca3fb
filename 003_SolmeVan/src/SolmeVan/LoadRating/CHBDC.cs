/*
 * Computes CHBDC load-factor rating factors for moment and shear at one critical-section slot of
 * an already solved combination. CalculateRatings runs Flexure and then Shear. Each forms
 * candidates of the shape (capacity − |sum of factored permanent effects|) / (|live effect| ×
 * InventoryLF), using different maximum and minimum CHBDC load factors from the project. The
 * smallest candidate becomes the inventory rating, and that value times InventoryLF/OperatingLF
 * becomes the operating rating. Results and loads are read from gv and outputs leave through out
 * parameters. The NC strings are only ever set to "NC" here, so the caller must initialise them.
 */
using System;
using System.Linq;

namespace SolmeVan.LoadRating
{
    /// <summary>
    /// CHBDC.cs: After a combination is solved, this subroutine calculate the LFD
    /// ratings for the sections which had the min and max moments and the positive and negative shears
    /// </summary>
    public static class CHBDC
    {
        /// <summary>
        /// index selects the slot in the gv.Results arrays, while iCurrMem and iCritSec only drive
        /// the bottom-slab check in Flexure; neither half writes shared state, so their order does
        /// not change the results.
        /// </summary>
        public static void CalculateRatings(int iCurrMem, int iCritSec, int index, GlobalVariables gv, CulvertProject CP,
            out double rInvRatingMom, out double rOperRatingMom, out double rInvRatingShr, out double rOperRatingShr,
            ref string sNC_moment, ref string sNC_shear)
        {

            //  Calculate the rating for the positive and negative moments for the member.
            Flexure(iCurrMem, iCritSec, index, gv, CP, out rInvRatingMom, out rOperRatingMom, ref sNC_moment);
            //  Calculate the rating for the positive and negative shear for the member.
            Shear(index, gv, CP, out rInvRatingShr, out rOperRatingShr, ref sNC_shear);
        }
        /// <summary>
        /// The inventory result is the smallest candidate, so the 99.99 start values keep a
        /// candidate skipped for a zero live moment from winning; General later clamps the outputs
        /// to ±99.99 unless they are flagged NC.
        /// </summary>
        private static void Flexure(int iCurrMem, int iCritSec, int index, GlobalVariables gv, CulvertProject CP,
            out double rInvRatingMom, out double rOperRatingMom, ref string sNC_moment)
        {
            double r1, r2, r3, r4, r5;
            r1 = r2 = r3 = r4 = r5 = 99.99;                       			//  set defaults to high values
            // Both outputs stay 0 when the truck moment rMll is effectively zero, because the
            // whole block below is then skipped.
            rOperRatingMom = rInvRatingMom = 0.0F;

            // The 0.00001 tolerance treats tiny moments as zero; r4 and r5, which divide by rMls,
            // are therefore only computed when rMll is nonzero as well as rMls.
            if (System.Math.Abs(gv.Results.rMllSumUnfLFD[index]) > 0.00001)  		//  make sure a combination has bee selected
            {
                //  If moment truck (Mll) is not zero
                if (System.Math.Abs(gv.Results.rMllSumUnfLFD[index]) > 0.00001)
                    r1 = ((double)gv.Results.rAllowMoment -
                          System.Math.Abs(((double)CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdcSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rMdwSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEHMinimumCHBDC * gv.Results.rMehSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorWAMaximumCHBDC * gv.Results.rMwaSumUnfLFD[index])))
                          /
                           (System.Math.Abs(gv.Results.rMllSumUnfLFD[index]) * gv.Load.InventoryLF);
                // r2 differs from r1 by taking the maximum EH factor and leaving out the WA term.
                // Example for r1: rAllowMoment 100, factored permanent sum −40, |rMll| 20 and
                // InventoryLF 1.5 give (100 − 40) / 30 = 2.0, since Abs drops the sign of the
                // permanent sum.
                if (System.Math.Abs(gv.Results.rMllSumUnfLFD[index]) > 0.00001)
                    r2 = (((double)gv.Results.rAllowMoment -
                           System.Math.Abs((((double)CP.m_rLoadFactorDCMaximumCHBDC) * gv.Results.rMdcSumUnfLFD[index])
                            + ((double)CP.m_rLoadFactorEVMaximumCHBDC) * gv.Results.rMevSumUnfLFD[index]
                            + ((double)CP.m_rLoadFactorDWMaximumCHBDC) * gv.Results.rMdwSumUnfLFD[index]
                            + ((double)CP.m_rLoadFactorEHMaximumCHBDC) * gv.Results.rMehSumUnfLFD[index])))
                          / (System.Math.Abs(gv.Results.rMllSumUnfLFD[index]) * gv.Load.InventoryLF);
                // r4 and r5 use rMls as the live divisor: r4 takes the maximum DC, EV and DW
                // factors, r5 the minimum ones, and both take maximum EH.
                if (System.Math.Abs(gv.Results.rMlsSumUnfLFD[index]) > 0.00001)
                    r4 = ((double)gv.Results.rAllowMoment -
                          System.Math.Abs((((double)CP.m_rLoadFactorDCMaximumCHBDC) * gv.Results.rMdcSumUnfLFD[index])
                           + (((double)CP.m_rLoadFactorEVMaximumCHBDC) * gv.Results.rMevSumUnfLFD[index])
                           + (((double)CP.m_rLoadFactorDWMaximumCHBDC) * gv.Results.rMdwSumUnfLFD[index])
                           + ((double)CP.m_rLoadFactorEHMaximumCHBDC) * gv.Results.rMehSumUnfLFD[index]))
                          / (System.Math.Abs(gv.Results.rMlsSumUnfLFD[index]) * gv.Load.InventoryLF);
                // Lower factors can still give the larger |sum| when the permanent effects have
                // mixed signs, so r5 is kept as a separate candidate.
                if (System.Math.Abs(gv.Results.rMlsSumUnfLFD[index]) > 0.00001)
                    r5 = ((double)gv.Results.rAllowMoment -
                          System.Math.Abs((((double)CP.m_rLoadFactorDCMinimumCHBDC) * gv.Results.rMdcSumUnfLFD[index])
                           + (((double)CP.m_rLoadFactorEVMinimumCHBDC) * gv.Results.rMevSumUnfLFD[index])
                           + (((double)CP.m_rLoadFactorDWMinimumCHBDC) * gv.Results.rMdwSumUnfLFD[index])
                           + (((double)CP.m_rLoadFactorEHMaximumCHBDC) * gv.Results.rMehSumUnfLFD[index])))
                          / (System.Math.Abs(gv.Results.rMlsSumUnfLFD[index]) * gv.Load.InventoryLF);

                //  Set rating to minimum value [ Muallow - abs(1.25*Mdl + 1.5*Mws + 1.3*Ml + 1.95*Mqs)]/[1.3*Ml]
                rInvRatingMom = System.Math.Min(System.Math.Min(System.Math.Min(System.Math.Min(r1, r2), r3), r4), r5);
                //  find the operating rating factor by: OF/IF * RF(Inv)
                rOperRatingMom = (((double)gv.Load.InventoryLF) / gv.Load.OperatingLF) * rInvRatingMom;
                //  if an invert slab unsupported length does exist 
                if (((iCurrMem == 1) && (iCritSec == 1)) && (CP.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports))
                {
                    // The operating value set just above is the inventory value scaled, e.g. 2.0 ×
                    // (1.5 / 1.0) = 3.0 with OperatingLF 1.0; for member 1, section 1 with no
                    // bottom slab and pinned supports, both are forced to 0 instead.
                    rOperRatingMom = rInvRatingMom = 0.0F;
                }
                if ((CP.WallJointLocation != WallJointLocations.None))
                {
                    // A negative inventory rating is flagged NC only when wall joints exist;
                    // General then reports 1000 for both moment ratings instead of clamping them.
                    if (rInvRatingMom < 0)
                        sNC_moment = "NC";
                }
            }
        }
        /// <summary>
        /// Applies the Flexure scheme to the shear results, with gv.CriticleSec.vu as capacity in
        /// place of rAllowMoment; there is no bottom-slab override here.
        /// </summary>
        private static void Shear(int index, GlobalVariables gv, CulvertProject CP, out double rInvRatingShr,
            out double rOperRatingShr, ref string sNC_shear)
        {
            double r1, r2, r3, r4, r5;
            r1 = r2 = r3 = r4 = r5 = 99.99;                       			//  set defaults to high values
            // Both outputs stay 0 when the truck shear rVll is effectively zero.
            rInvRatingShr = rOperRatingShr = 0.0F;

            // As in Flexure, r4 and r5, which divide by rVls, are only reached when rVll is
            // nonzero.
            if (System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) > 0.00001)
            {
                //  If perpendicular shear from liveload is not zero
                if (System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) > 0.00001)
                    r1 = ((double)gv.CriticleSec.vu -
                          System.Math.Abs(((double)CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdcSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rVdwSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEHMinimumCHBDC * gv.Results.rVehSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorWAMaximumCHBDC * gv.Results.rVwaSumUnfLFD[index])))
                          /
                          (System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) * gv.Load.InventoryLF);
                // r2 uses the maximum EH factor and no WA term, whereas r1 above uses minimum EH
                // plus WA.
                if (System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) > 0.00001)
                    r2 = ((double)gv.CriticleSec.vu -
                          System.Math.Abs(((double)CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdcSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rVdwSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEHMaximumCHBDC * gv.Results.rVehSumUnfLFD[index])))
                          /
                          (System.Math.Abs(gv.Results.rVllSumUnfLFD[index]) * gv.Load.InventoryLF);
                // r4 uses the maximum DC, EV and DW factors with rVls as the live divisor.
                if (System.Math.Abs(gv.Results.rVlsSumUnfLFD[index]) > 0.00001)
                    r4 = ((double)gv.CriticleSec.vu -
                          System.Math.Abs(((double)CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdcSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rVdwSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEHMaximumCHBDC * gv.Results.rVehSumUnfLFD[index])))
                          /
                          (System.Math.Abs(gv.Results.rVlsSumUnfLFD[index]) * gv.Load.InventoryLF);
                // r5 uses the minimum DC, EV and DW factors with maximum EH and the same rVls
                // divisor.
                if (System.Math.Abs(gv.Results.rVlsSumUnfLFD[index]) > 0.00001)
                    r5 = ((double)gv.CriticleSec.vu -
                          System.Math.Abs(((double)CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rVdcSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rVevSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rVdwSumUnfLFD[index]) +
                                          ((double)CP.m_rLoadFactorEHMaximumCHBDC * gv.Results.rVehSumUnfLFD[index])))
                          /
                          (System.Math.Abs(gv.Results.rVlsSumUnfLFD[index]) * gv.Load.InventoryLF);

                //  Set rating to minimum value [ Muallow - abs(1.25*Mdl + 1.5*Mws + 1.3*Ml + 1.95*Mqs)]/[1.3*Ml]
                rInvRatingShr = System.Math.Min(System.Math.Min(System.Math.Min(System.Math.Min(r1, r2), r3), r4), r5);
                //  find the operating rating factor by: OF/IF * RF(Inv)
                rOperRatingShr = ((double)gv.Load.InventoryLF / gv.Load.OperatingLF) * rInvRatingShr;
                // Negative shear ratings become NC only for culverts with wall joints; otherwise
                // the negative value is passed on and General clamps it at −99.99.
                if ((CP.WallJointLocation != WallJointLocations.None))
                {
                    if (rInvRatingShr < 0)
                        sNC_shear = "NC";
                }
            }
        }
    }
}
