using System;
using System.Windows.Forms;
using Xunit;

namespace SolmeVan.Tests.Forms
{
    [Collection("Forms")]
    public class ResultsFormsTests
    {
        [Fact]
        public void MainView_DrawsTheDesignedSectionAndItsBars()
        {
            var run = new AnalysedProject();
            using (var form = new frmMainView { CulvertDataObject = run.Project, CulvertAnalysisObject = run.Analysis, ResultsLib = run.Results })
            {
                AnalysedProject.ShowAndPaint(form);
                Assert.True(AnalysedProject.PaintedPixels(AnalysedProject.Field<Panel>(form, "pnlMainViewDraw")) > 1000);
            }
        }

        [Fact]
        public void ResultsGraphs_DrawTheMomentsOfTheFirstMember()
        {
            var run = new AnalysedProject();
            using (var form = new frmResultsGraphs(run.Results, run.Analysis.gv) { CulvertDataObject = run.Project })
            {
                AnalysedProject.ShowAndPaint(form);
                Assert.True(AnalysedProject.PaintedPixels(AnalysedProject.Field<Panel>(form, "pnlGraph")) > 500);
            }
        }

        [Fact]
        public void ResultsGrid_ShowsTheLiveLoadMomentsOfTheTopSlabForTheTruck()
        {
            var run = new AnalysedProject();
            var form = new frmResultsGrid { m_oCulvertData = run.Project, ResultsLib = run.Results };
            try
            {
                AnalysedProject.ShowAndPaint(form);
                AnalysedProject.Field<ComboBox>(form, "cmbTruck").SelectedItem = "HL-93";
                AnalysedProject.Field<ComboBox>(form, "cmbMember").SelectedItem = "Top slab";
                AnalysedProject.Field<ComboBox>(form, "cmbLoadType").SelectedItem = "Unfactored Live Load (LL)";

                var grid = AnalysedProject.Field<SourceGrid.Grid>(form, "gridResults");
                run.Results.RetrieveDictionaryEntry("HL-93", run.Project.FillDepth, out ResultsLibrary.LL_AnalysisResultsValue ll);
                Assert.Equal((12, 7), (grid.RowsCount, grid.ColumnsCount));
                Assert.StartsWith("+Moment", (string)grid[0, 1].Value);
                for (int tenth = 0; tenth < 11; tenth++)
                {
                    // the top slab is the second member; live load results hold 12 values a member
                    Assert.Equal((float)ll.rMllposUnfTenth[tenth + 12], (float)grid[tenth + 1, 1].Value, 3);
                    Assert.Equal((float)ll.rMllnegUnfTenth[tenth + 12], (float)grid[tenth + 1, 2].Value, 3);
                }
                Assert.True((float)grid[6, 1].Value > 0);
            }
            finally { form.Dispose(); }
        }
    }
}
