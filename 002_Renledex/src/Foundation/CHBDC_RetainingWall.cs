/*
 * Adapts the cantilever wall to CSA S6-06. Load cases are mapped to the D, L and E types, and
 * their factors come from Table 3.5.1. The strip resistances take the base class's inputs in
 * inches, ksi and kips per foot. The metric clause functions are called with those values
 * converted to mm, MPa and N, and the results are converted back.
 */
using System;
using Renledex.Reinforcement;
using static Renledex.DesignCodes.CHBDC_CSA_S6_06;
using static Renledex.DesignCodes.CSA_CHBDC_2006;

namespace Renledex.Foundation
{
    /// <summary>
    /// Retaining wall designed to CSA S6-06 (CHBDC): ULS combination 1 (Table 3.5.1), flexure by
    /// 8.8.3, shear by 8.9.3, crack control steel by 8.9.1.3, phi_c 0.75 and phi_s 0.90 (8.4.6),
    /// sliding resistance factor 0.8 (Table 6.2).
    /// </summary>
    [Serializable]
    public class CHBDC_RetainingWall : RetainingWall
    {
        /// <summary>
        /// The strip of 304.8 mm is one foot, so metric per-strip results match the base class's
        /// per-foot quantities.
        /// </summary>
        const double phiC = 0.75, phiS = 0.9, strip = 304.8;

        public CHBDC_RetainingWall()
        {
            _resistanceFactors["phiConcrete"] = phiC;
            _resistanceFactors["phiSteel"] = phiS;
        }

        protected override string CombinationName => "ULS 1";
        /// <summary>
        /// Concrete and Fill map to D and LiveSurcharge maps to L. Every earth pressure and the
        /// earth surcharge map to E.
        /// </summary>
        protected override int TypeOf(Load load) => (int)(load == Load.Concrete || load == Load.Fill ? LoadType.D : load == Load.LiveSurcharge ? LoadType.L : LoadType.E);
        protected override string TypeName(int loadType) => ((LoadType)loadType).ToString();
        /// <summary>
        /// The flag tells the table lookup whether the load is fill.
        /// </summary>
        protected override double[] Factors(Load load) => tab_3_5_1((LoadType)TypeOf(load), load == Load.Fill);
        protected override double SlidingFactor => 0.8;

        double Rupture => Clause_8_4_1_8_1(fc.KSI_MPA(), ConcreteTypes.NormalDensity);

        protected override double Flexure(double h, double cover, CustomReinforcement bar, double spacing)
        {
            Clause_8_8_3(fc.KSI_MPA(), out double alpha1, out double beta1);
            // As is steel per foot, for example 0.31 in² at 12 in gives 0.31 in²/ft. The
            // stress-block depth a uses a 12 in width.
            double As = bar.Area() * 12 / spacing, a = phiS * As * fy / (alpha1 * phiC * fc * 12);
            // The lever arm is d minus a/2, and dividing by 12 turns kip-in into kip-ft.
            return phiS * As * fy * (h - cover - bar.Diameter() / 2 - a / 2) / 12;
        }

        protected override double Shear(double h, double cover, CustomReinforcement bar, double spacing, double Mu, double Vu, double Nu)
        {
            // dv is the larger of 0.9 d and 0.72 h, converted to mm for the clause functions.
            double dv = System.Math.Max(0.9 * (h - cover - bar.Diameter() / 2), 0.72 * h).IN_MM();
            // The moment goes from kip-ft to N·m, and multiplying by 1000 gives N·mm.
            double ex = Clause_8_9_3_8(Mu.Convert(Units.Moment.KIPFT, Units.Moment.NM) * 1000, dv, Vu.KIP_N(), Nu.KIP_N(), Es.KSI_MPA(), (bar.Area() * 12 / spacing).IN2_MM2());
            Clause_8_9_3_7(ex, Clause_8_9_3_6(dv), out double beta, out double theta);
            // The shear stress times the one-foot strip and dv gives newtons, which are then
            // converted to kips per foot.
            return (Clause_8_9_3_4(beta, phiC, Rupture) * strip * dv).Convert(Units.Force.N, Units.Force.K);
        }

        protected override double Shrinkage(double b, double h, out double maxSpacing)
        {
            maxSpacing = System.Math.Min(3 * h, 300.0.MM_IN());
            return Clause_8_9_1_3(Rupture, h.IN_MM(), strip, fy.KSI_MPA()).MM2_IN2();
        }

        /// <summary>
        /// Here h is in inches, so 12 h²/6 is the section modulus per foot. At h = 18 that is 648
        /// in³, and dividing by 12 gives kip-ft.
        /// </summary>
        protected override double Required(double Mu, double h) =>
            System.Math.Max(Mu, System.Math.Min(1.33 * Mu, 1.2 * Rupture.MPA_KSI() * 12 * h * h / 6 / 12));
    }
}
