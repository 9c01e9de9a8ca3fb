using System.Linq;
using Xunit;

namespace SolmeVan.Tests.Culvert
{
    public class CulvertAnalysisTests
    {
        /// <summary>
        /// Fill load on a closed frame of one cell with equal members (centre-line span L, height
        /// H): the top and bottom slabs carry w = Fe·γs·fill (LRFD 12.11.2.2, Fe = 1 + 0.2·fill/Bc),
        /// the walls carry the constant corner moment w·L²/12 · L/(L + H), and the slab mid-span
        /// moment is w·L²/8 less that.
        /// </summary>
        [Fact]
        public void SingleCellBoxUnderHl93WithFill_EarthMomentsMatchTheFrameHandCalculation()
        {
            var cp = CulvertRun.Project(1, 4, ProgramOperationTypes.AnalysisMode);
            cp.TopSlabThickness = cp.BottomSlabThickness = cp.ExteriorWallThickness = 10;

            var run = CulvertRun.Analyse(cp, out string message);

            double L = cp.ClearSpan + 10 / 12.0, H = cp.ClearHeight + 10 / 12.0, outsideWidth = cp.ClearSpan + 20 / 12.0;
            double w = (1 + 0.2 * cp.FillDepth / outsideWidth) * cp.SoilDensity * cp.FillDepth;
            double corner = w * L * L / 12 * L / (L + H), midSpan = w * L * L / 8 - corner;
            double[] ev = run.analysis.gv.Results.rMevUnfTenth;
            Assert.Equal(-corner, ev[11], 0.005 * corner);        // top slab (member 2) at the wall
            Assert.Equal(midSpan, ev[16], 0.005 * midSpan);       // top slab mid-span
            Assert.All(ev.Take(11), m => Assert.Equal(-corner, m, 0.005 * corner)); // wall (member 1)
            Assert.True(run.analysis.gv.Results.rMllposUnfTenth.Max() > 0);
            // bottom slab (member 4) middle, negative-envelope slot
            int slot = CCulvertAnalysis.IndexIntoCriticalSectionArray(4, 3);
            Assert.NotEqual(0, run.analysis.gv.Results.rVnegLFDTenth[41]);
            Assert.Equal(run.analysis.gv.Results.rVnegLFDTenth[41], run.analysis.gv.Results.rVdesignLFD[slot]);
            Assert.Equal(run.analysis.gv.Results.rMnegLFDTenth[41], run.analysis.gv.Results.rMuVdesignLFD[slot]);
            Assert.Null(message);
        }

        /// <summary>
        /// Wall joints released at the top and bottom of both walls leave the slab simply
        /// supported: no moment at the wall, w·L²/8 at mid-span, none in the walls.
        /// </summary>
        [Fact]
        public void SingleCellBoxWithJointsAtTheTopAndBottomOfItsWalls_CarriesTheFillAsASimpleSpan()
        {
            var cp = CulvertRun.Project(1, 4, ProgramOperationTypes.AnalysisMode);
            cp.TopSlabThickness = cp.BottomSlabThickness = cp.ExteriorWallThickness = 10;
            cp.WallJointLocation = WallJointLocations.TopAndBottom;

            var run = CulvertRun.Analyse(cp, out _);

            double L = cp.ClearSpan + 10 / 12.0;
            double w = (1 + 0.2 * cp.FillDepth / (cp.ClearSpan + 20 / 12.0)) * cp.SoilDensity * cp.FillDepth;
            double[] ev = run.analysis.gv.Results.rMevUnfTenth;
            Assert.Equal(w * L * L / 8, ev[16], 0.005 * w * L * L / 8);
            Assert.All(ev.Take(12), m => Assert.Equal(0, m, 0.01));
        }

        /// <summary>
        /// Sizing, bar design and check passes of a three-cell box under 2 ft of fill.
        /// </summary>
        [Fact]
        public void ThreeCellBoxInDesignMode_SelectsBarsAtEachCriticalSectionWithPositiveRatings()
        {
            var run = CulvertRun.Analyse(CulvertRun.Project(3, 2, ProgramOperationTypes.DesignMode), out string message);

            Assert.Null(message);
            Assert.Equal(ProgramOperationTypes.DesignMode, run.project.ProgramOperation);
            var sections = run.culvert.m_oCriticalSection.Cast<Critical_Sections.CriticalSection>().ToList();
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 7 }, sections.Select(s => s.MemberNumber).Distinct().OrderBy(m => m));
            Assert.All(sections, s =>
            {
                Assert.True(s.AsProv > 0, s.MemberString + " " + s.Location);
                Assert.True(s.InvLoadRatingMoment > 0 && s.OperLoadRatingMoment > 0, s.MemberString + " " + s.Location);
                Assert.True(s.InvLoadRatingShear > 0 && s.OperLoadRatingShear > 0, s.MemberString + " " + s.Location);
            });
            // designed for the HL-93 under Strength I, so it rates at least 1 for it
            Assert.InRange(sections.Min(s => s.InvLoadRatingMoment), 1, 99.99);
            Assert.Contains(run.project.BarSchedule.m_oBarMark.Cast<CBarMark>(), m => m.Mark == "B3" && m.Size >= 3);
        }

        /// <summary>
        /// A bar library that offers only #3 bars cannot carry the slab moments: the design pass
        /// returns error code 0, which RunAnalysis reports as no design solution.
        /// </summary>
        [Fact]
        public void DesignWithTooSmallABarLibrary_ReportsNoDesignSolution()
        {
            var cp = CulvertRun.Project(1, 4, ProgramOperationTypes.DesignMode);
            foreach (var size in cp.ReinforcementLib.Sizes)
                size.Included = size.Size == 3;
            cp.Reinforcement = new ReinforcementLibrary(cp.ReinforcementLib);

            CulvertRun.Analyse(cp, out string message);

            Assert.Equal("No design solution found.\nUnable to determine rebar size/spacing for design.\nRebar spacing too large.", message);
        }

        /// <summary>
        /// A precast box longer than 60 ft keeps its longitudinal bars in one piece of the box's length.
        /// </summary>
        [Fact]
        public void PrecastBoxLongerThan60Ft_GetsOnePieceLongitudinalBars()
        {
            var cp = CulvertRun.Project(1, 4, ProgramOperationTypes.DesignMode);
            cp.Length = 62;
            var run = CulvertRun.Analyse(cp, out _);
            CBarMark c100 = run.project.BarSchedule.m_oBarMark.Cast<CBarMark>().Single(m => m.Mark == "C100");
            Assert.Equal(62 * 12 - 1, c100.Length, 0.5);
        }

        [Fact]
        public void LaneGroundReaction_ComesFromTheLaneShear()
        {
            var cp = CulvertRun.Project(1, 4, ProgramOperationTypes.AnalysisMode);
            cp.TopSlabThickness = cp.BottomSlabThickness = cp.ExteriorWallThickness = 10;
            cp.IncludeLaneLoad = true;
            var run = CulvertRun.Analyse(cp, out _);
            var gv = run.analysis.gv;
            var reactions = run.results.FEM_Reactions.Values.Single();
            double lane = ResultsLibrary.ReturnLargerMagnitude(gv.Results.rVllposUnfLaneTenth[0], gv.Results.rVllnegUnfLaneTenth[0]);
            Assert.NotEqual(0, lane);
            Assert.Contains(reactions.HorizontalReactionsDictionary.Values, f => System.Math.Abs(f.LL_Lane + lane) < 1e-9);
        }

        /// <summary>Depth-of-member rule: the interior wall's top-end flexure section is measured from the top slab (dn7), not the bottom.</summary>
        [Fact]
        public void TwoCellBoxWithDepthOfMemberRule_PlacesTheInteriorWallTopSectionByTheTopSlab()
        {
            var cp = CulvertRun.Project(2, 4, ProgramOperationTypes.AnalysisMode);
            cp.TopSlabThickness = cp.ExteriorWallThickness = cp.InteriorWallThickness = 10;
            cp.BottomSlabThickness = 14;
            cp.FlexureCriticalSectionLocation = FlexureCriticalSectionLocations.DepthOfMember;

            var run = CulvertRun.Analyse(cp, out string message);

            double[] loc = run.analysis.gv.CriticleSec.rCritSecLocMom;
            int Slot(int member, int section) => CCulvertAnalysis.IndexIntoCriticalSectionArray(member, section);
            // half the top slab plus the part of the top haunch beyond half the wall (Locations.cs, dn7)
            double top = 0.5 * 10 + System.Math.Max(0, cp.TopHaunchY - 0.5 * 10);
            double bottom = 0.5 * 14 + System.Math.Max(0, cp.BottomHaunchY - 0.5 * 10);
            Assert.Equal(top, loc[Slot(3, 3)], 6);
            Assert.Equal(bottom, loc[Slot(3, 1)], 6);
            // walls of equal thickness: the interior wall's ends mirror the exterior wall's
            Assert.Equal(loc[Slot(1, 4)], loc[Slot(3, 3)], 6);
            Assert.Equal(loc[Slot(1, 1)], loc[Slot(3, 1)], 6);
            Assert.Null(message);
        }

        /// <summary>CSA S6 seismic combination: the factored thrust and shear add the EQ thrust and shear, not the EQ moment.</summary>
        [Fact]
        public void ChbdcBoxWithSeismic_FactorsTheEarthquakeThrustAndShearIntoTheSeismicCombination()
        {
            // design mode: an analysis-mode CSA S6 run stops on a negative dv shear section
            var cp = CulvertRun.Project(1, 4, ProgramOperationTypes.DesignMode);
            cp.Specification = SpecificationTypes.CSA_S6_06;
            cp.IncludeSeismic = IncludeSeismicAnalysis.Always;

            var run = CulvertRun.Analyse(cp, out _);

            var r = run.analysis.gv.Results;
            var p = run.project;
            Assert.Contains(r.rVeqUnfTenthPos.Take(22), v => v != 0);
            Assert.Contains(r.rPeqUnfTenthPos.Take(22), v => v != 0);
            // the seismic combination runs last, so the scratch sums of members 1 and 2 hold its values
            for (int i = 0; i < 22; i++)
            {
                double dead(double dl, double ev, double sp) => p.m_rLoadFactorDCMaximumCHBDC * dl + p.m_rLoadFactorEVMaximumCHBDC * ev + p.m_rLoadFactorEHMinimumCHBDC * sp;
                Assert.Equal(dead(r.rPdlUnfTenth[i], r.rPevUnfTenth[i], r.rPspUnfTenth[i]) + p.m_rLoadFactorEQCHBDC * r.rPeqUnfTenthPos[i], r.fpldp[i], 6);
                Assert.Equal(dead(r.rPdlUnfTenth[i], r.rPevUnfTenth[i], r.rPspUnfTenth[i]) + p.m_rLoadFactorEQCHBDC * r.rPeqUnfTenthNeg[i], r.fpldn[i], 6);
                Assert.Equal(dead(r.rVdlUnfTenth[i], r.rVevUnfTenth[i], r.rVspUnfTenth[i]) + p.m_rLoadFactorEQCHBDC * r.rVeqUnfTenthPos[i], r.fshrp[i], 6);
                Assert.Equal(dead(r.rVdlUnfTenth[i], r.rVevUnfTenth[i], r.rVspUnfTenth[i]) + p.m_rLoadFactorEQCHBDC * r.rVeqUnfTenthNeg[i], r.fshrn[i], 6);
            }
        }

        /// <summary>End-of-haunch rule: a haunch deeper than it is long sets the bottom slab's end sections as the same haunch sets the top slab's.</summary>
        [Fact]
        public void SingleCellBoxWithEndOfHaunchRule_PlacesTheBottomSlabSectionsAsTheTopSlabs()
        {
            var cp = CulvertRun.Project(1, 4, ProgramOperationTypes.AnalysisMode);
            cp.TopSlabThickness = cp.BottomSlabThickness = cp.ExteriorWallThickness = 10;
            cp.TopHaunchX = cp.BottomHaunchX = 4;
            cp.TopHaunchY = cp.BottomHaunchY = 6;
            cp.FlexureCriticalSectionLocation = FlexureCriticalSectionLocations.EndOfHaunch;

            var run = CulvertRun.Analyse(cp, out string message);

            double[] loc = run.analysis.gv.CriticleSec.rCritSecLocMom;
            int Slot(int member, int section) => CCulvertAnalysis.IndexIntoCriticalSectionArray(member, section);
            Assert.Equal(loc[Slot(2, 1)], loc[Slot(4, 1)], 6);
            Assert.Equal(loc[Slot(2, 3)], loc[Slot(4, 3)], 6);
            Assert.Null(message);
        }

        /// <summary>The fatigue moments at each slab's end section are read from that slab's own tenth points.</summary>
        [Fact]
        public void SingleCellBox_FatigueMomentsAtEachSlabsEndSectionAreThatSlabsOwn()
        {
            var cp = CulvertRun.Project(1, 4, ProgramOperationTypes.AnalysisMode);
            cp.TopSlabThickness = cp.BottomSlabThickness = cp.ExteriorWallThickness = 10;

            var run = CulvertRun.Analyse(cp, out _);

            var r = run.analysis.gv.Results;
            foreach (int member in new[] { 2, 4 })
            {
                int slot = CCulvertAnalysis.IndexIntoCriticalSectionArray(member, 3), midspan = 5 + (member - 1) * 11;
                Assert.Equal(r.faldmp[midspan], r.famp[slot]);
                Assert.Equal(r.faldmn[midspan], r.famn[slot]);
            }
        }
    }
}
