using System.Linq;
using Xunit;

namespace SolmeVan.Tests.Culvert
{
    public class BarScheduleTests
    {
        /// <summary>
        /// A detailed design's last pass takes each mark's required area from the design schedule;
        /// a mark that schedule lacks keeps its own instead of the last mark scanned.
        /// </summary>
        [Fact]
        public void CopyNoAsReq_MarkTheDesignScheduleLacks_KeepsItsOwnRequiredArea()
        {
            var design = new CBarSchedule();
            design.AddBarMark(new CBarMark { Mark = "B1", AsRequired = 0.9f });
            var lastPass = new CBarSchedule();
            lastPass.AddBarMark(new CBarMark { Mark = "A1", AsRequired = 0.4f });

            design.Copy_NoAsReq(lastPass);

            Assert.Equal(0.4f, design.m_oBarMark.Cast<CBarMark>().Single(m => m.Mark == "A1").AsRequired);
        }

        /// <summary>
        /// With no bottom slab, a top-slab outside-face longitudinal mark with no bars is filled
        /// across the structure's width from the C1 template after design.
        /// </summary>
        [Fact]
        public void ArrangeBarsAfterDesign_NoBottomSlab_FillsAnEmptyTopOutsideLongitudinalMark()
        {
            var cp = CulvertRun.Project(1, 3, ProgramOperationTypes.DesignMode);
            cp.BottomSlabSupport = BottomSlabSupportTypes.NoBottomSlabPinnedSupports;
            cp.BarSchedule = new CBarSchedule();
            cp.BarSchedule.AddBarMark(new CBarMark { Mark = "C1", Quantity = 60, Spacing = 12, Length = 20, TotalWeight = 600, AsRequired = 0.2f });
            cp.BarSchedule.AddBarMark(new CBarMark { Mark = "C1", LocationType = BarLocationTypes.LongitudinalTopSlabOutsideFace, Quantity = 0 });

            cp.ArrangeBarsAfterDesign(cp.Reinforcement.DefaultBarSizeList.ToArray(), new double[39]);

            var top = cp.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabOutsideFace);
            float width = cp.ClearSpan + 2 * cp.ExteriorWallThickness / 12;
            Assert.Equal((int)System.Math.Ceiling(width), top.Quantity);
        }
    }
}
