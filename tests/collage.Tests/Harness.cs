using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace collage.Tests
{
    /// <summary>
    /// Starts the collage program the way its own Main does, in a child process, so that its
    /// command line holds only the pictures. A timer answers the dialogs: the startup dialog
    /// with HARNESS_START (OK or Cancel; border sName in HARNESS_BORDER, HARNESS_REFLECT=1), the many-pictures
    /// question with HARNESS_MANY (Yes or No); once the main window is up it prints the
    /// pictures and closes it.
    /// </summary>
    public static class Harness
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f is LoadingForm)
                    {
                        string border = Environment.GetEnvironmentVariable("HARNESS_BORDER");
                        foreach (RadioButton rb in Find<RadioButton>(f))
                            if (border != null && rb.Text == Border.fromName(border).sDescription) rb.Checked = true;
                        foreach (CheckBox cb in Find<CheckBox>(f))
                            if (cb.Text == "Reflection") cb.Checked = Environment.GetEnvironmentVariable("HARNESS_REFLECT") == "1";
                        f.DialogResult = Environment.GetEnvironmentVariable("HARNESS_START") == "Cancel" ? DialogResult.Cancel : DialogResult.OK;
                    }
                    else if (f is MainForm main && main.Visible && Application.OpenForms.Count == 1)
                    {
                        foreach (Picture p in Field<System.Collections.Generic.List<Picture>>(main, "pictures"))
                            Console.WriteLine("picture {0} {1} {2} {3}", p.shortFileName, p.border.sName, p.hasShadow, p.hasReflexion);
                        Console.WriteLine("bounds {0}", main.Bounds);
                        Console.WriteLine("labels " + string.Join("|", Find<Control>(main).Where(c => c is Button || c is GroupBox).Select(c => c.Text)));
                        timer.Stop();
                        main.Close();
                    }
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        Console.WriteLine("asked " + f.Controls.OfType<Label>().Select(l => l.Text).FirstOrDefault());
                        f.DialogResult = Environment.GetEnvironmentVariable("HARNESS_MANY") == "Yes" ? DialogResult.Yes : DialogResult.No;
                    }
                }
            };
            timer.Start();
            typeof(MainForm).Assembly.GetType("collage.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
            return 0;
        }

        /// <summary>Runs this assembly under mono with the given pictures and returns what it printed.</summary>
        public static string Run(string[] pictures, params string[] environment)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "collage.Tests.exe") + "\" " + string.Join(" ", pictures.Select(p => "\"" + p + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            foreach (string pair in environment)
                start.EnvironmentVariables[pair.Split('=')[0]] = pair.Substring(pair.IndexOf('=') + 1);
            using (Process process = Process.Start(start))
            {
                string error = null;
                process.ErrorDataReceived += (s, e) => error += e.Data + "\n";
                process.BeginErrorReadLine();
                string output = process.StandardOutput.ReadToEnd();
                Xunit.Assert.True(process.WaitForExit(60000));
                return output + error;
            }
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static System.Collections.Generic.IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t) yield return t;
                foreach (T inner in Find<T>(c)) yield return inner;
            }
        }
    }
}
