using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SolmeVan.Tests.Forms
{
    /// <summary>
    /// frmMain as Program opens it, and the user's answers to the dialogs it shows. Its Load (the
    /// window placement and the update check, whose WPF window Mono can't load) is left out; the
    /// project is opened by OpenFile, which Load calls.
    /// </summary>
    static class MainRun
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static frmMain Create(CulvertProject project)
        {
            var main = new frmMain(project);
            typeof(Form).GetEvent("Load").RemoveEventHandler(main, Delegate.CreateDelegate(typeof(EventHandler), main, typeof(frmMain).GetMethod("frmMain_Load", Any)));
            main.Show();
            return main;
        }

        /// <summary>
        /// frmMain on the project read from its file, analysed, with its result windows open.
        /// </summary>
        public static frmMain Open(CulvertProject project)
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".etcx");
            project.WriteFile(file);
            var main = Create(null);
            Call(main, "OpenFile", file);
            System.IO.File.Delete(file);
            return main;
        }

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethods(Any).Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);

        public static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, Any).GetValue(target);

        /// <summary>
        /// Runs the action on the first dialog that opens and meets the condition, while the code
        /// under test waits in its ShowDialog; then runs the user's action that opens it. An error
        /// of the answer is thrown here.
        /// </summary>
        public static void Answer(Func<Form, bool> isDialog, Action<Form> answer, Action open)
        {
            Exception error = null;
            var timer = new Timer { Interval = 100 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && isDialog(f));
                if (dialog == null)
                {
                    // after 30 s, a dialog that was not expected is closed so that the test ends
                    if (++ticks < 300) return;
                    timer.Stop();
                    error = new TimeoutException("The dialog did not open.");
                    foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) other.Close();
                    return;
                }
                timer.Stop();
                try { answer(dialog); }
                catch (Exception ex) { error = ex; dialog.Close(); }
            };
            timer.Start();
            try { open(); }
            finally { timer.Dispose(); }
            if (error != null) throw new TargetInvocationException(error);
        }

        public static void Answer<T>(Action<T> answer, Action open) where T : Form => Answer(f => f is T, f => answer((T)f), open);

        /// <summary>The text of the message box that opens, which is then closed.</summary>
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

        public static void Click(Form dialog, string button) => ((Button)dialog.Controls.Find(button, true).Single()).PerformClick();

        public static void Type(Form dialog, string field, string text) => ((TextBox)dialog.Controls.Find(field, true).Single()).Text = text;

        /// <summary>
        /// Closes the window, with its changes dropped, as New does, so its closing writes the
        /// settings and leaves the process running; private.ini is then put back unless kept.
        /// </summary>
        public static void Close(frmMain main, bool keepSettings = false)
        {
            typeof(frmMain).GetField("m_blnDocumentIsDirty", Any).SetValue(main, false);
            typeof(frmMain).GetField("m_bNewFile", Any).SetValue(main, true);
            if (keepSettings) main.Close();
            else AnalysedProject.KeepingPrivateIni(main.Close);
            Application.DoEvents();
        }
    }
}
