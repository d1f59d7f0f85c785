/*
 * Sets up process-wide state at startup. It installs handlers that show any unhandled exception in
 * a message box and then exit. It records the executable's folder and a per-user Collage data
 * folder, and takes the first command-line argument as the file name.
 */
using System;
using System.Windows;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Controls;

namespace Collage
{
	public partial class App : System.Windows.Application
	{
        /// <summary>
        /// Keeps this placeholder text unless startup receives at least one argument.
        /// </summary>
        public static string FileName = "No FileName";
        public static string ExePath = "";
        public static string DataPath = "";


        public void startup(object sender, StartupEventArgs e)
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Both hooks are needed: the dispatcher event catches exceptions raised on the UI
            // thread, and the domain event catches those that reach the process from other
            // threads.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(currentDomain_UnhandledException);
            App.Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Current_DispatcherUnhandledException);

            Assembly entryAssembly = Assembly.GetEntryAssembly();
            App.ExePath = Path.GetDirectoryName(entryAssembly.Location);

            String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            appDataPath = Path.Combine(appDataPath, "Collage");
            App.DataPath = appDataPath;
            // Creates the folder on first run so that DataPath names an existing folder once
            // startup returns.
            if (!Directory.Exists(appDataPath))
                Directory.CreateDirectory(appDataPath);

            // Only the first argument is used; any further arguments are ignored.
            if (e != null)
            {
                if (e.Args != null)
                {
                    if (e.Args.Length > 0)
                    {
                        FileName = e.Args[0];
                    }
                }
            }
        }

        void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            System.Windows.Forms.MessageBox.Show(ex.ToString());
            // Exits with code 0 as soon as the message box closes, so a crash still ends the
            // process with a success exit code.
            System.Environment.Exit(0);
        }

        void currentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            System.Windows.Forms.MessageBox.Show(ex.ToString());
            System.Environment.Exit(0);
        }
    }
}
