/*
 * Decides whether bound text parses as a double within Min and Max. The bounds are exclusive when
 * IsOpen is true and inclusive otherwise. Empty text is treated as Min. Every failure message is
 * chosen by which bounds are finite, with strict symbols when IsOpen is true.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Renledex.Interface
{
    /// <summary>
    /// This is a wpf validation rule that determined if the text can be converted into
    /// a double less that or equal (if very and is closed), less that (if Very and is open) 
    /// greater that or equal (if both not very and is closed) greater that.
    /// </summary>
    public class DoubleRangeValidation : ValidationRule
    {
        public double Max { get; set; } = double.PositiveInfinity;

        public double Min { get; set; } = double.NegativeInfinity;

        public bool IsOpen { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Empty text stands for Min. It therefore passes a closed range (Min ≤ Min) but fails
            // an open one (Min ≤ Min trips the strict test).
            var newValue = Min;
            try
            {
                if (value.ToString().Length > 0)
                {
                    // The text is parsed with the invariant culture, so "1,5" fails. The partial
                    // entries "-" and "." that DoubleBox's pattern lets through also fail here. A
                    // null value throws inside the try and is reported the same way as unparsable
                    // text.
                    newValue = double.Parse(value.ToString(), CultureInfo.InvariantCulture);
                }
            }
            catch
            {
                // The message depends on the bounds. With both infinite it only asks for a number.
                // With only Max finite it quotes Max. With only Min finite it quotes Min.
                // Otherwise it quotes both, for example "≥ 0 and ≤ 10".
                if (Max == double.PositiveInfinity && Min == double.NegativeInfinity)
                {
                    return new ValidationResult(false, "Please enter a number");
                }

                if (Min == double.NegativeInfinity)
                {
                    return IsOpen ? new ValidationResult(false, "Please enter a number that is < " + MaxStr) :
                        new ValidationResult(false, "Please enter a number that is ≤ " + MaxStr);
                }

                if (Max == double.PositiveInfinity)
                {
                    return IsOpen ? new ValidationResult(false, "Please enter a number that is > " + MinStr) :
                        new ValidationResult(false, "Please enter a number that is ≥ " + MinStr);
                }
                return IsOpen ? new ValidationResult(false, $"Please enter a number that is > {MinStr} and < {MaxStr}") :
                    new ValidationResult(false, $"Please enter a number that is ≥ {MinStr} and ≤ {MaxStr}");
            }

            // In an open range both ends are excluded. For example, with Min 0 and Max 10, an
            // entry of 10 fails with "> 0 and < 10", while 9.99 passes.
            if (IsOpen)
            {
                if (newValue <= Min || newValue >= Max)
                {
                    if (Max == double.PositiveInfinity && Min == double.NegativeInfinity)
                    {
                        return new ValidationResult(false, "Please enter a number");
                    }

                    if (Min == double.NegativeInfinity)
                    {
                        return IsOpen ? new ValidationResult(false, "Please enter a number that is < " + MaxStr) :
                            new ValidationResult(false, "Please enter a number that is ≤ " + MaxStr);
                    }

                    if (Max == double.PositiveInfinity)
                    {
                        return IsOpen ? new ValidationResult(false, "Please enter a number that is > " + MinStr) :
                            new ValidationResult(false, "Please enter a number that is ≥ " + MinStr);
                    }
                    return IsOpen ? new ValidationResult(false, $"Please enter a number that is > {MinStr} and < {MaxStr}") :
                        new ValidationResult(false, $"Please enter a number that is ≥ {MinStr} and ≤ {MaxStr}");
                }
                else
                {
                    return new ValidationResult(true, null);
                }
            }

            // In a closed range the ends are included. For example, with Min 0 and Max 10, an
            // entry of 10 passes, while 10.5 fails with "≥ 0 and ≤ 10".
            if (newValue < Min || newValue > Max)
            {
                if (Max == double.PositiveInfinity && Min == double.NegativeInfinity)
                {
                    return new ValidationResult(false, "Please enter a number");
                }

                if (Min == double.NegativeInfinity)
                {
                    return IsOpen ? new ValidationResult(false, "Please enter a number that is < " + MaxStr) :
                        new ValidationResult(false, "Please enter a number that is ≤ " + MaxStr);
                }

                if (Max == double.PositiveInfinity)
                {
                    return IsOpen ? new ValidationResult(false, "Please enter a number that is > " + MinStr) :
                        new ValidationResult(false, "Please enter a number that is ≥ " + MinStr);
                }
                return IsOpen ? new ValidationResult(false, $"Please enter a number that is > {MinStr} and < {MaxStr}") :
                    new ValidationResult(false, $"Please enter a number that is ≥ {MinStr} and ≤ {MaxStr}");
            }

            return new ValidationResult(true, null);
        }

        /// <summary>
        /// The bounds are formatted with the current culture, unlike the parse, and infinite bounds
        /// show as ∞ or -∞.
        /// </summary>
        public string MaxStr { get => Max == double.PositiveInfinity ? "∞" : Max.ToString(); }

        public string MinStr { get => Min == double.NegativeInfinity ? "-∞" : Min.ToString(); }
    }
}
