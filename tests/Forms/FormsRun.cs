using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SolmeVan.Tests.Culvert;

namespace SolmeVan.Tests.Forms
{
    /// <summary>
    /// A single-cell box under 3 ft of fill and an HL-93 truck, designed as frmMain.RunAnalysis does, and the
    /// fields frmMain hands to its child forms.
    /// </summary>
    class AnalysedProject
    {
        public readonly CulvertProject Project = CulvertRun.Project(1, 3, ProgramOperationTypes.DesignMode);
        public readonly ResultsLibrary Results = new ResultsLibrary();
        public readonly CCulvertAnalysis Analysis;
        public readonly CCulvert Culvert;

        public AnalysedProject()
        {
            var last = CulvertRun.Analyse(Project, Results, out _).Last();
            Analysis = last.analysis;
            Culvert = last.culvert;
        }

        /// <summary>A control or field that the form keeps private.</summary>
        public static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);

        /// <summary>
        /// Shows the form as frmMain does (without ShowDialog) and lets it handle its messages; an
        /// error of its handlers fails the test instead of opening the thread exception dialog.
        /// </summary>
        public static void ShowAndPaint(Form form)
        {
            Exception error = null;
            ThreadExceptionEventHandler record = (s, e) => error = error ?? e.Exception;
            Application.ThreadException += record;
            try
            {
                form.Show();
                form.Refresh();
                Application.DoEvents();
            }
            finally { Application.ThreadException -= record; }
            if (error != null) throw new TargetInvocationException(error);
        }

        /// <summary>
        /// Counts the pixels drawn on a control that is on the screen, apart from its background,
        /// over the part of it that the screen shows.
        /// </summary>
        public static int PaintedPixels(Control control)
        {
            var shown = Rectangle.Intersect(control.RectangleToScreen(control.ClientRectangle), Screen.PrimaryScreen.Bounds);
            using (var bitmap = new Bitmap(shown.Width, shown.Height))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(shown.Location, Point.Empty, shown.Size);
                int background = control.BackColor.ToArgb(), painted = 0;
                for (int x = 0; x < bitmap.Width; x += 2)
                    for (int y = 0; y < bitmap.Height; y += 2)
                        if (bitmap.GetPixel(x, y).ToArgb() != background) painted++;
                return painted;
            }
        }

        /// <summary>
        /// Answers the next file dialog the form opens (a modal one, shown by its own code) with
        /// the given file, as the user would type it and press Open or Save.
        /// </summary>
        public static void AnswerFileDialog(string file)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms)
                {
                    var buttons = All(dialog).OfType<Button>().Where(b => b.Visible && (b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save")).ToList();
                    var name = All(dialog).OfType<ComboBox>().FirstOrDefault(c => c.Visible && c.DropDownStyle != ComboBoxStyle.DropDownList);
                    if (buttons.Count == 0 || name == null) continue;
                    timer.Dispose();
                    name.Text = file;
                    buttons[0].PerformClick();
                    return;
                }
            };
            timer.Start();
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Runs a test step that writes the program's private.ini, then puts the file back as it was.</summary>
        public static void KeepingPrivateIni(Action step)
        {
            string ini = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Renledex Software\Renledex Culvert\private.ini";
            byte[] before = System.IO.File.Exists(ini) ? System.IO.File.ReadAllBytes(ini) : null;
            try { step(); }
            finally
            {
                if (before != null) System.IO.File.WriteAllBytes(ini, before);
                else if (System.IO.File.Exists(ini)) System.IO.File.Delete(ini);
            }
        }
    }
}