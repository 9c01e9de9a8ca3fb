using System.Linq;
using Xunit;

namespace SolmeVan.Tests.Culvert
{
    /// <summary>
    /// A project that the program makes new runs with the settings that a file opened without them gets.
    /// </summary>
    public class NewProjectTests
    {
        /// <summary>
        /// It holds the AREMA load groups: switched to AREMA, its factored moments are those of
        /// group 1 alone, 1.4 (D + E) + 2.33 (L + LS), with the earth pressure that relieves the
        /// moment taken at the minimum coefficient.
        /// </summary>
        [Fact]
        public void SwitchedToArema_FactorsItsMomentsByLoadGroup1()
        {
            var cp = CulvertRun.Project(1, 4, ProgramOperationTypes.AnalysisMode);
            cp.TopSlabThickness = cp.BottomSlabThickness = cp.ExteriorWallThickness = 10;
            cp.Specification = SpecificationTypes.AREMA;
            cp.ShearCriticalSectionLocation = ShearCriticalSectionLocations.FaceOfSupport;

            var r = CulvertRun.Analyse(cp, out _).analysis.gv.Results;

            int mid = 16, mid12 = 17; // top slab (member 2) mid-span: 11 and 12 results a member
            Assert.True(r.rMspUnfTenth[mid] < 0);
            double lp = cp.LateralPressureCoefficientMin / cp.LateralPressureCoefficientMax;
            double expected = 1.4 * (r.rMdlUnfTenth[mid] + r.rMevUnfTenth[mid] + r.rMdwUnfTenth[mid] + lp * r.rMspUnfTenth[mid])
                            + 2.33 * (r.rMllposUnfTenth[mid12] + lp * r.rMlsUnfTenth[mid]);
            Assert.Equal(expected, r.fmomp[mid], 0.001 * expected);
        }

        /// <summary>
        /// It adjusts the steel layout of small boxes: walls under 6 ft, whose outside face the
        /// corner bars cover and the design leaves without a bar, get no B2 bars in the schedule.
        /// </summary>
        [Fact]
        public void LowWallsInDesignMode_ScheduleNoExteriorWallOutsideFaceBars()
        {
            var cp = CulvertRun.Project(2, 2, ProgramOperationTypes.DesignMode);
            Assert.True(cp.ClearHeight < 6);

            var run = CulvertRun.Analyse(cp, out string message);

            Assert.Null(message);
            var marks = run.project.BarSchedule.m_oBarMark.Cast<CBarMark>().ToList();
            Assert.Contains(marks, m => m.LocationType == BarLocationTypes.CornerTopBar && m.Size >= 3);
            Assert.DoesNotContain(marks, m => m.LocationType == BarLocationTypes.ExteriorWallOutsideFace);
        }
    }
}
