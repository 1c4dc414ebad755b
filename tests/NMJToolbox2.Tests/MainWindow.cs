using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace NMJToolbox2.Tests
{
    /// <summary>
    /// Drives the main window as the program joins it: built by its own constructor, a database
    /// opened through its own code, its private members reached by name.
    /// </summary>
    internal static class MainWindow
    {
        static MainWindow()
        {
            // The tests keep their settings apart from a user's, and each run starts from none.
            System.IO.Directory.CreateDirectory("/tmp/nmjtests");
            NMJCommon.ParamFile = "/tmp/nmjtests/settings.xml";
            System.IO.File.Delete(NMJCommon.ParamFile);
            // Mono's file dialog opens in the folder it last showed (kept in ~/.mono/mwf_config across
            // runs) and, when that is gone, in the Desktop folder; with no Desktop folder either it stops
            // on a message box that no test expects.
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
        }

        /// <summary>A new main window (not shown) with the database at DBPath opened, or none when DBPath is "".</summary>
        public static frmMainUI Open(string DBPath, params string[] Args)
        {
            // The windows, fonts and images that earlier tests left are finalized now, while no job
            // runs: a hung test host's finalizer had aborted on a double free in libgdiplus while
            // deleting such a font during a later test's background job.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            frmMainUI f = new frmMainUI(Args);
            CloseSplash(f);
            // Showing the window picks the first query language when none was saved (frmMain_Shown).
            ToolStripComboBox cbo = Get<ToolStripComboBox>(f, "tscboLanguage");
            if (cbo.SelectedIndex < 0) cbo.SelectedIndex = 0;
            if (DBPath != "")
            {
                if (!(bool)Call(f, "OpenPreviousDB", DBPath))
                    throw new InvalidOperationException("the database did not open: " + DBPath);
            }
            return f;
        }

        public static void CloseSplash(frmMainUI f)
        {
            Form splash = Get<Form>(f, "Splash");
            if (splash != null && !splash.IsDisposed) { splash.Hide(); }
        }

        /// <summary>Calls a member (private too) by name, choosing the overload by the number and types of the arguments.</summary>
        public static object Call(object Target, string Name, params object[] Args)
        {
            Type t = Target as Type ?? Target.GetType();
            object o = Target is Type ? null : Target;
            MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == Name && x.GetParameters().Length == Args.Length)
                .First(x => x.GetParameters().Select((p, i) => Args[i] == null || p.ParameterType.IsInstanceOfType(Args[i])).All(b => b));
            try { return m.Invoke(o, Args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>A click on a handler wired by the designer code (sender and EventArgs filled in).</summary>
        public static void Click(object Target, string Handler)
        {
            Call(Target, Handler, Target, EventArgs.Empty);
        }

        public static T Get<T>(object Target, string Name)
        {
            Type t = Target.GetType();
            while (t != null)
            {
                FieldInfo fi = t.GetField(Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (fi != null) return (T)fi.GetValue(Target);
                PropertyInfo pi = t.GetProperty(Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (pi != null) return (T)pi.GetValue(Target);
                t = t.BaseType;
            }
            throw new MissingMemberException(Target.GetType().Name, Name);
        }

        public static void Set(object Target, string Name, object Value)
        {
            Type t = Target.GetType();
            while (t != null)
            {
                FieldInfo fi = t.GetField(Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (fi != null) { fi.SetValue(Target, Value); return; }
                t = t.BaseType;
            }
            throw new MissingMemberException(Target.GetType().Name, Name);
        }

        /// <summary>
        /// Runs Action while answering every modal window that opens (message boxes and dialogs,
        /// but the progress dialog) with Answer; returns the captions of the windows answered, in order.
        /// </summary>
        public static List<string> Answering(DialogResult Answer, Action Action)
        {
            List<string> captions = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The progress dialog closes itself when its background job ends.
                    if (f.Modal && f.Visible && f.DialogResult == DialogResult.None && !(f is frmProgress))
                    {
                        captions.Add(f.Text);
                        f.DialogResult = Answer;
                    }
                }
            };
            timer.Start();
            try { Action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return captions;
        }
    }
}
