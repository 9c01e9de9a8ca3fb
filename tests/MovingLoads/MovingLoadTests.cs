using System;
using System.Linq;
using SolmeVan.Tests.Culvert;
using Xunit;

namespace SolmeVan.Tests.MovingLoads
{
    public class MovingLoadTests
    {
        /// <summary>
        /// A one-cell box at zero fill whose walls are released for moment at their tops: the top
        /// slab is a simple span L between the wall centre lines. The HL-93 axles are 14 ft apart,
        /// more than L, so one 32 kip axle at a time is on it, as a wheel line of
        /// P = 16 · 1.2 (MPF) · 1.33 (IM at zero fill) / (4 + 0.06 S) per foot of width. The truck
        /// steps by L/20 and so stops on every tenth point, where the envelope of the maximum
        /// moment is P·x·(L − x)/L, the largest, P·L/4, with an axle at midspan. Tolerance:
        /// 0.01 % of that largest moment (the envelopes are held in single precision).
        /// </summary>
        [Fact]
        public void TruckAcrossASimplySupportedTopSlab_GivesTheHandEnvelopeOfTheMaximumMoment()
        {
            var cp = CulvertRun.Project(1, 0, ProgramOperationTypes.AnalysisMode);
            cp.ClearSpan = 10;
            cp.TopSlabThickness = cp.BottomSlabThickness = cp.ExteriorWallThickness = 10;
            cp.UseHaunchesInWalls = cp.UseHaunchesInAnalysisModel = false;
            cp.WallJointLocation = WallJointLocations.Top;
            cp.WallJointRelease = WallJointReleases.Moment;
            cp.UserDefinedLongitudinalSteel = true; // the project has no bars to take the distribution steel from
            cp.AlwaysCalculateDeflection = true;

            var analysis = CulvertRun.Analyse(cp, out _).analysis;

            double L = cp.ClearSpan + 10 / 12.0, P = 16 * 1.2 * 1.33 / (4 + 0.06 * cp.ClearSpan), tolerance = 1e-4 * P * L / 4;
            for (int k = 0; k <= 10; k++)
            {
                double x = k * L / 10;
                // the top slab is member 2: slots 12 to 22, in kip-ft per foot of width
                Assert.Equal(P * x * (L - x) / L, analysis.gv.Results.rMllposUnfTruckTenth[12 + k], tolerance);
                Assert.Equal(0, analysis.gv.Results.rMllnegUnfTruckTenth[12 + k], tolerance);
            }
            var atMaximum = analysis.oTruckPositions.Item(0);
            Assert.Contains(Enumerable.Range(0, atMaximum.AxleCount).Select(atMaximum.GetAxle),
                            a => Math.Abs(a.rAxleWeight - P) < 1e-4 && Math.Abs(a.rAxlePosition - L / 2) < 1e-4);
            var atMaximumDeflection = analysis.oTruckPositions.Item(4);
            Assert.Contains(Enumerable.Range(0, atMaximumDeflection.AxleCount).Select(atMaximumDeflection.GetAxle),
                            a => Math.Abs(a.rAxleWeight - P) < 1e-4 && Math.Abs(a.rAxlePosition - L / 2) < 1e-4);
        }
    }
}
