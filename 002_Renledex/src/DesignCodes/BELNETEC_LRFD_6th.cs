/*
 * Provides the design code's load factors, resistance factors and closed-form equations as static
 * methods named after clause, figure and table numbers, with no shared state. Load factors are
 * looked up through tab_3_4_1d1, which switches on the limit state to a per-state method. That
 * method maps the load type to a table column with tab_3_4_1d1_Column and returns one or two
 * factors. For permanent loads in the strength and extreme-event states, it passes the lookup on
 * to tab_3_4_1d2. The other methods are independent formulas and table lookups, several of which
 * interpolate through Math.Interpolation<double>.Linear and take angles in degrees.
 */
using System;

namespace Renledex.DesignCodes
{
    /// <summary>
    /// BELNETEC 6th edition code implementation.
    /// </summary>
    public static class BELNETEC_LRFD_6th
    {
        /// <summary>
        /// The limit-state switches match these members by name, and each of the 13 members has its
        /// own case in tab_3_4_1d1.
        /// </summary>
        public enum LimitState
        {
            StrengthI, StrengthII, StrengthIII, StrengthIV, StrengthV, ExtremeEventI, ExtremeEventII, ServiceI, ServiceII, ServiceIII, ServiceIV, FatigueI, FatigueII
        }

        /// <summary>
        /// The int overload of tab_3_4_1d1 casts its argument to this enum, so the integer codes
        /// follow declaration order from 0. For example, DC is 0, SH is 19 and LL is 20. Reordering
        /// or inserting members changes what existing integer callers get.
        /// </summary>
        public enum LoadType
        {
            DC, DD_alpha, DD_lambda, DD_drilled, DW, EH_active, EH_atRest, EH_aep, EV_os, EV_ret, EV_rigBur, EV_rigFra, EV_metCul, EV_plaCul, EV_other, ES, EL, PS, CR, SH, LL, IM, CE, BR, PL, LS, WA, WS, WL, FR, TU, TG, SE, EQ, BL, IC, CT, CV
        }

        /// <summary>
        /// When Z equals Z_2 the first branch is taken. For example, b_f 2, Z 4, Z_2 3 and d 1 take
        /// the second branch and give 0.5 * 6 + 1 = 4.
        /// </summary>
        public static double fig_3_11_6_3d1a(double b_f, double Z, double Z_2, double d)
        {
            if (Z <= Z_2) return b_f + Z;
            else return 0.5 * (b_f + Z) + d;
        }

        /// <summary>
        /// A D_1 of zero gives an infinite or NaN result under double division rather than an
        /// exception.
        /// </summary>
        public static double fig_3_11_6_3d1b(double P_v, double D_1)
        {
            return P_v / D_1;
        }

        /// <summary>
        /// Returns the same quotient as fig_3_11_6_3d1b.
        /// </summary>
        public static double fig_3_11_6_3d1c(double P_v, double D_1, double L, double Z)
        {
            return P_v / D_1;
        }

        public static double fig_3_11_6_3d1d(double P_v, double D_1)
        {
            return P_v / D_1;
        }

        /// <summary>
        /// Each returned array holds one or two factors, depending on the state and the column the
        /// load type falls in, so callers must handle both lengths. Some state and column pairs
        /// throw NotImplementedException instead of returning.
        /// </summary>
        public static double[] tab_3_4_1d1(LimitState state, LoadType type)
        {
            switch (state)
            {
                case LimitState.StrengthI:
                    return tab_3_4_1d1_StrengthI(type);
                case LimitState.StrengthII:
                    return tab_3_4_1d1_StrengthII(type);
                case LimitState.StrengthIII:
                    return tab_3_4_1d1_StrengthIII(type);
                case LimitState.StrengthIV:
                    return tab_3_4_1d1_StrengthIV(type);
                case LimitState.StrengthV:
                    return tab_3_4_1d1_StrengthV(type);
                case LimitState.ExtremeEventI:
                    return tab_3_4_1d1_ExtremeEventI(type);
                case LimitState.ExtremeEventII:
                    return tab_3_4_1d1_ExtremeEventII(type);
                case LimitState.ServiceI:
                    return tab_3_4_1d1_ServiceI(type);
                case LimitState.ServiceII:
                    return tab_3_4_1d1_ServiceII(type);
                case LimitState.ServiceIII:
                    return tab_3_4_1d1_ServiceIII(type);
                case LimitState.ServiceIV:
                    return tab_3_4_1d1_ServiceIV(type);
                case LimitState.FatigueI:
                    return tab_3_4_1d1_FatigueI(type);
                case LimitState.FatigueII:
                    return tab_3_4_1d1_FatigueII(type);
                default:
                    // This is reached only for a LimitState value outside the declared members,
                    // such as a cast integer.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Takes the load type as an integer in LoadType declaration order, so 20 means LL.
        /// </summary>
        public static double[] tab_3_4_1d1(LimitState state, int type)
        {
            switch (state)
            {
                case LimitState.StrengthI:
                    // The cast is unchecked. An integer that names no LoadType member reaches the
                    // default of tab_3_4_1d1_Column and throws NotImplementedException there.
                    return tab_3_4_1d1_StrengthI((LoadType)type);
                case LimitState.StrengthII:
                    return tab_3_4_1d1_StrengthII((LoadType)type);
                case LimitState.StrengthIII:
                    return tab_3_4_1d1_StrengthIII((LoadType)type);
                case LimitState.StrengthIV:
                    return tab_3_4_1d1_StrengthIV((LoadType)type);
                case LimitState.StrengthV:
                    return tab_3_4_1d1_StrengthV((LoadType)type);
                case LimitState.ExtremeEventI:
                    return tab_3_4_1d1_ExtremeEventI((LoadType)type);
                case LimitState.ExtremeEventII:
                    return tab_3_4_1d1_ExtremeEventII((LoadType)type);
                case LimitState.ServiceI:
                    return tab_3_4_1d1_ServiceI((LoadType)type);
                case LimitState.ServiceII:
                    return tab_3_4_1d1_ServiceII((LoadType)type);
                case LimitState.ServiceIII:
                    return tab_3_4_1d1_ServiceIII((LoadType)type);
                case LimitState.ServiceIV:
                    return tab_3_4_1d1_ServiceIV((LoadType)type);
                case LimitState.FatigueI:
                    return tab_3_4_1d1_FatigueI((LoadType)type);
                case LimitState.FatigueII:
                    return tab_3_4_1d1_FatigueII((LoadType)type);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only column 1, which holds LL, IM, CE, BR, PL and LS, gets a non-zero factor. Every
        /// other load type returns a single zero.
        /// </summary>
        private static double[] tab_3_4_1d1_FatigueII(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 1:
                    return new double[] { 0.75 };
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// This has the same shape as FatigueII, with 1.5 for the column-1 loads and a single zero
        /// for all others.
        /// </summary>
        private static double[] tab_3_4_1d1_FatigueI(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 1:
                    return new double[] { 1.5 };
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// Vehicular loads in column 1 get no case here and fall to the zero default, as do WL and
        /// TG. WS returns the pair { 0.7, 0 }, and SE in column 8 throws.
        /// </summary>
        private static double[] tab_3_4_1d1_ServiceIV(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    return new double[] { 1 };
                case 2:
                    return new double[] { 1 };
                case 3:
                    return new double[] { 0.7, 0 };
                case 5:
                    return new double[] { 1 };
                case 6:
                    return new double[] { 1.2, 1 };
                case 8:
                    throw new NotImplementedException();
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// Differs from ServiceII only in the column-1 factor, 0.8 here. WS and WL get the zero
        /// default.
        /// </summary>
        private static double[] tab_3_4_1d1_ServiceIII(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    return new double[] { 1 };
                case 1:
                    return new double[] { 0.8 };
                case 2:
                    return new double[] { 1 };
                case 5:
                    return new double[] { 1 };
                case 6:
                    return new double[] { 1.2, 1 };
                case 7:
                    throw new NotImplementedException();
                case 8:
                    throw new NotImplementedException();
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// Column 1 gets 1.3. TG and SE in columns 7 and 8 throw rather than return a factor.
        /// </summary>
        private static double[] tab_3_4_1d1_ServiceII(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    return new double[] { 1 };
                case 1:
                    return new double[] { 1.3 };
                case 2:
                    return new double[] { 1 };
                case 5:
                    return new double[] { 1 };
                case 6:
                    return new double[] { 1.2, 1 };
                case 7:
                    throw new NotImplementedException();
                case 8:
                    throw new NotImplementedException();
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// Of the service states, only this one gives factors to both WS in column 3 and WL in
        /// column 4. Column 0 returns a single 1 here instead of going through tab_3_4_1d2, so PS,
        /// CR and SH get 1 rather than the exception that tab_3_4_1d2 throws for them.
        /// </summary>
        private static double[] tab_3_4_1d1_ServiceI(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    return new double[] { 1 };
                case 1:
                    return new double[] { 1 };
                case 2:
                    return new double[] { 1 };
                case 3:
                    return new double[] { 0.3, 0 };
                case 4:
                    return new double[] { 1 };
                case 5:
                    return new double[] { 1 };
                case 6:
                    return new double[] { 1.2, 1 };
                case 7:
                    throw new NotImplementedException();
                case 8:
                    throw new NotImplementedException();
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// Permanent loads go through tab_3_4_1d2, vehicular loads get 0.50, and BL, IC, CT and CV
        /// in columns 10 to 13 each get 1. EQ in column 9 falls to the zero default.
        /// </summary>
        private static double[] tab_3_4_1d1_ExtremeEventII(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    // tab_3_4_1d2 has no case for PS, CR or SH, so those column-0 types throw here
                    // and in every other state method that delegates column 0.
                    return tab_3_4_1d2(LimitState.ExtremeEventII, type);
                case 1:
                    return new double[] { 0.50 };
                case 2:
                    return new double[] { 1 };
                case 5:
                    return new double[] { 1 };
                case 10:
                    return new double[] { 1 };
                case 11:
                    return new double[] { 1 };
                case 12:
                    return new double[] { 1 };
                case 13:
                    return new double[] { 1 };
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// EQ in column 9 gets 1 here, unlike in ExtremeEventII. Vehicular loads in column 1 throw,
        /// and columns 10 to 13 fall to zero.
        /// </summary>
        private static double[] tab_3_4_1d1_ExtremeEventI(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    return tab_3_4_1d2(LimitState.ExtremeEventI, type);
                case 1:
                    throw new NotImplementedException();
                case 2:
                    return new double[] { 1 };
                case 5:
                    return new double[] { 1 };
                case 9:
                    return new double[] { 1 };
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// WS gets the pair { 0.4, 0.0 }, and both WL and FR get 1.
        /// </summary>
        private static double[] tab_3_4_1d1_StrengthV(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    // The state passed here is StrengthI. tab_3_4_1d2 only changes its result for
                    // StrengthIV, so DC still comes back as { 1.25, 0.9 }.
                    return tab_3_4_1d2(LimitState.StrengthI, type);
                case 1:
                    return new double[] { 1.35 };
                case 2:
                    return new double[] { 1 };
                case 3:
                    return new double[] { 0.4, 0.0 };
                case 4:
                    return new double[] { 1 };
                case 5:
                    return new double[] { 1 };
                case 6:
                    return new double[] { 1.2, 0.5 };
                case 7:
                    throw new NotImplementedException();
                case 8:
                    throw new NotImplementedException();
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// Vehicular loads and TG and SE get no case and fall to zero, so this state never throws
        /// for columns 7 or 8. DC receives { 1.5, 0.9 } through tab_3_4_1d2, because StrengthIV is
        /// passed.
        /// </summary>
        private static double[] tab_3_4_1d1_StrengthIV(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    return tab_3_4_1d2(LimitState.StrengthIV, type);
                case 2:
                    return new double[] { 1 };
                case 5:
                    return new double[] { 1 };
                case 6:
                    return new double[] { 1.2, 0.5 };
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// Case order does not matter in the switch. WS in column 3 gets the pair { 1.4, 0.0 },
        /// while vehicular loads in column 1 fall to zero.
        /// </summary>
        private static double[] tab_3_4_1d1_StrengthIII(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    return tab_3_4_1d2(LimitState.StrengthIII, type);
                case 3:
                    return new double[] { 1.4, 0.0 };
                case 2:
                    return new double[] { 1 };
                case 5:
                    return new double[] { 1 };
                case 6:
                    return new double[] { 1.2, 0.5 };
                case 7:
                    throw new NotImplementedException();
                case 8:
                    throw new NotImplementedException();
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// This matches StrengthI except that column 1 gets 1.35 instead of 1.75.
        /// </summary>
        private static double[] tab_3_4_1d1_StrengthII(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    return tab_3_4_1d2(LimitState.StrengthII, type);
                case 1:
                    return new double[] { 1.35 };
                case 2:
                    return new double[] { 1.00 };
                case 5:
                    return new double[] { 1.00 };
                case 6:
                    return new double[] { 1.20, 0.50 };
                case 7:
                    throw new NotImplementedException();
                case 8:
                    throw new NotImplementedException();
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// TU in column 6 returns the pair { 1.2, 0.5 }, so the array length for a state depends on
        /// the load type, not only on the state.
        /// </summary>
        private static double[] tab_3_4_1d1_StrengthI(LoadType type)
        {
            var column = tab_3_4_1d1_Column(type);
            switch (column)
            {
                case 0:
                    return tab_3_4_1d2(LimitState.StrengthI, type);
                case 1:
                    return new double[] { 1.75 };
                case 2:
                    return new double[] { 1 };
                case 5:
                    return new double[] { 1 };
                case 6:
                    return new double[] { 1.2, 0.5 };
                case 7:
                    throw new NotImplementedException();
                case 8:
                    throw new NotImplementedException();
                default:
                    return new double[1] { 0 };
            }
        }

        /// <summary>
        /// Assigns each of the 38 LoadType members to one of 14 columns, 0 to 13. Columns 0 and 1
        /// group several types, and columns 2 to 13 each hold exactly one. The default is reached
        /// only for values outside the enum.
        /// </summary>
        private static int tab_3_4_1d1_Column(LoadType type)
        {
            switch (type)
            {
                //permanent
                case LoadType.DC:
                    return 0;

                case LoadType.DD_alpha:
                    return 0;

                case LoadType.DD_lambda:
                    return 0;

                case LoadType.DD_drilled:
                    return 0;

                case LoadType.DW:
                    return 0;

                case LoadType.EH_active:
                    return 0;

                case LoadType.EH_atRest:
                    return 0;

                case LoadType.EH_aep:
                    return 0;

                case LoadType.EV_metCul:
                    return 0;

                case LoadType.EV_os:
                    return 0;

                case LoadType.EV_plaCul:
                    return 0;

                case LoadType.EV_other:
                    return 0;

                case LoadType.EV_ret:
                    return 0;

                case LoadType.EV_rigBur:
                    return 0;

                case LoadType.EV_rigFra:
                    return 0;

                case LoadType.ES:
                    return 0;

                case LoadType.EL:
                    return 0;

                case LoadType.PS:
                    return 0;

                case LoadType.CR:
                    return 0;

                case LoadType.SH:
                    return 0;
                //vehicular
                case LoadType.LL:
                    return 1;

                case LoadType.IM:
                    return 1;

                case LoadType.CE:
                    return 1;

                case LoadType.BR:
                    return 1;

                case LoadType.PL:
                    return 1;

                case LoadType.LS:
                    return 1;
                //wind

                case LoadType.WA:
                    return 2;

                case LoadType.WS:
                    return 3;

                case LoadType.WL:
                    return 4;
                //misc

                case LoadType.FR:
                    return 5;

                case LoadType.TU:
                    return 6;

                case LoadType.TG:
                    return 7;

                case LoadType.SE:
                    return 8;
                //extreme

                case LoadType.EQ:
                    return 9;

                case LoadType.BL:
                    return 10;

                case LoadType.IC:
                    return 11;

                case LoadType.CT:
                    return 12;

                case LoadType.CV:
                    return 13;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns the permanent-load factors that the strength and extreme-event methods request
        /// for column 0. Most entries are pairs, but EH_aep, EV_os and EL return a single value.
        /// Any non-permanent type, and also PS, CR and SH, reaches the default and throws.
        /// </summary>
        public static double[] tab_3_4_1d2(LimitState state, LoadType type)
        {
            switch (type)
            {
                //permanent
                case LoadType.DC:
                    // DC is the only case that looks at the state. StrengthIV gives 1.5 and every
                    // other state gives 1.25, with 0.9 in both pairs.
                    if (state == LimitState.StrengthIV)
                        return new double[] { 1.5, 0.9 };
                    else
                        return new double[] { 1.25, 0.9 };

                case LoadType.DD_alpha:
                    return new double[] { 1.4, 0.25 };

                case LoadType.DD_lambda:
                    return new double[] { 1.05, 0.3 };

                case LoadType.DD_drilled:
                    return new double[] { 1.25, 0.35 };

                case LoadType.DW:
                    return new double[] { 1.5, 0.65 };

                case LoadType.EH_active:
                    return new double[] { 1.5, 0.9 };

                case LoadType.EH_atRest:
                    return new double[] { 1.35, 0.9 };

                case LoadType.EH_aep:
                    return new double[] { 1.35 };

                case LoadType.EV_os:
                    return new double[] { 1.0 };

                case LoadType.EV_ret:
                    return new double[] { 1.35, 1.0 };

                case LoadType.EV_rigBur:
                    return new double[] { 1.3, 0.9 };

                case LoadType.EV_rigFra:
                    return new double[] { 1.35, 0.9 };

                case LoadType.EV_metCul:
                    return new double[] { 1.5, 0.9 };

                case LoadType.EV_plaCul:
                    return new double[] { 1.3, 0.9 };

                case LoadType.EV_other:
                    return new double[] { 1.95, 0.9 };

                case LoadType.ES:
                    return new double[] { 1.5, 0.75 };

                case LoadType.EL:
                    return new double[] { 1.0 };

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// C5.7.3.1.1-1
        /// Determine strength contribution from reinforcing steel.
        /// </summary>
        /// <param name="A_ps">Area of prestressing steel in flexural tension zone.</param>
        /// <param name="f_ps">Stress in prestressing steel at nominal flexural resistance.</param>
        /// <param name="d_p">Distance from extreme compression face to centroid of prestressing tendons.</param>
        /// <param name="A_s">Area of non-prestressed steel in tension zone.</param>
        /// <param name="f_s">Tensile stress in non-prestressed steel.</param>
        /// <param name="d_s">Distance from extreme compression face to centroid of non-prestressed steel in tension zone.</param>
        /// <param name="Ap_s">Area of non-prestressed steel in compression zone.</param>
        /// <param name="fp_s">Stress in non-prestressed steel in compression zone.</param>
        /// <param name="dp_s">Distance from extreme compression face to centroid of non-prestressed steel in compression zone.</param>
        public static double eq_5_7_3_1_1d1(double A_ps, double f_ps, double d_p, double A_s, double f_s, double d_s,
            double Ap_s, double fp_s, double dp_s, double fp_c, double b, double b_w, double h_f)
        {
            //5.7.3.1.1
            double beta1 = 0.85 - (fp_c - 4.0) * 0.05;
            // beta1 falls by 0.05 per unit of fp_c above 4 and is then clamped to the range 0.65
            // to 0.85. For example, fp_c 6 gives 0.75, fp_c 3 gives 0.9 which is capped to 0.85,
            // and fp_c 9 gives 0.6 which is raised to 0.65.
            if (beta1 > 0.85)
                beta1 = 0.85;
            if (beta1 < 0.65)
                beta1 = 0.65;

            //5.7.3.1.1-2
            if (A_ps != 0)
                throw new NotImplementedException();
            // A value is returned only when both A_ps and Ap_s are exactly zero, so only the
            // non-prestressed tension steel enters the result below.
            if (Ap_s != 0)
                throw new NotImplementedException();

            // c is the depth that balances the steel force A_s * f_s against 0.85 * fp_c * beta1 *
            // b. An fp_c or b of zero divides by zero here.
            var c = A_s * f_s / (0.85 * fp_c * beta1 * b);

            // The moment arm is d_s minus half of beta1 * c. If that arm becomes negative, the
            // result is negative rather than clamped.
            return A_s * f_s * (d_s - beta1 * c / 2);
        }

        /// <summary>
        /// C5.7.5-2
        /// </summary>
        public static double eq_5_7_5d2(double fc, double A1, double m)
        {
            // A plain product. Any limit on m has to be applied by the caller, for example with
            // eq_5_7_5d3 or eq_5_7_5d4.
            return 0.85 * fc * A1 * m;
        }

        /// <summary>
        /// C5.7.5-3
        /// </summary>
        public static double eq_5_7_5d3(double A2, double A1)
        {
            // The area ratio is passed through the Sqrt and Min extensions with 2.0 as the bound.
            // An A1 of zero makes the ratio infinite or NaN before those calls.
            return (A2 / A1).Sqrt().Min(2.0);
        }

        /// <summary>
        /// C5.7.5-4
        /// </summary>
        public static double eq_5_7_5d4(double A2, double A1)
        {
            // Scales the square root of the ratio by 0.75 before applying the 1.5 bound, so the
            // bound applies to the scaled value.
            return (0.75 * (A2 / A1).Sqrt()).Min(1.5);
        }

        /// <summary>
        /// 5.10.8.1-4
        /// </summary>
        public static double eq_5_10_8d1(double b, double h, double fy)
        {
            // fy above 75 is replaced by 75, which caps the divisor in the ratio below.
            fy = fy > 75 ? 75 : fy;

            // For example, b 36, h 36 and fy 60 give 1.3 * 1296 / (2 * 72 * 60) = 1684.8 / 8640,
            // which is about 0.195 and lies within the clamp range.
            var ratio = 1.3 * b * h / (2 * (b + h) * fy);
            // Results are clamped to the range 0.11 to 0.6. For example, b 12, h 24 and fy 60 give
            // about 0.087, which is raised to 0.11.
            if (ratio < 0.11) return 0.11;
            if (ratio > 0.6) return 0.6;
            return ratio;
        }

        /// <summary>
        /// 5.13.3.6.3-1
        /// </summary>
        public static double eq_5_13_3_6_3d1(double BetaC, double fc, double bo, double dv)
        {
            // The first coefficient is 0.063 + 0.126 / BetaC. It equals the second coefficient,
            // 0.126, when BetaC is 2, and it is larger for BetaC below 2, for example 0.189 at
            // BetaC 1. The two products are passed to Min.
            return ((0.063 + 0.126 / BetaC) * fc.Sqrt() * bo * dv).Min(0.126 * fc.Sqrt() * bo * dv);
        }

        /// <summary>
        /// 10.6.3.1.1-1
        /// </summary>
        public static double eq_10_6_3_1_1d1(double phi_b, double q_n)
        {
            // A single product. phi_b comes in from the caller rather than from a table here.
            return phi_b * q_n;
        }

        /// <summary>
        /// 10.6.3.1.2a-1
        /// </summary>
        public static double eq_10_6_3_1_2ad1(double c, double N_cm, double gamma, double D_f, double N_qm, double C_wq, double B, double N_gammam, double C_wgamma)
        {
            //11.6.3.2 eqns 3, 4
            //q = [c*Nc*sc*ic + gamma*Df*Nq*sq*dq*iq + 0.5*gamma*B*Ngamma*sgamma*igamma]CwQ[CwGamma]
            return c * N_cm + gamma * D_f * N_qm * C_wq + 0.5 * gamma * B * N_gammam * C_wgamma;
        }

        /// <summary>
        /// This and the next two methods return plain products of the shape that eq_10_6_3_1_2ad1
        /// takes as N_cm, N_qm and N_gammam.
        /// </summary>
        public static double eq_10_6_3_1_2ad2(double N_c, double s_c, double i_c)
        {
            return N_c * s_c * i_c;
        }

        public static double eq_10_6_3_1_2ad3(double N_q, double s_q, double d_q, double i_q)
        {
            return N_q * s_q * d_q * i_q;
        }

        public static double eq_10_6_3_1_2ad4(double N_gamma, double s_gamma, double i_gamma)
        {
            return N_gamma * s_gamma * i_gamma;
        }

        /// <summary>
        /// A zero c, B, L or N_c makes the divisor zero, which gives an infinite or NaN result
        /// instead of an exception.
        /// </summary>
        public static double eq_10_6_3_1_2ad5(double n, double H, double c, double B, double L, double N_c)
        {
            //ic = 1 - nH/(cBLNc)
            return 1 - n * H / (c * B * L * N_c);
        }

        /// <summary>
        /// For example, i_q 0.8 and N_q 11 give 0.8 - 0.2 / 10 = 0.78. An N_q of exactly 1 divides
        /// by zero.
        /// </summary>
        public static double eq_10_6_3_1_2ad6(double i_q, double N_q)
        {
            //iq - (1-iq)/(Nq-1)
            return i_q - (1 - i_q) / (N_q - 1);
        }

        /// <summary>
        /// phi_f is in degrees and is converted to radians before Tan. At phi_f 0 the tangent is
        /// zero, so c * B * L / 0 is infinite when c * B * L is positive, H divided by it is 0, and
        /// the result is 1.
        /// </summary>
        public static double eq_10_6_3_1_2ad7(double n, double H, double V, double c, double B, double L, double phi_f)
        {
            //[1 - H/(V + c*B*L/tan(phi_f))]^n
            return (System.Math.Pow(1 - H / (V + c * B * L / System.Math.Tan(phi_f * (System.Math.PI / 180))), n));
        }

        /// <summary>
        /// This is the same base as eq_10_6_3_1_2ad7 raised to n + 1 instead of n, so both methods
        /// react to a zero phi_f in the same way.
        /// </summary>
        public static double eq_10_6_3_1_2ad8(double n, double H, double V, double c, double B, double L, double phi_f)
        {
            //[1 - H/(V + c*B*L/tan(phi_f))]^(n+1)
            return System.Math.Pow(1 - H / (V + c * B * L / System.Math.Tan(phi_f * (System.Math.PI / 180))), n + 1);
        }

        /// <summary>
        /// theta is in degrees. For example, B 2, L 4 and theta 0 give (2 + 2) / (1 + 2), about
        /// 1.333. At theta 90 the result tends to (2 + 0.5) / 1.5, about 1.667, apart from the tiny
        /// cosine that remains in double arithmetic.
        /// </summary>
        public static double eq_10_6_3_1_2ad9(double B, double L, double theta)
        {
            return (2 + L / B) / (1 + L / B) * System.Math.Pow(System.Math.Cos(theta * (System.Math.PI / 180)), 2) + (2 + B / L) / (1 + B / L) * System.Math.Pow(System.Math.Sin(theta * (System.Math.PI / 180)), 2);
        }

        /// <summary>
        /// Rows are indexed by whole degrees of phi_f from 0 to 45, and col picks one of three
        /// columns. A phi_f below 0 or above 45 indexes outside the array and throws.
        /// </summary>
        public static double tab_10_6_3_1_2ad1(double phi_f, int col)
        {
            double[,] data = new double[,] {
                                    {5.14,1.00,0.00},
                                    {5.40,1.10,0.10},
                                    {5.60,1.20,0.20},
                                    {5.90,1.30,0.20},
                                    {6.20,1.40,0.30},
                                    {6.50,1.60,0.50},
                                    {6.80,1.70,0.60},
                                    {7.20,1.90,0.70},
                                    {7.50,2.10,0.90},
                                    {7.90,2.30,1.00},
                                    {8.40,2.50,1.20},
                                    {8.80,2.70,1.40},
                                    {9.30,3.00,1.70},
                                    {9.80,3.30,2.00},
                                    {10.40,3.60,2.30},
                                    {11.00,3.90,2.70},
                                    {11.60,4.30,3.10},
                                    {12.30,4.80,3.50},
                                    {13.10,5.30,4.10},
                                    {13.90,5.80,4.70},
                                    {14.80,6.40,5.40},
                                    {15.80,7.10,6.20},
                                    {16.90,7.80,7.10},
                                    {18.10,8.70,8.20},
                                    {19.30,9.60,9.40},
                                    {20.70,10.70,10.90},
                                    {22.30,11.90,12.50},
                                    {23.90,13.20,14.50},
                                    {25.80,14.70,16.70},
                                    {27.90,16.40,19.30},
                                    {30.10,18.40,22.40},
                                    {32.70,20.60,26.00},
                                    {35.50,23.20,30.20},
                                    {38.60,26.10,35.20},
                                    {42.20,29.40,41.10},
                                    {46.10,33.30,48.00},
                                    {50.60,37.80,56.30},
                                    {55.60,42.90,66.20},
                                    {61.40,48.90,78.00},
                                    {67.90,56.00,92.30},
                                    {75.30,64.20,109.40},
                                    {83.90,73.90,130.20},
                                    {93.70,85.40,155.60},
                                    {105.10,99.00,186.50},
                                    {118.40,115.30,224.60},
                                    {133.90,134.90,271.80},
                                        };
            // Ceiling and floor bracket phi_f between two adjacent rows.
            var upper = System.Math.Ceiling(phi_f);
            var lower = System.Math.Floor(phi_f);
            // A whole-number phi_f gives equal bounds. Returning the row directly avoids a 0 / 0
            // weight in the next step.
            if (upper == lower)
                return data[(int)upper, col];

            // The weight works out to phi_f - lower. For example, phi_f 30.4 gives 1 - (31 - 30.4)
            // / 1 = 0.4, which is then passed with rows 30 and 31.
            var w2 = 1 - (upper - phi_f) / (upper - lower);
            return Math.Interpolation<double>.Linear(data[(int)lower, col], data[(int)upper, col], w2);
        }

        /// <summary>
        /// The three rows are picked by the depth D_w against D_f and D_f + 1.5 * B, and col picks
        /// one of two columns. The variables col1 and col2 below hold row indices.
        /// </summary>
        public static double tab_10_6_3_1_2ad2(double D_w, double D_f, double B, int col)
        {
            double[,] data = new double[,] {
                                  {0.50,0.50},
                                  {1.00,0.50},
                                  {1.00,1.00},
                                        };
            int col1 = 0;
            int col2 = 0;
            double t = 0;
            // Between D_f and D_f + 1.5 * B, t reduces to (D_w - D_f) / (1.5 * B). For example, B
            // 2, D_f 1 and D_w 2.5 give 1 - (4 - 2.5) / 3 = 0.5 between rows 1 and 2. Below D_f, t
            // is D_w / D_f between rows 0 and 1.
            if (D_w < 1.5 * B + D_f && D_w >= D_f)
            { col1 = 1; col2 = 2; t = 1 - (1.5 * B + D_f - D_w) / (1.5 * B); }
            else if (D_w < D_f)
            { col1 = 0; col2 = 1; t = 1 - (D_f - D_w) / D_f; }
            else
                return data[2, col];
            // A D_w at or beyond D_f + 1.5 * B returns row 2 without interpolation, so this line
            // runs only for the two bracketed cases.
            return Math.Interpolation<double>.Linear(data[col1, col], data[col2, col], t);
        }

        /// <summary>
        /// shape factors tab11.6.3.2-1
        /// </summary>
        public static double tab_10_6_3_1_2ad3(double phi_f, double B, double L, double N_q, double N_c, int col)
        {
            // An exact zero angle has its own rule: col 0 gives 1 + B / (5 * L), and every other
            // col gives 1. For example, B 2 and L 4 give 1.1 for col 0.
            if (phi_f == 0)
            {
                if (col == 0)
                    return 1 + B / (5 * L);
                else
                    return 1.0;
            }
            // Using N_q / N_c means a zero N_c divides by zero.
            if (col == 0)
                return 1 + B / L * N_q / N_c;
            // For example, B 2 and L 4 give 1 - 0.4 * 0.5 = 0.8.
            if (col == 1)
                return 1 - 0.4 * B / L;
            // Any col other than 0 or 1 reaches this tangent form, with phi_f taken in degrees.
            return 1 + B / L * System.Math.Tan(phi_f * (System.Math.PI / 180));
        }

        /// <summary>
        /// depth factors Tab 11.6.3.2-2
        /// </summary>
        public static double tab_10_6_3_1_2ad4(double phi_f, double D_f, double B)
        {
            // The table is stored flat as three rows of four entries that start at offsets 0, 4
            // and 8. Within a row, the entry at offset col and the one after it are interpolated.
            double[] data = new double[] {1.2,1.3,1.35,1.4,
                                          1.2,1.25,1.3,1.35,
                                           1.15,1.2,1.25,1.3};
            int row1 = 0, row2 = 0;
            double w2 = 0;
            // Angles above 37 interpolate between the rows at offsets 4 and 8. All other angles
            // use the rows at offsets 0 and 4.
            if (phi_f > 37)
            {
                row1 = 4; row2 = 8;
                // The weight is measured up from the band's bottom angle. For example, phi_f 40
                // gives (40 - 37)/5 = 0.6.
                w2 = (phi_f - 37) / 5;
            }
            else
            {
                // The weight here is measured from 32. For example, phi_f 35 gives (35 - 32) / 5 =
                // 0.6.
                row1 = 0; row2 = 4;
                w2 = (phi_f - 32) / 5;
            }

            // D_f / B selects one of three column pairs. A B of zero makes the ratio infinite or
            // NaN.
            double w1 = D_f / B, b = 0;
            int col;
            if (w1 > 4)
            {
                col = 2;
                // For example, D_f/B of 6 gives w1 = (6 - 4)/4 = 0.5.
                w1 = (w1 - 4) / 4;
                // Each band row is first interpolated at entries col and col + 1 with w1. The two
                // row results are then combined with w2, so the lookup is bilinear.
                var a1 = Math.Interpolation<double>.Linear(data[row1 + col], data[row1 + col + 1], w1);
                b = Math.Interpolation<double>.Linear(data[row2 + col], data[row2 + col + 1], w1);
                return Math.Interpolation<double>.Linear(a1, b, w2);
            }
            // Ratios above 2 and up to 4 use entries 1 and 2 of each row. For example, a ratio of
            // 3 gives w1 = (3 - 2) / 2 = 0.5.
            if (w1 > 2)
            {
                col = 1;
                w1 = (w1 - 2) / 2;
                var a2 = Math.Interpolation<double>.Linear(data[row1 + col], data[row1 + col + 1], w1);
                b = Math.Interpolation<double>.Linear(data[row2 + col], data[row2 + col + 1], w1);
                return Math.Interpolation<double>.Linear(a2, b, w2);
            }
            {
                col = 0;
                // This last block is reached only when D_f/B is at most 2. It uses w1 = D_f/B - 1,
                // so a ratio of 1.5 gives 0.5.
                w1 = w1 - 1;
                var a3 = Math.Interpolation<double>.Linear(data[row1 + col], data[row1 + col + 1], w1);
                b = Math.Interpolation<double>.Linear(data[row2 + col], data[row2 + col + 1], w1);
                return Math.Interpolation<double>.Linear(a3, b, w2);
            }
        }

        /// <summary>
        /// check must be 0 or 1, and any other value returns 0. type adjusts the default factor of
        /// each check, and unlisted type values keep that default.
        /// </summary>
        public static double tab_10_5_5_2_2d1(int check, int type)
        {
            if (check > 1 || check < 0)
                return 0;

            double phi_v = 0;
            // For check 0, types 0 and 1 give 0.5, type 5 gives 0.55, and every other type gives
            // 0.45.
            if (check == 0)
            {
                phi_v = 0.45;
                if (type == 1 || type == 0)
                {
                    phi_v = 0.5;
                }
                else if (type == 5)
                {
                    phi_v = 0.55;
                }
            }
            else
            {
                // For check 1, type 1 gives 0.8, type 2 gives 0.85, type 4 gives 0.5, and every
                // other type gives 0.9.
                phi_v = 0.9;
                if (type == 1)
                {
                    phi_v = 0.8;
                }
                else if (type == 2)
                {
                    phi_v = 0.85;
                }
                else if (type == 4)
                {
                    phi_v = 0.5;
                }
            }
            return phi_v;
        }

        /// <summary>
        /// 10.6.3.4: BELNETEC 6
        /// Factored nominal sliding resistance.
        /// </summary>
        public static double eq_10_6_3_4d1(double phi_t, double R_tau, double phi_ep, double R_ep)
        {
            // The two resistances are factored separately and summed, so passing R_ep as 0 leaves
            // only the sliding term.
            return phi_t * R_tau + phi_ep * R_ep;
        }

        public static double eq_10_6_3_4d2(double V, double tan_delta)
        {
            // For example, V 100 and tan_delta 0.5 give 50. The angle's tangent is supplied by the
            // caller, not computed here.
            return V * tan_delta;
        }

        /// <summary>
        /// 11.6.3.2-1 Effective area method, for Q with eccentricity
        /// </summary>
        public static double eq_11_6_3_2d1(double V, double B, double e)
        {
            // The load is spread over the reduced width B - 2 * e. For example, V 100, B 10 and e
            // 1 give 100 / 8 = 12.5. An e of B / 2 divides by zero, and a larger e gives a
            // negative result.
            return V / (B - 2 * e);
        }

        /// <summary>
        /// 11.6.3.2-3
        /// </summary>
        public static double eq_11_6_3_2d2(double V, double B, double e)
        {
            // For example, V 100, B 10 and e 1 give 10 * (1 + 0.6) = 16, which pairs with 4 from
            // eq_11_6_3_2d3 for the same inputs.
            return (V / B) * (1 + 6 * e / B);
        }

        /// <summary>
        /// 11.6.3.2-2
        /// </summary>
        public static double eq_11_6_3_2d3(double V, double B, double e)
        {
            // For example, V 100, B 10 and e 1 give 10 * 0.4 = 4. The result is 0 when e equals B
            // / 6 and negative when e is larger.
            return (V / B) * (1 - 6 * e / B);
        }

        /// <summary>
        /// 11.6.3.2-4
        /// </summary>
        public static double eq_11_6_3_2d4(double V, double B, double e)
        {
            // For example, V 100, B 10 and e 1 give 200 / (3 * 4), about 16.67. An e of B / 2
            // divides by zero.
            return 2 * V / (3 * (B / 2 - e));
        }

        /// <summary>
        /// 11.6.3.2-5 - placeholder
        /// Bc definition, placeholder
        /// </summary>
        public static double eq_11_6_3_2d5(double V = 0, double B = 0, double e = 0)
        {
            return 0;
        }
    }
}
