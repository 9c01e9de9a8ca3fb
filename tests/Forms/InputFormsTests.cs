using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SolmeVan.Tests.Forms
{
    [Collection("Forms")]
    public class InputFormsTests
    {
        /// <summary>Raises a control's event as the user's action would (a key, leaving the field).</summary>
        static void Raise(Control control, string onEvent, EventArgs e) =>
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });

        [Fact]
        public void CulvertProperties_OkKeepsTheEditedClearSpan()
        {
            var run = new AnalysedProject();
            var form = new frmCulvertProperties { CulvertDataObject = CopyExtensions.DeepCopy(run.Project) };
            AnalysedProject.ShowAndPaint(form);
            var span = AnalysedProject.Field<TextBox>(form, "txtClearSpan");
            Assert.Equal(run.Project.ClearSpan, float.Parse(span.Text));

            span.Text = "14.5";
            AnalysedProject.Field<Button>(form, "btnOK").PerformClick();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(14.5f, form.CulvertDataObject.ClearSpan);
            Assert.Equal(16f, run.Project.ClearSpan);
            form.Dispose();
        }

        /// <summary>
        /// A numeric field refuses a letter typed into it, and an emptied field reads as zero when
        /// it is left.
        /// </summary>
        [Fact]
        public void CulvertProperties_NumericFieldRefusesLettersAndReadsEmptyAsZero()
        {
            var run = new AnalysedProject();
            using (var form = new frmCulvertProperties { CulvertDataObject = CopyExtensions.DeepCopy(run.Project) })
            {
                AnalysedProject.ShowAndPaint(form);
                var height = AnalysedProject.Field<TextBox>(form, "txtClearHeight");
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
            }
        }

        /// <summary>
        /// A spacing typed into the bar grid gives the row its new area provided, and OK writes the
        /// spacing to the project's bar mark (in analysis mode; design mode keeps its own bars).
        /// </summary>
        [Fact]
        public void Reinforcement_EditedSpacingRecomputesTheAreaAndIsKeptOnOk()
        {
            var run = new AnalysedProject();
            var project = CopyExtensions.DeepCopy(run.Project);
            project.ProgramOperation = ProgramOperationTypes.AnalysisMode; // the bars of a design are checked in analysis mode
            var form = new frmReinforcement { CulvertDataObject = project };
            AnalysedProject.ShowAndPaint(form);
            var grid = AnalysedProject.Field<SourceGrid.Grid>(form, "gridReinforcement");
            int row = Enumerable.Range(2, grid.RowsCount - 2).First(r => (string)grid[r, 1].Value == "A100 (AS2)");
            int size = Convert.ToInt32(grid[row, 2].Value);
            float area = (float)grid[row, 4].Value, spacing = (float)grid[row, 3].Value;

            var view = grid.Controls.OfType<DataGridView>().Single();
            view.CurrentCell = view[3, row];
            view.BeginEdit(true);
            view.EditingControl.Text = (2 * spacing).ToString();
            view.EndEdit();

            Assert.Equal(2 * spacing, (float)grid[row, 3].Value);
            Assert.Equal(area / 2, (float)grid[row, 4].Value, 3);
            AnalysedProject.Field<Button>(form, "btnOK").PerformClick();
            var mark = new CBarMark();
            Assert.True(form.CulvertDataObject.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace, ref mark)); // A100
            Assert.Equal((size, 2 * spacing), (mark.Size, mark.Spacing));
            form.Dispose();
        }
    }
}
