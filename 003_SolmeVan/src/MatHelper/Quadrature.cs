using System;

namespace MatHelper
{
    public static class Quadrature
    {
        private static readonly double[] GaussX = { 0, -0.5384693101056831, 0.5384693101056831, -0.9061798459386640, 0.9061798459386640 };
        private static readonly double[] GaussW = { 0.5688888888888889, 0.4786286704993665, 0.4786286704993665, 0.2369268850561891, 0.2369268850561891 };

        /// <summary>
        /// ∫ f dx from x1 to x2 by five-point Gauss-Legendre on eight equal panels: exact for
        /// polynomials up to degree 9.
        /// </summary>
        public static double Gauss(double x1, double x2, Func<double, double> f)
        {
            if (x1 == x2)
                return 0;
            double h = (x2 - x1) / 8, sum = 0;
            for (int s = 0; s < 8; s++)
            {
                for (int g = 0; g < 5; g++)
                    sum += GaussW[g] * f(x1 + h * (s + 0.5 + GaussX[g] / 2));
            }
            return sum * h / 2;
        }
    }
}
