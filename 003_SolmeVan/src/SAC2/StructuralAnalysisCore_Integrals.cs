using System;
using static MatHelper.Quadrature;

namespace SAC2
{
    public partial class StructuralAnalysisCore
    {
        #region Integrals and section properties
        // x runs from the member's j end towards its i end, the lever arm of the j-end forces of the
        // member held at its i end. A property function gives the value at x of a segment of length
        // len that has p1 at its i end and p2 at its j end.

        /// <summary>
        /// ∫ P·(x - a)^c·x^n / (m·E·prop) dx from x1 to x2.
        /// </summary>
        public double Integral_1(double x1, double x2, double P, double a, double c, double n, double m, double E,
                                 Func<double, double, double, double, double> prop, double p1, double p2, double len)
        {
            return Gauss(x1, x2, x => P * Math.Pow(x - a, c) * Math.Pow(x, n) / (m * E * prop(x, p1, p2, len)));
        }

        public double Integral_1(double x1, double x2, double P, double a, double c, double n, double m, double E,
                                 Func<double, double, double, double, double, double> prop, double p1, double p2, double len, double ptr)
        {
            return Gauss(x1, x2, x => P * Math.Pow(x - a, c) * Math.Pow(x, n) / (m * E * prop(x, p1, p2, len, ptr)));
        }

        /// <summary>
        /// ∫ P·f(x)·x^n / (E·prop) dx from x1 to x2.
        /// </summary>
        public double Integral_2(double x1, double x2, double P, double n, double E, Func<double, double> f,
                                 Func<double, double, double, double, double> prop, double p1, double p2, double len)
        {
            return Gauss(x1, x2, x => P * f(x) * Math.Pow(x, n) / (E * prop(x, p1, p2, len)));
        }

        public double Integral_2(double x1, double x2, double P, double n, double E, Func<double, double> f,
                                 Func<double, double, double, double, double, double> prop, double p1, double p2, double len, double ptr)
        {
            return Gauss(x1, x2, x => P * f(x) * Math.Pow(x, n) / (E * prop(x, p1, p2, len, ptr)));
        }

        public double Integral(double x1, double x2, double P, double a, double c, double n, double m, double E,
                               Func<double, double, double, double, double> prop, double p1, double p2, double len)
        {
            return Integral_1(x1, x2, P, a, c, n, m, E, prop, p1, p2, len);
        }

        public double Integral(double x1, double x2, double P, double a, double c, double n, double m, double E,
                               Func<double, double, double, double, double, double> prop, double p1, double p2, double len, double ptr)
        {
            return Integral_1(x1, x2, P, a, c, n, m, E, prop, p1, p2, len, ptr);
        }

        public double Integral(double x1, double x2, double P, double n, double E, Func<double, double> f,
                               Func<double, double, double, double, double> prop, double p1, double p2, double len)
        {
            return Integral_2(x1, x2, P, n, E, f, prop, p1, p2, len);
        }

        public double Integral(double x1, double x2, double P, double n, double E, Func<double, double> f,
                               Func<double, double, double, double, double, double> prop, double p1, double p2, double len, double ptr)
        {
            return Integral_2(x1, x2, P, n, E, f, prop, p1, p2, len, ptr);
        }

        /// <summary>
        /// Linear between the end values.
        /// </summary>
        public double Area(double x, double p1, double p2, double len)
        {
            return p1 == p2 ? p1 : p2 + (p1 - p2) * Math.Min(x / len, 1);
        }

        public double Torsion(double x, double p1, double p2, double len) { return Area(x, p1, p2, len); }

        public double ShearAreaY(double x, double p1, double p2, double len) { return Area(x, p1, p2, len); }

        public double ShearAreaZ(double x, double p1, double p2, double len) { return Area(x, p1, p2, len); }

        /// <summary>
        /// Variation 2 is that of a depth tapering linearly (cube root linear); any other is linear.
        /// </summary>
        public double InertiaY(double x, double p1, double p2, double len, double variation)
        {
            if (variation != 2 || p1 == p2)
                return Area(x, p1, p2, len);
            return Math.Pow(Area(x, Math.Pow(p1, 1.0 / 3), Math.Pow(p2, 1.0 / 3), len), 3);
        }

        public double InertiaZ(double x, double p1, double p2, double len, double variation) { return InertiaY(x, p1, p2, len, variation); }
        #endregion
    }
}
