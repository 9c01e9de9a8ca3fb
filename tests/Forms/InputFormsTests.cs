using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SolmeVan.Tests.Culvert;
using Xunit;

namespace SolmeVan.Tests.Forms
{
    /// <summary>
    /// The input dialogs of frmMain's menu on a single-cell box designed under 3 ft of fill.
    /// </summary>
    [Collection("Forms")]
    public class InputFormsTests
    {
        static frmMain OpenDesigned(CulvertProject project = null) => CulvertRun.Open(project ?? CulvertRun.Project(1, 3, ProgramOperationTypes.DesignMode));

        /// <summary>Raises a control's event as the user's action would (a key, leaving the field).</summary>
        static void Raise(Control control, string onEvent, EventArgs e) =>
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });

        /// <summary>
        /// A numeric field refuses a letter typed into it, and an emptied field reads as zero when
        /// it is left; a field left stores its own value; the clear span edited is the project's
        /// once OK is pressed, with an emptied bridge width read as zero.
        /// </summary>
        [Fact]
        public void CulvertProperties_NumericFieldsRefuseLettersAndOkKeepsTheEditedClearSpan()
        {
            var main = OpenDesigned();
            try
            {
                CulvertRun.Answer<frmCulvertProperties>(form =>
                {
                    var height = CulvertRun.Field<TextBox>(form, "txtClearHeight");
                    string clearHeight = height.Text;
                    var letter = new KeyPressEventArgs('x');
                    var digit = new KeyPressEventArgs('7');
                    Raise(height, "OnKeyPress", letter);
                    Raise(height, "OnKeyPress", digit);
                    Assert.True(letter.Handled);
                    Assert.False(digit.Handled);
                    height.Text = "";
                    Raise(height, "OnLeave", EventArgs.Empty);
                    Assert.Equal(0, double.Parse(height.Text));
                    Assert.Equal(0f, form.CulvertDataObject.ClearHeight);
                    height.Text = clearHeight;
                    Raise(height, "OnLeave", EventArgs.Empty);

                    // each user-defined installation factor is kept in its own field
                    float vertical = form.CulvertDataObject.InstallTypeVertUserDefined;
                    var horizontalMax = CulvertRun.Field<TextBox>(form, "txtUserDefinedHorzMax");
                    horizontalMax.Text = "0.65";
                    Raise(horizontalMax, "OnLeave", EventArgs.Empty);
                    Assert.Equal(0.65f, form.CulvertDataObject.InstallTypeHorzMaxUserDefined);
                    Assert.Equal(vertical, form.CulvertDataObject.InstallTypeVertUserDefined);

                    var span = CulvertRun.Field<TextBox>(form, "txtClearSpan");
                    Assert.Equal(main.m_oCulvertData.ClearSpan, float.Parse(span.Text));
                    span.Text = "14.5";
                    CulvertRun.Field<TextBox>(form, "txtBridgeWidth").Text = "";
                    CulvertRun.Click(form, "btnOK");
                }, CulvertRun.Menu(main, "culvertPropertiesToolStripMenuItem").PerformClick);

                Assert.Equal(14.5f, main.m_oCulvertData.ClearSpan);
                Assert.Equal(0f, main.m_oCulvertData.BridgeWidth);
            }
            finally { CulvertRun.Close(main); }
        }

        /// <summary>
        /// A spacing typed into the bar grid gives the row its new area provided, and OK writes the
        /// spacing to the project's bar mark (in analysis mode; design mode keeps its own bars).
        /// </summary>
        [Fact]
        public void Reinforcement_EditedSpacingRecomputesTheAreaAndIsKeptOnOk()
        {
            var main = OpenDesigned();
            main.m_oCulvertData.ProgramOperation = ProgramOperationTypes.AnalysisMode; // the bars of a design are checked in analysis mode
            try
            {
                int size = 0;
                float spacing = 0;
                CulvertRun.Answer<frmReinforcement>(form =>
                {
                    var grid = CulvertRun.Field<SourceGrid.Grid>(form, "gridReinforcement");
                    int row = Enumerable.Range(2, grid.RowsCount - 2).First(r => (string)grid[r, 1].Value == "A100 (AS2)");
                    size = Convert.ToInt32(grid[row, 2].Value);
                    float area = (float)grid[row, 4].Value;
                    spacing = (float)grid[row, 3].Value;

                    var view = grid.Controls.OfType<DataGridView>().Single();
                    view.CurrentCell = view[3, row];
                    view.BeginEdit(true);
                    view.EditingControl.Text = (2 * spacing).ToString();
                    view.EndEdit();

                    Assert.Equal(2 * spacing, (float)grid[row, 3].Value);
                    Assert.Equal(area / 2, (float)grid[row, 4].Value, 3);
                    CulvertRun.Click(form, "btnOK");
                }, CulvertRun.Menu(main, "reinforcementToolStripMenuItem").PerformClick);

                var mark = new CBarMark();
                Assert.True(main.m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace, ref mark)); // A100
                Assert.Equal((size, 2 * spacing), (mark.Size, mark.Spacing));
            }
            finally { CulvertRun.Close(main); }
        }

        /// <summary>
        /// The live loads dialog saves its truck set to a .trk file and loads it back once the
        /// project's truck has changed.
        /// </summary>
        [Fact]
        public void MovingLoads_SavesTheTruckSetAndLoadsItBack()
        {
            var project = CulvertRun.Project(1, 3, ProgramOperationTypes.DesignMode);
            project.Trucks.AnalysisTrucks["HL-93"].LaneLoad = 0.5f;
            var main = OpenDesigned(project);
            var liveLoads = CulvertRun.Menu(main, "liveLoadsToolStripMenuItem");
            string file = Path.Combine(Path.GetTempPath(), "truck-set-" + Guid.NewGuid().ToString("N") + ".trk");
            try
            {
                CulvertRun.Answer<frmMovingLoads>(form =>
                {
                    CulvertRun.AnswerFileDialog(file, CulvertRun.Field<Button>(form, "Btn_SaveConfig").PerformClick);
                    form.Close();
                }, liveLoads.PerformClick);
                Assert.True(File.Exists(file));

                main.m_oCulvertData.Trucks.AnalysisTrucks["HL-93"].LaneLoad = 0.64f;
                CulvertRun.KeepingPrivateIni(() => CulvertRun.Answer<frmMovingLoads>(form =>
                {
                    Assert.Equal(0.64f, form.Trucks.AnalysisTrucks["HL-93"].LaneLoad);
                    CulvertRun.AnswerFileDialog(file, CulvertRun.Field<Button>(form, "Btn_LoadConfig").PerformClick);
                    Assert.Equal(new[] { "HL-93" }, CulvertRun.Field<CheckedListBox>(form, "AnalysisTruckList").Items.Cast<string>());
                    Assert.Equal(0.5f, form.Trucks.AnalysisTrucks["HL-93"].LaneLoad);
                    form.Close();
                }, liveLoads.PerformClick));
            }
            finally
            {
                CulvertRun.Close(main);
                File.Delete(file);
            }
        }
    }
}
