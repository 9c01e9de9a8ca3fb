using System;

namespace Renledex.DesignCodes
{
    using Math = System.Math;
    /// <summary>
    /// Static holder for CSA S6-06 clause and table formulas. Units follow each method's parameter
    /// notes.
    /// </summary>
    public class CHBDC_CSA_S6_06
    {
        #region Public Enums

        public enum ConcreteTypes
        {
            NormalDensity,
            SemiLowDensity,
            LowDensity,
        }

        public enum ExposureTypes
        {
            Aggressive,
            Other,
            UserDefined,
        }

        public enum FabricationTypesBoxSection
        {
            Precast,
            CIP,
        }

        public enum InstallationTypesBoxSection
        {
            B1, //Arch. Span (Table 7.13)
            B2, //Arch. Span (Table 7.13)
            UserDefined
        }

        #endregion

        #region All Clauses

        /// <summary>
        /// Private, so the class is only used through its static members.
        /// </summary>
        private CHBDC_CSA_S6_06()
        {
        }

        /// <summary>
        /// Table 3.4 - Number of Lanes (p106).
        /// Note that this function uses the width of the culvert (W_c). This height can be taken as
        /// the edge-to- edge box dimension or pipe outside diameter, in meters. The different culvert
        /// types per the LPILE/WisDOT structural design methodology do not define the width of the
        /// cross section for the resulting load effect calculations. Given this engineering
        /// uncertainty the width of the box can be used to get a reasonably rational solution.
        /// </summary>
        /// <param name="W_c">Width of the culvert (ft)</param>
        public static int Table_3_4(double W_c)
        {
            int iNumLanes;
            // Each lane band above 6 is 3.5 wide. For example, W_c = 12 gives 3 lanes. Widths
            // above 27.5 are capped at 8 lanes.
            if (W_c <= 6)
                iNumLanes = 1;
            else if (W_c <= 10)
                iNumLanes = 2;
            else if (W_c <= 13.5)
                iNumLanes = 3;
            else if (W_c <= 17)
                iNumLanes = 4;
            else if (W_c <= 20.5)
                iNumLanes = 5;
            else if (W_c <= 24)
                iNumLanes = 6;
            else if (W_c <= 27.5)
                iNumLanes = 7;
            else
                iNumLanes = 8;

            return iNumLanes;
        }

        /// <summary>
        /// Multiple Presence Factors
        /// Table 3.5 - Multiple Presence Factor (p109).
        /// </summary>
        /// <param name="iNumLanes">Number of lanes.</param>
        public static double Table_3_5(int iNumLanes)
        {
            double M;
            // Six or more lanes, and any count below 1, fall to 0.55. Chained with Table_3_4, W_c
            // = 12 gives 3 lanes and M = 0.8.
            switch (iNumLanes)
            {
                case 1:
                    M = 1.0;
                    break;

                case 2:
                    M = 0.9;
                    break;

                case 3:
                    M = 0.8;
                    break;

                case 4:
                    M = 0.7;
                    break;

                case 5:
                    M = 0.6;
                    break;

                default:
                    M = 0.55;
                    break;
            }
            return M;
        }

        /// <summary>
        /// Load Reduction Factors
        /// Table 3.8 (p120).
        /// Compaction Effects for fills only
        /// </summary>
        /// <param name="iNumAxles">number of AXLES per lane.</param>
        /// <param name="D_e"> De is the maximum depth of fill, expressed in metres, to the
        /// top of the pipe (embankment installation conditions)</param>
        public static double Clause_3_8_4_5_2(int iNumAxles, double D_e)
        {
            // Three or more axles, and zero or negative counts, use 0.25.
            double p_base;
            switch (iNumAxles)
            {
                case 1:
                    p_base = 0.4;
                    break;

                case 2:
                    p_base = 0.3;
                    break;

                default:
                    p_base = 0.25;
                    break;
            }

            // The factor falls linearly with fill depth and is floored at 0.1. For example, 2
            // axles with D_e = 1 gives (1 - 0.5) * 0.3 = 0.15. A single axle reaches the floor at
            // D_e = 1.5. The floor also covers D_e above 2, where the linear term turns negative.
            double p = Math.Max((1 - 0.5 * D_e) * p_base, 0.1);
            return p;
        }

        /// <summary>
        /// Table 7-13 — Trench factors λv and λh for box culverts (p585)
        /// </summary>
        /// <param name="eInstallType">Installation type B1, B2 or User defined</param>
        /// <param name="lambda_v">Trench factor, vertical stress (vertical arching factors)</param>
        /// <param name="lambda_h_min">lambda_h_min, Trench factor, Horizontal stress (horizontal arching factors)</param>
        /// <param name="lambda_h_max">lambda_h_max, Trench factor, Horizontal stress (horizontal arching factors)</param>
        public static void Table_7_13(CHBDC_CSA_S6_06.InstallationTypesBoxSection eInstallType,
                                out double lambda_v, out double lambda_h_min, out double lambda_h_max)
        {
            switch (eInstallType)
            {
                case CHBDC_CSA_S6_06.InstallationTypesBoxSection.B1:
                    lambda_v = 1.2;
                    lambda_h_min = 0.3;
                    lambda_h_max = 0.5;
                    break;

                case CHBDC_CSA_S6_06.InstallationTypesBoxSection.B2:
                    lambda_v = 1.35;
                    lambda_h_min = 0.25;
                    lambda_h_max = 0.5;
                    break;

                // UserDefined and unlisted values return the B1 factors. B2 differs only in a
                // higher lambda_v and a lower lambda_h_min.
                case CHBDC_CSA_S6_06.InstallationTypesBoxSection.UserDefined:
                    lambda_v = 1.2;
                    lambda_h_min = 0.3;
                    lambda_h_max = 0.5;
                    break;

                default:
                    lambda_v = 1.2;
                    lambda_h_min = 0.3;
                    lambda_h_max = 0.5;
                    break;
            }
        }

        /// <summary>
        /// Clause 7.8.5.3 — Earth pressures on box culverts
        /// </summary>
        /// <param name="H">Fill thickness (mm)</param>
        /// <param name="L_vo">Distance from centerline of vertical member to centerline of opposite vertical member (mm)</param>
        /// <param name="p_t"> Arching factor (kPa/m), top </param>
        /// <param name="p_b">Arching factor (kPa/m), bottom </param>
        public static void Clause_7_8_5_3_3(double H, double L_vo, out double p_t, out double p_b)
        {
            // L_vo is divided by 1000 before being added to H. For example, H = 2 and L_vo = 3000
            // give p_b = 10.2 / 5 = 2.04.
            p_b = 10.2 / (((L_vo / 1000.0) + H));
            // p_t is capped at 38.3, which applies once H drops below about 0.266. When H is zero
            // or negative, p_t takes p_b to avoid dividing by zero.
            if (H > 0)
                p_t = Math.Min(10.2 / H, 38.3);
            else
                p_t = p_b;
        }

        /// <summary>
        /// Clause 7.8.11.1 — Buried rigid pipe design criteria
        /// minimum culvert thickness
        /// </summary>
        /// <param name="b">Hand houlder (mm)</param>
        /// <param name="h">Haunch height (mm)</param>
        public static double Clause_7_8_11_1(double b, double h)
        {
            // For example, b = 1000 and h = 200 give 0.002 * 1000 * 200 = 400.
            double B_b_req = 0.002 * b * h;
            return B_b_req;
        }

        /// <summary>
        /// Table 7-18 – Curing parameters for box culverts (p594)
        /// </summary>
        /// <param name="eFabricatonType">Precast, CIP</param>
        /// <param name="rMinFillDepth">min fill depth above top slab (m)</param>
        /// <param name="rLength">box culvert wall length along the centerline (m)</param>
        /// <param name="rMinAreaInsideFace">Min. area of distribution reinforcement per metre inside cage (mm)</param>
        /// <param name="rMinAreaOutsideFace">Min. area of distribution reinforcement per metre outside cage (mm)</param>
        /// <param name="rMaxSpacing">Max. spacing of distribution reinforcement (mm)</param>
        public static void Table_7_18(CHBDC_CSA_S6_06.FabricationTypesBoxSection eFabricatonType, double rMinFillDepth, double rLength,
                        out double rMinAreaInsideFace, out double rMinAreaOutsideFace, out double rMaxSpacing)
        {
            // Maximum spacing is 250 for every fabrication type.
            rMaxSpacing = 250;
            // The areas depend only on fabrication type and, for precast, on length. Precast under
            // 6 gets 300 per face, otherwise 500. CIP gets 500, and other values get 300. Fill
            // depth yields the same value in every branch.
            switch (eFabricatonType)
            {
                case FabricationTypesBoxSection.Precast:
                    if (rLength < 6)
                    {
                        if (rMinFillDepth < 0.6)
                        {
                            rMinAreaInsideFace = 300;
                            rMinAreaOutsideFace = 300;
                        }
                        else
                        {
                            rMinAreaInsideFace = 300;
                            rMinAreaOutsideFace = 300;
                        }
                    }
                    else
                    {
                        if (rMinFillDepth < 0.6)
                        {
                            rMinAreaInsideFace = 500;
                            rMinAreaOutsideFace = 500;
                        }
                        else
                        {
                            rMinAreaInsideFace = 500;
                            rMinAreaOutsideFace = 500;
                        }
                    }
                    break;

                case FabricationTypesBoxSection.CIP:
                    if (rMinFillDepth < 0.6)
                    {
                        rMinAreaInsideFace = 500;
                        rMinAreaOutsideFace = 500;
                    }
                    else
                    {
                        rMinAreaInsideFace = 500;
                        rMinAreaOutsideFace = 500;
                    }
                    break;

                default:
                    if (rMinFillDepth < 0.6)
                    {
                        rMinAreaInsideFace = 300;
                        rMinAreaOutsideFace = 300;
                    }
                    else
                    {
                        rMinAreaInsideFace = 300;
                        rMinAreaOutsideFace = 300;
                    }
                    break;
            }
        }

        /// <summary>
        /// Clause 8.4.1.7 — Structural concrete
        /// Simple version for calulating the modulas of elasticity of concrete.
        /// </summary>
        /// <param name="f_prime_c">Compressive strength of concrete (MPa)</param>
        /// <param name="gamma_c">Density of concrete (kg/m3)</param>
        public static double Clause_8_4_1_7(double f_prime_c, double gamma_c)
        {
            // Cl 8.4.1.7
            double E_c = (3000 * Math.Sqrt(f_prime_c) + 6900) * Math.Pow(gamma_c / 2300, 1.5);
            // The density term (gamma_c / 2300)^1.5 equals 1 at 2300 kg/m3.
            return E_c;
        }

        /// <summary>
        /// Clause 8.4.1.8.1 — Structural concrete
        /// Simple form of the modulus of rupture. i.e. f_r = 0.9 lamda sqrt(f_prime_c). Assumed that the
        /// value f_prime_c is less than 80 MPa.
        /// </summary>
        /// <param name="f_prime_c">Compressive strength of concrete (MPa)</param>
        /// <param name="eConcType">Normal Density, Semi Log Density or Low Density</param>
        public static double Clause_8_4_1_8_1(double f_prime_c, CHBDC_CSA_S6_06.ConcreteTypes eConcType)
        {
            //Cl 8.4.1.8.1
            double f_prime_c_;
            if (Math.Sqrt(f_prime_c) > 8)
                f_prime_c_ = 64;
            else
                f_prime_c_ = f_prime_c;

            double f_r;
            // For example, f'c = 35 gives NormalDensity f_r = 0.4 * 5.916 = 2.37 MPa.
            switch (eConcType)
            {
                case CHBDC_CSA_S6_06.ConcreteTypes.NormalDensity:
                    f_r = 0.4 * Math.Sqrt(f_prime_c);
                    break;

                case CHBDC_CSA_S6_06.ConcreteTypes.SemiLowDensity:
                    f_r = 0.34 * Math.Sqrt(f_prime_c);
                    break;

                case CHBDC_CSA_S6_06.ConcreteTypes.LowDensity:
                    f_r = 0.3 * Math.Sqrt(f_prime_c);
                    break;

                // An unlisted concrete type yields zero rupture strength.
                default:
                    f_r = 0;
                    break;
            }

            return f_r;
        }

        /// <summary>
        /// Clause 8.9.1.3 — Crack control reinforcement
        /// </summary>
        /// <param name="f_cr">tensile strength of concrete (8.4.1.8.1) (MPa)</param>
        /// <param name="b_v">width of concrete section (mm), for box culvert = t_v_top or t_v_bot</param>
        /// <param name="s">parallel or perpendicular to traffic special spacing (mm)</param>
        /// <param name="f_y">yield strength of crack control reinforcement (MPa)</param>
        public static double Clause_8_9_1_3(double f_cr, double b_v, double s, double f_y)
        {
            // For example, f_cr = 2.37, b_v = 300, s = 1000 and f_y = 400 give 0.15 * 2.37 * 750 =
            // 267 mm^2.
            double A_cr = 0.15 * f_cr * (b_v * s / f_y);
            return A_cr;
        }

        /// <summary>
        /// Clause 8.9.3.4 — Shear strength
        /// This is Eq. 8.31, as simplified in Eq. 8.32
        /// [no voids, fill over precast produces a random crack]
        /// </summary>
        ///     /// <param name="f_cr">tensile strength of concrete</param>
        ///     /// <param name="phi_c">resistance factor, for concrete</param>
        public static double Clause_8_9_3_4(double beta, double phi_c, double f_cr)
        {
            // Tensile strength is capped at 3.2 MPa. For example, beta = 0.18, phi_c = 0.75 and
            // f_cr = 2.37 give V_c = 2.5 * 0.18 * 0.75 * 2.37 = 0.80.
            double f_cr_max = Math.Min(f_cr, 3.2);
            double V_c = 2.5 * beta * phi_c * f_cr_max;
            return V_c;
        }

        /// <summary>
        /// Clause 8.9.3.5 Shear Strength  (CSA A23.3 simple solution)
        /// [Eq. 8.33] (assume vertical stirrups)
        /// </summary>
        /// <param name="phi_s">resisitance factor, reinforcing steel</param>
        /// <param name="f_y">Yield strength of crack control reinforcement (MPa)</param>
        /// <param name="A_v">Area of steel shear reinforcement within a distance (mm^2) </param>
        /// <param name="d_v">Effective shear depth (mm)</param>
        /// <param name="theta">Angle of inclination of diagonal compressive stresses that have been determined in accordance with 8.9.3.7 (degrees)</param>
        /// <param name="s">Spacing of transverse reinforcement measured in a direction parallel to the longitudnal reinforcement (mm)</param>
        public static double Clause_8_9_3_5(double phi_s, double f_y, double A_v, double d_v, double theta, double s)
        {
            double V_s = phi_s * f_y * A_v * d_v / (Math.Tan(theta) * s);
            return V_s;
        }

        /// <summary>
        /// Clause 8.9.3.6 Shear Strength
        /// </summary>
        /// <param name="s_z">Crack spacing parameter (mm)</param>
        public static double Clause_8_9_3_6(double s_z)
        {
            // With s_xe fixed at 20, the factor 35 / (15 + 20) equals 1, so s_ze always equals
            // s_z.
            double s_xe = 20;
            double s_ze = 35 * s_z / (15.0 + s_xe);
            return s_ze;
        }

        /// <summary>
        /// Clause 8.9.3.7 Shear Strength
        /// </summary>
        /// <param name="e_x">Longitudinal strain at mid - depth</param>
        /// <param name="s_ze">Crack spacing parameter (mm)</param>
        /// <param name="beta">Angle of inclination of diagonal compressive stresses</param>
        /// <param name="theta">Angle of inclination of diagonal compressive stresses, used to determine the shear resistance provided by steel shear reinforcement (degrees)</param>
        public static void Clause_8_9_3_7(double e_x, double s_ze, out double beta, out double theta)
        {
            //Eq. 8.35
            beta = (0.4 / (1 + 1500 * e_x)) * (1300 / (1000 + s_ze));

            //Eq. 8.36
            theta = (29 + 7000 * (e_x)) * (0.88 + s_ze / 2500.0);
        }

        /// <summary>
        /// Clause 8.9.3.8 Shear Strength
        /// </summary>
        /// <param name="M_f">Unfactored moment acting at the section, taken as positive value (N・mm)</param>
        /// <param name="d_v">The effective shear depth (mm)</param>
        /// <param name="V_f">Unfactored shear, tensile positive value (N)</param>
        /// <param name="N_f">Unfactored axial force, taken as positive if tensile and negative if compressive (N)</param>
        /// <param name="E_s">Modulus of elasticity of reinforcement (MPa)</param>
        /// <param name="A_s">A_s = (As+Aps), but at least A_s = V_d Cot(θ)  - Area of non-prestressed tensile reinforcement </param>
        public static double Clause_8_9_3_8(double M_f, double d_v, double V_f, double N_f, double E_s, double A_s)
        {
            double e_x;
            // Moment and shear enter as magnitudes. With no tension steel (A_s zero or negative),
            // the strain is taken as zero instead of dividing by zero.
            if (A_s > 0)
                e_x = (Math.Abs(M_f) / d_v + Math.Abs(V_f) - 0.5 * N_f) / (2 * E_s * A_s);
            else
                e_x = 0;

            return e_x;
        }

        /// <summary>
        /// Clause 8.8.3 — Ultimate limit states
        /// </summary>
        /// <param name="f_prime_c">Compressive strength of concrete (MPa)</param>
        /// <param name="alpha_1"> Factors used to define the intensity of the rectangular compressive stress block</param>
        /// <param name="beta_1"> Factors used to define the intensity of the rectangular compressive stress block</param>
        public static void Clause_8_8_3(double f_prime_c, out double alpha_1, out double beta_1)
        {
            // Clause 8.8.3
            alpha_1 = Math.Max((0.85 - 0.0015 * f_prime_c), 0.67);
            // Both factors floor at 0.67, and each reaches it at f'c = 120 MPa. For example, f'c =
            // 35 gives alpha_1 = 0.7975 and beta_1 = 0.8825.
            beta_1 = Math.Max((0.97 - 0.0025 * f_prime_c), 0.67);
        }

        /// <summary>
        /// Must solve quadratic equation. (from spPipe)
        /// </summary>
        /// <param name="f_prime_c">Compressive strength of concrete (MPa)</param>
        /// <param name="alpha_1">Compressive stress block factor, bottom </param>
        /// <param name="beta_1"> compressive depth factor, bottom</param>
        /// <param name="phi_c">resistance factor, for concrete</param>
        /// <param name="phi_s">resistance factor, for reinforcing steel</param>
        /// <param name="f_y">Yield strength of crack control reinforcement (MPa)</param>
        /// <param name="M_u">Factored moment (N.mm) </param>
        /// <param name="N_u">Factored thrust force, positive value (N)</param>
        /// <param name="N_u_factor">Used in regular and 3-sided (-1), but not in Arch Crown (1) </param>
        /// <param name="b">Culvert slab width direction (mm)</param>
        /// <param name="t">Culvert slab height direction (mm)</param>
        /// <param name="d">depth of reinforcing steel (mm)</param>
        public static double PipeEquationAS(double f_prime_c, double alpha_1, double beta_1, double phi_c, double phi_s, double f_y,
                                    double M_u, double N_u, double N_u_factor, double b, double t, double d)
        {
            // a is the stress-block force per unit depth of compression zone.
            double a = alpha_1 * phi_c * b * f_prime_c;
            // This is the smaller root of the force and moment balance quadratic. If the radicand
            // is negative, the section cannot reach M_u and Math.Sqrt returns NaN. N_u_factor sets
            // the sign with which thrust enters.
            double A_s = (a * d - N_u_factor * N_u -
                        Math.Sqrt(a * (a * d * d - N_u_factor * N_u * (2 * d - t) - 2 * M_u))) / (phi_s * f_y);
            return A_s;
        }

        /// <summary>
        /// Table 8.6 - Calculation of εx(p643)
        /// </summary>
        /// <param name="eExposureType">Aggressive, Other or User Defined</param>
        public static double Table_8_6(CHBDC_CSA_S6_06.ExposureTypes eExposureType)
        {
            double epsilon_x;
            switch (eExposureType)
            {
                case CHBDC_CSA_S6_06.ExposureTypes.Aggressive:
                    epsilon_x = 0.25;
                    break;

                case CHBDC_CSA_S6_06.ExposureTypes.Other:
                    epsilon_x = 0.35;
                    break;

                // UserDefined and unlisted values return the Aggressive value of 0.25.
                case CHBDC_CSA_S6_06.ExposureTypes.UserDefined:
                    epsilon_x = 0.25;
                    break;

                default:
                    epsilon_x = 0.25;
                    break;
            }

            return epsilon_x;
        }

        /// <summary>
        /// Clause 8.12.3.2 — Reinforcement tension control (Table 8.8, Check with Company C.S.A. A23.3-04)
        /// </summary>
        /// <param name="d_b">Bar diameter of reinforcing steel (CSA A23.3 Table D.1)</param>
        /// <param name="A_s">Area of principal steel reinforcement (M_r) (mm^2)</param>
        /// <param name="A_ct">Area of concrete on the tensile side of flexural members at the section in question (mm^2)</param>
        /// <param name="f_s">Calculated stress in the flexural reinforcement, MPa</param>
        /// <param name="E_s">Modulus of elasticity of the reinforcement (MPa)</param>
        /// <param name="f_w">Elastic compressive strength of concrete 0.15 max (MPa)</param>
        public static double Clause_8_12_3_2(double d_b, double A_s, double A_ct, double f_s, double E_s, double f_w)
        {
            double s_a = 50 + 0.125 * (d_b / (A_s / A_ct));
            double tmp = (f_s / E_s) * (1 - (f_w / f_s) * (f_w / f_s));
            double w = 1.7 * s_a * tmp;
            // A negative stress term, which occurs when f_w exceeds f_s in magnitude, is reported
            // as zero crack width.
            if (tmp < 0)
                w = 0;
            return w;
        }

        /// <summary>
        /// Clause 8.14.6 — Minimum reinforcement (maximum spacing)
        /// </summary>
        /// <param name="f_c">Compressive strength of concrete (MPa)</param>
        /// <param name="d_v">Effective shear depth (mm)</param>
        /// <param name="b_v">Width of concrete section (mm)</param>
        /// <param name="V_f">Factored shear (N)</param>
        /// <param name="phi_c">resistance factor, for concrete</param>
        public static double Clause_8_14_6(double f_c, double d_v, double b_v, double V_f, double phi_c)
        {
            double max_max;
            // This is the shear threshold between the two spacing limits. For example, phi_c =
            // 0.75, f'c = 35, b_v = 1000 and d_v = 300 give 787500 N.
            double V_in = 0.1 * phi_c * f_c * b_v * d_v;
            // At or below the threshold, spacing is min(600, 0.75 d_v), which is 225 for d_v =
            // 300. Above it, spacing is min(300, 0.33 d_v), which is 99.
            if (V_f <= V_in)
                max_max = Math.Min(600, (0.75 * d_v));
            else
                max_max = Math.Min(300, (0.33 * d_v));

            return max_max;
        }


        /// <summary>
        ///Clause 8.15.2.2
        ///Determine distribution reinforcement requirements.
        /// <param name="f_y">Yield strength of reinforcing steel (MPa)</param>
        /// <param name="A_b">Area of individual reinforcing steel bars (mm^2) (CSA A23.3 Table D.1)</param>
        /// <param name="d_b">nominal diameter of reinforcing steel (mm) (CSA A23.3 Table D.1)</param>
        /// <param name="f_cr">Tensile strength of concrete (MPa)</param>
        /// <param name="d_cs">Depth to principal reinforcing reinforcing steel (mm)</param>
        ///<param name="bEpoxyCoated">Is Coated with Epoxy resin/other?</param>
        public static double Clause_8_15_2_2(double f_y, double A_b, double d_b, double f_cr, double d_cs, double n, bool bEpoxyCoated)
        {
            double A_m = A_b;
            // This is 12 inches expressed in mm, 304.8.
            double f_1m = 12 * 25.4;
            double C_m; 
            double beta_1m = 1.0;
            double beta_2m; 
            if (bEpoxyCoated)
                beta_2m = 1.2;
            else
                beta_2m = 1.0;
            double beta_3m; 
            // Bars under 25.2 mm take the 0.8 size factor. Epoxy coating raises beta_2m to 1.2.
            if (d_b < 25.2)
                beta_3m = 0.8;
            else
                beta_3m = 1.0;
            double d_c = (0.45 * (A_m * f_y)) / (10.5 * f_1m * n);
            // The effective cover is capped at 2.5 bar diameters.
            double d_cm = Math.Min(d_cs + d_c, 2.5 * d_b);
            // A near-zero cover would divide by zero, so C_m falls back to 300.
            if (d_cm < 0.0000001)
                C_m = 300;
            else
                C_m = 0.45 * beta_1m * beta_2m * beta_3m / d_cm * (f_y / f_cr) * A_b;
            return C_m;
        }

        /// <summary>
        /// Clause 8.15.2.3
        /// Minimum area of distribution reinforcement  
        ///  <param name="f_y">Yield strength of crack control reinforcement (MPa)</param>
        ///  <param name="d_b">Nominal diameter of reinforcing steel (mm) (CSA A23.3 Table D.1)</param>
        ///  <param name="f_cr">Tensile strength of concrete (MPa)</param>
        ///  <param name="bEpoxyCoated">Is Coated with Epoxy resin/other?</param>
        public static double Clause_8_15_2_3(double f_y, double d_b, double f_cr, bool bEpoxyCoated)
        {
            double A_min_m;
            double beta_1m = 1.0;
            double beta_2m;
            if (bEpoxyCoated)
                beta_2m = 1.2;
            else
                beta_2m = 1.0;
            double beta_3m; 
            if (d_b < 25.2)
                beta_3m = 0.8;
            else
                beta_3m = 1.0;
            // For example, f_y = 400, f_cr = 2.37 and an uncoated 15 mm bar give 0.18 * 0.8 *
            // 168.8 * 15 = 365.
            A_min_m = 0.18 * beta_1m * beta_2m * beta_3m* (f_y / f_cr) * d_b;
            return A_min_m;
        }


        /// <summary>
        ///Clause 8.15.7.2
        ///Minimum area of void-forming members
        /// </summary>
        /// /// <param name="f_y">Yield strength of reinforcing steel (MPa)</param>
        /// <param name="A_w">Area enclosed by the centerline of the wall perimeter (mm^2)</param>
        /// <param name="s_w">perimeter of the void form member as defined in clause 8.15.4, 
        /// excluding the portion along the top edge of the void, plus 1.5 (mm)</param>
        /// <param name="f_cr">Tensile strength of concrete (MPa)</param>
        public static double Clause_8_15_7_2(double A_w, double f_y, double s_w, double f_cr)
        {
            // The factor 1.3 is fixed, so the result depends only on f_y, s_w and f_cr.
            double lambda_hd = 1.3;
            double A_m = lambda_hd * f_y / (s_w * f_cr);

            return A_m;
        }

        /// <summary>
        /// Clause 8.18.7
        /// Effects of skewed loading on buried reinforced concrete culverts
        /// </summary>
        public static double Clause_8_18_7_Parallel(double S)
        {
            // Capped at 0.5, which applies for S of 1.21 and above. S = 0 gives infinity from the
            // division, and Math.Min returns the cap.
            double m = System.Math.Min(0.55 / System.Math.Sqrt(S), 0.5);
            return m;
        }

        /// <summary>
        /// Clause 8.18.7
        /// Effects of skewed loading on buried reinforced concrete culverts
        /// </summary>
        public static double Clause_8_18_7_Perpendicular(double S)
        {
            // Capped at 0.67, which applies once S exceeds about 3.21.
            double m = System.Math.Min(1.2 / System.Math.Sqrt(S), 0.67);
            return m;
        }

        #endregion
    }
}
