/*
 * Checks three things: the display converter, the float and double Convert extensions under each
 * alias of a unit, and the project unit labels that switch with the unit system.
 */
using Renledex;
using Renledex.Units;
using Xunit;

namespace SolmeVan.Tests.Renledex
{
    public class UnitConversionTests
    {
        [Fact]
        public void ConverterShowsCustomaryValuesAsTheyAreAndConvertsThemForMetric()
        {
            // True gives customary output, which formats the value unchanged with the first digit
            // count, so 12.5 shows as "12.5000".
            var us = new Converter(true);
            // False converts and uses the second digit count. 12.5 ft × 0.3048 = 3.81 m, and 60
            // ksi × 6.894757 = 413.685, shown as "413.69".
            var metric = new Converter(false);

            Assert.Equal(("ft", "m"), (us.ft_m, metric.ft_m));
            Assert.Equal("12.5000", us.dFtM(12.5, 4, 2));
            Assert.Equal("3.81", metric.dFtM(12.5, 4, 2));
            Assert.Equal("413.69", metric.dKsiMpa(60, 1, 2));
        }

        [Fact]
        public void FloatAndDoubleConversionsAgreeUnderEveryNameOfAUnit()
        {
            Assert.Equal(3.048f, 10f.Convert(Length.FT, Length.M), 4);
            Assert.Equal("1.00", 12f.ToFormattedString("0.00", Length.IN, Length.FT));
            Assert.Equal(0.3048, 1.0.Convert(Length.Feet, Length.Meters), 10);
            // Lower- and upper-case aliases of a unit must give identical results.
            Assert.Equal(1.0.Convert(Length.ft, Length.m), 1.0.Convert(Length.FT, Length.M));
            Assert.Equal(4.4482216, 1.0.Convert(Force.Kip, Force.KN), 6);
            Assert.Equal(1.3558179, 1.0.Convert(Moment.kip_ft, Moment.KNM), 6);
            Assert.Equal(6.894757, 1.0.Convert(Pressure.KSI, Pressure.MPA), 5);
            Assert.Equal(16.018463, 1.0.Convert(Density.PCF, Density.KilogramPerCubicMeter), 5);
            Assert.Equal(25.4, 1.0.IN_MM(), 10);
            // Length.None leaves the value unconverted.
            Assert.Equal(2.5, 2.5.Convert(Length.None, Length.M));
            Assert.Equal(6.894757f, 1f.Convert(Pressure.KSI, Pressure.MPA), 3);
        }

        [Fact]
        public void ProjectUnitLabelsFollowTheUnitSystemWhateverAliasSetIt()
        {
            var project = new ProjectInformation();
            Assert.Equal(new[] { "ft", "in", "k", "kip-ft", "ksf", "in2", "kcf" },
                new[] { project.LengthLarge_Str, project.LengthSmall_Str, project.ForceLarge_Str, project.MomentLarge_Str, project.PressureLarge_Str, project.AreaSmall_Str, project.DensityLarge_Str });

            // Setting the alias M reads back as Metric and switches every label.
            project.ProjectUnits = global::Renledex.Enums.Units.M;
            Assert.Equal(global::Renledex.Enums.Units.Metric, project.ProjectUnits);
            Assert.Equal(new[] { "m", "mm", "kN", "kN-m", "MPa", "mm2", "kgpm3" },
                new[] { project.LengthLarge_Str, project.LengthSmall_Str, project.ForceLarge_Str, project.MomentLarge_Str, project.PressureLarge_Str, project.AreaSmall_Str, project.DensityLarge_Str });

            // Setting LengthLarge alone returns only that label to "ft". The format string still
            // rounds 0.3048 m to "0.305".
            project.LengthLarge = Length.Feet;
            Assert.Equal("ft", project.LengthLarge_Str);
            Assert.Equal("0.305", 1.0.ToFormattedString(project.stringFormat, Length.Feet, Length.M));
        }
    }
}
