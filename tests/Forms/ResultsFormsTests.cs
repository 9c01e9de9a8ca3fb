/*
 * Opens frmMain on a new single-cell design project, reads the HL-93 live load results the form
 * holds for the project's fill, then drives the results grid dialog from its menu item. The test
 * picks truck, member and load type, and checks each tenth-point row's positive and negative
 * moments against those stored results.
 */
using System.Linq;
using System.Windows.Forms;
using SolmeVan.Tests.Culvert;
using Xunit;

namespace SolmeVan.Tests.Forms
{
    /// <summary>
    /// The results grid of a single-cell box designed under 3 ft of fill, from frmMain's menu.
    /// </summary>
    [Collection("Forms")]
    public class ResultsFormsTests
    {
        [Fact]
        public void ResultsGrid_ShowsTheLiveLoadMomentsOfTheTopSlabForTheTruck()
        {
            var main = CulvertRun.Open(CulvertRun.Project(1, 3, ProgramOperationTypes.DesignMode));
            try
            {
                // The expected values come from the form's private Results library, keyed by truck
                // name and fill depth, so the grid is compared with what the analysis stored.
                CulvertRun.Field<ResultsLibrary>(main, "Results").RetrieveDictionaryEntry("HL-93", main.m_oCulvertData.FillDepth, out ResultsLibrary.LL_AnalysisResultsValue ll);
                CulvertRun.Answer<frmResultsGrid>(form =>
                {
                    CulvertRun.Field<ComboBox>(form, "cmbTruck").SelectedItem = "HL-93";
                    CulvertRun.Field<ComboBox>(form, "cmbMember").SelectedItem = "Top slab";
                    CulvertRun.Field<ComboBox>(form, "cmbLoadType").SelectedItem = "Unfactored Live Load (LL)";

                    var grid = CulvertRun.Field<SourceGrid.Grid>(form, "gridResults");
                    // One header row plus the 11 tenth points, 0 to 10, make 12 rows.
                    Assert.Equal((12, 7), (grid.RowsCount, grid.ColumnsCount));
                    Assert.StartsWith("+Moment", (string)grid[0, 1].Value);
                    for (int tenth = 0; tenth < 11; tenth++)
                    {
                        // the top slab is the second member; live load results hold 12 values a member
                        Assert.Equal((float)ll.rMllposUnfTenth[tenth + 12], (float)grid[tenth + 1, 1].Value, 3);
                        // Row tenth + 1 skips the header row; for tenth 5, both columns read index
                        // 17, the top slab's mid-span.
                        Assert.Equal((float)ll.rMllnegUnfTenth[tenth + 12], (float)grid[tenth + 1, 2].Value, 3);
                    }
                    // Row 6 is tenth 5, mid-span, where the test expects a positive moment.
                    Assert.True((float)grid[6, 1].Value > 0);
                    CulvertRun.Click(form, "btnClose");
                }, CulvertRun.Menu(main, "resultsGridToolStripMenuItem").PerformClick);
            }
            finally { CulvertRun.Close(main); }
        }
    }
}
