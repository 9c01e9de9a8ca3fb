/*
 * Converts a unit weight between the kcf value held by the binding source and text in the
 * project's DensityLarge unit, formatted with the project's stringFormat. Text that won't parse is
 * replaced by the last text that did.
 */
using System;
using System.Windows.Data;

namespace Renledex
{
    public partial class winStripFooting
    {
        /// <summary>
        /// Works like AreaLargeConverter for a unit weight stored in kcf and shown in DensityLarge.
        /// </summary>
        public partial class DensityLargeConverter : IValueConverter
        {
            public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is double)) return null;
                return ((double)value).Convert(Units.Density.KCF, _projectInfo.DensityLarge).ToString(_projectInfo.stringFormat);
            }

            public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is String)) return null;
                double result;
                if (double.TryParse((string)value, out result))
                {
                    // Only text that parses is kept, so the fallback below reuses the last
                    // accepted entry.
                    lastConvertBackText = (string)value;
                    return result.Convert(_projectInfo.DensityLarge, Units.Density.KCF);
                }
                // If the kept text doesn't parse either, TryParse leaves result at 0, and that 0
                // is converted.
                double.TryParse(lastConvertBackText, out result);
                return result.Convert(_projectInfo.DensityLarge, Units.Density.KCF);
            }
        }
    }
}
