/*
 * Runs the launcher's visible startup as a chain of background steps: first-install extraction,
 * then shell configuration, then starting the desktop client and shutting down. Each step shows a
 * ConfigureStartup window while its work runs on a BackgroundWorker. The completion handler runs
 * back on the UI thread, hides the window and starts the next step, so the install, configure,
 * launch order is set by the callbacks.
 */
using System;
using System.Windows;
using PriraVik.ProductLauncher.Library;
using System.ComponentModel;
using System.IO;
using PriraVik.Client.Infrastructure;
using System.Diagnostics;

namespace ToolboxLauncher
{
    public class App : Application
    {
        /// <summary>
        /// Uses SettingsPath.cfg from the current working directory as the data root, stripped of
        /// line breaks and trimmed, and creates that folder with read/write access if it is
        /// missing; without the file it returns the common application data folder. There is no
        /// empty-content check or exception handling here, so a read or create failure reaches the
        /// caller.
        /// </summary>
        public static string ApplicationDataPath
        {
            get
            {
                if (File.Exists("SettingsPath.cfg"))
                {
                    string p = File.ReadAllText("SettingsPath.cfg");

                    // Example: a file holding "D:\Data" followed by CR LF yields "D:\Data".
                    p = p.Replace("\n", "").Replace("\r", "").Trim();

                    if (!Directory.Exists(p))
                    {
                        Directory.CreateDirectory(p);
                        FileIOSecurity.AdjustReadWriteFolder(p);
                    }

                    return p;
                }
                else
                {
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData); 
                }
            }
        }
        
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            InstallShell();
        }

        private void LaunchShell()
        {
            // The path is built by plain concatenation, so CoreLibraryPath has to end with a
            // separator to point inside that folder.
            string c = Paths.CoreLibraryPath + @"PriraVik.Desktop.Client.exe";

            if (File.Exists(c))
            {
                Process.Start(c);
            }
            else
            {
                MessageBox.Show("Toolbox shell could not be found at: " + c, "Shell Load Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Shutdown runs whether or not the client was found, so the launcher always exits
            // after this step.
            App.Current.Shutdown();
        }

        private void ConfigureShell()
        {
            ConfigureStartup form = new ConfigureStartup();
            form.Show();
            var worker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };

            worker.DoWork += (s, args) =>
            {
                ShellLaunchConfiguration sl = new ShellLaunchConfiguration();
                sl.ConfigureShell();
            };

            // RunWorkerCompleted is raised on the UI thread that called RunWorkerAsync, so the
            // handler can touch WPF objects directly.
            worker.RunWorkerCompleted += (s, args) =>
            {
                form.Hide();

                LaunchShell();
            };

            worker.RunWorkerAsync();
        }

        private void InstallShell()
        {
            ConfigureStartup form = new ConfigureStartup();
            form.Show();
            // Written by DoWork on the worker thread and read only in the completion handler,
            // after DoWork has finished.
            string Error = "";
            var worker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };

            worker.DoWork += (s, args) =>
            {
                InstallZip installer = new InstallZip();
                Error = installer.Install();
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                form.Hide();

                // An empty string means success. Any text is shown and also saved to
                // InstallError.txt; failures to save are ignored so they cannot stop the sequence.
                if (Error != null && Error.Length > 0 )
                {
                    System.Windows.MessageBox.Show(Error, "Install Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    try
                    {
                        File.WriteAllText(ApplicationDataPath + @"\PriraVik Client\InstallError.txt", Error);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Configuration runs even after an install error, so the shell is still configured
                // and launched.
                ConfigureShell();
            };

            worker.RunWorkerAsync();
        }
    }
}
