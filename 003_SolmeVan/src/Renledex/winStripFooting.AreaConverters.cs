/*
 * WPF value converters for area fields on this window: Convert turns a stored double into text in
 * the project's chosen unit and format, and ConvertBack parses typed text and converts it back to
 * the stored unit. The large-area converter stores square inches and the small-area converter
 * stores square feet. Both read shared unit and format settings from _projectInfo, so changing
 * those settings changes every bound field.
 */
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Sys;
using devDept.Eyeshot;
using devDept.Eyeshot.Graphics;
using Renledex;
using Renledex.Interfaces;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Arrow = devDept.Eyeshot.Entities.Arrow;
using System.Windows.Data;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.IO.Packaging;
using devDept.Eyeshot.Translators;
namespace Renledex
{
    public partial class winStripFooting : Window, ITextReport, Renledex.Interfaces.INotifyPropertyChanged
    {

        public class AreaLargeConverter : IValueConverter
        {
            /// <summary>
            /// Last text that parsed as a number, kept separately by each converter instance and
            /// reused when later input does not parse.
            /// </summary>
            string lastConvertBackText;
            public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
            {
                // Any value that is not a double gives null, so the binding shows nothing.
                if (!(value is double)) return null;
                // _projectInfo is used here without an instance of the window, so it is a static
                // member shared by all these converters.
                var convertedValue = ((double)value).Convert(Units.Area.SQ_IN, _projectInfo.AreaLarge);
                var resultString = convertedValue.ToString(_projectInfo.stringFormat);
               
                return resultString;
            }

            public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is String)) return null;
                double areaResult;
                // Text is parsed with TryParse, so bad input never throws here.
                if (double.TryParse((string)value, out areaResult))
                {

                    lastConvertBackText = (string)value;
                    var convertedValue = areaResult.Convert(_projectInfo.AreaLarge, Units.Area.SQ_IN);
                    return convertedValue;
                }
                else
                {
                    // Bad input falls back to the last good text. Typing "12" and then "12x"
                    // returns the value for 12 again. Before any good text, the parse gives 0.
                    double.TryParse(lastConvertBackText, out areaResult);
                    return areaResult.Convert(_projectInfo.AreaLarge, Units.Area.SQ_IN);
                }
            }
        }

        public class AreaSmallConverter : IValueConverter
        {
            string lastConvertBackText;
            public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is double)) return null;
                // Stored values here are in square feet, not square inches.
                var convertedValue = ((double)value).Convert(Units.Area.SQ_FT, _projectInfo.AreaSmall);
                var resultString = convertedValue.ToString(_projectInfo.stringFormat);
              
                return resultString;
            }

            public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is String)) return null;
                double areaResult;
                if (double.TryParse((string)value, out areaResult))
                {

                    lastConvertBackText = (string)value;
                    var convertedValue = areaResult.Convert( _projectInfo.AreaSmall, Units.Area.SQ_FT);
                    return convertedValue;
                }
                else
                {
                    // Same fallback as the large converter, using this instance's own last good
                    // text.
                    double.TryParse(lastConvertBackText, out areaResult);
                    return areaResult.Convert(_projectInfo.AreaSmall, Units.Area.SQ_FT);
                }
            }
        }
        public partial class DensityLargeConverter : IValueConverter
        {
            string lastConvertBackText;
        }
    }
}
