using System;
using Renledex.Reinforcement;
using static Renledex.DesignCodes.BELNETEC_LRFD_6th;

namespace Renledex.Foundation
{
    /// <summary>
    /// Retaining wall designed to the BELNETEC LRFD 6th edition: Strength I (Table 3.4.1-1),
    /// flexure by 5.7.3, shear by 5.8.3.4.2, shrinkage and temperature steel by 5.10.8, sliding
    /// resistance factor by 10.5.5.2.2.
    /// </summary>
    [Serializable]
    public class LRFD_6th_RetainingWall : RetainingWall
    {
        public LRFD_6th_RetainingWall()
        {
            // These entries only record the factors in the shared dictionary.
            _resistanceFactors["phiFlexure"] = 0.9;
            _resistanceFactors["phiShear"] = 0.9;
        }

        protected override string CombinationName => "Strength I";
        /// <summary>
        /// Fill over the heel maps to EV_ret, and active and at-rest earth map to separate EH
        /// types. Any load not listed, such as LiveSurcharge, falls to LS.
        /// </summary>
        protected override int TypeOf(Load load) => (int)(load == Load.Concrete ? LoadType.DC : load == Load.Fill ? LoadType.EV_ret : load == Load.Earth ? LoadType.EH_active
            : load == Load.EarthAtRest ? LoadType.EH_atRest : load == Load.EarthSurcharge ? LoadType.ES : LoadType.LS);
        protected override string TypeName(int loadType) => ((LoadType)loadType).ToString();
        /// <summary>
        /// The load type is passed as its integer value.
        /// </summary>
        protected override double[] Factors(Load load) => tab_3_4_1d1(LimitState.StrengthI, TypeOf(load));
        protected override double SlidingFactor => tab_10_5_5_2_2d1(1, 1);

        /// <summary>
        /// Steel per foot is bar area × 12 / spacing, on a 12 in wide strip.
        /// </summary>
        protected override double Flexure(double h, double cover, CustomReinforcement bar, double spacing) =>
            RCDesign.LRFD.FlexuralCapacity(fy, fc, 12, h, cover, bar.Diameter(), bar.Area() * 12 / spacing, Es);

        protected override double Shear(double h, double cover, CustomReinforcement bar, double spacing, double Mu, double Vu, double Nu)
        {
            // dv stays in inches here, as the larger of 0.9 d and 0.72 h.
            double dv = System.Math.Max(0.9 * (h - cover - bar.Diameter() / 2), 0.72 * h);
            return RCDesign.LRFD.ShearCapacity(Mu, dv, Nu, Vu, Es, bar.Area() * 12 / spacing, h, 0.75, 12, fc, Ec, 12 * h, false);
        }

        protected override double Shrinkage(double b, double h, out double maxSpacing)
        {
            // The spacing limit is the lesser of three times the thickness and 18 in.
            maxSpacing = System.Math.Min(3 * h, 18);
            // b and h arrive in inches from the base class's STDesign.
            return eq_5_10_8d1(b, h, fy);
        }

        /// <summary>Cracking moment with gamma1 1.6 and gamma3 0.67, fr = 0.24 sqrt(f'c) (5.7.3.3.2).</summary>
        protected override double Required(double Mu, double h) =>
            System.Math.Max(Mu, System.Math.Min(1.33 * Mu, 0.67 * 1.6 * 0.24 * System.Math.Sqrt(fc) * 12 * h * h / 6 / 12));
    }
}
