using System;
using Renledex.Geometry;
using Renledex.LinAlg;

namespace Renledex.Math
{
    /// <summary>
    /// Interpolation between two values for t from 0 (a) to 1 (b), for double, Vector and Point.
    /// </summary>
    public static class Interpolation<T>
    {
        public static T Linear(T a, T b, double t)
        {
            object result;
            if (a is Vector va)
                result = va + ((Vector)(object)b - va) * t;
            else if (a is Point pa)
                result = new Point(pa.coor + (((Point)(object)b).coor - pa.coor) * t);
            else
            {
                double da = System.Convert.ToDouble(a);
                result = System.Convert.ChangeType(da + (System.Convert.ToDouble(b) - da) * t, typeof(T));
            }
            return (T)result;
        }
        /// <summary>
        /// Holds the lower value until t reaches 1.
        /// </summary>
        public static T StepLow(T a, T b, double t) => t < 1 ? a : b;
    }

    /// <summary>
    /// Gauss-Legendre quadrature over [a, b].
    /// </summary>
    public static class Integration
    {
        static readonly double[] nodes = { -0.9061798459386640, -0.5384693101056831, 0, 0.5384693101056831, 0.9061798459386640 };
        static readonly double[] weights = { 0.2369268850561891, 0.4786286704993665, 0.5688888888888889, 0.4786286704993665, 0.2369268850561891 };
        const int panels = 64;

        static double[] Sum(double a, double b, int size, Func<double, double[]> f)
        {
            var total = new double[size];
            double h = (b - a) / panels;
            for (int p = 0; p < panels; p++)
                for (int i = 0; i < nodes.Length; i++)
                {
                    double[] v = f(a + h * (p + 0.5 + 0.5 * nodes[i]));
                    for (int k = 0; k < size; k++)
                        total[k] += 0.5 * h * weights[i] * v[k];
                }
            return total;
        }
        public static double Integrate(double a, double b, Func<double[], double, double> f, double[] inputs) =>
            Sum(a, b, 1, t => new[] { f(inputs, t) })[0];
        /// <summary>
        /// The parameter of the centroid of f over [a, b]: ∫t·f / ∫f.
        /// </summary>
        public static double Centroid(double a, double b, Func<double[], double, double> f, double[] inputs)
        {
            double[] s = Sum(a, b, 2, t => { double v = f(inputs, t); return new[] { v, t * v }; });
            return s[1] / s[0];
        }
        /// <summary>
        /// Integrates each of the first size + 1 components of f.
        /// </summary>
        public static double[] IntegrateArray(double a, double b, Func<double, double[]> f, int size) => Sum(a, b, size + 1, f);
    }
}
