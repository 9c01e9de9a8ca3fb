using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SolmeVan.Tests.Forms
{
    /// <summary>
    /// Tests of the forms that open a form of frmMain's set (frmVehicleProperties, frmMain,
    /// frmTextReport): they build with those forms (see Tests.csproj).
    /// </summary>
    [Collection("Forms")]
    public class PendingFormsTests
    {
        [Fact]
        public void RatingsSummary_DrawsTheRatingsOfTheTruck()
        {
            var run = new AnalysedProject();
            using (var form = new frmRatingsSummary(null, run.Project, run.Results)
                   { CulvertDataObject = CopyExtensions.DeepCopy(run.Project), CulvertResultsObject = run.Culvert, CulvertAnalysisObject = run.Analysis })
            {
                AnalysedProject.ShowAndPaint(form);
                Assert.True(AnalysedProject.PaintedPixels(AnalysedProject.Field<Panel>(form, "pnlRatingsSummary")) > 500);
            }
        }

        [Fact]
        public void VehicleLibrary_ListsTheTrucksOfItsFolderAndShowsTheOnePicked()
        {
            string folder = Path.Combine(Path.GetTempPath(), "vehicle-library") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            foreach (var name in new[] { "CA-P5", "HL-93" })
                using (var writer = new BinaryWriter(File.Create(folder + name + ".etv")))
                    new global::Evvivex.CTruck(name).WriteData(writer);
            var run = new AnalysedProject();
            AnalysedProject.KeepingPrivateIni(() =>
            {
                new Ini.IniFile(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Renledex Software\Renledex Culvert\private.ini")
                    .WriteValue("Options", "Vehicle Library File Location", folder);
                using (var form = new frmVehicleLibrary(null, run.Project, true))
                {
                    AnalysedProject.ShowAndPaint(form);
                    var files = AnalysedProject.Field<ListBox>(form, "lstFiles");
                    Assert.Equal(new[] { "CA-P5", "HL-93" }, files.Items.Cast<string>().OrderBy(n => n));

                    files.SelectedItem = "CA-P5";
                    Assert.Equal("CA-P5", AnalysedProject.Field<TextBox>(form, "txtVehicleName").Text);
                    var weights = AnalysedProject.Field<SourceGrid.Grid>(form, "gridAxleWeights");
                    Assert.Equal(6, weights.RowsCount);
                    var truck = new global::Evvivex.CTruck("CA-P5");
                    Assert.Equal(truck.GetAxle(4).rAxleWeight, (float)(double)weights[5, 1].Value, 3);
                }
            });
        }

        /// <summary>
        /// The live loads dialog saves its truck set to a .trk file and loads it back into a
        /// project whose trucks were removed.
        /// </summary>
        [Fact]
        public void MovingLoads_SavesTheTruckSetAndLoadsItBack()
        {
            var run = new AnalysedProject();
            string file = Path.Combine(Path.GetTempPath(), "truck-set-" + Guid.NewGuid().ToString("N") + ".trk");
            var project = run.Project;
            project.Trucks.AnalysisTrucks["HL-93"].LaneLoad = 0.5f;
            AnalysedProject.KeepingPrivateIni(() =>
            {
                using (var form = new frmMovingLoads(ref project, "trucks.trk", Path.GetTempPath()))
                {
                    AnalysedProject.ShowAndPaint(form);
                    AnalysedProject.AnswerFileDialog(file);
                    AnalysedProject.Field<Button>(form, "Btn_SaveConfig").PerformClick();
                }
                Assert.True(File.Exists(file));

                var other = CopyExtensions.DeepCopy(run.Project);
                other.Trucks.DeleteAnalysisTruck("HL-93");
                using (var form = new frmMovingLoads(ref other, "", Path.GetTempPath()))
                {
                    AnalysedProject.ShowAndPaint(form);
                    AnalysedProject.AnswerFileDialog(file);
                    AnalysedProject.Field<Button>(form, "Btn_LoadConfig").PerformClick();
                    Assert.Contains("HL-93", AnalysedProject.Field<CheckedListBox>(form, "AnalysisTruckList").Items.Cast<string>());
                    var loaded = form.Trucks;
                    Assert.Equal(0.5f, loaded.AnalysisTrucks["HL-93"].LaneLoad);
                }
            });
        }
    }
}
