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
            var main = MainRun.Create(null);
            MainRun.Call(main, "OpenFile", file);
            File.Delete(file);
            return main;
        }

        static string Children(frmMain main) => string.Join(",", main.MdiChildren.Select(f => f.Name).OrderBy(n => n));

        static string Shown(Form form) => string.Join("\n", ((TextBox)form.Controls["txtOutput"]).Lines);

        [Fact]
        public void OpeningAProjectFile_AnalysesItAndOpensTheResultWindows()
        {
            string file = Path.Combine(Path.GetTempPath(), "Two Cell Box.etcx");
            TwoCellBox().WriteFile(file);
            var main = MainRun.Create(null);
            try
            {
                MainRun.Call(main, "OpenFile", file);

                Assert.Contains("Renledex Culvert - " + main.m_oCulvertData.FileName, main.Text);
                Assert.Equal("frmMainView,frmRatingsSummary,frmReinfSummary,frmResultsGraphs,frmTextReport", Children(main));
                Assert.Equal("LRFD 6th Ed", MainRun.Field<ToolStripStatusLabel>(main, "toolStripStatusSpecification").Text);
                Assert.True(MainRun.Field<ToolStripMenuItem>(main, "saveToolStripMenuItem").Enabled);

                var cp = main.m_oCulvertData;
                string report = Shown(main.MdiChildren.Single(f => f.Name == "frmTextReport"));
                Assert.Contains("Clear span                              : " + cp.ClearSpan.ToString("f2") + " ft", report);
                Assert.Contains("Truck: (A) HL-93    Fill depth: 2.00 ft", report);
                Assert.Contains("RF Mom", report);
                Assert.Contains("Summary of Ratings Table:", report);
                string bars = Shown(main.MdiChildren.Single(f => f.Name == "frmReinfSummary"));
                foreach (CBarMark mark in cp.BarSchedule.m_oBarMark)
                    Assert.Contains(mark.Mark, bars);
            }
            finally { MainRun.Close(main); }
        }

        /// <summary>
        /// Recalculate keeps the edit and analyses again; Apply keeps it and marks the analysis out
        /// of date; Cancel drops it; a field that holds no number keeps the dialog open.
        /// </summary>
        [Fact]
        public void StaticLoads_RecalculateApplyAndCancelAsTheDialogIsLeft()
        {
            var main = MainRun.Open(TwoCellBox());
            var status = MainRun.Field<ToolStripStatusLabel>(main, "lblAnalysisOutOfDate");
            var menu = MainRun.Field<ToolStripMenuItem>(main, "loadsToolStripMenuItem");
            const string field = "Surcharge depth, ft:";
            try
            {
                MainRun.Answer<frmStaticLoads>(dialog =>
                {
                    MainRun.Type(dialog, field, "deep");
                    MainRun.Click(dialog, "btnOK");
                    Assert.Equal(DialogResult.None, dialog.DialogResult);
                    MainRun.Type(dialog, field, "3.5");
                    MainRun.Click(dialog, "btnOK");
                }, menu.PerformClick);
                Assert.Equal(3.5f, main.m_oCulvertData.SurchargeDepth);
                Assert.Equal("Analysis is up to date", status.Text);
                Assert.True(MainRun.Field<bool>(main, "m_blnDocumentIsDirty"));

                MainRun.Answer<frmStaticLoads>(dialog => { MainRun.Type(dialog, field, "4"); MainRun.Click(dialog, "btnApply"); }, menu.PerformClick);
                Assert.Equal(4f, main.m_oCulvertData.SurchargeDepth);
                Assert.Equal("Analysis is out of date", status.Text);

                MainRun.Answer<frmStaticLoads>(dialog => { MainRun.Type(dialog, field, "5"); MainRun.Click(dialog, "btnCancel"); }, menu.PerformClick);
                Assert.Equal(4f, main.m_oCulvertData.SurchargeDepth);
            }
            finally { MainRun.Close(main); }
        }

        /// <summary>
        /// Each input dialog of the menu opens on the project and OK keeps what was edited; the
        /// factors dialog is the one of the specification the project settings choose.
        /// </summary>
        [Fact]
        public void InputDialogs_OpenOnTheProjectAndKeepTheirEditsOnOk()
        {
            var main = OpenSample();
            var input = MainRun.Field<ToolStripMenuItem>(main, "inputToolStripMenuItem").DropDownItems.Cast<ToolStripItem>();
            void Ok<T>(string item, Action<T> edit) where T : Form =>
                MainRun.Answer<T>(dialog => { edit(dialog); MainRun.Click(dialog, "btnOK"); }, input.Single(i => i.Text.Replace("&", "") == item).PerformClick);
            void Choose(Form dialog, string field, object value) => ((ComboBox)dialog.Controls.Find(field, true).Single()).SelectedItem = value;
            try
            {
                Ok<frmJobInformation>("Job Information...", d => MainRun.Type(d, "Project name:", "Box 7"));
                Assert.Contains("Project: Box 7", Shown(main.MdiChildren.Single(f => f.Name == "frmTextReport")));
                Ok<frmAnalysisOptions>("Analysis Options...", d => ((CheckBox)d.Controls.Find("Ignore axial thrust", true).Single()).Checked = true);
                Ok<frmDetailingOptions>("Detailing Options...", d => ((CheckBox)d.Controls.Find("Always include distribution steel", true).Single()).Checked = true);
                Ok<frmLoadAndResistanceFactorsLRFD>("Load and Resistance Factors...", d => MainRun.Type(d, "Condition factor:", "0.95"));
                var cp = main.m_oCulvertData;
                Assert.Equal(("Box 7", true, true, 0.95f), (cp.ProjectName, cp.IgnoreAxialThrust, cp.AlwaysIncludeDistributionSteel, cp.ConditionFactor));

                Ok<frmProjectSettings>("Project Settings...", d => Choose(d, "Specification:", SpecificationTypes.AREMA));
                Assert.Equal("AREMA 2012", MainRun.Field<ToolStripStatusLabel>(main, "toolStripStatusSpecification").Text);
                Ok<frmLoadAndResistanceFactorsAREMA>("Load and Resistance Factors...", d => MainRun.Type(d, "Water load factor:", "1.2"));
                Assert.Equal((1.2, 11), (main.m_oCulvertData.AREMAWaterLC, main.m_oCulvertData.AREMALoadCombinations.Count));

                AnalysedProject.KeepingPrivateIni(() =>
                {
                    MainRun.Answer<frmOptions>(d => { Choose(d, "Default units:", "Metric"); MainRun.Click(d, "btnOK"); },
                        MainRun.Field<ToolStripMenuItem>(main, "optionsToolStripMenuItem").PerformClick);
                    Assert.Equal("Metric", new Ini.IniFile(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Renledex Software\Renledex Culvert\private.ini").ReadValue("Options", "Default Units"));
                });
                Ok<frmProjectSettings>("Project Settings...", d => Choose(d, "Specification:", SpecificationTypes.CSA_S6_06));
                Ok<frmLoadAndResistanceFactorsCHBDC>("Load and Resistance Factors...", d => MainRun.Type(d, "Concrete (phi c):", "0.7"));
                Assert.Equal(0.7f, main.m_oCulvertData.m_rResistanceFactorConcreteCHBDC);
            }
            finally { MainRun.Close(main); }
        }

        /// <summary>
        /// Print asks which windows to print before the printer is chosen, and refuses while the
        /// analysis is out of date.
        /// </summary>
        [Fact]
        public void Print_AsksWhatToPrintAndRefusesAnOutOfDateAnalysis()
        {
            var main = MainRun.Open(TwoCellBox());
            var print = MainRun.Field<ToolStripButton>(main, "printToolStripButton");
            try
            {
                MainRun.Answer(f => f.GetType().Name == "DialogForm", printer => printer.CancelButton.PerformClick(), () =>
                    MainRun.Answer<frmPrintOptions>(options =>
                    {
                        ((CheckBox)options.Controls.Find("Results graphs", true).Single()).Checked = false;
                        MainRun.Click(options, "btnOK");
                    }, print.PerformClick));
                Assert.Equal((false, true, true), (MainRun.Field<bool>(main, "PrintResultsGraphs"), MainRun.Field<bool>(main, "PrintTextReport"), MainRun.Field<bool>(main, "PrintMainView")));

                MainRun.Call(main, "SetAnalysisFlag", false);
                Assert.Equal("Analysis is out of date. Please run analysis before printing.", MainRun.MessageShown(print.PerformClick, out _));
            }
            finally { MainRun.Close(main); }
        }

        [Fact]
        public void ExportTextReport_WritesTheReportShown()
        {
            var main = MainRun.Open(TwoCellBox());
            main.m_oCulvertData.FileName = "Box.etc";
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Box.txt");
            try
            {
                MainRun.Answer(f => f.GetType().Name == "DialogForm", dialog => dialog.AcceptButton.PerformClick(),
                    MainRun.Field<ToolStripMenuItem>(main, "exportTextReportToolStripMenuItem").PerformClick);

                Assert.Equal(Shown(main.MdiChildren.Single(f => f.Name == "frmTextReport")).Split('\n'), File.ReadAllLines(file));
            }
            finally
            {
                MainRun.Close(main);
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
            var main = MainRun.Open(TwoCellBox());
            var button = MainRun.Field<ToolStripButton>(main, "btn3DModel");
            try
            {
                button.PerformClick();
                button.PerformClick();
                var view = main.MdiChildren.Single(f => f.Name == "frm3DRendering");
                var layers = MainRun.Field<ViewportLayout>(view, "viewportLayout1").Entities.Select(e => e.LayerName).Distinct();
                Assert.Equal(new[] { "Concrete", "Corners", "Inner Cage", "Outer Cage" }, layers.OrderBy(n => n));

                MainRun.Answer<frmStaticLoads>(dialog => MainRun.Click(dialog, "btnOK"), MainRun.Field<ToolStripMenuItem>(main, "loadsToolStripMenuItem").PerformClick);
                Application.DoEvents();
                Assert.DoesNotContain(main.MdiChildren, f => f.Name == "frm3DRendering");
            }
            finally { MainRun.Close(main); }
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
            AnalysedProject.KeepingPrivateIni(() =>
            {
                var main = MainRun.Create(null);
                MainRun.Call(main, "OpenFile", file);
                MainRun.Close(main, true);

                main = MainRun.Create(null);
                MainRun.Call(main, "LoadMRUArrayList");
                MainRun.Call(main, "UpdateMRUFileMenu");
                Assert.Equal(file, MainRun.Field<ToolStripMenuItem>(main, "recent1ToolStripMenuItem").Text);
                MainRun.Close(main, true);
            });
            File.Delete(file);
        }

        /// <summary>
        /// The size and spacing list shows the project's library; when editable, OK drops the
        /// entries left unchecked.
        /// </summary>
        [Fact]
        public void RebarSizeSpacing_OkDropsTheUncheckedSizes()
        {
            var project = TwoCellBox();
            var library = project.Reinforcement;
            int count = library.DefaultBarSizeList.Count;
            (int, double) second = (library.DefaultBarSizeList[1], library.DefaultBarSpacingList[1]);
            using (var form = new frmRebarSizeSpacing(ref project, true))
            {
                AnalysedProject.ShowAndPaint(form);
                var grid = (DataGridView)form.Controls.Find("grdSizes", true).Single();
                Assert.Equal(count, grid.Rows.Count);
                grid.Rows[0].Cells[0].Value = false;
                MainRun.Click(form, "btnOK");
            }
            Assert.Equal(count - 1, library.DefaultBarSizeList.Count);
            Assert.Equal(second, (library.DefaultBarSizeList[0], library.DefaultBarSpacingList[0]));
        }

        /// <summary>
        /// New Truck in the vehicle library saves the vehicle in the library folder, where the list
        /// finds it.
        /// </summary>
        [Fact]
        public void VehicleLibrary_ANewTruckIsSavedAndListed()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Vehicles " + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            var main = MainRun.Open(TwoCellBox());
            AnalysedProject.KeepingPrivateIni(() =>
            {
                new Ini.IniFile(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Renledex Software\Renledex Culvert\private.ini")
                    .WriteValue("Options", "Vehicle Library File Location", folder);
                string[] listed = null;
                MainRun.Answer<frmVehicleLibrary>(library =>
                {
                    MainRun.Answer<frmVehicleProperties>(truck =>
                    {
                        MainRun.Type(truck, "Name:", "Test Truck");
                        MainRun.Click(truck, "btnOK");
                    }, MainRun.Field<Button>(library, "btnAddTruck").PerformClick);
                    listed = MainRun.Field<ListBox>(library, "lstFiles").Items.Cast<string>().ToArray();
                    library.Close();
                }, MainRun.Field<ToolStripMenuItem>(main, "vehiclesToolStripMenuItem").PerformClick);

                Assert.Equal(new[] { "Test Truck" }, listed);
                var truck = new global::Evvivex.CTruck();
                using (var reader = new BinaryReader(File.OpenRead(folder + "Test Truck.etv")))
                    truck.ReadData(reader);
                Assert.Equal(72f, Enumerable.Range(0, truck.AxleCount).Sum(i => truck.GetAxle(i).rAxleWeight));
                MainRun.Close(main, true);
            });
            Directory.Delete(folder, true);
        }
    }
}
