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
    /// with HARNESS_START (OK or Cancel; border sName in HARNESS_BORDER, HARNESS_REFLECT=1), a
    /// question with HARNESS_ANSWER (Yes or No); once the main window is up it prints the
    /// pictures and settings and closes it, through the Exit button with HARNESS_CLOSE=exit.
    /// </summary>
    public static class Harness
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Timer timer = new Timer { Interval = 200 };
            bool closing = false;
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
                    else if (f is MainForm main && main.Visible && Application.OpenForms.Count == 1 && !closing)
                    {
                        closing = true;
                        foreach (Picture p in Field<System.Collections.Generic.List<Picture>>(main, "pictures"))
                            Console.WriteLine("picture {0} {1} {2} {3}", p.shortFileName, p.border.sName, p.hasShadow, p.hasReflexion);
                        Console.WriteLine("bounds {0}", main.Bounds);
                        Console.WriteLine("labels " + string.Join("|", Find<Control>(main).Where(c => c is Button || c is GroupBox).Select(c => c.Text)));
                        Console.WriteLine("output {0} {1} buffer {2} box {3} ini {4}", Field<int>(main, "outputWidth"), Field<int>(main, "outputHeight"),
                            Field<System.Drawing.Bitmap>(main, "previewBuffer").Size, Field<PictureBox>(main, "previewBox").Size, Application.CommonAppDataPath);
                        if (Environment.GetEnvironmentVariable("HARNESS_CLOSE") == "exit") main.BeginInvoke((Action)(() => Call(main, "BExitClick", null, EventArgs.Empty)));
                        else main.Close();
                    }
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        Console.WriteLine("asked " + Field<string>(f, "msgbox_text"));
                        f.DialogResult = Environment.GetEnvironmentVariable("HARNESS_ANSWER") == "Yes" ? DialogResult.Yes : DialogResult.No;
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

        /// <summary>A MainForm of this process, with the resources copied beside the tests.</summary>
        public static MainForm NewForm()
        {
            MainForm.resourcesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "resources") + Path.DirectorySeparatorChar;
            return new MainForm();
        }

        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>Adds the test pictures the way the Add pictures button does after its dialog.</summary>
        public static System.Collections.Generic.List<Picture> Add(MainForm form, params string[] names)
        {
            Call(form, "addPictures", names.Select(Data).ToArray(), "polaroïd", true, false);
            return Field<System.Collections.Generic.List<Picture>>(form, "pictures");
        }

        /// <summary>
        /// When the dialog has shown for a second, runs answer on it (a timer of this thread's
        /// modal loop). The wait lets Mono's file dialog finish its thumbnails: closing it while
        /// it makes them can deadlock.
        /// </summary>
        public static void WhenShown(CommonDialog dialog, Action answer)
        {
            Timer timer = new Timer { Interval = 100 };
            int shown = 0;
            timer.Tick += delegate
            {
                Form form = Field<Form>(dialog, "form");
                if (form == null || !form.Visible || ++shown < 10) return;
                timer.Stop();
                answer();
            };
            timer.Start();
        }

        /// <summary>Types a file name, picks a filter (1-based) and presses Open or Save.</summary>
        public static void Answer(FileDialog dialog, string fileName, int filterIndex = 1, Action shown = null)
        {
            WhenShown(dialog, delegate
            {
                shown?.Invoke();
                Field<ComboBox>(dialog, "fileTypeComboBox").SelectedIndex = filterIndex - 1;
                Field<ComboBox>(dialog, "fileNameComboBox").Text = fileName;
                Field<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        public static void Answer(ColorDialog dialog, System.Drawing.Color color)
        {
            WhenShown(dialog, delegate
            {
                Field<Panel>(dialog, "selectedColorPanel").BackColor = color;
                Field<Button>(dialog, "okButton").PerformClick();
            });
        }

        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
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
