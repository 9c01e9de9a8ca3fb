using System;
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
    }
}
