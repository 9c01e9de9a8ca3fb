using System;
using System.Globalization;
using System.Windows.Data;

namespace Renledex.Interface
{
    /// <summary>
    /// A wpf <see cref="IValueConverter"/> that multiplies the double Value by <see cref="ScaleFactor"/> on <see cref="Convert(object, Type, object, CultureInfo)"/>
    /// and divides <see cref="ConvertBack(object, Type, object, CultureInfo)"/> by <see cref="ScaleFactor"/>
    /// </summary>
    public class ScaleConverter : IValueConverter
    {
        /// <summary>
        /// Factor to adjust scale by
        /// </summary>
        public double ScaleFactor { get; set; }

        /// <summary>
        /// Any value whose text parses as a double is scaled; anything else gives null. With
        /// ScaleFactor 1000, a source of 0.25 shows as 250, and entering 250 stores 0.25.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && double.TryParse(value.ToString(), out double dvalue))
            {
                dvalue *= ScaleFactor;
                return dvalue;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double dvalue))
            {
                dvalue /= ScaleFactor;
                return dvalue;
            }
            return null;
        }
    }
}
