/*
 * Displays a bound number in a chosen unit and turns edited text back into the original unit for a
 * WPF multi-binding. Convert expects four values in order: the number (double or float), the unit
 * it is stored in, the unit to show, and a format string. It picks a unit family by the runtime
 * type name of the stored unit and calls the matching Convert extension. It keeps the last inputs
 * in fields, because ConvertBack receives only the edited text and reverses the conversion from
 * the shown unit to the stored unit. ConvertBack therefore depends on Convert having run first on
 * the same instance, and sharing one instance between bindings would mix their cached units.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace Renledex
{
    public class UnitConverter : IMultiValueConverter
    {
        object format;
        /// <summary>
        /// Stored unit from the last Convert call; ConvertBack converts into it.
        /// </summary>
        object from;
        /// <summary>
        /// Raw value from the last Convert call, returned by ConvertBack when the first target type
        /// is neither float nor double.
        /// </summary>
        object orig;
        /// <summary>
        /// Shown unit from the last Convert call; ConvertBack converts out of it.
        /// </summary>
        object to;

        /// <summary>
        /// Returns the formatted text, or null when values[0] is neither a boxed double nor a boxed
        /// float, for example a boxed int.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The fields are cached before any type check, so they are overwritten even when this
            // call ends up returning null.
            orig = values[0];
            from = values[1];
            to = values[2];
            format = values[3];

            if (values[0] is double)
            {
                double d = 0;
                // Dispatch uses only the short type name, so values[1] must be non-null and
                // values[2] must be of the same unit type, or the cast throws. A type name outside
                // this list leaves d at 0, and 0 is then formatted and shown.
                switch (values[1].GetType().Name)
                {
                    case "Area":
                        d = ((double)values[0]).Convert((Units.Area)values[1], (Units.Area)values[2]); 
                        break;
                    case "AreaPerLength":
                        d = ((double)values[0]).Convert((Units.AreaPerLength)values[1], (Units.AreaPerLength)values[2]); 
                        break;
                    case "Density":
                        d = ((double)values[0]).Convert((Units.Density)values[1], (Units.Density)values[2]);
                        break;
                    case "Force":
                        d = ((double)values[0]).Convert((Units.Force)values[1], (Units.Force)values[2]);
                        break;
                    case "Length":
                        d = ((double)values[0]).Convert((Units.Length)values[1], (Units.Length)values[2]);
                        break;
                    case "LineLoad":
                        d = ((double)values[0]).Convert((Units.LineLoad)values[1], (Units.LineLoad)values[2]);
                        break;
                    case "Moment":
                        d = ((double)values[0]).Convert((Units.Moment)values[1], (Units.Moment)values[2]);
                        break;
                    case "MomentofInertia":
                        d = ((double)values[0]).Convert((Units.MomentofInertia)values[1], (Units.MomentofInertia)values[2]);
                        break;
                    case "Pressure":
                        d = ((double)values[0]).Convert((Units.Pressure)values[1], (Units.Pressure)values[2]);
                        break;
                    case "SectionModulus":
                        d = ((double)values[0]).Convert((Units.SectionModulus)values[1], (Units.SectionModulus)values[2]);
                        break;
                }

                // A null format string falls back to general formatting. The current culture is
                // used, not the culture argument.
                return d.ToString((string)values[3]);

            }
            else if (values[0] is float)
            {
                float f = 0;
                switch (values[1].GetType().Name)
                {
                    case "Area":
                        f = ((float)values[0]).Convert((Units.Area)values[1], (Units.Area)values[2]);
                        break;
                    case "AreaPerLength":
                        // AreaPerLength is the only float case that goes through double and
                        // narrows the result back to float. The other float cases call float
                        // overloads directly.
                        f = (float)((double)(float)values[0]).Convert((Units.AreaPerLength)values[1], (Units.AreaPerLength)values[2]);
                        break;
                    case "Density":
                        f = ((float)values[0]).Convert((Units.Density)values[1], (Units.Density)values[2]);
                        break;
                    case "Force":
                        f = ((float)values[0]).Convert((Units.Force)values[1], (Units.Force)values[2]);
                        break;
                    case "Length":
                        f = ((float)values[0]).Convert((Units.Length)values[1], (Units.Length)values[2]);
                        break;
                    case "LineLoad":
                        f = ((float)values[0]).Convert((Units.LineLoad)values[1], (Units.LineLoad)values[2]);
                        break;
                    case "Moment":
                        f = ((float)values[0]).Convert((Units.Moment)values[1], (Units.Moment)values[2]);
                        break;
                    case "MomentofInertia":
                        f = ((float)values[0]).Convert((Units.MomentofInertia)values[1], (Units.MomentofInertia)values[2]);
                        break;
                    case "Pressure":
                        f = ((float)values[0]).Convert((Units.Pressure)values[1], (Units.Pressure)values[2]);
                        break;
                    case "SectionModulus":
                        f = ((float)values[0]).Convert((Units.SectionModulus)values[1], (Units.SectionModulus)values[2]);
                        break;
                }

                // Formatted the same way as the double branch, with float precision.
                return f.ToString((string)values[3]);
            }

            // Any other value type gives null, so the target shows nothing.
            return null;
        }

        /// <summary>
        /// Parses the edited text and undoes Convert by converting from the cached shown unit back
        /// to the cached stored unit. targetTypes[0] chooses float or double, and targetTypes[1]
        /// chooses the unit family. The returned array holds a single element, meant for the value
        /// binding.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {
                // Exact Type equality is used, so a nullable float target does not match here and
                // falls through to returning orig.
                if (targetTypes[0] == typeof(float))
                {
                    float f = 0;
                    // TryParse uses the current culture. For input such as "abc" it fails and sets
                    // f to 0, so control skips to the final return and hands back 0.
                    if(float.TryParse((string)value, out f))
                    {
                        // Casts the cached to and from fields to the family given by
                        // targetTypes[1]. They must have been set by a Convert call for that same
                        // unit type.
                        if(targetTypes[1] == typeof(Units.Area))
                        {
                            return new object[] { f.Convert((Units.Area)to, (Units.Area)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.AreaPerLength))
                        {
                            // Goes through double and narrows back to float, as in the forward
                            // float conversion for this unit.
                            return new object[] { (float)((double)f).Convert((Units.AreaPerLength)to, (Units.AreaPerLength)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.Density))
                        {
                            return new object[] { f.Convert((Units.Density)to, (Units.Density)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.Force))
                        {
                            return new object[] { f.Convert((Units.Force)to, (Units.Force)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.Length))
                        {
                            return new object[] { f.Convert((Units.Length)to, (Units.Length)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.LineLoad))
                        {
                            return new object[] { f.Convert((Units.LineLoad)to, (Units.LineLoad)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.Moment))
                        {
                            return new object[] { f.Convert((Units.Moment)to, (Units.Moment)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.MomentofInertia))
                        {
                            return new object[] { f.Convert((Units.MomentofInertia)to, (Units.MomentofInertia)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.Pressure))
                        {
                            return new object[] { f.Convert((Units.Pressure)to, (Units.Pressure)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.SectionModulus))
                        {
                            return new object[] { f.Convert((Units.SectionModulus)to, (Units.SectionModulus)from) };
                        }
                    }

                    // Reached when parsing fails (f is 0) or when targetTypes[1] matches no listed
                    // unit type. In the second case the parsed number is returned without
                    // conversion.
                    return new object[] { f };
                }
                else if (targetTypes[0] == typeof(double))
                {
                    double d = 0;
                    // Same parse rule as the float branch: on failure d is 0 and the final return
                    // sends back 0.
                    if (double.TryParse((string)value, out d))
                    {
                        if (targetTypes[1] == typeof(Units.Area))
                        {
                            return new object[] { d.Convert((Units.Area)to, (Units.Area)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.AreaPerLength))
                        {
                            // The double branch calls the double overload directly, without the
                            // narrowing used in the float path.
                            return new object[] { d.Convert((Units.AreaPerLength)to, (Units.AreaPerLength)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.Density))
                        {
                            return new object[] { d.Convert((Units.Density)to, (Units.Density)from)};
                        }
                        else if (targetTypes[1] == typeof(Units.Force))
                        {
                            return new object[] { d.Convert((Units.Force)to, (Units.Force)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.Length))
                        {
                            return new object[] { d.Convert((Units.Length)to, (Units.Length)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.LineLoad))
                        {
                            return new object[] { d.Convert((Units.LineLoad)to, (Units.LineLoad)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.Moment))
                        {
                            return new object[] { d.Convert((Units.Moment)to, (Units.Moment)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.MomentofInertia))
                        {
                            return new object[] { d.Convert((Units.MomentofInertia)to, (Units.MomentofInertia)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.Pressure))
                        {
                            return new object[] { d.Convert((Units.Pressure)to, (Units.Pressure)from) };
                        }
                        else if (targetTypes[1] == typeof(Units.SectionModulus))
                        {
                            return new object[] { d.Convert((Units.SectionModulus)to, (Units.SectionModulus)from) };
                        }
                    }

                    // Parse failure gives 0. An unmatched unit type gives the parsed number
                    // unconverted.
                    return new object[] { d };
                }

                // For target types other than float and double, returns the value last seen by
                // Convert, so the source is written back unchanged.
                return new object[] { orig };
            }

            // Any value that is not a string, including null, gives null.
            return null;
        }
    }
}
