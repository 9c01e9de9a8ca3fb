/*
 * Converts single-precision values between engineering units of length, area, section modulus,
 * moment of inertia, density, pressure, line load, force and moment, and wraps a few System.Math
 * calls as float extension methods. The base layer is a set of one-step extension methods named
 * SOURCE_TARGET, each a fixed multiplier or divisor. Pressure, line-load and moment conversions
 * hold no constants of their own: they chain a force step with a length or area step. Each
 * two-argument Convert overload picks one of those methods with a nested switch on the source and
 * target enums and applies it to 1, giving the factor for one unit. The extension Convert
 * overloads multiply a value by that factor, and ToFormattedString converts and then formats the
 * result; no state is kept, and DebuggerStepThrough makes a debugger step over these members.
 */
using System;

namespace Renledex {
    /// <summary>
    /// Extension Methods for <see cref="float"/>
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static class FloatExtensionMethods {
        /// <summary>
        /// Gets float in rad from float in degrees
        /// </summary>
        /// <param name="self">The number, in degrees</param>
        public static float DEG_RAD(this float self) => self * (float)System.Math.PI / 180f;
        /// <summary>
        /// Gets float in degrees from float in rad
        /// </summary>
        /// <param name="self">The number, in rad</param>
        public static float RAD_DEG(this float self) => self * 180f / (float)System.Math.PI;
        /// <summary>
        /// Gets <paramref name="self"/> to the <paramref name="power"/>
        /// </summary>
        /// <param name="self">The float to be raised to a power</param>
        /// <param name="power">The number being the power</param>
        public static float Power(this float self, float power) => (float)System.Math.Pow(self, power);
        /// <summary>
        /// Gets the sqrt of the float
        /// </summary>
        public static float Sqrt(this float self) => (float)System.Math.Sqrt(self);
        /// <summary>
        /// Gets the smaller of two numbers
        /// </summary>
        /// <param name="b">The second number to test</param>
        public static float Min(this float self, float b) => System.Math.Min(self, b);
        /// <summary>
        /// Gets the larger of two numbers
        /// </summary>
        /// <param name="b">The second number to test</param>
        public static float Max(this float self, float b) => System.Math.Max(self, b);
        /// <summary>
        /// Gets the smaller of the absolute values of two numbers
        /// </summary>
        /// <param name="b">The second number to test</param>
        public static float AbsMin(this float self, float b) => System.Math.Min(System.Math.Abs(self), System.Math.Abs(b));
        /// <summary>
        /// Gets the larger of the absolute values of two numbers
        /// </summary>
        /// <param name="b">The second number to test</param>
        public static float AbsMax(this float self, float b) => System.Math.Max(System.Math.Abs(self), System.Math.Abs(b));
        /// <summary>
        /// Gets the absolute value of this structure.
        /// </summary>
        /// <returns>The absolute value of this structure.</returns>
        public static float Abs(this float self) => System.Math.Abs(self);

        /// <summary>
        /// Inches to feet: the expression runs left to right as (self * 1) / 12, so 18 in gives 1.5
        /// ft. Most length, area, volume and fourth-power methods below are a single multiply or
        /// divide by a constant. The compound-unit methods further down reuse these for their
        /// length or area part.
        /// </summary>
        public static float IN_FT(this float self) { return self * 1f / 12f; }
        /// <summary>
        /// Inches to metres by 0.0254, so 10 in gives 0.254 m. The lb·in and kip·in moment methods
        /// chain this after a force step to turn the inch lever arm into metres.
        /// </summary>
        public static float IN_M(this float self) { return self * 0.0254f; }
        /// <summary>
        /// Inches to millimetres by 25.4, so 2 in gives 50.8 mm.
        /// </summary>
        public static float IN_MM(this float self) { return self * 25.4f; }
        /// <summary>
        /// Feet to metres by 0.3048, so 10 ft gives 3.048 m. NPM_PLF and the other per-metre to
        /// per-foot line-load methods chain this step. A load per metre times the metres in one
        /// foot gives the load per foot.
        /// </summary>
        public static float FT_M(this float self) { return 0.3048f * self; }
        /// <summary>
        /// Feet to millimetres by 304.8, so 2 ft gives 609.6 mm.
        /// </summary>
        public static float FT_MM(this float self) { return 304.8f * self; }
        /// <summary>
        /// Feet to inches by 12. The lb·ft and kip·ft to inch-based moment methods chain this step
        /// because a longer unit of lever arm turns into a larger count of inch units.
        /// </summary>
        public static float FT_IN(this float self) { return 12f * self; }
        /// <summary>
        /// Millimetres to metres by 0.001, so 2500 mm gives 2.5 m.
        /// </summary>
        public static float MM_M(this float self) { return 0.001f * self; }
        /// <summary>
        /// Millimetres to feet by the four-figure constant 0.003281, so 1000 mm gives 3.281 ft.
        /// </summary>
        public static float MM_FT(this float self) { return 0.003281f * self; }
        /// <summary>
        /// Millimetres to inches by 0.039372, so 100 mm gives 3.9372 in.
        /// </summary>
        public static float MM_IN(this float self) { return 0.039372f * self; }
        /// <summary>
        /// Metres to millimetres by 1000.
        /// </summary>
        public static float M_MM(this float self) { return 1000f * self; }
       
        /// <summary>
        /// Metres to feet by 3.28084. PLF_NPM and the other per-foot to per-metre line-load methods
        /// chain this step, since one metre spans 3.28084 feet.
        /// </summary>
        public static float M_FT(this float self) { return 3.28084f * self; }
        /// <summary>
        /// Metres to inches by 39.37008. NM_LBIN and KNM_LBIN chain this after their force step.
        /// </summary>
        public static float M_IN(this float self) { return 39.37008f * self; }
        /// <summary>
        /// Square inches to square feet: 144 is 12 squared, so 288 in² gives 2 ft². The PSF_PSI and
        /// KSF_KSI pressure methods reuse this to change the area in the denominator.
        /// </summary>
        public static float IN2_FT2(this float self) { return self / 144f; }
        /// <summary>
        /// Square inches to square metres by 0.0254 squared. KPA_PSI and the other per-square-metre
        /// to per-square-inch stress methods chain this step.
        /// </summary>
        public static float IN2_M2(this float self) { return self * 0.00064516f; }
        /// <summary>
        /// Square inches to square millimetres by 25.4 squared, so 2 in² gives 1290.32 mm².
        /// </summary>
        public static float IN2_MM2(this float self) { return self * 645.16f; }
        /// <summary>
        /// Square feet to square metres by 0.3048 squared. KPA_PSF and KPA_KSF chain this step to
        /// express a per-square-metre stress per square foot.
        /// </summary>
        public static float FT2_M2(this float self) { return self * 0.09290304f; }
        /// <summary>
        /// Square feet to square millimetres by 304.8 squared.
        /// </summary>
        public static float FT2_MM2(this float self) { return 92903.04f * self; }
        /// <summary>
        /// Square feet to square inches by 144. PSI_PSF reuses this step: a stress per square inch,
        /// over the 144 in² of a square foot, gives 1 psi = 144 psf.
        /// </summary>
        public static float FT2_IN2(this float self) { return 144f * self; }
        /// <summary>
        /// Square millimetres to square metres by 1e-6.
        /// </summary>
        public static float MM2_M2(this float self) { return 1E-06f * self; }
        /// <summary>
        /// Square millimetres to square feet, about 1 / 92903.04.
        /// </summary>
        public static float MM2_FT2(this float self) { return 1.0763911E-05f * self; }
        /// <summary>
        /// Square millimetres to square inches, about 1 / 645.16, so 645.16 mm² gives about 1 in².
        /// </summary>
        public static float MM2_IN2(this float self) { return 0.0015500031f * self; }
        /// <summary>
        /// Square metres to square millimetres by one million.
        /// </summary>
        public static float M2_MM2(this float self) { return 1000000f * self; }
        /// <summary>
        /// Square metres to square feet by 10.7639. PSF_KPA and KSF_KPA chain this step after
        /// converting the force.
        /// </summary>
        public static float M2_FT2(this float self) { return 10.7639f * self; }
        /// <summary>
        /// Square metres to square inches by 1550. PSI_KPA and KSI_KPA chain this step to express a
        /// per-square-inch stress per square metre.
        /// </summary>
        public static float M2_IN2(this float self) { return 1550f * self; }
        /// <summary>
        /// Cubic inches to cubic feet: 1728 is 12 cubed, so 3456 in³ gives 2 ft³.
        /// </summary>
        public static float IN3_FT3(this float self) { return self / 1728f; }
        /// <summary>
        /// Cubic inches to cubic metres by 0.0254 cubed.
        /// </summary>
        public static float IN3_M3(this float self) { return self * 1.6387065E-05f; }
        /// <summary>
        /// Cubic inches to cubic millimetres by 25.4 cubed, so 1 in³ gives 16387.064 mm³.
        /// </summary>
        public static float IN3_MM3(this float self) { return self * 16387.064f; }
        /// <summary>
        /// Cubic feet to cubic metres by 0.3048 cubed.
        /// </summary>
        public static float FT3_M3(this float self) { return self * 0.028316846f; }
        /// <summary>
        /// Cubic feet to cubic millimetres, 304.8 cubed.
        /// </summary>
        public static float FT3_MM3(this float self) { return 28316846f * self; }
        /// <summary>
        /// Cubic feet to cubic inches by 1728.
        /// </summary>
        public static float FT3_IN3(this float self) { return 1728f * self; }
        /// <summary>
        /// Cubic millimetres to cubic metres by 1e-9.
        /// </summary>
        public static float MM3_M3(this float self) { return 1E-09f * self; }
        /// <summary>
        /// Cubic millimetres to cubic feet.
        /// </summary>
        public static float MM3_FT3(this float self) { return 3.5314667E-08f * self; }
        /// <summary>
        /// Cubic millimetres to cubic inches, about 1 / 16387.
        /// </summary>
        public static float MM3_IN3(this float self) { return 6.1023744E-05f * self; }
        /// <summary>
        /// Cubic metres to cubic millimetres by one billion.
        /// </summary>
        public static float M3_MM3(this float self) { return 1000000000f * self; }
        /// <summary>
        /// Cubic metres to cubic feet by 35.3147.
        /// </summary>
        public static float M3_FT3(this float self) { return 35.3147f * self; }
        /// <summary>
        /// Cubic metres to cubic inches by 61023.7.
        /// </summary>
        public static float M3_IN3(this float self) { return 61023.7f * self; }
        /// <summary>
        /// Fourth-power inches to feet: 20736 is 12 to the fourth, so 20736 in⁴ gives 1 ft⁴.
        /// </summary>
        public static float IN4_FT4(this float self) { return self / 20736f; }
        /// <summary>
        /// Fourth-power inches to metres by 0.0254 to the fourth.
        /// </summary>
        public static float IN4_M4(this float self) { return self * 4.1623142E-07f; }
        /// <summary>
        /// Fourth-power inches to millimetres by 25.4 to the fourth, so 1 in⁴ gives about 416231
        /// mm⁴.
        /// </summary>
        public static float IN4_MM4(this float self) { return self * 416231.44f; }
        /// <summary>
        /// Fourth-power feet to metres by 0.3048 to the fourth.
        /// </summary>
        public static float FT4_M4(this float self) { return self * 0.0086309748f; }
        /// <summary>
        /// Fourth-power feet to millimetres. Above 2^24 a float cannot hold every integer, and here
        /// the gap between floats is 1024. The literal is therefore stored as 8630974464, and
        /// results carry about seven significant digits.
        /// </summary>
        public static float FT4_MM4(this float self) { return 8630974000f * self; }
        /// <summary>
        /// Fourth-power feet to inches by 20736.
        /// </summary>
        public static float FT4_IN4(this float self) { return 20736f * self; }
        /// <summary>
        /// Fourth-power millimetres to metres by 1e-12. Small inputs can fall below the float range
        /// and lose precision or become zero.
        /// </summary>
        public static float MM4_M4(this float self) { return 1E-12f * self; }
       
        /// <summary>
        /// Fourth-power millimetres to feet.
        /// </summary>
        public static float MM4_FT4(this float self) { return 1.15861765E-10f * self; }
        /// <summary>
        /// Fourth-power millimetres to inches.
        /// </summary>
        public static float MM4_IN4(this float self) { return 2.4025096E-06f * self; }
        /// <summary>
        /// Fourth-power metres to millimetres by 1e12. Since float tops out near 3.4e38, inputs
        /// above about 3.4e26 m⁴ overflow to infinity.
        /// </summary>
        public static float M4_MM4(this float self) { return 1000000000000f * self; }
        /// <summary>
        /// Fourth-power metres to feet by 115.86177.
        /// </summary>
        public static float M4_FT4(this float self) { return 115.86177f * self; }
        /// <summary>
        /// Fourth-power metres to inches by 2402509.5.
        /// </summary>
        public static float M4_IN4(this float self) { return 2402509.5f * self; }
        /// <summary>
        /// Pounds per cubic foot to kips per cubic foot, dividing by 1000 lb per kip, so 150 pcf
        /// gives 0.15 kcf.
        /// </summary>
        public static float PCF_KCF(this float self) { return self / 1000f; }
        /// <summary>
        /// Pounds per cubic foot to pounds per cubic yard. A cubic yard holds 27 ft³, so 4 pcf
        /// gives 108 pcy.
        /// </summary>
        public static float PCF_PCY(this float self) { return 27f * self; }
        /// <summary>
        /// Pounds per cubic foot to kilograms per cubic metre by 16.018463, so 150 pcf gives about
        /// 2402.8 kg/m³.
        /// </summary>
        public static float PCF_KGPM3(this float self) { return 16.018463f * self; }
        /// <summary>
        /// Kips per cubic foot to pounds per cubic foot by 1000.
        /// </summary>
        public static float KCF_PCF(this float self) { return 1000f * self; }
        /// <summary>
        /// Kips per cubic foot to pounds per cubic yard. The product runs left to right as (1000 ×
        /// self) × 27, so 0.15 kcf gives 150, then 4050 pcy.
        /// </summary>
        public static float KCF_PCY(this float self) { return 1000f * self * 27f; }
        /// <summary>
        /// Kips per cubic foot to kilograms per cubic metre by 1000 times the pcf factor.
        /// </summary>
        public static float KCF_KGPM3(this float self) { return 16018.463f * self; }
        /// <summary>
        /// Pounds per cubic yard to pounds per cubic foot, dividing by 27, so 108 pcy gives 4 pcf.
        /// </summary>
        public static float PCY_PCF(this float self) { return self / 27f; }
        /// <summary>
        /// Pounds per cubic yard to kips per cubic foot. The divisor 27000 is 27 ft³ per yd³ times
        /// 1000 lb per kip.
        /// </summary>
        public static float PCY_KCF(this float self) { return self / 27000f; }
        /// <summary>
        /// Pounds per cubic yard to kg/m³. The value is multiplied by the kcf factor, then divided
        /// by 27000, so 4050 pcy gives 64874775 / 27000, about 2402.8 kg/m³, matching 150 pcf.
        /// </summary>
        public static float PCY_KGPM3(this float self) { return (self * 16018.463f) / 27000f; }
        /// <summary>
        /// Kilograms per cubic metre to pounds per cubic foot by 0.06242796, the inverse of
        /// 16.018463.
        /// </summary>
        public static float KGPM3_PCF(this float self) { return self * 0.06242796f; }
        /// <summary>
        /// Kilograms per cubic metre to kips per cubic foot, the pcf factor divided by 1000.
        /// </summary>
        public static float KGPM3_KCF(this float self) { return self * 6.242796E-05f; }
        /// <summary>
        /// Kilograms per cubic metre to pounds per cubic yard. The value goes through pcf and then
        /// times 27, so 2402.8 kg/m³ gives about 150 pcf, then 4050 pcy.
        /// </summary>
        public static float KGPM3_PCY(this float self) { return self * 0.06242796f * 27f; }
        /// <summary>
        /// Pounds to kips, dividing by 1000. Many pressure and moment methods chain this step to
        /// convert their force part.
        /// </summary>
        public static float LB_KIP(this float self) { return self / 1000f; }
        /// <summary>
        /// Pounds-force to newtons by 4.4482217. PLF_NPM, LBIN_NM and LBFT_NM chain this step.
        /// </summary>
        public static float LB_N(this float self) { return self * 4.4482217f; }
        /// <summary>
        /// Pounds-force to kilonewtons, the newton factor divided by 1000. PSI_KPA and PSF_KPA
        /// chain this step.
        /// </summary>
        public static float LB_KN(this float self) { return self * 0.0044482215f; }
        /// <summary>
        /// Kips to pounds by 1000.
        /// </summary>
        public static float KIP_LB(this float self) { return self * 1000f; }
        /// <summary>
        /// Kips to newtons, 1000 times the pound factor.
        /// </summary>
        public static float KIP_N(this float self) { return self * 4448.2217f; }
        /// <summary>
        /// Kips to kilonewtons. This uses the same 4.4482217 as LB_N, because both sides scale by
        /// 1000.
        /// </summary>
        public static float KIP_KN(this float self) { return self * 4.4482217f; }
        /// <summary>
        /// Newtons to pounds-force by 0.22480895, the inverse of 4.4482217.
        /// </summary>
        public static float N_LB(this float self) { return self * 0.22480895f; }
        /// <summary>
        /// Newtons to kips, the pound factor divided by 1000.
        /// </summary>
        public static float N_KIP(this float self) { return self * 0.00022480894f; }
        /// <summary>
        /// Newtons to kilonewtons by 0.001.
        /// </summary>
        public static float N_KN(this float self) { return self * 0.001f; }
        /// <summary>
        /// Kilonewtons to pounds by 224.80894. KPA_PSI, KPA_PSF and the kN·m moment methods chain
        /// this step.
        /// </summary>
        public static float KN_LB(this float self) { return self * 224.80894f; }
        /// <summary>
        /// Kilonewtons to kips. This uses the same factor as N_LB, because both sides scale by
        /// 1000.
        /// </summary>
        public static float KN_KIP(this float self) { return self * 0.22480895f; }
        /// <summary>
        /// Kilonewtons to newtons by 1000.
        /// </summary>
        public static float KN_N(this float self) { return self * 1000f; }
        /// <summary>
        /// Pressure is force over area, so only the area part changes here: FT2_IN2 multiplies by
        /// 144, and 2 psi gives 288 psf.
        /// </summary>
        public static float PSI_PSF(this float self) { return self.FT2_IN2(); }
        /// <summary>
        /// Same area unit on both sides, so only the force changes: 1500 psi gives 1.5 ksi.
        /// </summary>
        public static float PSI_KSI(this float self) { return self.LB_KIP(); }
        /// <summary>
        /// Force step first, then area step: 1 psi gives 0.001, then 0.144 ksf.
        /// </summary>
        public static float PSI_KSF(this float self) { return self
                .LB_KIP().FT2_IN2(); }
        /// <summary>
        /// Area step by 1550 in² per m², then pounds to kilonewtons: 1 psi gives 1550, then about
        /// 6.8947 kPa.
        /// </summary>
        public static float PSI_KPA(this float self) { return self
                .M2_IN2().LB_KN(); }
        /// <summary>
        /// Same chain as PSI_KPA, then divided by 1000 kPa per MPa, so 1 psi gives about 0.0068947
        /// MPa.
        /// </summary>
        public static float PSI_MPA(this float self) { return self
                .M2_IN2().LB_KN() / 1000f; }
        /// <summary>
        /// Dividing by 144 in² per ft² turns a per-square-foot stress into per-square-inch: 288 psf
        /// gives 2 psi.
        /// </summary>
        public static float PSF_PSI(this float self) { return self.IN2_FT2(); }
        /// <summary>
        /// Pounds to kips, then per square foot to per square inch: 144000 psf gives 144, then 1
        /// ksi.
        /// </summary>
        public static float PSF_KSI(this float self) { return self
                .LB_KIP().IN2_FT2(); }
        /// <summary>
        /// Same area unit, so only the force changes: 2000 psf gives 2 ksf.
        /// </summary>
        public static float PSF_KSF(this float self) { return self.LB_KIP(); }
        /// <summary>
        /// Pounds to kN, then per square foot to per square metre by 10.7639 ft² per m²: 1 psf
        /// gives about 0.04788 kPa.
        /// </summary>
        public static float PSF_KPA(this float self) { return self
                .LB_KN().M2_FT2(); }
        /// <summary>
        /// Same chain as PSF_KPA, then divided by 1000, so 1000 psf gives about 0.04788 MPa.
        /// </summary>
        public static float PSF_MPA(this float self) { return self
                .LB_KN().M2_FT2() / 1000f; }
        /// <summary>
        /// Force-only change: 1 ksi gives 1000 psi.
        /// </summary>
        public static float KSI_PSI(this float self) { return self.KIP_LB(); }
        /// <summary>
        /// Kips to pounds, then times 144 in² per ft²: 1 ksi gives 144000 psf.
        /// </summary>
        public static float KSI_PSF(this float self) { return self
                .KIP_LB().FT2_IN2(); }
        /// <summary>
        /// Area-only change: 1 ksi gives 144 ksf.
        /// </summary>
        public static float KSI_KSF(this float self) { return self.FT2_IN2(); }
        /// <summary>
        /// Kips to kN, then times 1550 in² per m²: 1 ksi gives about 6894.7 kPa.
        /// </summary>
        public static float KSI_KPA(this float self) { return self
                .KIP_KN().M2_IN2(); }
        /// <summary>
        /// Same chain as KSI_KPA, then divided by 1000: 1 ksi gives about 6.8947 MPa.
        /// </summary>
        public static float KSI_MPA(this float self) { return self
                .KIP_KN().M2_IN2() / 1000f; }
        /// <summary>
        /// Kips to pounds, then per square foot to per square inch: 1 ksf gives 1000 / 144, about
        /// 6.944 psi.
        /// </summary>
        public static float KSF_PSI(this float self) { return self
                .KIP_LB().IN2_FT2(); }
        /// <summary>
        /// Force-only change: 1 ksf gives 1000 psf.
        /// </summary>
        public static float KSF_PSF(this float self) { return self.KIP_LB(); }
        /// <summary>
        /// Area-only change: 144 ksf gives 1 ksi.
        /// </summary>
        public static float KSF_KSI(this float self) { return self.IN2_FT2(); }
        /// <summary>
        /// Kips to kN, then times 10.7639: 1 ksf gives about 47.88 kPa.
        /// </summary>
        public static float KSF_KPA(this float self) { return self
                .KIP_KN().M2_FT2(); }
        /// <summary>
        /// Same chain as KSF_KPA, then divided by 1000: 1 ksf gives about 0.04788 MPa.
        /// </summary>
        public static float KSF_MPA(this float self) { return self
                .KIP_KN().M2_FT2() / 1000f; }
        /// <summary>
        /// Kilonewtons to pounds, then per square metre to per square inch by 0.00064516 m² per
        /// in²: 1 kPa gives about 0.14504 psi.
        /// </summary>
        public static float KPA_PSI(this float self) { return self
                .KN_LB().IN2_M2(); }
        /// <summary>
        /// Kilonewtons to pounds, then times 0.09290304 m² per ft²: 1 kPa gives about 20.885 psf.
        /// </summary>
        public static float KPA_PSF(this float self) { return self
                .KN_LB().FT2_M2(); }
        /// <summary>
        /// Kilonewtons to kips, then per square inch: 1 kPa gives about 0.00014504 ksi.
        /// </summary>
        public static float KPA_KSI(this float self) { return self
                .KN_KIP().IN2_M2(); }
        /// <summary>
        /// Kilonewtons to kips, then per square foot: 1 kPa gives about 0.020885 ksf.
        /// </summary>
        public static float KPA_KSF(this float self) { return self
                .KN_KIP().FT2_M2(); }
        /// <summary>
        /// Divides by 1000 kPa per MPa.
        /// </summary>
        public static float KPA_MPA(this float self) { return self / 1000f; }
        /// <summary>
        /// Same chain as KPA_PSI, then times 1000 kPa per MPa: 1 MPa gives about 145.04 psi.
        /// </summary>
        public static float MPA_PSI(this float self) { return self
                .KN_LB().IN2_M2() * 1000f; }
        /// <summary>
        /// Same chain as KPA_PSF, then times 1000: 1 MPa gives about 20885 psf.
        /// </summary>
        public static float MPA_PSF(this float self) { return self
                .KN_LB().FT2_M2() * 1000f; }
        /// <summary>
        /// Same chain as KPA_KSI, then times 1000: 1 MPa gives about 0.14504 ksi.
        /// </summary>
        public static float MPA_KSI(this float self) { return self
                .KN_KIP().IN2_M2() * 1000f; }
        /// <summary>
        /// Same chain as KPA_KSF, then times 1000: 1 MPa gives about 20.885 ksf.
        /// </summary>
        public static float MPA_KSF(this float self) { return self
                .KN_KIP().FT2_M2() * 1000f; }
        /// <summary>
        /// Multiplies by 1000 kPa per MPa.
        /// </summary>
        public static float MPA_KPA(this float self) { return self * 1000f; }
        /// <summary>
        /// Pounds per foot to kips per foot: only the force changes, so 1500 plf gives 1.5 klf.
        /// </summary>
        public static float PLF_KLF(this float self) { return self / 1000f; }
        /// <summary>
        /// Pounds to newtons, then times 3.28084 feet per metre, since a load per foot acting over
        /// one metre spans that many feet: 1 plf gives about 14.594 N/m.
        /// </summary>
        public static float PLF_NPM(this float self) { return self.LB_N().M_FT(); }
        /// <summary>
        /// Pounds to kN, then per foot to per metre: 1 plf gives about 0.014594 kN/m.
        /// </summary>
        public static float PLF_KNPM(this float self) { return self
                .LB_KN().M_FT(); }
        /// <summary>
        /// Force-only change by 1000.
        /// </summary>
        public static float KLF_PLF(this float self) { return self * 1000f; }
        /// <summary>
        /// Kips to newtons, then per metre: 1 klf gives about 14594 N/m.
        /// </summary>
        public static float KLF_NPM(this float self) { return self.KIP_N().M_FT(); }
        /// <summary>
        /// Kips to kN, then per metre: 1 klf gives about 14.594 kN/m.
        /// </summary>
        public static float KLF_KNPM(this float self) { return self
                .KIP_KN().M_FT(); }
        /// <summary>
        /// Newtons to pounds, then times 0.3048 m per ft: 1 N/m gives about 0.068522 plf.
        /// </summary>
        public static float NPM_PLF(this float self) { return self.N_LB().FT_M(); }
        /// <summary>
        /// Newtons to kips, then per foot: 1000 N/m gives about 0.068522 klf.
        /// </summary>
        public static float NPM_KLF(this float self) { return self.N_KIP().FT_M(); }
        /// <summary>
        /// Same length unit, so only the force changes by 0.001.
        /// </summary>
        public static float NPM_KNPM(this float self) { return self.N_KN(); }
        /// <summary>
        /// Kilonewtons to pounds, then per foot: 1 kN/m gives about 68.522 plf.
        /// </summary>
        public static float KNPM_PLF(this float self) { return self
                .KN_LB().FT_M(); }
        /// <summary>
        /// Kilonewtons to kips, then per foot: 1 kN/m gives about 0.068522 klf.
        /// </summary>
        public static float KNPM_KLF(this float self) { return self
                .KN_KIP().FT_M(); }
        /// <summary>
        /// Force-only change by 1000.
        /// </summary>
        public static float KNPM_NPM(this float self) { return self.KN_N(); }
        /// <summary>
        /// A moment is force times lever arm, so only the arm changes here: 120 lb·in gives 10
        /// lb·ft.
        /// </summary>
        public static float LBIN_LBFT(this float self) { return self.IN_FT(); }
        /// <summary>
        /// Same lever-arm unit, so only the force changes: 1500 lb·in gives 1.5 kip·in.
        /// </summary>
        public static float LBIN_KIPIN(this float self) { return self.LB_KIP(); }
        /// <summary>
        /// Force step, then arm step: 12000 lb·in gives 12, then 1 kip·ft.
        /// </summary>
        public static float LBIN_KIPFT(this float self) { return self
                .LB_KIP().IN_FT();}
        /// <summary>
        /// Pounds to newtons, then inches to metres: 1 lb·in gives about 4.4482 × 0.0254 ≈ 0.11298
        /// N·m.
        /// </summary>
        public static float LBIN_NM(this float self) { return self.LB_N().IN_M(); }
        /// <summary>
        /// Pounds to kN, then inches to metres: 1000 lb·in gives about 0.11298 kN·m.
        /// </summary>
        public static float LBIN_KNM(this float self) { return self
                .LB_KN().IN_M(); }
        /// <summary>
        /// Arm-only change: 1 lb·ft gives 12 lb·in.
        /// </summary>
        public static float LBFT_LBIN(this float self) { return self.FT_IN(); }
        /// <summary>
        /// Pounds to kips, then feet to inches: 1000 lb·ft gives 12 kip·in.
        /// </summary>
        public static float LBFT_KIPIN(this float self) { return self
                .LB_KIP().FT_IN(); }
        /// <summary>
        /// Force-only change: 2000 lb·ft gives 2 kip·ft.
        /// </summary>
        public static float LBFT_KIPFT(this float self) { return self.LB_KIP(); }
        /// <summary>
        /// Pounds to newtons, then feet to metres: 1 lb·ft gives about 1.3558 N·m.
        /// </summary>
        public static float LBFT_NM(this float self) { return self.LB_N().FT_M(); }
        /// <summary>
        /// Pounds to kN, then feet to metres: 1000 lb·ft gives about 1.3558 kN·m.
        /// </summary>
        public static float LBFT_KNM(this float self) { return self
                .LB_KN().FT_M(); }
        /// <summary>
        /// This chain runs arm first, then force. Multiplication commutes, so the order only
        /// affects float rounding: 12 kip·in gives 1, then 1000 lb·ft.
        /// </summary>
        public static float KIPIN_LBFT(this float self) { return self
                .IN_FT().KIP_LB(); }
        /// <summary>
        /// Force-only change by 1000.
        /// </summary>
        public static float KIPIN_LBIN(this float self) { return self.KIP_LB(); }
        /// <summary>
        /// Arm-only change: 12 kip·in gives 1 kip·ft.
        /// </summary>
        public static float KIPIN_KIPFT(this float self) { return self.IN_FT(); }
        /// <summary>
        /// Kips to newtons, then inches to metres: 1 kip·in gives about 112.98 N·m.
        /// </summary>
        public static float KIPIN_NM(this float self) { return self
                .KIP_N().IN_M(); }
        /// <summary>
        /// Kips to kN, then inches to metres: 1 kip·in gives about 0.11298 kN·m.
        /// </summary>
        public static float KIPIN_KNM(this float self) { return self
                .KIP_KN().IN_M(); }
        /// <summary>
        /// Force-only change by 1000.
        /// </summary>
        public static float KIPFT_LBFT(this float self) { return self.KIP_LB(); }
        /// <summary>
        /// Kips to pounds, then feet to inches: 1 kip·ft gives 12000 lb·in.
        /// </summary>
        public static float KIPFT_LBIN(this float self) { return self
                .KIP_LB().FT_IN(); }
        /// <summary>
        /// Arm-only change by 12.
        /// </summary>
        public static float KIPFT_KIPIN(this float self) { return self.FT_IN(); }
        /// <summary>
        /// Kips to newtons, then feet to metres: 1 kip·ft gives about 1355.8 N·m.
        /// </summary>
        public static float KIPFT_NM(this float self) { return self
                .KIP_N().FT_M(); }
        /// <summary>
        /// Kips to kN, then feet to metres: 1 kip·ft gives about 1.3558 kN·m.
        /// </summary>
        public static float KIPFT_KNM(this float self) { return self
                .KIP_KN().FT_M(); }
        /// <summary>
        /// Newtons to pounds, then metres to feet: 1 N·m gives about 0.22481 × 3.28084 ≈ 0.73756
        /// lb·ft.
        /// </summary>
        public static float NM_LBFT(this float self) { return self.N_LB().M_FT(); }
        /// <summary>
        /// Newtons to pounds, then metres to inches: 1 N·m gives about 8.8508 lb·in.
        /// </summary>
        public static float NM_LBIN(this float self) { return self.N_LB().M_IN(); }
        /// <summary>
        /// Newtons to kips, then metres to inches: 1000 N·m gives about 8.8508 kip·in.
        /// </summary>
        public static float NM_KIPIN(this float self) { return self
                .N_KIP().M_IN(); }
        /// <summary>
        /// Newtons to kips, then metres to feet: 1000 N·m gives about 0.73756 kip·ft.
        /// </summary>
        public static float NM_KIPFT(this float self) { return self
                .N_KIP().M_FT(); }
        /// <summary>
        /// Force-only change by 0.001.
        /// </summary>
        public static float NM_KNM(this float self) { return self.N_KN(); }
        /// <summary>
        /// Kilonewtons to pounds, then metres to feet: 1 kN·m gives about 737.56 lb·ft.
        /// </summary>
        public static float KNM_LBFT(this float self) { return self
                .KN_LB().M_FT(); }
        /// <summary>
        /// Kilonewtons to pounds, then metres to inches: 1 kN·m gives about 8850.7 lb·in.
        /// </summary>
        public static float KNM_LBIN(this float self) { return self
                .KN_LB().M_IN(); }
        /// <summary>
        /// Kilonewtons to kips, then metres to inches: 1 kN·m gives about 8.8507 kip·in.
        /// </summary>
        public static float KNM_KIPIN(this float self) { return self
                .KN_KIP().M_IN(); }
        /// <summary>
        /// Kilonewtons to kips, then metres to feet: 1 kN·m gives about 0.73756 kip·ft.
        /// </summary>
        public static float KNM_KIPFT(this float self) { return self
                .KN_KIP().M_FT(); }
        /// <summary>
        /// Force-only change by 1000.
        /// </summary>
        public static float KNM_NM(this float self) { return self.KN_N(); }
        /// <summary>
        /// Returns the factor that turns one unit of from into to. The outer switch picks the
        /// source unit and the inner switch picks the target, and each branch passes the local 1 to
        /// the matching one-step method, so Convert(Length.FT, Length.IN) returns FT_IN(1) = 12.
        /// Same-unit pairs return exactly 1. The Length overload of the extension Convert
        /// multiplies by this result.
        /// </summary>
        public static float Convert(Units.Length from, Units.Length to) {
            // mult stays 1 on every path, so each returned value is the factor itself rather than
            // a converted quantity.
            float mult = 1f;
            switch (from) {
                case Units.Length.IN:
                    switch (to) {
                        case Units.Length.IN:
                            return mult * 1f;
                        case Units.Length.FT:
                            return IN_FT(mult);
                        case Units.Length.M:
                            return IN_M(mult);
                        case Units.Length.MM:
                            return IN_MM(mult);
                        // Reached for any value of to not listed in this inner switch. The message
                        // names both units through their ToString text.
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Length.FT:
                    switch (to) {
                        case Units.Length.IN:
                            return FT_IN(mult);
                        case Units.Length.FT:
                            return mult * 1f;
                        case Units.Length.M:
                            return FT_M(mult);
                        case Units.Length.MM:
                            return FT_MM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Length.M:
                    switch (to) {
                        case Units.Length.IN:
                            return M_IN(mult);
                        case Units.Length.FT:
                            return M_FT(mult);
                        case Units.Length.M:
                            return mult * 1f;
                        case Units.Length.MM:
                            return M_MM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Length.MM:
                    switch (to) {
                        case Units.Length.IN:
                            return MM_IN(mult);
                        case Units.Length.FT:
                            return MM_FT(mult);
                        case Units.Length.M:
                            return MM_M(mult);
                        case Units.Length.MM:
                            return mult * 1f;
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                // Reached when from matches none of the listed cases, before any inner switch is
                // entered. This throws the same exception type and message form as the inner
                // defaults.
                default:
                    throw new System.SystemException("Unknown Conversion "
                        + from.ToString() + " to " + to.ToString());
            }
        }
        /// <summary>
        /// Same nested-switch pattern as the Length overload, giving square-unit factors. Same-unit
        /// branches return the literal 1 instead of mult * 1f, which is the same value.
        /// Convert(Area.FT2, Area.M2) returns FT2_M2(1) = 0.09290304.
        /// </summary>
        public static float Convert(Units.Area from, Units.Area to) {
            float mult = 1f;
            switch (from) {
                case Units.Area.IN2:
                    switch (to) {
                        case Units.Area.IN2:
                            return 1f;
                        case Units.Area.FT2:
                            return IN2_FT2(mult);
                        case Units.Area.M2:
                            return IN2_M2(mult);
                        case Units.Area.MM2:
                            return IN2_MM2(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Area.FT2:
                    switch (to) {
                        case Units.Area.IN2:
                            return FT2_IN2(mult);
                        case Units.Area.FT2:
                            return 1f;
                        case Units.Area.M2:
                            return FT2_M2(mult);
                        case Units.Area.MM2:
                            return FT2_MM2(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Area.M2:
                    switch (to) {
                        case Units.Area.IN2:
                            return M2_IN2(mult);
                        case Units.Area.FT2:
                            return M2_FT2(mult);
                        case Units.Area.M2:
                            return 1f;
                        case Units.Area.MM2:
                            return M2_MM2(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Area.MM2:
                    switch (to) {
                        case Units.Area.IN2:
                            return MM2_IN2(mult);
                        case Units.Area.FT2:
                            return MM2_FT2(mult);
                        case Units.Area.M2:
                            return MM2_M2(mult);
                        case Units.Area.MM2:
                            return 1f;
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                default:
                    throw new System.SystemException("Unknown Conversion "
                        + from.ToString() + " to " + to.ToString());
            }
        }
        /// <summary>
        /// Same pattern for cubic units: Convert(SectionModulus.IN3, SectionModulus.MM3) returns
        /// IN3_MM3(1) = 16387.064. Unlisted source or target values throw SystemException.
        /// </summary>
        public static float Convert(Units.SectionModulus from,
                Units.SectionModulus to) {
            float mult = 1f;
            switch (from) {
                case Units.SectionModulus.IN3:
                    switch (to) {
                        case Units.SectionModulus.IN3:
                            return mult * 1f;
                        case Units.SectionModulus.FT3:
                            return IN3_FT3(mult);
                        case Units.SectionModulus.M3:
                            return IN3_M3(mult);
                        case Units.SectionModulus.MM3:
                            return IN3_MM3(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.SectionModulus.FT3:
                    switch (to) {
                        case Units.SectionModulus.IN3:
                            return FT3_IN3(mult);
                        case Units.SectionModulus.FT3:
                            return mult * 1f;
                        case Units.SectionModulus.M3:
                            return FT3_M3(mult);
                        case Units.SectionModulus.MM3:
                            return FT3_MM3(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.SectionModulus.M3:
                    switch (to) {
                        case Units.SectionModulus.IN3:
                            return M3_IN3(mult);
                        case Units.SectionModulus.FT3:
                            return M3_FT3(mult);
                        case Units.SectionModulus.M3:
                            return mult * 1f;
                        case Units.SectionModulus.MM3:
                            return M3_MM3(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.SectionModulus.MM3:
                    switch (to) {
                        case Units.SectionModulus.IN3:
                            return MM3_IN3(mult);
                        case Units.SectionModulus.FT3:
                            return MM3_FT3(mult);
                        case Units.SectionModulus.M3:
                            return MM3_M3(mult);
                        case Units.SectionModulus.MM3:
                            return mult * 1f;
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                default:
                    throw new System.SystemException("Unknown Conversion "
                        + from.ToString() + " to " + to.ToString());
            }
        }
        /// <summary>
        /// Same pattern for fourth-power units. The factors span from 1e-12 to 1e12, so the
        /// extension Convert that multiplies by them can underflow or overflow a float for extreme
        /// inputs. Convert(MomentofInertia.IN4, MomentofInertia.MM4) returns about 416231.44.
        /// </summary>
        public static float Convert(Units.MomentofInertia from,
                Units.MomentofInertia to) {
            float mult = 1f;
            switch (from) {
                case Units.MomentofInertia.IN4:
                    switch (to) {
                        case Units.MomentofInertia.IN4:
                            return mult * 1f;
                        case Units.MomentofInertia.FT4:
                            return IN4_FT4(mult);
                        case Units.MomentofInertia.M4:
                            return IN4_M4(mult);
                        case Units.MomentofInertia.MM4:
                            return IN4_MM4(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.MomentofInertia.FT4:
                    switch (to) {
                        case Units.MomentofInertia.IN4:
                            return FT4_IN4(mult);
                        case Units.MomentofInertia.FT4:
                            return mult * 1f;
                        case Units.MomentofInertia.M4:
                            return FT4_M4(mult);
                        case Units.MomentofInertia.MM4:
                            return FT4_MM4(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.MomentofInertia.M4:
                    switch (to) {
                        case Units.MomentofInertia.IN4:
                            return M4_IN4(mult);
                        case Units.MomentofInertia.FT4:
                            return M4_FT4(mult);
                        case Units.MomentofInertia.M4:
                            return mult * 1f;
                        case Units.MomentofInertia.MM4:
                            return M4_MM4(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.MomentofInertia.MM4:
                    switch (to) {
                        case Units.MomentofInertia.IN4:
                            return MM4_IN4(mult);
                        case Units.MomentofInertia.FT4:
                            return MM4_FT4(mult);
                        case Units.MomentofInertia.M4:
                            return MM4_M4(mult);
                        case Units.MomentofInertia.MM4:
                            return mult * 1f;
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                default:
                    throw new System.SystemException("Unknown Conversion "
                        + from.ToString() + " to " + to.ToString());
            }
        }
        /// <summary>
        /// Same pattern for density. The inner cases are listed as PCF, PCY, KCF and KGPM3, which
        /// is a different order from the method names, so each branch must be matched by name.
        /// Convert(Density.PCF, Density.KGPM3) returns 16.018463.
        /// </summary>
        public static float Convert(Units.Density from, Units.Density to) {
            float mult = 1f;
            switch (from) {
                case Units.Density.PCF:
                    switch (to) {
                        case Units.Density.PCF:
                            return mult * 1f;
                        case Units.Density.PCY:
                            return PCF_PCY(mult);
                        case Units.Density.KCF:
                            return PCF_KCF(mult);
                        case Units.Density.KGPM3:
                            return PCF_KGPM3(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }
                case Units.Density.PCY:
                    switch (to) {
                        case Units.Density.PCF:
                            return PCY_PCF(mult);
                        case Units.Density.PCY:
                            return mult * 1f;
                        case Units.Density.KCF:
                            return PCY_KCF(mult);
                        case Units.Density.KGPM3:
                            return PCY_KGPM3(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Density.KCF:
                    switch (to) {
                        case Units.Density.PCF:
                            return KCF_PCF(mult);
                        case Units.Density.PCY:
                            return KCF_PCY(mult);
                        case Units.Density.KCF:
                            return mult * 1f;
                        case Units.Density.KGPM3:
                            return KCF_KGPM3(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Density.KGPM3:
                    switch (to) {
                        case Units.Density.PCF:
                            return KGPM3_PCF(mult);
                        case Units.Density.PCY:
                            return KGPM3_PCY(mult);
                        case Units.Density.KCF:
                            return KGPM3_KCF(mult);
                        case Units.Density.KGPM3:
                            return mult * 1f;
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                default:
                    throw new System.SystemException("Unknown Conversion "
                        + from.ToString() + " to " + to.ToString());
            }
        }
        /// <summary>
        /// Six-by-six table with 30 cross-unit pairs, each sent to a chained force and area method.
        /// For example, Convert(Pressure.KSI, Pressure.MPA) returns KSI_MPA(1) = 4.4482217 × 1550 /
        /// 1000, about 6.8947.
        /// </summary>
        public static float Convert(Units.Pressure from, Units.Pressure to) {
            float mult = 1f;
            switch (from) {
                case Units.Pressure.PSI:
                    switch (to) {
                        case Units.Pressure.PSI:
                            return mult * 1f;
                        case Units.Pressure.PSF:
                            return PSI_PSF(mult);
                        case Units.Pressure.KSI:
                            return PSI_KSI(mult);
                        case Units.Pressure.KSF:
                            return PSI_KSF(mult);
                        case Units.Pressure.KPA:
                            return PSI_KPA(mult);
                        case Units.Pressure.MPA:
                            return PSI_MPA(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Pressure.PSF:
                    switch (to) {
                        case Units.Pressure.PSI:
                            return PSF_PSI(mult);
                        case Units.Pressure.PSF:
                            return mult * 1f;
                        case Units.Pressure.KSI:
                            return PSF_KSI(mult);
                        case Units.Pressure.KSF:
                            return PSF_KSF(mult);
                        case Units.Pressure.KPA:
                            return PSF_KPA(mult);
                        case Units.Pressure.MPA:
                            return PSF_MPA(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Pressure.KSI:
                    switch (to) {
                        case Units.Pressure.PSI:
                            return KSI_PSI(mult);
                        case Units.Pressure.PSF:
                            return KSI_PSF(mult);
                        case Units.Pressure.KSI:
                            return mult * 1f;
                        case Units.Pressure.KSF:
                            return KSI_KSF(mult);
                        case Units.Pressure.KPA:
                            return KSI_KPA(mult);
                        case Units.Pressure.MPA:
                            return KSI_MPA(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Pressure.KSF:
                    switch (to) {
                        case Units.Pressure.PSI:
                            return KSF_PSI(mult);
                        case Units.Pressure.PSF:
                            return KSF_PSF(mult);
                        case Units.Pressure.KSI:
                            return KSF_KSI(mult);
                        case Units.Pressure.KSF:
                            return mult * 1f;
                        case Units.Pressure.KPA:
                            return KSF_KPA(mult);
                        case Units.Pressure.MPA:
                            return KSF_MPA(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Pressure.KPA:
                    switch (to) {
                        case Units.Pressure.PSI:
                            return KPA_PSI(mult);
                        case Units.Pressure.PSF:
                            return KPA_PSF(mult);
                        case Units.Pressure.KSI:
                            return KPA_KSI(mult);
                        case Units.Pressure.KSF:
                            return KPA_KSF(mult);
                        case Units.Pressure.KPA:
                            return mult * 1f;
                        case Units.Pressure.MPA:
                            return KPA_MPA(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion "
                                + from.ToString() + " to " + to.ToString());
                    }

                case Units.Pressure.MPA:
                    switch (to) {
                        case Units.Pressure.PSI:
                            return MPA_PSI(mult);
                        case Units.Pressure.PSF:
                            return MPA_PSF(mult);
                        case Units.Pressure.KSI:
                            return MPA_KSI(mult);
                        case Units.Pressure.KSF:
                            return MPA_KSF(mult);
                        case Units.Pressure.KPA:
                            return MPA_KPA(mult);
                        case Units.Pressure.MPA:
                            return mult * 1f;
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                default:
                    throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
            }
        }
        /// <summary>
        /// Four-by-four table of force-per-length factors built from the chained methods:
        /// Convert(LineLoad.KLF, LineLoad.KNPM) returns about 4.4482217 × 3.28084 ≈ 14.594.
        /// </summary>
        public static float Convert(Units.LineLoad from, Units.LineLoad to) {
            float mult = 1f;
            switch (from) {
                case Units.LineLoad.PLF:
                    switch (to) {
                        case Units.LineLoad.PLF:
                            return mult * 1f;
                        case Units.LineLoad.KLF:
                            return PLF_KLF(mult);
                        case Units.LineLoad.NPM:
                            return PLF_NPM(mult);
                        case Units.LineLoad.KNPM:
                            return PLF_KNPM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.LineLoad.KLF:
                    switch (to) {
                        case Units.LineLoad.PLF:
                            return KLF_PLF(mult);
                        case Units.LineLoad.KLF:
                            return mult * 1f;
                        case Units.LineLoad.NPM:
                            return KLF_NPM(mult);
                        case Units.LineLoad.KNPM:
                            return KLF_KNPM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.LineLoad.NPM:
                    switch (to) {
                        case Units.LineLoad.PLF:
                            return NPM_PLF(mult);
                        case Units.LineLoad.KLF:
                            return NPM_KLF(mult);
                        case Units.LineLoad.NPM:
                            return mult * 1f;
                        case Units.LineLoad.KNPM:
                            return NPM_KNPM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.LineLoad.KNPM:
                    switch (to) {
                        case Units.LineLoad.PLF:
                            return KNPM_PLF(mult);
                        case Units.LineLoad.KLF:
                            return KNPM_KLF(mult);
                        case Units.LineLoad.NPM:
                            return KNPM_NPM(mult);
                        case Units.LineLoad.KNPM:
                            return mult * 1f;
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                default:
                    throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
            }
        }
        /// <summary>
        /// The kip unit is the enum member K here, while the method names spell it KIP.
        /// Convert(Force.K, Force.N) returns KIP_N(1) = 4448.2217.
        /// </summary>
        public static float Convert(Units.Force from, Units.Force to) {
            float mult = 1f;
            switch (from) {
                case Units.Force.LB:
                    switch (to) {
                        case Units.Force.LB:
                            return mult * 1f;
                        case Units.Force.K:
                            return LB_KIP(mult);
                        case Units.Force.N:
                            return LB_N(mult);
                        case Units.Force.KN:
                            return LB_KN(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.Force.K:
                    switch (to) {
                        case Units.Force.LB:
                            return KIP_LB(mult);
                        case Units.Force.K:
                            return mult * 1f;
                        case Units.Force.N:
                            return KIP_N(mult);
                        case Units.Force.KN:
                            return KIP_KN(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.Force.N:
                    switch (to) {
                        case Units.Force.LB:
                            return N_LB(mult);
                        case Units.Force.K:
                            return N_KIP(mult);
                        case Units.Force.N:
                            return mult * 1f;
                        case Units.Force.KN:
                            return N_KN(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.Force.KN:
                    switch (to) {
                        case Units.Force.LB:
                            return KN_LB(mult);
                        case Units.Force.K:
                            return KN_KIP(mult);
                        case Units.Force.N:
                            return KN_N(mult);
                        case Units.Force.KN:
                            return mult * 1f;
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                default:
                    throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
            }
        }
        /// <summary>
        /// Six-by-six table of force-times-length factors: Convert(Moment.KIPFT, Moment.KNM)
        /// returns KIPFT_KNM(1) = 4.4482217 × 0.3048 ≈ 1.3558.
        /// </summary>
        public static float Convert(Units.Moment from, Units.Moment to) {
            float mult = 1f;
            switch (from) {
                case Units.Moment.LBIN:
                    switch (to) {
                        case Units.Moment.LBIN:
                            return mult * 1f;
                        case Units.Moment.LBFT:
                            return LBIN_LBFT(mult);
                        case Units.Moment.KIPIN:
                            return LBIN_KIPIN(mult);
                        case Units.Moment.KIPFT:
                            return LBIN_KIPFT(mult);
                        case Units.Moment.NM:
                            return LBIN_NM(mult);
                        case Units.Moment.KNM:
                            return LBIN_KNM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.Moment.LBFT:
                    switch (to) {
                        case Units.Moment.LBIN:
                            return LBFT_LBIN(mult);
                        case Units.Moment.LBFT:
                            return mult * 1f;
                        case Units.Moment.KIPIN:
                            return LBFT_KIPIN(mult);
                        case Units.Moment.KIPFT:
                            return LBFT_KIPFT(mult);
                        case Units.Moment.NM:
                            return LBFT_NM(mult);
                        case Units.Moment.KNM:
                            return LBFT_KNM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.Moment.KIPIN:
                    switch (to) {
                        case Units.Moment.LBIN:
                            return KIPIN_LBIN(mult);
                        case Units.Moment.LBFT:
                            return KIPIN_LBFT(mult);
                        case Units.Moment.KIPIN:
                            return mult * 1f;
                        case Units.Moment.KIPFT:
                            return KIPIN_KIPFT(mult);
                        case Units.Moment.NM:
                            return KIPIN_NM(mult);
                        case Units.Moment.KNM:
                            return KIPIN_KNM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.Moment.KIPFT:
                    switch (to) {
                        case Units.Moment.LBIN:
                            return KIPFT_LBIN(mult);
                        case Units.Moment.LBFT:
                            return KIPFT_LBFT(mult);
                        case Units.Moment.KIPIN:
                            return KIPFT_KIPIN(mult);
                        case Units.Moment.KIPFT:
                            return mult * 1f;
                        case Units.Moment.NM:
                            return KIPFT_NM(mult);
                        case Units.Moment.KNM:
                            return KIPFT_KNM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.Moment.NM:
                    switch (to) {
                        case Units.Moment.LBIN:
                            return NM_LBIN(mult);
                        case Units.Moment.LBFT:
                            return NM_LBFT(mult);
                        case Units.Moment.KIPIN:
                            return NM_KIPIN(mult);
                        case Units.Moment.KIPFT:
                            return NM_KIPFT(mult);
                        case Units.Moment.NM:
                            return mult * 1f;
                        case Units.Moment.KNM:
                            return NM_KNM(mult);
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                case Units.Moment.KNM:
                    switch (to) {
                        case Units.Moment.LBIN:
                            return KNM_LBIN(mult);
                        case Units.Moment.LBFT:
                            return KNM_LBFT(mult);
                        case Units.Moment.KIPIN:
                            return KNM_KIPIN(mult);
                        case Units.Moment.KIPFT:
                            return KNM_KIPFT(mult);
                        case Units.Moment.NM:
                            return KNM_NM(mult);
                        case Units.Moment.KNM:
                            return mult * 1f;
                        default:
                            throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
                    }

                default:
                    throw new System.SystemException("Unknown Conversion " + from.ToString() + " to " + to.ToString());
            }
        }

        /// <summary>
        /// Converts self through the extension Convert, formats the float with ToString(format) in
        /// the current culture, and then appends prefix after the number. The default empty string
        /// appends nothing. For example, 2f with "0.00", Length.FT, Length.IN and " in" gives
        /// "24.00 in" where the culture uses a period as the decimal separator. An invalid format
        /// string throws FormatException from ToString.
        /// </summary>
        public static string ToFormattedString(this float self, string format,
                Units.Length from, Units.Length to, string prefix = "") =>
            (self.Convert(from, to)).ToString(format) + prefix;
        /// <summary>
        /// Area version of the convert-then-format step: 2 ft² to in² with "0" gives "288".
        /// </summary>
        public static string ToFormattedString(this float self, string format,
                Units.Area from, Units.Area to, string prefix = "") =>
            (self.Convert(from, to)).ToString(format) + prefix;
        /// <summary>
        /// Section-modulus version; the text is appended after the number as in the Length
        /// overload.
        /// </summary>
        public static string ToFormattedString(this float self, string format,
                Units.SectionModulus from, Units.SectionModulus to,
                string prefix = "") =>
            (self.Convert(from, to)).ToString(format) + prefix;
        /// <summary>
        /// Moment-of-inertia version; a format such as "E3" suits the very large or small results
        /// these factors produce.
        /// </summary>
        public static string ToFormattedString(this float self, string format,
                Units.MomentofInertia from, Units.MomentofInertia to,
                string prefix = "") =>
            (self.Convert(from, to)).ToString(format) + prefix;
        /// <summary>
        /// Density version: 150 pcf to kg/m³ with "0" gives "2403".
        /// </summary>
        public static string ToFormattedString(this float self, string format,
                Units.Density from, Units.Density to, string prefix = "") =>
            (self.Convert(from, to)).ToString(format) + prefix;
        /// <summary>
        /// Pressure version: 1 psi to kPa with "0.00" gives "6.89".
        /// </summary>
        public static string ToFormattedString(this float self, string format,
                Units.Pressure from, Units.Pressure to, string prefix = "") =>
            (self.Convert(from, to)).ToString(format) + prefix;
        /// <summary>
        /// Line-load version: 1 klf to kN/m with "0.0" gives "14.6".
        /// </summary>
        public static string ToFormattedString(this float self, string format,
                Units.LineLoad from, Units.LineLoad to, string prefix = "") =>
            (self.Convert(from, to)).ToString(format) + prefix;
        /// <summary>
        /// Force version; an unlisted unit pair throws SystemException from Convert before any
        /// formatting.
        /// </summary>
        public static string ToFormattedString(this float self, string format,
                Units.Force from, Units.Force to, string prefix = "") =>
            (self.Convert(from, to)).ToString(format) + prefix;
        /// <summary>
        /// Moment version: 1 kip·ft to kN·m with "0.000" gives "1.356".
        /// </summary>
        public static string ToFormattedString(this float self, string format,
                Units.Moment from, Units.Moment to, string prefix = "") =>
            (self.Convert(from, to)).ToString(format) + prefix;

        /// <summary>
        /// Multiplies self by the one-unit factor: 2.5 with Length.FT and Length.IN gives 2.5 × 12
        /// = 30. The inner call passes only two arguments, so C# binds it to the static factor
        /// overload, not back to this extension. The unlisted-unit exception propagates unchanged.
        /// </summary>
        public static float Convert(this float self, Units.Length from,
                Units.Length to) => self * Convert(from, to);
        /// <summary>
        /// Area version: 3 ft² to m² gives 3 × 0.09290304 ≈ 0.2787.
        /// </summary>
        public static float Convert(this float self, Units.Area from,
                Units.Area to) => self * Convert(from, to);
        /// <summary>
        /// Section-modulus version: 2 in³ to mm³ gives about 32774.
        /// </summary>
        public static float Convert(this float self, Units.SectionModulus from,
                Units.SectionModulus to) => self * Convert(from, to);
        /// <summary>
        /// Moment-of-inertia version; the single multiplication by a factor as large as 1e12 can
        /// reach infinity for inputs above about 3.4e26.
        /// </summary>
        public static float Convert(this float self, Units.MomentofInertia from,
                Units.MomentofInertia to) => self * Convert(from, to);
        /// <summary>
        /// Density version: 4 pcf to pcy gives 4 × 27 = 108.
        /// </summary>
        public static float Convert(this float self, Units.Density from,
                Units.Density to) => self * Convert(from, to);
        /// <summary>
        /// Pressure version: 60 ksi to MPa gives about 413.7.
        /// </summary>
        public static float Convert(this float self, Units.Pressure from,
                Units.Pressure to) => self * Convert(from, to);
        /// <summary>
        /// Line-load version: 2 plf to N/m gives about 29.19.
        /// </summary>
        public static float Convert(this float self, Units.LineLoad from,
                Units.LineLoad to) => self * Convert(from, to);
        /// <summary>
        /// Force version: 10 kN to lb gives about 2248.1.
        /// </summary>
        public static float Convert(this float self, Units.Force from,
                Units.Force to) => self * Convert(from, to);
        /// <summary>
        /// Moment version: 100 kip·in to kip·ft gives 100 × (1 / 12) ≈ 8.333.
        /// </summary>
        public static float Convert(this float self, Units.Moment from,
                Units.Moment to) => self * Convert(from, to);
    }
}
