using Renledex;
using Renledex.DesignCodes;
using Xunit;
using static Renledex.DesignCodes.BELNETEC_LRFD_6th;

namespace SolmeVan.Tests.Renledex
{
    public class RCDesignTests
    {
        // A 12 in slab strip, 12 in deep, 2 in cover, #5 bars at 6 in (0.62 in²), fy 60 ksi, f'c 4 ksi.
        const double b = 12, h = 12, cover = 2, barDia = 0.625, As = 0.62, fy = 60, fc = 4, Es = 29000;

        [Fact]
        public void FlexuralCapacityOfASlabMatchesTheHandCalculation()
        {
            double d = h - cover - barDia / 2;        // 9.6875 in
            double a = As * fy / (0.85 * fc * b);      // 0.912 in; c = a / 0.85 keeps the strain above 0.005, so phi = 0.9
            double handPhiMn = 0.9 * As * fy * (d - a / 2) / 12;

            Assert.Equal(25.756, handPhiMn, 3);
            Assert.Equal(handPhiMn, RCDesign.LRFD.FlexuralCapacity(fy, fc, b, h, cover, barDia, As, Es, out double phi), 6);
            Assert.Equal(0.9, phi);
            Assert.Equal(0, RCDesign.LRFD.FlexuralCapacity(fy, fc, b, 1, cover, barDia, As, Es));
        }

        [Fact]
        public void ShearCapacityOfAnUnloadedSlabUsesTheTabulatedBeta()
        {
            // dv = 9 in and ag = 0.75 in give sxe = 9 in; with no strain the table gives beta at
            // the zero-strain column, interpolated between the 5 in and 10 in rows: 5.15 - 0.8 * 0.26.
            double beta = 5.15 + (4.89 - 5.15) * 0.8;
            double handVn = 0.0316 * beta * System.Math.Sqrt(fc) * b * 9;

            double nominal = RCDesign.LRFD.ShearCapacity(0, 9, 0, 0, Es, As, h, 0.75, b, fc, 3640, b * h / 2, true);
            double factored = RCDesign.LRFD.ShearCapacity(0, 9, 0, 0, Es, As, h, 0.75, b, fc, 3640, b * h / 2, false);

            Assert.Equal(handVn, nominal, 6);
            Assert.Equal(0.9 * handVn, factored, 6);
            Assert.True(RCDesign.LRFD.ShearCapacity(40, 9, 0, 10, Es, As, h, 0.75, b, fc, 3640, b * h / 2, true) < nominal);
        }

        [Fact]
        public void StrengthILoadFactorsFollowTable341()
        {
            Assert.Equal(new[] { 1.25, 0.9 }, tab_3_4_1d1(LimitState.StrengthI, LoadType.DC));
            Assert.Equal(new[] { 1.5, 0.65 }, tab_3_4_1d1(LimitState.StrengthI, LoadType.DW));
            Assert.Equal(new[] { 1.35, 0.9 }, tab_3_4_1d1(LimitState.StrengthI, LoadType.EH_atRest));
            Assert.Equal(new[] { 1.75 }, tab_3_4_1d1(LimitState.StrengthI, LoadType.LL));
            Assert.Equal(new[] { 1.75 }, tab_3_4_1d1(LimitState.StrengthI, (int)LoadType.LS));
            Assert.Equal(new[] { 1.0 }, tab_3_4_1d1(LimitState.StrengthI, LoadType.WA));
            Assert.Equal(new[] { 1.5, 0.9 }, tab_3_4_1d1(LimitState.StrengthIV, LoadType.DC));
        }
    }
}
