/*
 * Math shorthands plus unit conversion for doubles. Each unit family has a table of factors giving
 * the size of one unit in SI units. Convert multiplies by the source factor and divides by the
 * target factor, and the named shortcuts such as IN_FT fix both ends. ToFormattedString converts
 * first and then formats. The tables are indexed by the Units enum value cast to int, so each
 * table's order must follow its enum's declaration order.
 */
using System;

namespace Renledex
{
    /// <summary>
    /// Extension methods for <see cref="double"/>: the double counterpart of FloatExtensionMethods.
    /// Each unit converts through its exact size in SI units (m, N, Pa, kg/m³), so a conversion
    /// is a pure scale.
    /// </summary>
    public static class DoubleExtensionMethods
    {
        /// <summary>
        /// For example, 180 becomes π ≈ 3.14159; RAD_DEG reverses this.
        /// </summary>
        public static double DEG_RAD(this double self) => self * System.Math.PI / 180.0;
        public static double RAD_DEG(this double self) => self * 180.0 / System.Math.PI;
        public static double Power(this double self, double power) => System.Math.Pow(self, power);
        public static double Sqrt(this double self) => System.Math.Sqrt(self);
        public static double Min(this double self, double b) => System.Math.Min(self, b);
        public static double Max(this double self, double b) => System.Math.Max(self, b);
        /// <summary>
        /// Returns the larger magnitude, which is never negative: AbsMax(-5, 3) is 5.
        /// </summary>
        public static double AbsMax(this double self, double b) => System.Math.Max(System.Math.Abs(self), System.Math.Abs(b));
        public static double Abs(this double self) => System.Math.Abs(self);

        /// <summary>
        /// inch and foot are metres per unit; pound is newtons per pound-force and lbMass is
        /// kilograms per pound of mass. Every table below is built from these.
        /// </summary>
        const double inch = 0.0254, foot = 0.3048, pound = 4.4482216152605, lbMass = 0.45359237;
        /// <summary>
        /// The tables have different lengths, so an enum value at or beyond a table's length makes
        /// Convert throw IndexOutOfRangeException.
        /// </summary>
        static readonly double[] length = { inch, foot, 1, 0.001 };
        static readonly double[] area = { inch * inch, foot * foot, 1, 1e-6 };
        static readonly double[] areaPerLength = { inch * inch / foot, 1e-6, 1e-3 };
        static readonly double[] force = { pound, 1000 * pound, 1, 1000 };
        static readonly double[] moment = { pound * inch, pound * foot, 1000 * pound * inch, 1000 * pound * foot, 1, 1000 };
        static readonly double[] pressure = { pound / (inch * inch), pound / (foot * foot), 1000 * pound / (inch * inch), 1000 * pound / (foot * foot), 1000, 1e6 };
        static readonly double[] lineLoad = { pound / foot, 1000 * pound / foot, 1, 1000, pound / inch };
        /// <summary>
        /// A table mixes imperial entries built from the constants with plain SI multiples; either
        /// way, each entry is the SI size of one unit.
        /// </summary>
        static readonly double[] density = { lbMass / (foot * foot * foot), lbMass / (27 * foot * foot * foot), 1000 * lbMass / (foot * foot * foot), 1 };
        static readonly double[] sectionModulus = { inch * inch * inch, foot * foot * foot, 1, 1e-9 };
        static readonly double[] momentOfInertia = { inch * inch * inch * inch, foot * foot * foot * foot, 1, 1e-12 };

        public static double Convert(this double self, Units.Length from, Units.Length to) =>
            from == Units.Length.None || to == Units.Length.None ? self : self * length[(int)from] / length[(int)to];
        /// <summary>
        /// Converting to the same unit returns self * f / f, which equals self up to rounding.
        /// </summary>
        public static double Convert(this double self, Units.Area from, Units.Area to) => self * area[(int)from] / area[(int)to];
        /// <summary>
        /// Worked case for this and the other overloads: 12 converted from a unit with factor
        /// 0.0254 to one with factor 0.3048 is 12 * 0.0254 / 0.3048 = 1.
        /// </summary>
        public static double Convert(this double self, Units.AreaPerLength from, Units.AreaPerLength to) => self * areaPerLength[(int)from] / areaPerLength[(int)to];
        public static double Convert(this double self, Units.Force from, Units.Force to) => self * force[(int)from] / force[(int)to];
        public static double Convert(this double self, Units.Moment from, Units.Moment to) => self * moment[(int)from] / moment[(int)to];
        /// <summary>
        /// Going from the entry 1e6 to the entry pound / (inch * inch), which is about 6894.757,
        /// turns 1 into about 145.04.
        /// </summary>
        public static double Convert(this double self, Units.Pressure from, Units.Pressure to) => self * pressure[(int)from] / pressure[(int)to];
        public static double Convert(this double self, Units.LineLoad from, Units.LineLoad to) => self * lineLoad[(int)from] / lineLoad[(int)to];
        public static double Convert(this double self, Units.Density from, Units.Density to) => self * density[(int)from] / density[(int)to];
        public static double Convert(this double self, Units.SectionModulus from, Units.SectionModulus to) => self * sectionModulus[(int)from] / sectionModulus[(int)to];
        public static double Convert(this double self, Units.MomentofInertia from, Units.MomentofInertia to) => self * momentOfInertia[(int)from] / momentOfInertia[(int)to];

        /// <summary>
        /// The number is formatted with double.ToString(format) in the current culture, and the
        /// text passed as prefix is appended after it. With a period as the decimal separator, 2.5
        /// with "0.00" and " m" gives "2.50 m".
        /// </summary>
        public static string ToFormattedString(this double self, string format, Units.Length from, Units.Length to, string prefix = "") => self.Convert(from, to).ToString(format) + prefix;
        public static string ToFormattedString(this double self, string format, Units.Area from, Units.Area to, string prefix = "") => self.Convert(from, to).ToString(format) + prefix;
        public static string ToFormattedString(this double self, string format, Units.Force from, Units.Force to, string prefix = "") => self.Convert(from, to).ToString(format) + prefix;
        public static string ToFormattedString(this double self, string format, Units.Moment from, Units.Moment to, string prefix = "") => self.Convert(from, to).ToString(format) + prefix;
        public static string ToFormattedString(this double self, string format, Units.Pressure from, Units.Pressure to, string prefix = "") => self.Convert(from, to).ToString(format) + prefix;

        /// <summary>
        /// Each shortcut pins one from/to pair, so its result depends on the table entries at those
        /// two enum positions.
        /// </summary>
        public static double IN_FT(this double self) => self.Convert(Units.Length.IN, Units.Length.FT);
        public static double IN_MM(this double self) => self.Convert(Units.Length.IN, Units.Length.MM);
        public static double MM_IN(this double self) => self.Convert(Units.Length.MM, Units.Length.IN);
        public static double FT_M(this double self) => self.Convert(Units.Length.FT, Units.Length.M);
        public static double FT_MM(this double self) => self.Convert(Units.Length.FT, Units.Length.MM);
        public static double M_FT(this double self) => self.Convert(Units.Length.M, Units.Length.FT);
        public static double M_MM(this double self) => self.Convert(Units.Length.M, Units.Length.MM);
        public static double IN2_MM2(this double self) => self.Convert(Units.Area.IN2, Units.Area.MM2);
        public static double MM2_IN2(this double self) => self.Convert(Units.Area.MM2, Units.Area.IN2);
        public static double KIP_N(this double self) => self.Convert(Units.Force.K, Units.Force.N);
        public static double N_KN(this double self) => self.Convert(Units.Force.N, Units.Force.KN);
        public static double KIPIN_NM(this double self) => self.Convert(Units.Moment.KIPIN, Units.Moment.NM);
        public static double PSI_MPA(this double self) => self.Convert(Units.Pressure.PSI, Units.Pressure.MPA);
        public static double MPA_PSI(this double self) => self.Convert(Units.Pressure.MPA, Units.Pressure.PSI);
        public static double KSI_MPA(this double self) => self.Convert(Units.Pressure.KSI, Units.Pressure.MPA);
        public static double MPA_KSI(this double self) => self.Convert(Units.Pressure.MPA, Units.Pressure.KSI);
        public static double KSI_KSF(this double self) => self.Convert(Units.Pressure.KSI, Units.Pressure.KSF);
        public static double KPA_KSI(this double self) => self.Convert(Units.Pressure.KPA, Units.Pressure.KSI);
        /// <summary>
        /// Density goes through the density table the same way: the value times the source factor,
        /// divided by the target factor.
        /// </summary>
        public static double KCF_KGPM3(this double self) => self.Convert(Units.Density.KCF, Units.Density.KGPM3);
    }
}
