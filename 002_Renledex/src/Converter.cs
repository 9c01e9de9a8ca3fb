/*
 * Turns quantities given in US customary units into display strings and unit labels, and the
 * single flag UseCustomaryUnits picks either customary or metric output. Each quantity has a label
 * property, a multiplier property and usually three formatting overloads. The multiplier is 1.0 in
 * customary mode and a metric factor otherwise. Each overload multiplies its input by that
 * multiplier, formats it with an "f" fixed-point specifier, and in the widest overload aligns it
 * to a field width. Lengths also get feet-and-inch text, in which dFtInMstr and dInStr call each
 * other. Every getter reads the flag at call time, so changing the flag affects the next call.
 */
namespace Renledex
{
    /// <summary>
    /// Holds no state besides the unit flag, and every member builds a new string or number from it
    /// on each call. One instance can therefore be kept and reused, with output switching whenever
    /// the flag is changed.
    /// </summary>
    public class Converter
    {
        /// <summary>
        /// Public and writable. The constructor overwrites this default, and every property and
        /// method below branches on it when called rather than caching a choice.
        /// </summary>
        public bool UseCustomaryUnits = false;
        /// <summary>
        /// The only constructor, so the caller always chooses the unit system when creating an
        /// instance.
        /// </summary>
        public Converter(bool UseCustomaryUnitsIn)
        {
            UseCustomaryUnits = UseCustomaryUnitsIn;
        }
        /// <summary>
        /// Label for plain lengths whose value comes from dFtM: "ft" in customary mode, "m"
        /// otherwise.
        /// </summary>
        public string ft_m
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "ft";
                }
                else
                {
                    return ("m");
                }
            }
        }
        /// <summary>
        /// Same choice as ft_m, but the metric label gets a leading space so both strings are two
        /// characters wide. Every *_CH property in this class returns two strings of equal length,
        /// so labels stay the same width when the flag changes.
        /// </summary>
        public string ft_m_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "ft";
                }
                else
                {
                    return (" m");
                }
            }
        }
        /// <summary>
        /// Multiplier used by dFtM and the metric branches of dFtInM, dFtInMstr and dFtInMstr8ths.
        /// Inputs are always feet or inches, so customary mode returns 1.0 and the value passes
        /// through unchanged.
        /// </summary>
        public double ft_to_m
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1;
                }
                else
                {
                    // The f suffix makes this a float literal that is widened to double. The
                    // multiplier used is 0.30480000376701355, which carries float precision of
                    // about seven significant digits, and the other f-suffixed factors in this
                    // class behave the same way.
                    return (0.3048f);
                }
            }
        }
        /// <summary>
        /// One decimal count serves both unit systems. For example, 10 with decPlaces 2 gives
        /// "10.00" in customary mode, and 10 × 0.3048 ≈ 3.048, shown as "3.05", in metric mode.
        /// </summary>
        public string dFtM(double inFt, int decPlaces)
        {
            double d = inFt * ft_to_m;
            // Builds a standard fixed-point specifier such as "f2". ToString(string) formats with
            // the current thread culture, so the decimal separator follows that culture, and the
            // result is rounded and not truncated.
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Lets each unit system use its own precision, because feet and metres usually need
        /// different decimal counts. Only the specifier changes between modes; the multiplier is
        /// chosen by ft_to_m.
        /// </summary>
        public string dFtM(double inFt, int decUS, int decMetric)
        {
            double d = inFt * ft_to_m;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }
        /// <summary>
        /// Adds a field width for each mode on top of the per-mode decimals, so numbers line up in
        /// columns. The pattern repeats unchanged in each five-argument overload below.
        /// </summary>
        public string dFtM(double inFt, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inFt * ft_to_m;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            // The width is spliced into a composite-format alignment, for example "{0,8}". A
            // positive width right-aligns by padding on the left, and a negative width
            // left-aligns. Text longer than the width is not cut, so "3.05" with width 8 becomes "
            // 3.05".
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label for dFtInM output: "ft-in" when the feet-dash-inch form is shown, and "m"
        /// otherwise.
        /// </summary>
        public string ftIn_m
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "ft-in";
                }
                else
                {
                    return ("m");
                }
            }
        }
        /// <summary>
        /// Five-character label matching ftIn_m. The metric label is centred with two spaces on
        /// each side to match the width of "ft-in".
        /// </summary>
        public string ftIn_m_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "ft-in";
                }
                else
                {
                    return ("  m  ");
                }
            }
        }
        /// <summary>
        /// barlng is read as inches, since both branches divide it by 12. The customary branch
        /// ignores decMetric and formatMetric and always produces a fixed "ff-ii" layout, while the
        /// metric branch produces a formatted decimal metre value.
        /// </summary>
        public string dFtInM(double barlng, int decMetric, int formatMetric)
        {
            string s, f, ss, frmtd;
            if (UseCustomaryUnits)
            {
                // Whole feet, found by truncating the cast to int.
                int itr = (int)(barlng / 12);
                double bfrac = (double)itr;
                // The inch remainder is rounded up once its fractional part reaches 0.1. For
                // example, 30.2 in gives 2 ft with a remainder of 6.2, and 6.2 + 0.9 = 7.1
                // truncates to 7. For 30.05 in, 6.05 + 0.9 = 6.95 gives 6, so the inch field
                // ranges from 0 to 12.
                int iitr = (int)(0.9 + (barlng - 12.0 * bfrac));
                // Both numbers are right-aligned to width 2, so 2 ft 7 in prints as " 2- 7" and
                // the dash stays in a fixed column for values below 100 ft.
                frmtd = string.Format("{0,2}-{1,2}", itr, iitr);
            }
            else
            {
                // Dividing by 12 first turns inches into feet, which ft_to_m then turns into
                // metres. For example, 120 in gives 10 ft × 0.3048 = 3.048, and with decMetric 2
                // and formatMetric 6 the result is "  3.05".
                double d = barlng * ft_to_m / 12.0;
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
                ss = d.ToString(s);
                frmtd = string.Format("{0," + f + "}", ss);
            }
            return (frmtd);
        }

        /// <summary>
        /// Takes a length in feet and returns human-readable text, such as 5'-6" in customary mode
        /// or "1.68 m" in metric mode. decPlaces is used only in the metric branch at or above one
        /// foot.
        /// </summary>
        public string dFtInMstr(double inFt, int decPlaces)
        {
            string val = "";
            // Below one foot, the text comes entirely from dInStr. In metric mode that gives whole
            // millimetres, so metric output switches from mm to m at exactly 1.0 ft.
            if (inFt < 1.0)
            {
                val = dInStr(inFt * 12);
            }
            else
            {
                if (UseCustomaryUnits)
                {
                    // Whole feet by truncation. inFt is then reused to hold only the fractional
                    // foot.
                    int fti = (int)inFt;
                    inFt = inFt - (double)fti;
                    // A fractional foot of 0.99 or more, compared against a float literal, is
                    // shown as the next whole foot with zero inches. This keeps 5.995 ft from
                    // printing as 5' with nearly 12 inches, so it appears as 6'-0".
                    if (inFt >= .99f)
                    {
                        ++fti;
                        val = "0\"";
                    }
                    else
                    {
                        // Here the fraction is below 0.99, so fraction × 12 stays under about
                        // 11.88. dInStr therefore takes its below-12 branch and does not call back
                        // into this method, which bounds the mutual recursion. For example, 5.5 ft
                        // gives 6 in, then "6\"", then 5'-6".
                        val = dInStr(inFt * 12.0);
                    }
                    // Whole feet are joined to the inch text with an apostrophe and a hyphen, and
                    // the inch text already ends in a double quote.
                    val = fti.ToString() + "'-" + val;
                }
                else
                {
                    // Metric text at or above one foot: for example, 10 ft with decPlaces 2 gives
                    // 3.048, shown as "3.05 m".
                    double d = inFt * ft_to_m;
                    string s = "f" + decPlaces.ToString();
                    string dm = d.ToString(s);
                    val = string.Format("{0} m", dm);
                }
            }
            return (val);
        }

        /// <summary>
        /// Same logic as dFtInMstr, but the inch part is rounded to the nearest eighth instead of
        /// the nearest sixteenth, so 5.28 ft (3.36 in) shows as 5'-3 3/8".
        /// </summary>
        public string dFtInMstr8ths(double inFt, int decPlaces)
        {
            string val = "";
            if (inFt < 1.0)
            {
                // Below one foot in customary mode, the whole text comes from the eighths rounding
                // of dInStr8ths.
                val = dInStr8ths(inFt * 12);
            }
            else
            {
                if (UseCustomaryUnits)
                {
                    int fti = (int)inFt;
                    inFt = inFt - (double)fti;
                    if (inFt >= .99f)
                    {
                        ++fti;
                        val = "0\"";
                    }
                    else
                    {
                        // As in dFtInMstr, fraction × 12 stays below about 11.88, so dInStr8ths
                        // does not delegate back to a feet routine from here.
                        val = dInStr8ths(inFt * 12.0);
                    }
                    val = fti.ToString() + "'-" + val;
                }
                else
                {
                    double d = inFt * ft_to_m;
                    string s = "f" + decPlaces.ToString();
                    string dm = d.ToString(s);
                    val = string.Format("{0} m", dm);
                }
            }
            return (val);
        }

        /// <summary>
        /// Label for dInMm output: "in" in customary mode, "mm" otherwise.
        /// </summary>
        public string in_mm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "in";
                }
                else
                {
                    return ("mm");
                }
            }
        }

        /// <summary>
        /// Unlike most factors in this class, this is a double literal, so the multiplier is
        /// exactly the double nearest 25.4 and not a widened float.
        /// </summary>
        public double in_to_mm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (25.4);
                }
            }
        }

        /// <summary>
        /// For example, 0.5 in with decPlaces 1 gives "0.5" in customary mode, and 0.5 × 25.4 =
        /// 12.7, shown as "12.7", in metric mode.
        /// </summary>
        public string dInMm(double inIn, int decPlaces)
        {
            double d = inIn * in_to_mm;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimal counts, with the same multiplier and specifier building as the other
        /// two-decimal overloads.
        /// </summary>
        public string dInMm(double inIn, int decUS, int decMetric)
        {
            double d = inIn * in_to_mm;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }
        /// <summary>
        /// Per-mode decimals and alignment widths. A negative width left-aligns the number inside
        /// its field.
        /// </summary>
        public string dInMm(double inIn, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inIn * in_to_mm;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Takes a length in inches and returns text. Below 12 in, customary mode gives whole
        /// inches plus a fraction rounded to the nearest sixteenth, and metric mode gives whole
        /// millimetres.
        /// </summary>
        public string dInStr(double inIn)
        {
            string val = "";
            double dbl = inIn / 12.0;
            // Twelve inches or more is handed to dFtInMstr in feet with two metric decimals fixed.
            // For example, 18 in becomes 1.5 ft, shown as 1'-6" or "0.46 m". dFtInMstr only calls
            // back with values below 12, so the recursion stops after one round trip.
            if (inIn >= 12.0)
            {
                val = dFtInMstr(dbl, 2);
            }
            else
            {
                if (UseCustomaryUnits)
                {
                    // Whole inches by truncation. inIn then holds only the fraction, which the
                    // chain below compares against fixed limits.
                    int itr = (int)inIn;
                    inIn = inIn - itr;

                    // Each limit sits halfway between two sixteenths (k/16 + 1/32), so the
                    // fraction rounds to the nearest sixteenth. Below 1/32 no fraction is shown.
                    // For example, 3.4 has fraction 0.4, which is below 6/16 + 1/32 = 0.40625, so
                    // it becomes " 3/8" and the result is 3 3/8".
                    if (inIn < 2.0 / 64)
                    {
                        val = "";
                    }
                    else if (inIn < 1.0 / 16 + 1.0 / 32)
                    {
                        val = " 1/16";
                    }
                    else if (inIn < 2.0 / 16 + 1.0 / 32)
                    {
                        val = " 1/8";
                    }
                    else if (inIn < 3.0 / 16 + 1.0 / 32)
                    {
                        val = " 3/16";
                    }
                    else if (inIn < 4.0 / 16 + 1.0 / 32)
                    {
                        val = " 1/4";
                    }
                    else if (inIn < 5.0 / 16 + 1.0 / 32)
                    {
                        val = " 5/16";
                    }
                    else if (inIn < 6.0 / 16 + 1.0 / 32)
                    {
                        val = " 3/8";
                    }
                    else if (inIn < 7.0 / 16 + 1.0 / 32)
                    {
                        val = " 7/16";
                    }
                    else if (inIn < 8.0 / 16 + 1.0 / 32)
                    {
                        val = " 1/2";
                    }
                    else if (inIn < 9.0 / 16 + 1.0 / 32)
                    {
                        val = " 9/16";
                    }
                    else if (inIn < 10.0 / 16 + 1.0 / 32)
                    {
                        val = " 5/8";
                    }
                    else if (inIn < 11.0 / 16 + 1.0 / 32)
                    {
                        val = " 11/16";
                    }
                    else if (inIn < 12.0 / 16 + 1.0 / 32)
                    {
                        val = " 3/4";
                    }
                    else if (inIn < 13.0 / 16 + 1.0 / 32)
                    {
                        val = " 13/16";
                    }
                    else if (inIn < 14.0 / 16 + 1.0 / 32)
                    {
                        val = " 7/8";
                    }
                    else if (inIn < 15.0 / 16 + 1.0 / 32)
                    {
                        val = " 15/16";
                    }
                    else
                    {
                        // A fraction of 0.96875 or more rounds up to the next whole inch with no
                        // fraction, so 2.98 in prints as 3".
                        val = "";
                        ++itr;
                    }
                    // With no whole inches and a nonzero fraction, only the fraction is shown,
                    // keeping its leading space, so 0.25 in gives " 1/4\"". A value with neither
                    // whole inches nor a fraction still gives "0\"" through the else branch.
                    if (itr == 0 && val != "")
                    {
                        val += "\"";
                    }
                    else
                    {
                        val = itr.ToString() + val + "\"";
                    }
                }
                else
                {
                    // Metric text is rounded to whole millimetres with no decimals, so 3.4 in
                    // gives 86.36, shown as "86 mm".
                    val = (inIn * in_to_mm).ToString("f0") + " mm";
                }
            }
            return (val);
        }

        /// <summary>
        /// Same structure as dInStr, but rounds the fraction to the nearest eighth of an inch.
        /// </summary>
        public string dInStr8ths(double inIn)
        {
            string val = "";
            double dbl = inIn / 12.0;
            // Values of 12 in or more go to dFtInMstr and not to dFtInMstr8ths. Their inch
            // remainder is therefore rounded to sixteenths, and only values below 12 in use
            // eighths.
            if (inIn >= 12.0)
            {
                val = dFtInMstr(dbl, 2);
            }
            else
            {
                if (UseCustomaryUnits)
                {
                    int itr = (int)inIn;
                    inIn = inIn - itr;

                    // The limits sit halfway between eighths (k/8 + 1/16). For example, 3.3 has
                    // fraction 0.3, which is below 2/8 + 1/16 = 0.3125, so it becomes " 1/4" and
                    // the result is 3 1/4".
                    if (inIn < 1.0 / 16)
                    {
                        val = "";
                    }
                    else if (inIn < 1.0 / 8 + 1.0 / 16)
                    {
                        val = " 1/8";
                    }
                    else if (inIn < 2.0 / 8 + 1.0 / 16)
                    {
                        val = " 1/4";
                    }
                    else if (inIn < 3.0 / 8 + 1.0 / 16)
                    {
                        val = " 3/8";
                    }
                    else if (inIn < 4.0 / 8 + 1.0 / 16)
                    {
                        val = " 1/2";
                    }
                    else if (inIn < 5.0 / 8 + 1.0 / 16)
                    {
                        val = " 5/8";
                    }
                    else if (inIn < 6.0 / 8 + 1.0 / 16)
                    {
                        val = " 3/4";
                    }
                    else if (inIn < 7.0 / 8 + 1.0 / 16)
                    {
                        val = " 7/8";
                    }
                    else
                    {
                        // A fraction of 0.9375 or more rounds up to the next whole inch.
                        val = "";
                        ++itr;
                    }
                    // Same zero-inch rule as dInStr: a bare fraction keeps its leading space, and
                    // an exact zero prints "0\"".
                    if (itr == 0 && val != "")
                    {
                        val += "\"";
                    }
                    else
                    {
                        val = itr.ToString() + val + "\"";
                    }
                }
                else
                {
                    // The metric branch is identical to dInStr, giving whole millimetres.
                    val = (inIn * in_to_mm).ToString("f0") + " mm";
                }
            }
            return (val);
        }

        /// <summary>
        /// Label for values formatted by dKsiMpa: "ksi" in customary mode, "MPa" otherwise.
        /// </summary>
        public string ksi_mpa
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "ksi";
                }
                else
                {
                    return ("MPa");
                }
            }
        }

        /// <summary>
        /// Label pair "psi" or "kPa". No multiplier in this class switches with this exact pair.
        /// </summary>
        public string psi_kpa
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "psi";
                }
                else
                {
                    return ("kPa");
                }
            }
        }

        /// <summary>
        /// Label pair for values formatted by dPsiMpa: "psi" in customary mode, "MPa" otherwise.
        /// </summary>
        public string psi_Mpa
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "psi";
                }
                else
                {
                    return ("MPa");
                }
            }
        }

        /// <summary>
        /// Multiplier for dKsiMpa. In customary mode it is 1.0, so ksi input is shown unchanged.
        /// </summary>
        public double ksi_to_mpa
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (6.8948f);
                }
            }
        }
        /// <summary>
        /// One thousandth of the ksi multiplier in metric mode, and 1.0 in customary mode, so
        /// dPsiMpa shows psi input unchanged under customary units.
        /// </summary>
        public double psi_to_mpa
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (0.0068948f);
                }
            }
        }

        /// <summary>
        /// For example, 60 with decPlaces 1 gives 60 × 6.8948 ≈ 413.688, shown as "413.7" in metric
        /// mode, or "60.0" in customary mode.
        /// </summary>
        public string dKsiMpa(double inKsi, int decPlaces)
        {
            double d = inKsi * ksi_to_mpa;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        public string dKsiMpa(double inKsi, int decUS, int decMetric)
        {
            double d = inKsi * ksi_to_mpa;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }
        /// <summary>
        /// Same shape as the other two-decimal overloads but scaled by psi_to_mpa. For example,
        /// 4000 psi with decMetric 1 gives 27.5792, shown as "27.6".
        /// </summary>
        public string dPsiMpa(double inPsi, int decUS, int decMetric)
        {
            double d = inPsi * psi_to_mpa;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }
        /// <summary>
        /// Per-mode decimals and alignment widths for the ksi multiplier. There is no five-argument
        /// psi overload.
        /// </summary>
        public string dKsiMpa(double inKsi, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inKsi * ksi_to_mpa;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label for dKcfKgm3 output: "kcf" in customary mode, "kg/m3" otherwise.
        /// </summary>
        public string kcf_kgm3
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "kcf";
                }
                else
                {
                    return ("kg/m3");
                }
            }
        }
        /// <summary>
        /// Five-character labels. The customary label is padded with a space on each side to match
        /// the width of "kg/m3".
        /// </summary>
        public string kcf_kgm3_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return " kcf ";
                }
                else
                {
                    return ("kg/m3");
                }
            }
        }

        /// <summary>
        /// Multiplier for dKcfKgm3. In metric mode it scales by about sixteen thousand, so metric
        /// results usually need fewer decimals than customary ones.
        /// </summary>
        public double kcf_to_kgm3
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (16018.73f);
                }
            }
        }

        /// <summary>
        /// For example, 0.15 with decPlaces 0 gives 0.15 × 16018.73 ≈ 2402.8, shown as "2403" in
        /// metric mode. The same decPlaces gives "0" in customary mode, which is why the per-mode
        /// overloads exist.
        /// </summary>
        public string dKcfKgm3(double inKcf, int decPlaces)
        {
            double d = inKcf * kcf_to_kgm3;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals let customary kcf values keep their small decimals while metric values
        /// drop them.
        /// </summary>
        public string dKcfKgm3(double inKcf, int decUS, int decMetric)
        {
            double d = inKcf * kcf_to_kgm3;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for densities.
        /// </summary>
        public string dKcfKgm3(double inKcf, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inKcf * kcf_to_kgm3;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "k" or "kN", which goes with values formatted by dKKn.
        /// </summary>
        public string k_kN
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "k";
                }
                else
                {
                    return ("kN");
                }
            }
        }
        /// <summary>
        /// Two-character labels. The customary label gets a leading space to match "kN".
        /// </summary>
        public string k_kN_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return " k";
                }
                else
                {
                    return ("kN");
                }
            }
        }

        /// <summary>
        /// Label pair "kip" or "kN", using the same multiplier k_to_kN as k_kN.
        /// </summary>
        public string kip_kN
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "kip";
                }
                else
                {
                    return ("kN");
                }
            }
        }
        /// <summary>
        /// Three-character labels. The metric label gets a leading space to match "kip".
        /// </summary>
        public string kip_kN_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "kip";
                }
                else
                {
                    return (" kN");
                }
            }
        }
        /// <summary>
        /// Label pair "lbs" or "N".
        /// </summary>
        public string lbs_N
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "lbs";
                }
                else
                {
                    return ("N");
                }
            }
        }
        /// <summary>
        /// Three-character labels. The metric label is centred with one space on each side to match
        /// "lbs".
        /// </summary>
        public string lbs_N_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "lbs";
                }
                else
                {
                    return (" N ");
                }
            }
        }

        /// <summary>
        /// Multiplier for dKKn. In customary mode it is 1.0, so the input is shown unchanged.
        /// </summary>
        public double k_to_kN
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (4.4482f);
                }
            }
        }

        /// <summary>
        /// For example, 10 with decPlaces 2 gives 10 × 4.4482 ≈ 44.482, shown as "44.48" in metric
        /// mode, or "10.00" in customary mode.
        /// </summary>
        public string dKKn(double inK, int decPlaces)
        {
            double d = inK * k_to_kN;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the k_to_kN multiplier.
        /// </summary>
        public string dKKn(double inK, int decUS, int decMetric)
        {
            double d = inK * k_to_kN;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the k_to_kN multiplier.
        /// </summary>
        public string dKKn(double inK, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inK * k_to_kN;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "lb" or "kg", which goes with values formatted by dLbKg.
        /// </summary>
        public string lb_kg
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "lb";
                }
                else
                {
                    return ("kg");
                }
            }
        }
        /// <summary>
        /// Same metric label as lb_kg, but with the customary text "lbs".
        /// </summary>
        public string lbs_kg
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "lbs";
                }
                else
                {
                    return ("kg");
                }
            }
        }
        /// <summary>
        /// Three-character labels. The metric label gets a leading space to match "lbs".
        /// </summary>
        public string lbs_kg_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "lbs";
                }
                else
                {
                    return (" kg");
                }
            }
        }
        /// <summary>
        /// Column heading word rather than a unit: "Wgt" in customary mode, "Mass" otherwise.
        /// </summary>
        public string Wgt_Mass
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "Wgt";
                }
                else
                {
                    return ("Mass");
                }
            }
        }
        /// <summary>
        /// Four-character headings. The customary word gets a leading space to match "Mass".
        /// </summary>
        public string Wgt_Mass_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return " Wgt";
                }
                else
                {
                    return ("Mass");
                }
            }
        }
        /// <summary>
        /// Multiplier for dLbKg. In customary mode it is 1.0, so pound input is shown unchanged.
        /// </summary>
        public double lb_to_kg
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (0.4535924f);
                }
            }
        }

        /// <summary>
        /// For example, 100 with decPlaces 1 gives 100 × 0.4535924 ≈ 45.359, shown as "45.4" in
        /// metric mode.
        /// </summary>
        public string dLbKg(double inLb, int decPlaces)
        {
            double d = inLb * lb_to_kg;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the lb_to_kg multiplier.
        /// </summary>
        public string dLbKg(double inLb, int decUS, int decMetric)
        {
            double d = inLb * lb_to_kg;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the lb_to_kg multiplier.
        /// </summary>
        public string dLbKg(double inLb, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inLb * lb_to_kg;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "klf" or "kN/m", which goes with values formatted by dKlfKnm.
        /// </summary>
        public string klf_kNm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "klf";
                }
                else
                {
                    return ("kN/m");
                }
            }
        }
        /// <summary>
        /// Four-character labels. The customary label gets a leading space to match "kN/m".
        /// </summary>
        public string klf_kNm_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return " klf";
                }
                else
                {
                    return ("kN/m");
                }
            }
        }
        /// <summary>
        /// Returns the same two strings as k_kN.
        /// </summary>
        public string k_kN_string
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "k";
                }
                else
                {
                    return ("kN");
                }
            }
        }
        /// <summary>
        /// Label pair "plf" or "N/m".
        /// </summary>
        public string plf_Nm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "plf";
                }
                else
                {
                    return ("N/m");
                }
            }
        }

        /// <summary>
        /// Label pair "lb/ft" or "N/m". The metric text is the same as plf_Nm; only the customary
        /// wording differs.
        /// </summary>
        public string lbft_Nm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "lb/ft";
                }
                else
                {
                    return ("N/m");
                }
            }
        }
        /// <summary>
        /// Five-character labels. The metric label is centred with one space on each side to match
        /// "lb/ft".
        /// </summary>
        public string lbft_Nm_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "lb/ft";
                }
                else
                {
                    return (" N/m ");
                }
            }
        }

        /// <summary>
        /// Label pair "k/ft" or "kN/m". The metric text is the same as klf_kNm.
        /// </summary>
        public string kFt_kNm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "k/ft";
                }
                else
                {
                    return ("kN/m");
                }
            }
        }

        /// <summary>
        /// Multiplier for dKlfKnm. In customary mode it is 1.0, so the input is shown unchanged.
        /// </summary>
        public double klf_to_kNm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (14.5939f);
                }
            }
        }

        /// <summary>
        /// For example, 2 with decPlaces 2 gives 2 × 14.5939 ≈ 29.1878, shown as "29.19" in metric
        /// mode.
        /// </summary>
        public string dKlfKnm(double inKlf, int decPlaces)
        {
            double d = inKlf * klf_to_kNm;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the klf_to_kNm multiplier.
        /// </summary>
        public string dKlfKnm(double inKlf, int decUS, int decMetric)
        {
            double d = inKlf * klf_to_kNm;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the klf_to_kNm multiplier.
        /// </summary>
        public string dKlfKnm(double inKlf, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inKlf * klf_to_kNm;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }


        /// <summary>
        /// Multiplier for dKlffKnmm: 47.88 in metric mode and 1.0 in customary mode. No label
        /// property in this class is built on the same pair of names.
        /// </summary>
        public double klff_to_kNmm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (47.88f);
                }
            }
        }

        /// <summary>
        /// For example, 1 with decPlaces 1 gives 47.88, shown as "47.9" in metric mode, or "1.0" in
        /// customary mode.
        /// </summary>
        public string dKlffKnmm(double inKlff, int decPlaces)
        {
            double d = inKlff * klff_to_kNmm;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the klff_to_kNmm multiplier.
        /// </summary>
        public string dKlffKnmm(double inKlff, int decUS, int decMetric)
        {
            double d = inKlff * klff_to_kNmm;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the klff_to_kNmm multiplier.
        /// </summary>
        public string dKlffKnmm(double inKlff, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inKlff * klff_to_kNmm;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "lb/ft" or "kg/m", which goes with values formatted by dPlfKgm.
        /// </summary>
        public string lbft_kgm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "lb/ft";
                }
                else
                {
                    return ("kg/m");
                }
            }
        }
        /// <summary>
        /// Five-character labels. The metric label gets a leading space to match "lb/ft".
        /// </summary>
        public string lbft_kgm_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "lb/ft";
                }
                else
                {
                    return (" kg/m");
                }
            }
        }
        /// <summary>
        /// Multiplier for dPlfKgm. In customary mode it is 1.0, so the input is shown unchanged.
        /// </summary>
        public double plf_to_kgm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (1.488164f);
                }
            }
        }

        /// <summary>
        /// For example, 10 with decPlaces 2 gives 10 × 1.488164 ≈ 14.8816, shown as "14.88" in
        /// metric mode.
        /// </summary>
        public string dPlfKgm(double inPlf, int decPlaces)
        {
            double d = inPlf * plf_to_kgm;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the plf_to_kgm multiplier.
        /// </summary>
        public string dPlfKgm(double inPlf, int decUS, int decMetric)
        {
            double d = inPlf * plf_to_kgm;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the plf_to_kgm multiplier.
        /// </summary>
        public string dPlfKgm(double inPlf, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inPlf * plf_to_kgm;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "k/in" or "kN/mm", which goes with values formatted by dKinKnmm.
        /// </summary>
        public string kin_kNmm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "k/in";
                }
                else
                {
                    return ("kN/mm");
                }
            }
        }
        /// <summary>
        /// Five-character labels. The customary label gets a leading space to match "kN/mm".
        /// </summary>
        public string kin_kNmm_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return " k/in";
                }
                else
                {
                    return ("kN/mm");
                }
            }
        }

        /// <summary>
        /// Multiplier for dKinKnmm. The metric factor is below one, so metric results come out
        /// smaller than the input.
        /// </summary>
        public double kin_to_kNmm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (0.175f);
                }
            }
        }

        /// <summary>
        /// For example, 10 with decPlaces 2 gives 10 × 0.175 = 1.75, shown as "1.75" in metric
        /// mode, or "10.00" in customary mode.
        /// </summary>
        public string dKinKnmm(double inKin, int decPlaces)
        {
            double d = inKin * kin_to_kNmm;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the kin_to_kNmm multiplier.
        /// </summary>
        public string dKinKnmm(double inKin, int decUS, int decMetric)
        {
            double d = inKin * kin_to_kNmm;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the kin_to_kNmm multiplier.
        /// </summary>
        public string dKinKnmm(double inKin, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inKin * kin_to_kNmm;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }
        /// <summary>
        /// Label pair "in2/ft" or "mm2/m", which goes with values formatted by dIn2ftMm2m.
        /// </summary>
        public string in2ft_mm2m
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "in2/ft";
                }
                else
                {
                    return ("mm2/m");
                }
            }
        }
        /// <summary>
        /// Six-character labels. The metric label gets a leading space to match "in2/ft".
        /// </summary>
        public string in2ft_mm2m_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "in2/ft";
                }
                else
                {
                    return (" mm2/m");
                }
            }
        }
        /// <summary>
        /// Multiplier for dIn2ftMm2m. In metric mode it scales by about two thousand, so metric
        /// values usually need no decimals.
        /// </summary>
        public double in2ft_to_mm2m
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (2116.667f);
                }
            }
        }
        /// <summary>
        /// For example, 0.31 with decPlaces 0 gives 0.31 × 2116.667 ≈ 656.2, shown as "656" in
        /// metric mode. In customary mode the same call gives "0".
        /// </summary>
        public string dIn2ftMm2m(double inIn2ft, int decPlaces)
        {
            double d = inIn2ft * in2ft_to_mm2m;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals, so customary values can keep two decimals while metric values keep
        /// none.
        /// </summary>
        public string dIn2ftMm2m(double inIn2ft, int decUS, int decMetric)
        {
            double d = inIn2ft * in2ft_to_mm2m;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the in2ft_to_mm2m multiplier.
        /// </summary>
        public string dIn2ftMm2m(double inIn2ft, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inIn2ft * in2ft_to_mm2m;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "in-2" or "mm-2", returned as plain text. No multiplier in this class uses
        /// this pair.
        /// </summary>
        public string in2_mm2a
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "in-2";
                }
                else
                {
                    return ("mm-2");
                }
            }
        }

        /// <summary>
        /// Label pair "in2" or "mm2", which goes with values formatted by dIn2Mm2.
        /// </summary>
        public string in2_mm2
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "in2";
                }
                else
                {
                    return ("mm2");
                }
            }
        }

        /// <summary>
        /// Multiplier for dIn2Mm2. In customary mode it is 1.0, so the input is shown unchanged.
        /// </summary>
        public double in2_to_mm2
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (645.16f);
                }
            }
        }

        /// <summary>
        /// For example, 0.44 with decPlaces 0 gives 0.44 × 645.16 ≈ 283.87, shown as "284" in
        /// metric mode.
        /// </summary>
        public string dIn2Mm2(double inIn2, int decPlaces)
        {
            double d = inIn2 * in2_to_mm2;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the in2_to_mm2 multiplier.
        /// </summary>
        public string dIn2Mm2(double inIn2, int decUS, int decMetric)
        {
            double d = inIn2 * in2_to_mm2;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the in2_to_mm2 multiplier.
        /// </summary>
        public string dIn2Mm2(double inIn2, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inIn2 * in2_to_mm2;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "pcf" or "kg/m3", which goes with values formatted by dPcfKgm3.
        /// </summary>
        public string pcf_kgm3
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "pcf";
                }
                else
                {
                    return ("kg/m3");
                }
            }
        }
        /// <summary>
        /// Five-character labels. The customary label is padded with a space on each side to match
        /// "kg/m3".
        /// </summary>
        public string pcf_kgm3_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return " pcf ";
                }
                else
                {
                    return ("kg/m3");
                }
            }
        }

        /// <summary>
        /// Multiplier for dPcfKgm3. In customary mode it is 1.0, so the input is shown unchanged.
        /// </summary>
        public double pcf_to_kgm3
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (16.018f);
                }
            }
        }

        /// <summary>
        /// For example, 150 with decPlaces 0 gives 150 × 16.018 ≈ 2402.7, shown as "2403" in metric
        /// mode, or "150" in customary mode.
        /// </summary>
        public string dPcfKgm3(double inPcf, int decPlaces)
        {
            double d = inPcf * pcf_to_kgm3;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the pcf_to_kgm3 multiplier.
        /// </summary>
        public string dPcfKgm3(double inPcf, int decUS, int decMetric)
        {
            double d = inPcf * pcf_to_kgm3;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the pcf_to_kgm3 multiplier.
        /// </summary>
        public string dPcfKgm3(double inPcf, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inPcf * pcf_to_kgm3;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }
        /// <summary>
        /// Label pair "psf" or "kPa", which goes with values formatted by dPsfKpa.
        /// </summary>
        public string psf_kPa
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "psf";
                }
                else
                {
                    return ("kPa");
                }
            }
        }

        /// <summary>
        /// Multiplier for dPsfKpa. The metric factor is far below one, so metric results need more
        /// decimals than the customary input.
        /// </summary>
        public double psf_to_kPa
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (0.04788f);
                }
            }
        }

        /// <summary>
        /// For example, 100 with decPlaces 2 gives 100 × 0.04788 = 4.788, shown as "4.79" in metric
        /// mode.
        /// </summary>
        public string dPsfKpa(double inPsf, int decPlaces)
        {
            double d = inPsf * psf_to_kPa;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals, so customary values can show none while metric values keep two or
        /// three.
        /// </summary>
        public string dPsfKpa(double inPsf, int decUS, int decMetric)
        {
            double d = inPsf * psf_to_kPa;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the psf_to_kPa multiplier.
        /// </summary>
        public string dPsfKpa(double inPsf, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inPsf * psf_to_kPa;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "cy/ft" or "m3/m", which goes with values formatted by dCyftM3m.
        /// </summary>
        public string cyft_m3m
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "cy/ft";
                }
                else
                {
                    return ("m3/m");
                }
            }
        }
        /// <summary>
        /// Five-character labels. The metric label gets a leading space to match "cy/ft".
        /// </summary>
        public string cyft_m3m_CH
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "cy/ft";
                }
                else
                {
                    return (" m3/m");
                }
            }
        }

        /// <summary>
        /// Multiplier for dCyftM3m. In customary mode it is 1.0, so the input is shown unchanged.
        /// </summary>
        public double cyft_to_m3m
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (2.5084f);
                }
            }
        }

        /// <summary>
        /// For example, 0.5 with decPlaces 3 gives 0.5 × 2.5084 = 1.2542, shown as "1.254" in
        /// metric mode.
        /// </summary>
        public string dCyftM3m(double inCyft, int decPlaces)
        {
            double d = inCyft * cyft_to_m3m;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the cyft_to_m3m multiplier.
        /// </summary>
        public string dCyftM3m(double inCyft, int decUS, int decMetric)
        {
            double d = inCyft * cyft_to_m3m;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the cyft_to_m3m multiplier.
        /// </summary>
        public string dCyftM3m(double inCyft, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inCyft * cyft_to_m3m;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "cy" or "m3", which goes with values formatted by dCyM3.
        /// </summary>
        public string cy_m3
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "cy";
                }
                else
                {
                    return ("m3");
                }
            }
        }

        /// <summary>
        /// Multiplier for dCyM3. In customary mode it is 1.0, so the input is shown unchanged.
        /// </summary>
        public double cy_to_m3
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (0.7645549f);
                }
            }
        }

        /// <summary>
        /// For example, 10 with decPlaces 2 gives 10 × 0.7645549 ≈ 7.6455, shown as "7.65" in
        /// metric mode.
        /// </summary>
        public string dCyM3(double inCy, int decPlaces)
        {
            double d = inCy * cy_to_m3;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the cy_to_m3 multiplier.
        /// </summary>
        public string dCyM3(double inCy, int decUS, int decMetric)
        {
            double d = inCy * cy_to_m3;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the cy_to_m3 multiplier.
        /// </summary>
        public string dCyM3(double inCy, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inCy * cy_to_m3;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }

        /// <summary>
        /// Label pair "k-ft" or "kN-m", which goes with values formatted by dKftKnm.
        /// </summary>
        public string kft_kNm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return "k-ft";
                }
                else
                {
                    return ("kN-m");
                }
            }
        }
        /// <summary>
        /// Multiplier for dKftKnm. In customary mode it is 1.0, so the input is shown unchanged.
        /// </summary>
        public double kft_to_kNm
        {
            get
            {
                if (UseCustomaryUnits)
                {
                    return 1.0;
                }
                else
                {
                    return (1.35582f);
                }
            }
        }

        /// <summary>
        /// For example, 100 with decPlaces 1 gives 100 × 1.35582 = 135.582, shown as "135.6" in
        /// metric mode.
        /// </summary>
        public string dKftKnm(double inKft, int decPlaces)
        {
            double d = inKft * kft_to_kNm;
            string s = "f" + decPlaces.ToString();
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals for the kft_to_kNm multiplier.
        /// </summary>
        public string dKftKnm(double inKft, int decUS, int decMetric)
        {
            double d = inKft * kft_to_kNm;
            string s = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
            }
            return (d.ToString(s));
        }

        /// <summary>
        /// Per-mode decimals and alignment widths for the kft_to_kNm multiplier.
        /// </summary>
        public string dKftKnm(double inKft, int decUS, int formatUS, int decMetric, int formatMetric)
        {
            double d = inKft * kft_to_kNm;
            string s = "";
            string f = "";
            if (UseCustomaryUnits)
            {
                s = "f" + decUS.ToString();
                f = formatUS.ToString();
            }
            else
            {
                s = "f" + decMetric.ToString();
                f = formatMetric.ToString();
            }
            string ss = d.ToString(s);
            string frmtd = string.Format("{0," + f + "}", ss);
            return (frmtd);
        }
        /// <summary>
        /// Returns a run of spaces whose length depends on the mode, for padding text whose width
        /// differs between unit systems. For example, space(2, 4) gives two spaces in customary
        /// mode and four in metric mode.
        /// </summary>
        public string space(int ifUS, int ifMetric)
        {
            string s = "";
            if (UseCustomaryUnits)
            {
                // The customary count is copied into ifMetric so that one loop serves both modes.
                // A count of zero or less skips the loop and returns an empty string.
                ifMetric = ifUS;
            }
            for (int i = 0; i < ifMetric; i++)
            {
                s += " ";
            }
            return (s);
        }
    }
}
