using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Renledex;
using Renledex.Force;
using Renledex.Foundation;
using Xunit;

namespace SolmeVan.Tests.Foundation
{
    public class StripFootingTests
    {
        // A 48 in slab, 12 in thick, under a 12 in wall carrying 10 k DC, 5 k LL down and 1 k
        // EH at rest toward the right, per foot of wall.
        static StripFooting Footing()
        {
            var footing = new StripFooting(new ProjectInformation(), null);
            footing.LoadingConditions = new ObservableCollection<ObservableCollection<PointLoad>>
            {
                new ObservableCollection<PointLoad>
                {
                    new PointLoad { Label = "DC", yComponent = -10 },
                    new PointLoad { Label = "LL", yComponent = -5 },
                    new PointLoad { Label = "EH_atRest", xComponent = 1 },
                }
            };
            return footing;
        }

        // Strength I with maximum factors: V = 1.25 (10 + 0.6 self weight) + 1.75 5 = 22.0,
        // H = 1.35; M about the left corner = 2 (-22) - 1 ft 1.35, so e = 45.35 / 22 - 2.
        [Fact]
        public void BearingShearAndFlexuralSteelMatchHandCalculation()
        {
            var footing = Footing();

            var bearing = footing._factoredBearing;
            Assert.Equal(-22.0, bearing.BearingForce, 6);
            Assert.Equal(-45.35, bearing.OverturningMoment, 6);
            double e = 45.35 / 22 - 2, max = 0, min = 0, l = 0, r = 0;
            StripFooting.BearingPressure(bearing.BearingForce, bearing.OverturningMoment / bearing.BearingForce - 2, 4, footing.SubgradeType, ref max, ref min, ref l, ref r);
            Assert.Equal(22 / (4 - 2 * e), max, 6);
            Assert.Equal(2 * e, l, 6);

            // Structural actions on a linear reaction: q = 5.5 (1 -+ 6e/4), slab 0.15 ksf x 1.25.
            double q0 = 5.5 * (1 - 6 * e / 4), slope = 5.5 * 12 * e / 16, w = 0.1875;
            Func<double, double> q = x => q0 + slope * x;
            // One-way shear at dv = 0.72 h = 8.64 in from the right face (x = 2.5 ft).
            double xs = 2.5 + 0.72;
            Assert.Equal((q(xs) + q(4)) / 2 * (4 - xs) - w * (4 - xs), footing.CriticalSections[StripFooting.CriticalSection.FRightShear].Shear, 6);
            // Two-way shear outside dv / 2 from both faces.
            double left = 1.5 - 0.36, right = 2.5 + 0.36;
            double twoWay = (q(0) + q(left)) / 2 * left + (q(right) + q(4)) / 2 * (4 - right) - w * (left + 4 - right);
            Assert.Equal(twoWay, footing._TwoWayShearSection.Shear, 6);

            // Flexure at the right face: Mu, then As for 1.33 Mu (< Mcr) with d = 8.6875 in and phi 0.9:
            // 0.9 As 60 (d - As 60 / (2 0.85 4 12)) = 1.33 Mu.
            double F = (q(2.5) + q(4)) / 2 * 1.5, arm = 1.5 * (q(2.5) + 2 * q(4)) / (3 * (q(2.5) + q(4)));
            double Mu = F * arm - w * 1.5 * 1.5 / 2;
            Assert.Equal(Mu, footing.CriticalSections[StripFooting.CriticalSection.FRightMoment].Moment, 6);
            double a = 60 / (0.85 * 4 * 12) / 2, target = 1.33 * Mu * 12 / (0.9 * 60);
            double As = (8.6875 - Math.Sqrt(8.6875 * 8.6875 - 4 * a * target)) / (2 * a);
            Assert.Equal(As, footing.FlexureAsRequired, 4);
        }

        [Fact]
        public void StfFileWrittenAndReadBackKeepsTheFooting()
        {
            var footing = Footing();
            footing.SlabWidth = 60;
            var info = new ProjectInformation { Name = "Wall footing" };

            // winStripFooting's Save As and Open: project information, then the footing.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".stf");
            using (var fs = new FileStream(path, FileMode.Create))
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(fs, info);
                formatter.Serialize(fs, footing);
            }
            ProjectInformation readInfo;
            StripFooting read;
            using (var infile = new FileStream(path, FileMode.Open))
            {
                var formatter = new BinaryFormatter();
                readInfo = (ProjectInformation)formatter.Deserialize(infile);
                read = (StripFooting)formatter.Deserialize(infile);
            }
            File.Delete(path);

            Assert.Equal("Wall footing", readInfo.Name);
            Assert.Null(read._window);
            Assert.Equal(60, read.SlabWidth);
            Assert.Equal(-10, read.LoadingConditions[0][0].yComponent);
            read.RunAnalysis();
            footing.RunAnalysis();
            Assert.Equal(footing._factoredBearing.BearingForce, read._factoredBearing.BearingForce, 9);
        }

        // With a window the message goes to its InvalidateReport; without one it is thrown.
        [Fact]
        public void WallWiderThanTheSlabIsRejected()
        {
            var footing = Footing();
            footing.WallThickness = 60;

            var ex = Assert.Throws<ArgumentException>(() => footing.RunAnalysis());
            Assert.Contains("narrower than the slab", ex.Message);
        }
    }
}
