using System;
namespace Renledex
{
    public static class RCDesign
    {
        public static class LRFD
        {
            /// <summary>
            /// Calculate the Nominal Flexural Capacity using BELNETEC LRFD
            /// </summary>
            /// <param name="fy">Reinforcement Yield Strength, ksi</param>
            /// <param name="fc">Concrete Compressive Strength, ksi</param>
            /// <param name="b">Width of Section, inches</param>
            /// <param name="h">Depth of Section, inches</param>
            /// <param name="cc">Clear Cover, inches</param>
            /// <param name="barDia">Diameter of Reinforcement Barss, inches</param>
            /// <param name="As">Area of Reinforcement, inches^2</param>
            /// <param name="Es">Modulus of Elasticity of Reinforcement, ksi</param>
            /// <returns>Flexural Capacity, Kip-ft</returns>
            public static double FlexuralCapacity(double fy, double fc, double b, double h, double cc, double barDia, double As, double Es)
            {
                //  From BELNETEC LRFD
                //  Moment Capacity for Single Reinforced Cross Section
                //  As = Area of Longitudinal Reinforcement, in.^2
                //  fy = Steel Yield Strength, ksi
                //  dc = Distance from Extreme Compressive Face to Centroid of Tensile Reinforcement, in.
                //  b  = Width of Compression Flange, in.

                //  where, dc = h - cc,
                //  h   = Depth of Flexural Membor, in.
                //  cc  = Clear Cover, in.

                //  Calculate LHS
                double dc = h - cc - barDia / 2;
                //  Error, Reinforcement BARS are too large...
                if (dc < 0) return 0;
                //  Calculate Beta 1
                double beta1 = 0.85;
                // Beta1 drops by 0.05 per ksi above 4 ksi and has a floor of 0.65. For example, fc
                // = 6 gives 0.75, and fc = 8 or higher gives 0.65.
                if (fc > 4)
                {
                    beta1 = 0.85 - (fc - 4) * 0.05;
                }
                beta1 = System.Math.Max(beta1, 0.65);
                //  Stress Block Height, in.
                double a = As * fy / (0.85 * fc * b);
                //  Neutral Axis, in.
                double c = a / beta1;
                double ecu = 0.003;     //  Maximum Concrete Compressive Strain
                double epsilonTU = (dc - c) / c * ecu;
                double fs = fy;
                double epsilonYU = fy / Es;
                if (epsilonTU < epsilonYU)
                {
                    // When the steel has not yielded, c is the positive root of 0.85·fc·b·beta1·c²
                    // + Es·As·ecu·c − Es·As·ecu·dc = 0. This line builds the discriminant B² −
                    // 4AC.
                    c = (Es * As * ecu) * (Es * As * ecu) - 4 * (0.85 * fc * b * beta1) * (-Es * As * ecu * dc);
                    // A discriminant that is zero or negative is clamped to 0 so that System.Math.Sqrt
                    // never receives a negative value.
                    if (c > 0)
                    {
                        c = System.Math.Sqrt(c);
                    }
                    else
                    {
                        c = 0;
                    }
                    // This finishes (−B + √disc) / 2A, with 2A = 1.7·fc·b·beta1.
                    c = c - (Es * As * ecu);
                    c = c / (1.7 * fc * b * beta1);
                    epsilonTU = (dc - c) / c * ecu;
                    // With the recomputed neutral axis the steel stress is elastic, Es times
                    // strain, and stays below fy.
                    fs = epsilonTU * Es;
                }
                double phiMN;
                if (epsilonTU <= 0.002)
                {
                    phiMN = 0.75;
                }
                else if (epsilonTU >= 0.005)
                {
                    phiMN = 0.9;
                }
                else
                {
                    // This blends linearly between 0.75 at a strain of 0.002 and 0.9 at 0.005,
                    // because dc/c − 1 equals epsilonTU/0.003. For example, a strain of 0.0035
                    // gives dc/c = 2.167 and phi = 0.825.
                    phiMN = (0.65 + 0.15 * (dc / c - 1));
                }
                // The lever arm is dc − a/2, where a is the stress block depth found with fy.
                double d = dc - a / 2;
                //  Factored Moment Resistance, kip-ft
                return phiMN * As * fs * d / 12;
            }

            public static double FlexuralCapacity(double fy, double fc, double b, double h, double cc, double barDia, double As, double Es, out double tempPhi)
            {
                //  From BELNETEC LRFD
                //  Moment Capacity for Single Reinforced Cross Section
                //  As = Area of Longitudinal Reinforcement, in.^2
                //  fy = Steel Yield Strength, ksi
                //  dc = Distance from Extreme Compressive Face to Centroid of Tensile Reinforcement, in.
                //  b  = Width of Compression Flange, in.

                //  where, dc = h - cc,
                //  h   = Depth of Flexural Membor, in.
                //  cc  = Clear Cover, in.

                //  Calculate LHS
                double dc = h - cc - barDia / 2;
                // The out value is set before the early return so it is always assigned. When dc <
                // 0 it stays 0.9 while the result is 0.
                tempPhi = 0.9;
                //  Error, Reinforcement BARS are too large...
                if (dc < 0) return 0;
                //  Calculate Beta 1
                double beta1 = 0.85;
                // Beta1 drops by 0.05 per ksi above 4 ksi and has a floor of 0.65. For example, fc
                // = 6 gives 0.75.
                if (fc > 4)
                {
                    beta1 = 0.85 - (fc - 4) * 0.05;
                }
                beta1 = System.Math.Max(beta1, 0.65);
                //  Stress Block Height, in.
                double a = As * fy / (0.85 * fc * b);
                //  Neutral Axis, in.
                double c = a / beta1;
                double ecu = 0.003;     //  Maximum Concrete Compressive Strain
                double epsilonTU = (dc - c) / c * ecu;
                double fs = fy;
                double epsilonYU = fy / Es;
                if (epsilonTU < epsilonYU)
                {
                    // When the steel has not yielded, c is the positive root of the quadratic
                    // force balance. A discriminant that is not positive is clamped to 0 below.
                    c = (Es * As * ecu) * (Es * As * ecu) - 4 * (0.85 * fc * b * beta1) * (-Es * As * ecu * dc);
                    if (c > 0)
                    {
                        c = System.Math.Sqrt(c);
                    }
                    else
                    {
                        c = 0;
                    }
                    c = c - (Es * As * ecu);
                    c = c / (1.7 * fc * b * beta1);
                    epsilonTU = (dc - c) / c * ecu;
                    // With the recomputed neutral axis the steel stress is elastic, Es times
                    // strain.
                    fs = epsilonTU * Es;
                }
                double phiMN;
                if (epsilonTU <= 0.002)
                {
                    phiMN = 0.75;
                }
                else if (epsilonTU >= 0.005)
                {
                    phiMN = 0.9;
                }
                else
                {
                    // This blends linearly between 0.75 at a strain of 0.002 and 0.9 at 0.005,
                    // because dc/c − 1 equals epsilonTU/0.003. For example, a strain of 0.0035
                    // gives dc/c = 2.167 and phi = 0.825.
                    phiMN = (0.65 + 0.15 * (dc / c - 1));
                }
                double d = dc - a / 2;
                //  Factored Moment Resistance, kip-ft
                double retVal = phiMN * As * fs * d / 12;
                tempPhi = phiMN;
                return retVal;
            }

            public static double ShearCapacity(double Mu, double dv, double Nu, double Vu, double Es, double As, double h, double ag, double bv, double fc, double Ec, double Ac, bool nominal)
            {
                //  Create table from BELNETEC LRFD, BDS 6th Ed.
                //  Calculate beta based on SZ,e
                double[,] beta_table = {
            {6.36, 6.06, 5.56, 5.15, 4.41, 3.91, 3.26, 2.86, 2.58, 2.21, 1.96},
            {5.78, 5.78, 5.38, 4.89, 4.05, 3.52, 2.88, 2.50, 2.23, 1.88, 1.65},
            {5.34, 5.34, 5.27, 4.73, 3.82, 3.28, 2.64, 2.26, 2.01, 1.68, 1.46},
            {4.99, 4.99, 4.99, 4.61, 3.65, 3.09, 2.46, 2.09, 1.85, 1.52, 1.31},
            {4.46, 4.46, 4.46, 4.43, 3.39, 2.82, 2.19, 1.84, 1.60, 1.30, 1.10},
            {4.06, 4.06, 4.06, 4.06, 3.20, 2.62, 2.00, 1.66, 1.43, 1.14, 0.95},
            {3.50, 3.50, 3.50, 3.50, 2.92, 2.32, 1.72, 1.40, 1.18, 0.92, 0.75},
            {3.10, 3.10, 3.10, 3.10, 2.71, 2.11, 1.52, 1.21, 1.01, 0.76, 0.62}
            };

                //  Calculate theta based on SZ,e
                double[,] theta_table = {
            {25.4,25.5,25.9,26.4,27.7,28.9,30.9,32.4,33.7,35.6,37.2},
            {27.6,27.6,28.3,29.3,31.6,33.5,36.3,38.4,40.1,42.7,44.7},
            {29.5,29.5,29.7,31.1,34.1,36.5,39.9,42.4,44.4,47.4,49.7},
            {31.2,31.2,31.2,32.3,36.0,38.8,42.7,45.5,47.6,50.9,53.4},
            {34.1,34.1,34.1,34.2,38.9,42.3,46.9,50.1,52.6,56.3,59.0},
            {36.6,36.6,36.6,36.6,41.2,45.0,50.2,53.7,56.3,60.2,63.0},
            {40.8,40.8,40.8,40.8,44.5,49.2,55.1,58.9,61.8,65.8,68.6},
            {44.3,44.3,44.3,44.3,47.1,52.3,58.7,62.8,65.7,69.7,72.4}
            };

                //  Initialize variables
                double thetaOld = 0;
                double thetaDefault = 30;
                // This is the crack spacing parameter, with dv used as the spacing. For example,
                // dv = 30 and ag = 0.75 give SZe = 30. It is capped at 80, which is the last table
                // row.
                double SZe = dv * 1.38 / (ag + 0.63);
                SZe = (SZe > 80) ? 80 : SZe;
                double[] beta = new double[11];
                double[] theta = new double[11];
                // This is the fraction of SZe across its table band, from the previous row's value
                // to this row's. For example, SZe = 12 gives 0.4 and SZe = 30 gives 1.
                double SZm = 0;
                double[] SZ_edges = { 5, 10, 15, 20, 30, 40, 60, 80 };
                int SZ_index;
                double Es_ave;
                // Each band picks a table row. The rows split at 5, 10, 15, 20, 30, 40 and 60.
                if (SZe <= 5)
                {
                    SZ_index = 0;
                }
                else if (SZe <= 10)
                {
                    SZ_index = 1;
                }
                else if (SZe <= 15)
                {
                    SZ_index = 2;
                }
                else if (SZe <= 20)
                {
                    SZ_index = 3;
                }
                else if (SZe <= 30)
                {
                    SZ_index = 4;
                }
                else if (SZe <= 40)
                {
                    SZ_index = 5;
                }
                else if (SZe <= 60)
                {
                    SZ_index = 6;
                }
                else
                {
                    SZ_index = 7;
                }
                if (SZ_index > 0)
                {
                    SZm = (SZe - SZ_edges[SZ_index - 1]) / (SZ_edges[SZ_index] - SZ_edges[SZ_index - 1]);
                }

                for (int i = 0; i < 11; i++)
                {
                    // The first and last rows are used directly, with no interpolation.
                    if (SZ_index == 0 || SZ_index == 7)
                    {
                        beta[i] = beta_table[SZ_index, i];
                        theta[i] = theta_table[SZ_index, i];
                    }
                    else
                    {
                        // This interpolates linearly from the previous row toward this one,
                        // weighted by SZm.
                        beta[i] = (beta_table[SZ_index, i] - beta_table[SZ_index - 1, i]) * SZm + beta_table[SZ_index - 1, i];
                        theta[i] = (theta_table[SZ_index, i] - theta_table[SZ_index - 1, i]) * SZm + theta_table[SZ_index - 1, i];
                    }
                }

                //  Initialize iterative solution
                Es_ave = 0;
                int counter = 0;

                // This is a fixed-point iteration on theta, starting at 30 degrees. thetaOld = 0
                // forces at least one pass. The loop stops once successive angles differ by less
                // than about 0.03 degrees.
                while (System.Math.Pow(thetaOld - thetaDefault, 2) > 0.001)
                {
                    //  Check iteration count
                    if (counter++ > 1000) { thetaDefault = 0.5 * (thetaDefault + thetaOld); counter = 0; }
                    thetaOld = thetaDefault;

                    //  Calculate Avg Strain
                    Es_ave = System.Math.Abs(Mu * 12) / dv + 0.5 * Nu + 0.5 * System.Math.Abs(Vu) * (1 / System.Math.Tan(thetaDefault * (2 * System.Math.PI / 360)));
                    Es_ave = Es_ave / (Es * As);
                    // A negative strain is recomputed with the concrete area included in the
                    // stiffness, which gives a much smaller compressive strain.
                    if (Es_ave < 0)
                    {
                        Es_ave = System.Math.Abs(Mu * 12) / dv + 0.5 * Nu + 0.5 * System.Math.Abs(Vu) * (1 / System.Math.Tan(thetaDefault * (2 * System.Math.PI / 360)));
                        Es_ave = Es_ave / (2 * (Ec * Ac + Es * As));
                    }

                    //  Calc theta for next iteration
                    if (Es_ave * 1000 <= -0.2)
                    {
                        thetaDefault = theta[0];
                    }
                    else if (Es_ave * 1000 <= -0.1)
                    {
                        thetaDefault = theta[0] + (theta[1] - theta[0]) * (Es_ave * 1000 + 0.2) / (0.1);
                    }
                    else if (Es_ave * 1000 <= -0.05)
                    {
                        thetaDefault = theta[1] + (theta[2] - theta[1]) * (Es_ave * 1000 + 0.1) / (0.05);
                    }
                    else if (Es_ave * 1000 <= 0)
                    {
                        thetaDefault = theta[2] + (theta[3] - theta[2]) * (Es_ave * 1000 + 0.05) / (0.05);
                    }
                    else if (Es_ave * 1000 <= 0.125)
                    {
                        thetaDefault = theta[3] + (theta[4] - theta[3]) * (Es_ave * 1000 - 0) / (0.125);
                    }
                    else if (Es_ave * 1000 <= 0.25)
                    {
                        thetaDefault = theta[4] + (theta[5] - theta[4]) * (Es_ave * 1000 - 0.125) / (0.125);
                    }
                    else if (Es_ave * 1000 <= 0.5)
                    {
                        thetaDefault = theta[5] + (theta[6] - theta[5]) * (Es_ave * 1000 - 0.25) / (0.25);
                    }
                    else if (Es_ave * 1000 <= 0.75)
                    {
                        thetaDefault = theta[6] + (theta[7] - theta[6]) * (Es_ave * 1000 - 0.5) / (0.25);
                    }
                    else if (Es_ave * 1000 <= 1.0)
                    {
                        thetaDefault = theta[7] + (theta[8] - theta[7]) * (Es_ave * 1000 - 0.75) / (0.25);
                    }
                    else if (Es_ave * 1000 <= 1.5)
                    {
                        thetaDefault = theta[8] + (theta[9] - theta[8]) * (Es_ave * 1000 - 1.0) / (0.5);
                    }
                    else if (Es_ave * 1000 <= 2.0)
                    {
                        thetaDefault = theta[9] + (theta[10] - theta[9]) * (Es_ave * 1000 - 1.50) / (0.5);
                    }
                    else
                    {
                        thetaDefault = theta[10];
                    }
                }

                //  Given theta, get beta
                double betaDefault;
                // Beta uses the strain from the last pass of the loop, the one that produced the
                // converged theta. It uses the same breakpoints as theta.
                if (Es_ave * 1000 <= -0.2)
                {
                    betaDefault = beta[0];
                }
                else if (Es_ave * 1000 <= -0.1)
                {
                    betaDefault = beta[0] + (beta[1] - beta[0]) * (Es_ave * 1000 + 0.2) / (0.1);
                }
                else if (Es_ave * 1000 <= -0.05)
                {
                    betaDefault = beta[1] + (beta[2] - beta[1]) * (Es_ave * 1000 + 0.1) / (0.05);
                }
                else if (Es_ave * 1000 <= 0)
                {
                    betaDefault = beta[2] + (beta[3] - beta[2]) * (Es_ave * 1000 + 0.05) / (0.05);
                }
                else if (Es_ave * 1000 <= 0.125)
                {
                    betaDefault = beta[3] + (beta[4] - beta[3]) * (Es_ave * 1000 - 0) / (0.125);
                }
                else if (Es_ave * 1000 <= 0.25)
                {
                    betaDefault = beta[4] + (beta[5] - beta[4]) * (Es_ave * 1000 - 0.125) / (0.125);
                }
                else if (Es_ave * 1000 <= 0.50)
                {
                    betaDefault = beta[5] + (beta[6] - beta[5]) * (Es_ave * 1000 - 0.25) / (0.25);
                }
                else if (Es_ave * 1000 <= 0.75)
                {
                    betaDefault = beta[6] + (beta[7] - beta[6]) * (Es_ave * 1000 - 0.50) / (0.25);
                }
                else if (Es_ave * 1000 <= 1.0)
                {
                    betaDefault = beta[7] + (beta[8] - beta[7]) * (Es_ave * 1000 - 0.75) / (0.25);
                }
                else if (Es_ave * 1000 <= 1.50)
                {
                    betaDefault = beta[8] + (beta[9] - beta[8]) * (Es_ave * 1000 - 1.0) / (0.5);
                }
                else if (Es_ave * 1000 <= 2.00)
                {
                    betaDefault = beta[9] + (beta[10] - beta[9]) * (Es_ave * 1000 - 1.50) / (0.5);
                }
                else
                {
                    betaDefault = beta[10];
                }

                // The factored result uses phi 0.9, and nominal uses 1.
                double phi = 0.9;
                if (nominal) phi = 1;
                // 0.0316·beta·√fc gives the concrete shear stress in ksi when fc is in ksi.
                // Multiplying by bv·dv gives kips. The result is never negative.
                return DoubleExtensionMethods.Max(phi * 0.0316 * betaDefault * System.Math.Sqrt(fc) * bv * dv, 0);
            }

            /// <summary>
            /// Bearing Capacity of Concrete due Two Way Shear over Critical Perimeter bo (sq-in)
            /// </summary>
            /// <param name="BetaC">Ratio of Longer Side to Shorter Side of Support or Load (in.)</param>
            /// <param name="fc">Concrete Comp Strength (ksi)</param>
            /// <param name="bo">Critical Perimeter of the Web-Bearing Area (in.)</param>
            /// <param name="dv">Effective Shear Depth (in.)</param>
            /// <param name="nominal">Nominal = True, Factored is False</param>
            /// <returns>Factored = 0.9 * Vn; Nominal = Vn; Units of kips</returns>
            public static double TwoWayShearCapacity(double BetaC, double fc, double bo, double dv, bool nominal)
            {
                // Pc is the nominal two-way punching resistance in kips.
                double Pc = DesignCodes.BELNETEC_LRFD_6th.eq_5_13_3_6_3d1(BetaC, fc, bo, dv);
                // The factored value uses phi 0.9, and nominal returns Pc unchanged.
                double phi = 0.9;
                if (nominal) phi = 1;
                return phi * Pc;
            }

            /// <summary>
            /// Bearing Capacity of Concrete in Stress [BELNETEC LRFD - Section 5.7.5]
            /// </summary>
            /// <param name="A2">Area 2 (larger) [硬]</param>
            /// <param name="A1">Area 1 (smaller) [硬]</param>
            /// <param name="fc">Concrete Compressive Strength [ksi]</param>
            /// <param name="uniform">True = Uniform Bearing on Area A1</param>
            /// <param name="nominal">True = Nominal; False = Factored</param>
            /// <returns>Bearing Capacity of Concrete [kips]</returns>
            public static double BearingCapacity_Factored(double A2, double A1, double fc, bool uniform, bool nominal)
            {
                double m;
                // The modification factor m comes from a different equation depending on whether
                // bearing on A1 is uniform.
                if (uniform)
                {
                    // The modification factor m for uniform bearing comes from the area ratio
                    // A2/A1.
                    m = DesignCodes.BELNETEC_LRFD_6th.eq_5_7_5d3(A2, A1);
                }
                else
                {
                    m = DesignCodes.BELNETEC_LRFD_6th.eq_5_7_5d4(A2, A1);
                }

                // This is the nominal bearing resistance in kips before phi is applied.
                double retVal = DesignCodes.BELNETEC_LRFD_6th.eq_5_7_5d2(fc, A1, m);
                // Bearing uses phi 0.7 unless the nominal value is requested.
                double phi = 0.7;
                if (nominal)
                {
                    phi = 1;
                }

                return phi * retVal;
            }

            /// <summary>
            /// Bearing Capacity of Concrete in Stress [BELNETEC LRFD - Section 5.7.5]
            /// </summary>
            /// <param name="A2">Area 2 (larger) [硬]</param>
            /// <param name="A1">Area 1 (smaller) [硬]</param>
            /// <param name="fc">Concrete Compressive Strength [ksi]</param>
            /// <param name="uniform">True = Uniform Bearing on Area A1</param>
            /// <returns>Bearing Capacity of Concrete [kips]</returns>
            public static double BearingCapacity_Nominal(double A2, double A1, double fc, bool uniform = true)
            {
                double m;
                // The choice of m follows the same uniform or non-uniform rule as the factored
                // overload, but no phi is applied here.
                if (uniform)
                {
                    m = DesignCodes.BELNETEC_LRFD_6th.eq_5_7_5d3(A2, A1);
                }
                else
                {
                    m = DesignCodes.BELNETEC_LRFD_6th.eq_5_7_5d4(A2, A1);
                }

                return DesignCodes.BELNETEC_LRFD_6th.eq_5_7_5d2(fc, A1, m);
            }
        }
    }
}
