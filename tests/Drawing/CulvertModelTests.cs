using System;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorsaRio;
using SolmeVan.Tests.Culvert;
using Xunit;

namespace SolmeVan.Tests.Drawing
{
    /// <summary>
    /// The 3D model of a two-cell precast box designed under 3 ft of fill, in inches: X along the
    /// barrel, Y up and Z across for CulvertModeler; X across, Y along and Z up for EvvoVia.
    /// </summary>
    public class CulvertModelTests
    {
        static readonly Lazy<CulvertProject> Designed = new Lazy<CulvertProject>(() => CulvertRun.Analyse(CulvertRun.Project(2, 3, ProgramOperationTypes.DesignMode), out _).project);

        const double Tolerance = 1e-6;

        [Fact]
        public void TwoCellBox_ConcreteHasTheOuterSizeAndEachBarKeepsTheCoverOfItsFaceOutsideOrInTheCells()
        {
            var cp = Designed.Value.DeepCopy();
            foreach (CBarMark mark in cp.BarSchedule.m_oBarMark)
                mark.Size = 4; // one bar size, so that every bar axis is cover + 0.25 from its face
            double span = cp.ClearSpan * 12, bottom = cp.BottomSlabThickness, top = bottom + cp.ClearHeight * 12;
            double width = 2 * cp.ExteriorWallThickness + 2 * span + cp.InteriorWallThickness, height = top + cp.TopSlabThickness;
            var modeler = new CulvertModeler(cp);

            EntityList concrete = modeler.GetConcrete();
            EntityList bars = modeler.GetReinforcement(concrete);

            var box = concrete.Single();
            Assert.Equal(new[] { 0, 0, 0, cp.Length * 12, height, width }, new[] { box.BoxMin.X, box.BoxMin.Y, box.BoxMin.Z, box.BoxMax.X, box.BoxMax.Y, box.BoxMax.Z });
            // Each bar on the plane its face's cover sets: in a slab, level at the cover from its
            // outer face or from the cells' floor or soffit; in a wall, at the cover from its outer
            // face or from the side faces of the cells; a corner bar, with its legs at the
            // covers of the outer faces.
            const double r = 0.25;
            double[] slabPlanes = { cp.CoverExteriorBottomSlab + r, bottom - cp.CoverInteriorBottom - r, top + cp.CoverInteriorTop + r, height - cp.CoverExteriorTopSlab - r };
            double c = cp.CoverInterior + r, cw = cp.CoverExteriorWalls + r, left1 = cp.ExteriorWallThickness, left2 = left1 + span + cp.InteriorWallThickness;
            double[] wallPlanes = { cw, left1 - c, left1 + span + c, left2 - c, left2 + span + c, width - cw };
            Func<Entity, double, bool> onSlabPlane = (b, y) => Math.Abs(b.BoxMin.Y - y) < Tolerance && Math.Abs(b.BoxMax.Y - y) < Tolerance;
            Func<Entity, double, bool> onWallPlane = (b, z) => Math.Abs(b.BoxMin.Z - z) < Tolerance && Math.Abs(b.BoxMax.Z - z) < Tolerance;
            Assert.All(bars.Where(b => b.LayerName != "Corners"), b => Assert.True(slabPlanes.Any(y => onSlabPlane(b, y)) || wallPlanes.Any(z => onWallPlane(b, z))));
            Assert.All(bars.Where(b => b.LayerName == "Corners"), b =>
                Assert.True((Math.Abs(b.BoxMin.Z - cw) < Tolerance || Math.Abs(b.BoxMax.Z - (width - cw)) < Tolerance) &&
                            (Math.Abs(b.BoxMin.Y - slabPlanes[0]) < Tolerance || Math.Abs(b.BoxMax.Y - slabPlanes[3]) < Tolerance)));
            Assert.All(slabPlanes, y => Assert.Contains(bars, b => onSlabPlane(b, y)));
            Assert.All(wallPlanes, z => Assert.Contains(bars, b => onWallPlane(b, z)));
        }

        /// <summary>
        /// The corner bars of the top and bottom slabs, from the project's A1 and A2 marks: the slab
        /// leg runs at the slab's exterior cover (plus half a bar) from its outer face, the wall
        /// leg at the walls' cover from the outer wall faces, and every bar within the barrel less
        /// that cover.
        /// </summary>
        [Fact]
        public void SlabCornerBars_FollowTheCoverTheProjectSets()
        {
            var cp = Designed.Value;
            double width = 2 * cp.ExteriorWallThickness + 2 * cp.ClearSpan * 12 + cp.InteriorWallThickness;
            double height = cp.BottomSlabThickness + cp.ClearHeight * 12 + cp.TopSlabThickness, length = cp.Length * 12, cw = cp.CoverExteriorWalls;
            foreach (bool isTop in new[] { true, false })
            {
                CBarMark mark = cp.BarSchedule.GetBarMark(isTop ? BarLocationTypes.CornerTopBar : BarLocationTypes.CornerBottomBar);
                double d = EvvoVia.BarDiameter(mark.Size), cover = isTop ? cp.CoverExteriorTopSlab : cp.CoverExteriorBottomSlab;

                EntityList bars = EvvoVia.CornerBars(d, mark.Spacing, mark.VertLegLength, mark.HorizLegLength, 0, 0, cp.ClearHeight * 12, cp.ClearSpan * 12, 2,
                    cp.ExteriorWallThickness, cp.InteriorWallThickness, cp.TopSlabThickness, cp.BottomSlabThickness, length, cw, cw, cover, isTop);

                Assert.NotEmpty(bars);
                Assert.All(bars, bar =>
                {
                    Assert.Equal(isTop ? height - cover - d / 2 : cover + d / 2, isTop ? bar.BoxMax.Z : bar.BoxMin.Z, 6);
                    Assert.True(Math.Abs(bar.BoxMin.X - cw - d / 2) < Tolerance || Math.Abs(bar.BoxMax.X - (width - cw - d / 2)) < Tolerance);
                    Assert.InRange(bar.BoxMax.X - bar.BoxMin.X, mark.HorizLegLength - Tolerance, mark.HorizLegLength + Tolerance);
                    Assert.InRange(bar.BoxMin.Y, cw, length - cw);
                });
                Assert.Equal(bars.Count / 2, bars.Count(b => b.BoxMin.X < width / 2));
            }
        }

        /// <summary>
        /// Mesh walls with one sheet a face, flat or C-shaped: the interior-wall sheets stand only
        /// at the one interior wall of two cells, so as many bars reach into the far exterior wall
        /// as into the near one.
        /// </summary>
        [Fact]
        public void TwoCellMeshBoxWithOneSheetAFace_SheetsOnlyTheInteriorWallThatExists()
        {
            foreach (var lap in new[] { global::Renledex.Reinforcement.Mesh.LapLoc.Wall, global::Renledex.Reinforcement.Mesh.LapLoc.Right })
            {
                var cp = Designed.Value.DeepCopy();
                cp.ReinforcementType = ReinforcementTypes.Mesh;
                cp.SheetCountInt = global::Renledex.Reinforcement.Mesh.SheetCount.One;
                cp.LapLocInt = lap;
                double width = 2 * cp.ExteriorWallThickness + 2 * cp.ClearSpan * 12 + cp.InteriorWallThickness;

                EntityList bars = new CulvertModeler(cp).GetReinforcement();

                int near = bars.Count(b => b.BoxMin.Z < cp.ExteriorWallThickness), far = bars.Count(b => b.BoxMax.Z > width - cp.ExteriorWallThickness);
                Assert.NotEqual(0, near);
                Assert.Equal(near, far);
            }
        }
    }
}
