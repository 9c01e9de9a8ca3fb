using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evvivex;

namespace SolmeVan.Tests.Culvert
{
    /// <summary>
    /// Projects as the start screen makes them, frmMain's own analysis of them, and frmMain as Program
    /// opens it, with the user's answers to the dialogs it shows.
    /// </summary>
    static class CulvertRun
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// A precast box under an HL-93 truck, with the load-time defaults of a project file.
        /// </summary>
        public static CulvertProject Project(int cells, float fill, ProgramOperationTypes mode)
        {
            var cp = new CulvertProject();
            cp.OnDeserializing_Method();
            if (cells == 1) cp.NewSingleCellPrecastCulvert(ReinforcementTypes.Rebar);
            else cp.NewTwoCellPrecastCulvert(ReinforcementTypes.Rebar);
            cp.NumberOfBoxes = cells;
            cp.Trucks = new TruckLibrary();
            // as frmVehicleProperties adds a new design truck
            var truck = new CTruck("HL-93")
            {
                Type = global::Evvivex.TruckTypes.Design, LoadFactorType = TruckLoadFactors.Strength_I, Inv_Rating = true, Op_Rating = true,
                InvLoadFactor = 1.75, OpLoadFactor = 1.35, Legal_LoadFactor = 1.75, Permit_LoadFactor = 1.35, MPF = 1.0, IncludeInAnalysis = true
            };
            cp.Trucks.AddAnalysisTruck(truck);
            cp.FillDepth = cp.MaxFillDepth = fill;
            cp.ProgramOperation = mode;
            cp.SetOnDeserializedValues();
            return cp;
        }

        static string Write(CulvertProject project)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".etcx");
            project.WriteFile(file);
            return file;
        }

        /// <summary>
        /// frmMain's analysis through the entry it keeps for tests (TESTING_RunAnalysis: the project read
        /// from its file, then RunAnalysis), with no window shown: the project as analysed, the results, and
        /// the analysis and culvert of the last truck and fill. The message the analysis shows, if any, is
        /// closed and returned.
        /// </summary>
        public static (CulvertProject project, ResultsLibrary results, CCulvertAnalysis analysis, CCulvert culvert) Analyse(CulvertProject cp, out string message)
        {
            string file = Write(cp);
            using (var main = new frmMain(cp))
            {
                ResultsLibrary results = null;
                message = MessageShown(() => results = main.TESTING_RunAnalysis(file), out _);
                File.Delete(file);
                return (main.m_oCulvertData, results, Field<CCulvertAnalysis>(main, "m_oCulvertAnalysis"), Field<CCulvert>(main, "m_oCulvert"));
            }
        }

        /// <summary>
        /// frmMain as Program opens it. Its Load (the window placement and the update check, whose WPF
        /// window Mono can't load) is left out; a project is opened by OpenFile, which Load calls.
        /// </summary>
        public static frmMain Create()
        {
            var main = new frmMain((CulvertProject)null);
            typeof(Form).GetEvent("Load").RemoveEventHandler(main, Delegate.CreateDelegate(typeof(EventHandler), main, typeof(frmMain).GetMethod("frmMain_Load", Any)));
            main.Show();
            return main;
        }

        /// <summary>
        /// frmMain on the project read from its file, analysed, with its result windows open.
        /// </summary>
        public static frmMain Open(string file)
        {
            var main = Create();
            Call(main, "OpenFile", file);
            return main;
        }

        public static frmMain Open(CulvertProject project)
        {
            string file = Write(project);
            var main = Open(file);
            File.Delete(file);
            return main;
        }

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethods(Any).Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);

        /// <summary>A control or field that the form keeps private.</summary>
        public static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, Any).GetValue(target);

        public static ToolStripMenuItem Menu(frmMain main, string item) => Field<ToolStripMenuItem>(main, item);

        /// <summary>
        /// Runs the action on the first dialog that opens and meets the condition, while the code
        /// under test waits in its ShowDialog; then runs the user's action that opens it. A modal
        /// window that stays open 30 s (the dialog that never came, or a message that was not
        /// expected) is closed so that the test ends, and fails it, as does an error of the answer.
        /// </summary>
        public static void Answer(Func<Form, bool> isDialog, Action<Form> answer, Action open)
        {
            Exception error = null;
            bool answered = false;
            var timer = new Timer { Interval = 100 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                Form dialog = answered ? null : Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && isDialog(f));
                if (dialog == null)
                {
                    if (++ticks < 300) return;
                    ticks = 0;
                    foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        error = error ?? new TimeoutException(answered ? "A window was left open: " + other.Text : "The dialog did not open.");
                        other.Close();
                    }
                    return;
                }
                answered = true;
                try { answer(dialog); }
                catch (Exception ex) { error = ex; dialog.Close(); }
            };
            timer.Start();
            try { open(); }
            finally { timer.Dispose(); }
            if (error != null) throw new TargetInvocationException(error);
        }

        public static void Answer<T>(Action<T> answer, Action open) where T : Form => Answer(f => f is T, f => answer((T)f), open);

        /// <summary>The text of the message box that opens, which is then closed; null when none opens.</summary>
        public static string MessageShown(Action open, out string caption)
        {
            string text = null, title = null;
            Answer(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                text = (string)box.GetType().GetField("msgbox_text", Any).GetValue(box);
                title = box.Text;
                box.Close();
            }, open);
            caption = title;
            return text;
        }

        /// <summary>Answers the file dialog that the action opens with the file, as typed and confirmed by the user.</summary>
        public static void AnswerFileDialog(string file, Action open) => Answer(f => f.GetType().Name == "DialogForm", dialog =>
        {
            System.Collections.Generic.IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => All(c).Prepend(c));
            All(dialog).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
            dialog.AcceptButton.PerformClick();
        }, open);

        public static void Click(Form dialog, string button) => ((Button)dialog.Controls.Find(button, true).Single()).PerformClick();

        public static void Type(Form dialog, string field, string text) => ((TextBox)dialog.Controls.Find(field, true).Single()).Text = text;

        /// <summary>
        /// Brings the form to the front and lets it draw; an error of its handlers fails the test
        /// instead of opening the thread exception dialog.
        /// </summary>
        public static void ShowAndPaint(Form form)
        {
            Exception error = null;
            System.Threading.ThreadExceptionEventHandler record = (s, e) => error = error ?? e.Exception;
            Application.ThreadException += record;
            try
            {
                form.Show();
                form.Activate();
                form.Refresh();
                Application.DoEvents();
            }
            finally { Application.ThreadException -= record; }
            if (error != null) throw new TargetInvocationException(error);
        }

        /// <summary>
        /// Counts the pixels drawn on a control that is on the screen, apart from its background,
        /// over the part of it that its windows and the screen show.
        /// </summary>
        public static int PaintedPixels(Control control)
        {
            var shown = Rectangle.Intersect(control.RectangleToScreen(control.ClientRectangle), Screen.PrimaryScreen.Bounds);
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
                shown.Intersect(parent.RectangleToScreen(parent.ClientRectangle));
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

        public static readonly string PrivateIni = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Renledex Software\Renledex Culvert\private.ini";

        /// <summary>Runs a test step that writes the program's private.ini, then puts the file back as it was.</summary>
        public static void KeepingPrivateIni(Action step)
        {
            byte[] before = File.Exists(PrivateIni) ? File.ReadAllBytes(PrivateIni) : null;
            try { step(); }
            finally
            {
                if (before != null) File.WriteAllBytes(PrivateIni, before);
                else if (File.Exists(PrivateIni)) File.Delete(PrivateIni);
            }
        }

        /// <summary>
        /// Closes the window, with its changes dropped, as New does, so its closing writes the
        /// settings and leaves the process running; private.ini is then put back unless kept.
        /// </summary>
        public static void Close(frmMain main, bool keepSettings = false)
        {
            typeof(frmMain).GetField("m_blnDocumentIsDirty", Any).SetValue(main, false);
            typeof(frmMain).GetField("m_bNewFile", Any).SetValue(main, true);
            if (keepSettings) main.Close();
            else KeepingPrivateIni(main.Close);
            Application.DoEvents();
        }
    }
}
