using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using SolmeVan.Tests.Culvert;
using Xunit;

namespace SolmeVan.Tests.Forms
{
    /// <summary>
    /// The jobs of frmMain's menus on a two-cell box designed under 2 ft of fill.
    /// </summary>
    [Collection("Forms")]
    public class MainFormTests
    {
        static CulvertProject TwoCellBox() => CulvertRun.Project(2, 2, ProgramOperationTypes.DesignMode);

        /// <summary>The program's sample project (a one-cell box), opened from its file.</summary>
        static frmMain OpenSample()
        {
            var program = typeof(CulvertProject).Assembly;
            string file = Path.Combine(Path.GetTempPath(), "Sample " + Guid.NewGuid().ToString("N") + ".etcx");
            using (var sample = program.GetManifestResourceStream(program.GetManifestResourceNames().Single(n => n.EndsWith(".etcx"))))
            using (var copy = File.Create(file))
                sample.CopyTo(copy);
            var main = CulvertRun.Open(file);
            File.Delete(file);
            return main;
        }

        static string Children(frmMain main) => string.Join(",", main.MdiChildren.Select(f => f.Name).OrderBy(n => n));

        static string Shown(Form form) => string.Join("\n", ((TextBox)form.Controls["txtOutput"]).Lines);

        [Fact]
        public void OpeningAProjectFile_AnalysesItAndOpensTheResultWindowsWhichDraw()
        {
            string file = Path.Combine(Path.GetTempPath(), "Two Cell Box.etcx");
            TwoCellBox().WriteFile(file);
            var main = CulvertRun.Open(file);
            try
            {
                Assert.Contains("Renledex Culvert - " + main.m_oCulvertData.FileName, main.Text);
                Assert.Equal("frmMainView,frmRatingsSummary,frmReinfSummary,frmResultsGraphs,frmTextReport", Children(main));
                Assert.Equal("LRFD 6th Ed", CulvertRun.Field<ToolStripStatusLabel>(main, "toolStripStatusSpecification").Text);
                Assert.True(CulvertRun.Menu(main, "saveToolStripMenuItem").Enabled);

                var cp = main.m_oCulvertData;
                string report = Shown(main.MdiChildren.Single(f => f.Name == "frmTextReport"));
                Assert.Contains("Clear span                              : " + cp.ClearSpan.ToString("f2") + " ft", report);
                Assert.Contains("Truck: (A) HL-93    Fill depth: 2.00 ft", report);
                Assert.Contains("RF Mom", report);
                Assert.Contains("Summary of Ratings Table:", report);
                string bars = Shown(main.MdiChildren.Single(f => f.Name == "frmReinfSummary"));
                foreach (CBarMark mark in cp.BarSchedule.m_oBarMark)
                    Assert.Contains(mark.Mark, bars);

                // the main view draws the section and its bars, the ratings summary the ratings, the graphs the moments
                foreach (var (form, panel, pixels) in new[] { ("frmMainView", "pnlMainViewDraw", 1000), ("frmRatingsSummary", "pnlRatingsSummary", 500), ("frmResultsGraphs", "pnlGraph", 500) })
                {
                    var child = main.MdiChildren.Single(f => f.Name == form);
                    CulvertRun.ShowAndPaint(child);
                    Assert.True(CulvertRun.PaintedPixels(CulvertRun.Field<Panel>(child, panel)) > pixels, form);
                }
            }
            finally
            {
                CulvertRun.Close(main);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Recalculate keeps the edit and analyses again; Apply keeps it and marks the analysis out
        /// of date; Cancel drops it; a field that holds no number keeps the dialog open.
        /// </summary>
        [Fact]
        public void StaticLoads_RecalculateApplyAndCancelAsTheDialogIsLeft()
        {
            var main = CulvertRun.Open(TwoCellBox());
            var status = CulvertRun.Field<ToolStripStatusLabel>(main, "lblAnalysisOutOfDate");
            var menu = CulvertRun.Menu(main, "loadsToolStripMenuItem");
            const string field = "Surcharge depth, ft:";
            try
            {
                CulvertRun.Answer<frmStaticLoads>(dialog =>
                {
                    CulvertRun.Type(dialog, field, "deep");
                    CulvertRun.Click(dialog, "btnOK");
                    Assert.Equal(DialogResult.None, dialog.DialogResult);
                    CulvertRun.Type(dialog, field, "3.5");
                    CulvertRun.Click(dialog, "btnOK");
                }, menu.PerformClick);
                Assert.Equal(3.5f, main.m_oCulvertData.SurchargeDepth);
                Assert.Equal("Analysis is up to date", status.Text);
                Assert.True(CulvertRun.Field<bool>(main, "m_blnDocumentIsDirty"));

                CulvertRun.Answer<frmStaticLoads>(dialog => { CulvertRun.Type(dialog, field, "4"); CulvertRun.Click(dialog, "btnApply"); }, menu.PerformClick);
                Assert.Equal(4f, main.m_oCulvertData.SurchargeDepth);
                Assert.Equal("Analysis is out of date", status.Text);

                CulvertRun.Answer<frmStaticLoads>(dialog => { CulvertRun.Type(dialog, field, "5"); CulvertRun.Click(dialog, "btnCancel"); }, menu.PerformClick);
                Assert.Equal(4f, main.m_oCulvertData.SurchargeDepth);
            }
            finally { CulvertRun.Close(main); }
        }

        /// <summary>
        /// Each input dialog of the menu opens on the project and OK keeps what was edited; the
        /// factors dialog is the one of the specification the project settings choose.
        /// </summary>
        [Fact]
        public void InputDialogs_OpenOnTheProjectAndKeepTheirEditsOnOk()
        {
            var main = OpenSample();
            var input = CulvertRun.Menu(main, "inputToolStripMenuItem").DropDownItems.Cast<ToolStripItem>();
            void Ok<T>(string item, Action<T> edit) where T : Form =>
                CulvertRun.Answer<T>(dialog => { edit(dialog); CulvertRun.Click(dialog, "btnOK"); }, input.Single(i => i.Text.Replace("&", "") == item).PerformClick);
            void Choose(Form dialog, string field, object value) => ((ComboBox)dialog.Controls.Find(field, true).Single()).SelectedItem = value;
            try
            {
                Ok<frmJobInformation>("Job Information...", d => CulvertRun.Type(d, "Project name:", "Box 7"));
                Assert.Contains("Project: Box 7", Shown(main.MdiChildren.Single(f => f.Name == "frmTextReport")));
                Ok<frmAnalysisOptions>("Analysis Options...", d => ((CheckBox)d.Controls.Find("Ignore axial thrust", true).Single()).Checked = true);
                Ok<frmDetailingOptions>("Detailing Options...", d => ((CheckBox)d.Controls.Find("Always include distribution steel", true).Single()).Checked = true);
                Ok<frmLoadAndResistanceFactorsLRFD>("Load and Resistance Factors...", d => CulvertRun.Type(d, "Condition factor:", "0.95"));
                var cp = main.m_oCulvertData;
                Assert.Equal(("Box 7", true, true, 0.95f), (cp.ProjectName, cp.IgnoreAxialThrust, cp.AlwaysIncludeDistributionSteel, cp.ConditionFactor));

                Ok<frmProjectSettings>("Project Settings...", d => Choose(d, "Specification:", SpecificationTypes.AREMA));
                Assert.Equal("AREMA 2012", CulvertRun.Field<ToolStripStatusLabel>(main, "toolStripStatusSpecification").Text);
                Ok<frmLoadAndResistanceFactorsAREMA>("Load and Resistance Factors...", d => CulvertRun.Type(d, "Water load factor:", "1.2"));
                Assert.Equal((1.2, 11), (main.m_oCulvertData.AREMAWaterLC, main.m_oCulvertData.AREMALoadCombinations.Count));

                CulvertRun.KeepingPrivateIni(() =>
                {
                    CulvertRun.Answer<frmOptions>(d => { Choose(d, "Default units:", "Metric"); CulvertRun.Click(d, "btnOK"); },
                        CulvertRun.Menu(main, "optionsToolStripMenuItem").PerformClick);
                    Assert.Equal("Metric", new Ini.IniFile(CulvertRun.PrivateIni).ReadValue("Options", "Default Units"));
                });
                Ok<frmProjectSettings>("Project Settings...", d => Choose(d, "Specification:", SpecificationTypes.CSA_S6_06));
                Ok<frmLoadAndResistanceFactorsCHBDC>("Load and Resistance Factors...", d => CulvertRun.Type(d, "Concrete (phi c):", "0.7"));
                Assert.Equal(0.7f, main.m_oCulvertData.m_rResistanceFactorConcreteCHBDC);
            }
            finally { CulvertRun.Close(main); }
        }

        /// <summary>
        /// Print asks which windows to print before the printer is chosen, and refuses while the
        /// analysis is out of date.
        /// </summary>
        [Fact]
        public void Print_AsksWhatToPrintAndRefusesAnOutOfDateAnalysis()
        {
            var main = CulvertRun.Open(TwoCellBox());
            var print = CulvertRun.Field<ToolStripButton>(main, "printToolStripButton");
            try
            {
                CulvertRun.Answer(f => f.GetType().Name == "DialogForm", printer => printer.CancelButton.PerformClick(), () =>
                    CulvertRun.Answer<frmPrintOptions>(options =>
                    {
                        ((CheckBox)options.Controls.Find("Results graphs", true).Single()).Checked = false;
                        CulvertRun.Click(options, "btnOK");
                    }, print.PerformClick));
                Assert.Equal((false, true, true), (CulvertRun.Field<bool>(main, "PrintResultsGraphs"), CulvertRun.Field<bool>(main, "PrintTextReport"), CulvertRun.Field<bool>(main, "PrintMainView")));

                CulvertRun.Call(main, "SetAnalysisFlag", false);
                Assert.Equal("Analysis is out of date. Please run analysis before printing.", CulvertRun.MessageShown(print.PerformClick, out _));
            }
            finally { CulvertRun.Close(main); }
        }

        [Fact]
        public void ExportTextReport_WritesTheReportShown()
        {
            var main = CulvertRun.Open(TwoCellBox());
            main.m_oCulvertData.FileName = "Box.etc";
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Box.txt");
            try
            {
                CulvertRun.Answer(f => f.GetType().Name == "DialogForm", dialog => dialog.AcceptButton.PerformClick(),
                    CulvertRun.Menu(main, "exportTextReportToolStripMenuItem").PerformClick);

                Assert.Equal(Shown(main.MdiChildren.Single(f => f.Name == "frmTextReport")).Split('\n'), File.ReadAllLines(file));
            }
            finally
            {
                CulvertRun.Close(main);
                File.Delete(file);
            }
        }

        /// <summary>
        /// The 3D view shows the concrete and both cages; it opens once, and an edit that analyses
        /// again closes it.
        /// </summary>
        [Fact]
        public void View3D_ShowsTheModelOnceUntilTheProjectChanges()
        {
            var main = CulvertRun.Open(TwoCellBox());
            var button = CulvertRun.Field<ToolStripButton>(main, "btn3DModel");
            try
            {
                button.PerformClick();
                button.PerformClick();
                var view = main.MdiChildren.Single(f => f.Name == "frm3DRendering");
                var layers = CulvertRun.Field<ViewportLayout>(view, "viewportLayout1").Entities.Select(e => e.LayerName).Distinct();
                Assert.Equal(new[] { "Concrete", "Corners", "Inner Cage", "Outer Cage" }, layers.OrderBy(n => n));

                CulvertRun.Answer<frmStaticLoads>(dialog => CulvertRun.Click(dialog, "btnOK"), CulvertRun.Menu(main, "loadsToolStripMenuItem").PerformClick);
                Application.DoEvents();
                Assert.DoesNotContain(main.MdiChildren, f => f.Name == "frm3DRendering");
            }
            finally { CulvertRun.Close(main); }
        }

        /// <summary>
        /// A file opened is written to the recent files when the window closes and is listed in the
        /// recent files of the next window.
        /// </summary>
        [Fact]
        public void RecentFiles_AFileOpenedIsListedNextTime()
        {
            string file = Path.Combine(Path.GetTempPath(), "Recent " + Guid.NewGuid().ToString("N") + ".etcx");
            TwoCellBox().WriteFile(file);
            CulvertRun.KeepingPrivateIni(() =>
            {
                var main = CulvertRun.Open(file);
                CulvertRun.Close(main, true);

                main = CulvertRun.Create();
                CulvertRun.Call(main, "LoadMRUArrayList");
                CulvertRun.Call(main, "UpdateMRUFileMenu");
                Assert.Equal(file, CulvertRun.Menu(main, "recent1ToolStripMenuItem").Text);
                CulvertRun.Close(main, true);
            });
            File.Delete(file);
        }

        /// <summary>
        /// The vehicle library lists the trucks of its folder, the one that private.ini names, and
        /// shows the one picked; New Truck saves a vehicle there, where the list finds it.
        /// </summary>
        [Fact]
        public void VehicleLibrary_ListsTheTrucksOfItsFolderAndSavesANewOneThere()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Vehicles " + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            foreach (var name in new[] { "CA-P5", "HL-93" })
                using (var writer = new BinaryWriter(File.Create(folder + name + ".etv")))
                    new global::Evvivex.CTruck(name).WriteData(writer);
            var main = CulvertRun.Open(TwoCellBox());
            CulvertRun.KeepingPrivateIni(() =>
            {
                new Ini.IniFile(CulvertRun.PrivateIni).WriteValue("Options", "Vehicle Library File Location", folder);
                string[] listed = null;
                CulvertRun.Answer<frmVehicleLibrary>(library =>
                {
                    var files = CulvertRun.Field<ListBox>(library, "lstFiles");
                    Assert.Equal(new[] { "CA-P5", "HL-93" }, files.Items.Cast<string>().OrderBy(n => n));
                    files.SelectedItem = "CA-P5";
                    Assert.Equal("CA-P5", CulvertRun.Field<TextBox>(library, "txtVehicleName").Text);
                    var weights = CulvertRun.Field<SourceGrid.Grid>(library, "gridAxleWeights");
                    Assert.Equal(6, weights.RowsCount);
                    Assert.Equal(new global::Evvivex.CTruck("CA-P5").GetAxle(4).rAxleWeight, (float)(double)weights[5, 1].Value, 3);

                    CulvertRun.Answer<frmVehicleProperties>(truck =>
                    {
                        CulvertRun.Type(truck, "Name:", "Test Truck");
                        CulvertRun.Click(truck, "btnOK");
                    }, CulvertRun.Field<Button>(library, "btnAddTruck").PerformClick);
                    listed = files.Items.Cast<string>().ToArray();
                    library.Close();
                }, CulvertRun.Menu(main, "vehiclesToolStripMenuItem").PerformClick);

                Assert.Equal(new[] { "CA-P5", "HL-93", "Test Truck" }, listed.OrderBy(n => n));
                var truck = new global::Evvivex.CTruck();
                using (var reader = new BinaryReader(File.OpenRead(folder + "Test Truck.etv")))
                    truck.ReadData(reader);
                Assert.Equal(72f, Enumerable.Range(0, truck.AxleCount).Sum(i => truck.GetAxle(i).rAxleWeight));
                CulvertRun.Close(main, true);
            });
            Directory.Delete(folder, true);
        }
    }
}
