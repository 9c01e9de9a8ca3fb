/*
 * Static helpers that compare float and double values with a tolerance instead of exact equality,
 * plus a sign-preserving split of a number into its whole and fractional parts. Two-argument
 * comparisons use a band of 0.00001 plus 0.00001 times the magnitude of the second argument, so
 * the band widens as the reference value grows. Tests against zero use the fixed 0.00001 alone.
 * For ordinary (non-NaN) numbers the ordered tests pair up as opposites: GREATER_THAN_OR_EQUAL_TO
 * is the negation of LESS_THAN, and LESS_THAN_OR_EQUAL_TO is the negation of GREATER_THAN, so
 * values inside the band count as equal for every operator. The class cannot be instantiated and
 * keeps no state.
 */
using System;

namespace Evvivex
{
    //=============================================================================================================
    // GROUP: Math Procedures
    //=============================================================================================================
    public class CMathLib
    {
        ////######################################################################################################
        //===================================================================
        //=== PRIVATE AND PROTECTED DATA
        //=== NONE
        //===================================================================


        ////######################################################################################################
        //===================================================================
        //=== CONSTANTS
        //===================================================================
        //--- internal constants ---

        private const double TOLERANCE = 0.00001;


        ////######################################################################################################
        //===================================================================
        //=== CONSTRUCTION
        //===================================================================

        private CMathLib(
        )
        {

        }

        ////######################################################################################################
        //===================================================================
        //=== PUBLIC and PRIVATE METHODS
        //===================================================================
        //=============================================================================================================
        public static bool EQUAL_TO(
        double a,
        double b
        )
        {
            // The allowed difference grows with the size of b only, so the test is not symmetric
            // and swapping arguments can change the answer near the edge of the band. With b = 100
            // the band is 0.00001 + 0.001 = 0.00101, so a = 100.001 counts as equal. For b = 0 the
            // band is just 0.00001.
            return (System.Math.Abs(a - b) <= (TOLERANCE + TOLERANCE * System.Math.Abs(b)));
        }
        //=============================================================================================================
        public static bool EQUAL_TO(
        float a,
        float b
        )
        {
            // The subtraction and Abs run in float precision, and that float difference is then
            // compared against the band computed in double.
            return (System.Math.Abs(a - b) <= (TOLERANCE + TOLERANCE * System.Math.Abs(b)));
        }
        //=============================================================================================================
        public static bool NOT_EQUAL_TO(
        double a,
        double b
        )
        {
            // Returns exactly the opposite of EQUAL_TO for the same arguments, except that if
            // either value is NaN both tests return false, because every comparison with NaN is
            // false.
            return (System.Math.Abs(a - b) > (TOLERANCE + TOLERANCE * System.Math.Abs(b)));
        }
        //=============================================================================================================
        public static bool NOT_EQUAL_TO(
        float a,
        float b
        )
        {
            return (System.Math.Abs(a - b) > (TOLERANCE + TOLERANCE * System.Math.Abs(b)));
        }
        //=============================================================================================================
        public static bool GREATER_THAN(
        double a,
        double b
        )
        {
            // a must clear b by more than the band. With b = 10 the band is 0.00001 + 0.0001 =
            // 0.00011, so a = 10.0001 is not greater but a = 10.0002 is.
            return (a > (b + (TOLERANCE + TOLERANCE * System.Math.Abs(b))));
        }
        //=============================================================================================================
        public static bool GREATER_THAN(
        float a,
        float b
        )
        {
            return (a > (b + (TOLERANCE + TOLERANCE * System.Math.Abs(b))));
        }
        //=============================================================================================================
        public static bool GREATER_THAN_OR_EQUAL_TO(
        double a,
        double b
        )
        {
            // Negation of LESS_THAN for ordinary values. With b = 10, any a from 9.99989 upward
            // passes, including values just below b.
            return (a >= (b - (TOLERANCE + TOLERANCE * System.Math.Abs(b))));
        }
        //=============================================================================================================
        public static bool GREATER_THAN_OR_EQUAL_TO(
        float a,
        float b
        )
        {
            return (a >= (b - (TOLERANCE + TOLERANCE * System.Math.Abs(b))));
        }
        //=============================================================================================================
        public static bool LESS_THAN(
        double a,
        double b
        )
        {
            // a must fall below b by more than the band, and the band uses the magnitude of b.
            // With b = -10 the band is 0.00011, so a must be under -10.00011.
            return (a < (b - (TOLERANCE + TOLERANCE * System.Math.Abs(b))));
        }
        //=============================================================================================================
        public static bool LESS_THAN(
        float a,
        float b
        )
        {
            return (a < (b - (TOLERANCE + TOLERANCE * System.Math.Abs(b))));
        }
        //=============================================================================================================
        public static bool LESS_THAN_OR_EQUAL_TO(
        double a,
        double b
        )
        {
            // Negation of GREATER_THAN for ordinary values, so an a slightly above b but within
            // the band still passes.
            return (a <= (b + (TOLERANCE + TOLERANCE * System.Math.Abs(b))));
        }
        //=============================================================================================================
        public static bool LESS_THAN_OR_EQUAL_TO(
        float a,
        float b
        )
        {
            return (a <= (b + (TOLERANCE + TOLERANCE * System.Math.Abs(b))));
        }
        //=============================================================================================================
        public static bool EQUAL_TO_ZERO(
        double a
        )
        {
            // Uses only the fixed absolute band, which is the result EQUAL_TO(a, 0) would give
            // since its relative term vanishes. 0.000009 and -0.000009 count as zero; 0.00002 does
            // not.
            return (System.Math.Abs(a) <= TOLERANCE);
        }
        //=============================================================================================================
        public static bool EQUAL_TO_ZERO(
        float a
        )
        {
            return (System.Math.Abs(a) <= TOLERANCE);
        }
        //=============================================================================================================
        public static bool NOT_EQUAL_TO_ZERO(
        double a
        )
        {
            // Opposite of EQUAL_TO_ZERO; for example 0.00002 is reported as non-zero.
            return (System.Math.Abs(a) > TOLERANCE);
        }
        //=============================================================================================================
        public static bool NOT_EQUAL_TO_ZERO(
        float a
        )
        {
            return (System.Math.Abs(a) > TOLERANCE);
        }
        //=============================================================================================================
        public static bool GREATER_THAN_ZERO(
        double a
        )
        {
            // The value must be positive beyond the band, so 0.000005 is not greater than zero
            // here, matching GREATER_THAN(a, 0).
            return (a > TOLERANCE);
        }
        //=============================================================================================================
        public static bool GREATER_THAN_ZERO(
        float a
        )
        {
            return (a > TOLERANCE);
        }
        //=============================================================================================================
        public static bool GREATER_THAN_OR_EQUAL_TO_ZERO(
        double a
        )
        {
            // Lets small negative values such as -0.000005 pass as non-negative; this is the
            // negation of LESS_THAN_ZERO.
            return (a >= (-TOLERANCE));
        }
        //=============================================================================================================
        public static bool GREATER_THAN_OR_EQUAL_TO_ZERO(
        float a
        )
        {
            return (a >= (-TOLERANCE));
        }
        //=============================================================================================================
        public static bool LESS_THAN_ZERO(
        double a
        )
        {
            // Only values below -0.00001 count as negative.
            return (a < (-TOLERANCE));
        }
        //=============================================================================================================
        public static bool LESS_THAN_ZERO(
        float a
        )
        {
            return (a < (-TOLERANCE));
        }
        //=============================================================================================================
        public static bool LESS_THAN_OR_EQUAL_TO_ZERO(
        double a
        )
        {
            // Accepts small positive values up to 0.00001; this is the negation of
            // GREATER_THAN_ZERO.
            return (a <= (TOLERANCE));
        }
        //=============================================================================================================
        public static bool LESS_THAN_OR_EQUAL_TO_ZERO(
        float a
        )
        {
            return (a <= (TOLERANCE));
        }
        //=============================================================================================================
        public static double Modf(
        double rValue,
        out double rIntPortion
        )
        {
            // Splits the absolute value and then restores the sign on both parts, so the integer
            // part truncates toward zero. For -3.75: floor(3.75) = 3, the fraction is 0.75, then
            // rIntPortion becomes -3 and the return value is -0.75.
            rIntPortion = System.Math.Floor(System.Math.Abs(rValue));
            double rFracPortion = System.Math.Abs(rValue) - rIntPortion;

            // Math.Sign gives -1, 0 or 1. An input of 0 makes both parts 0, and a NaN input makes
            // Math.Sign throw ArithmeticException.
            rIntPortion = rIntPortion * System.Math.Sign(rValue);
            return rFracPortion * System.Math.Sign(rValue);
        }
        //=============================================================================================================
        public static float Modf(
        float rValue,
        out float rIntPortion
        )
        {
            // Follows the same steps as the double version. Floor works in double and its result
            // is narrowed to float, and the int from Math.Sign(float) is multiplied in float
            // arithmetic.
            rIntPortion = (float)System.Math.Floor(System.Math.Abs(rValue));
            float rFracPortion = (float)System.Math.Abs(rValue) - rIntPortion;

            rIntPortion = rIntPortion * System.Math.Sign(rValue);
            return rFracPortion * System.Math.Sign(rValue);
        }
        //=============================================================================================================
        public struct div_t
        {
            /// <summary>
            /// Being a struct, a div_t is copied field by field on assignment rather than shared.
            /// </summary>
            public int quot;
            public int rem;
        }
        //=============================================================================================================
    }
}
