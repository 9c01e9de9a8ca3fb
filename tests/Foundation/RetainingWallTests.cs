using System;
using System.Collections.Generic;
using System.Linq;
using Renledex;
using Renledex.Foundation;
using Xunit;

namespace SolmeVan.Tests.Foundation
{
    public class RetainingWallTests
    {
        // An 8 ft base (2 ft toe, 1 ft vertical stem, 5 ft heel), 1.5 ft footing, 10 ft of level
        // backfill against the stem, Rankine with phi 30 (Ka = 1/3), 0.12 kcf soil, 0.15 kcf
        // concrete, base friction 30 degrees.
        static T Wall<T>() where T : RetainingWall, new()
        {
            var wall = new T
            {
                heightStem = 0, depthBackfill = 10, thicknessStem = 1, DeltaToe = 0, DeltaHeel = 0,
                thicknessFoot = 1.5, lengthToe = 2, lengthHeel = 5, depthBurial = 1.5, slopeBackfill = 0,
                lateralBackfillTheory = RetainingWall.LateralEarthTheory.Rankine
            };
            return wall;
        }

        // The analysis as winRetainingWall.DrawOutput runs it.
        static void Design(RetainingWall wall)
        {
            wall.permanent = new List<RetainingWall.RW_Results>();
            wall.transient = new List<RetainingWall.RW_Results>();
            wall.PermanentLoadCases();
            wall.SurchargeLoadCases();
            wall.LoadCombinations(true, true);
            wall.FlexureCapacity();
        }

        // Thrust 0.5 (1/3) 0.12 11.5² = 2.645 at 11.5 / 3; concrete 1.8 at 4 and 1.5 at 2.5;
        // backfill 6.0 at 5.5. e = B/2 - (stabilizing - overturning) / V, q = V / (B - 2e).
        [Fact]
        public void LrfdWallEarthPressureSlidingOverturningAndBearingMatchHandCalculation()
        {
            var wall = Wall<LRFD_6th_RetainingWall>();
            Design(wall);

            var thrust = wall.permanent.Single(r => r.label == "Lateral Earth Pressure");
            Assert.Equal(2.645, thrust.SL_Force, 4);
            Assert.Equal(2.645 * 11.5 / 3, thrust.OT_Moment, 4);

            // Sliding: 0.9 DC + 1.0 EV against 1.5 EH, phi 0.8.
            double V = 0.9 * 3.3 + 6.0, H = 1.5 * 2.645;
            Assert.Equal(H, wall._stability[0], 4);
            Assert.Equal(0.8 * V * Math.Tan(Math.PI / 6), wall._stability[1], 4);

            // Eccentricity from the same factors.
            double stabilizing = 0.9 * (1.8 * 4 + 1.5 * 2.5) + 6.0 * 5.5, overturning = H * 11.5 / 3;
            Assert.Equal(overturning - stabilizing, wall._stability[2], 4);
            Assert.Equal(4 - (stabilizing - overturning) / V, wall._stability[3], 4);

            // Bearing: 1.25 DC + 1.35 EV + 1.5 EH, uniform over B - 2e.
            double Vb = 1.25 * 3.3 + 1.35 * 6.0, eb = 4 - (1.25 * 10.95 + 1.35 * 33 - overturning) / Vb;
            Assert.Equal(Vb / (8 - 2 * eb), wall._stability[4], 4);
            Assert.StartsWith("Strength I Bearing: 1.25DC + 1.35EV_ret + 1.50EH_active", wall._stabilityLabel[4]);
        }

        [Fact]
        public void ChbdcWallUsesUls1Factors()
        {
            var wall = Wall<CHBDC_RetainingWall>();
            Design(wall);

            // Sliding: 0.9 D + 0.8 DF against 1.25 E; bearing: 1.2 D + 1.25 DF + 1.25 E.
            double V = 0.9 * 3.3 + 0.8 * 6.0, H = 1.25 * 2.645;
            Assert.Equal(H, wall._stability[0], 4);
            Assert.Equal(0.8 * V * Math.Tan(Math.PI / 6), wall._stability[1], 4);
            double overturning = H * 11.5 / 3;
            Assert.Equal(4 - (0.9 * 10.95 + 0.8 * 33 - overturning) / V, wall._stability[3], 4);
            double Vb = 1.2 * 3.3 + 1.25 * 6.0, eb = 4 - (1.2 * 10.95 + 1.25 * 33 - overturning) / Vb;
            Assert.Equal(Vb / (8 - 2 * eb), wall._stability[4], 4);
        }

        [Fact]
        public void NegativeStemHeightIsRejected()
        {
            var wall = Wall<LRFD_6th_RetainingWall>();
            wall.heightStem = -1;
            var ex = Assert.Throws<ArgumentException>(() => Design(wall));
            Assert.Contains("negative", ex.Message);
        }
    }
}
