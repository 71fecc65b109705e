/*
 * Shows a small always-on-top wait window, pauses five seconds, then starts the client's starter
 * program again and exits. Form1_Load runs a BackgroundWorker whose only work is the pause, and
 * its completion handler calls StartToolbox. StartToolbox reads the starter path from the launcher
 * file that Paths exposes and falls back to a default under Program Files (x86). Starter paths
 * that name the desktop client executable or lie under the Shells folder are refused, and the user
 * is told why. Each attempt overwrites Restart.log with either the launched path or the error
 * text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ToolboxRestart
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Let the PriraVik Toolbox.exe starter program shutdown
            // and then trigger the starter program to restart
            // This application will be exited from within the
            // StartToolbox() method.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += new DoWorkEventHandler(
              (s, args) =>
              {
                  // Sleeping on the worker instead of in Load keeps the window painted and the
                  // marquee moving for the full 5000 ms.
                  System.Threading.Thread.Sleep(5000);
              }
            );
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
               (s, args) =>
               {
                   // RunWorkerCompleted is raised on the UI thread that called RunWorkerAsync, so
                   // StartToolbox can show a MessageBox and call Application.Exit directly.
                   StartToolbox();
               }
            );
            bw.RunWorkerAsync();
        }

        private void StartToolbox()
        {
            try
            {
                string starterEXEName = "PriraVikClientStart.exe";
                string invalidRestartPath = "PriraVik.Desktop.Client.exe";
                string StartPath = PriraVik.Client.Infrastructure.Paths.GetApplicationLauncherPath();
                string programFilesPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                string defaultStartPath = programFilesPath + "\\PriraVikToolbox\\" + starterEXEName;

                // Loading the Shells folder
                string restartFolder = PriraVik.Client.Infrastructure.Paths.SettingsPath + "\\Shells\\";
                // SettingsPath already ends in a separator, so the raw join is ...\PriraVik
                // Client\\Shells\. Collapsing double backslashes gives ...\PriraVik
                // Client\Shells\, the form a real starter path would contain.
                restartFolder = restartFolder.Replace("\\\\", "\\");

                String restartPath = "";
                String userError = "";
                // A null or blank launcher path falls back to the starter in Program Files
                // (x86)\PriraVikToolbox.
                if ((StartPath == null) || (StartPath.Trim() == ""))
                {
                    StartPath = defaultStartPath;
                }
                // A stored path to a file that no longer exists also ends up in the else branch
                // and gets the empty-starter message.
                if (System.IO.File.Exists(StartPath))
                {
                    // Both checks are case-insensitive substring tests. Any path that mentions the
                    // desktop client executable name, or lies under the Shells folder, is refused
                    // instead of launched.
                    if (StartPath.ToLower().Contains(invalidRestartPath.ToLower()))
                    {
                        userError += "The starter path contains a link to the shell root folder `" + StartPath + "`.  "
                            + "This is an invalid starter path.  You will need to manually restart the application.  "
                            + "Sorry for the inconvenience. \n";
                    }
                    else if (StartPath.ToLower().Contains(restartFolder.ToLower()))
                    {
                        userError += "The starter path contains a link to the shell root folder `" + StartPath + "`.  "
                            + "This is an invalid starter path.  You will need to manually restart the application.  "
                            + "Sorry for the inconvenience. \n";
                    }
                    else
                    {
                        restartPath = StartPath;
                        // Clearing userError pairs an accepted path with an empty error, so only
                        // restartPath decides the branch below.
                        userError = "";
                    }
                }
                else
                {
                    userError += "We cannot automatically relaunch the application because the "
                        + "starter path is empty.  You will need to manually restart the application.  "
                        + "Sorry for the inconvenience. \n";
                }
                // LoggingPath already ends in a separator, so this name contains a doubled one;
                // the file still resolves.
                string logFile = PriraVik.Client.Infrastructure.Paths.LoggingPath + "\\Restart.log";
                // Attempting to restart the application using the starter path
                if (restartPath == null || restartPath == "")
                {
                    // If this path is empty then notify the user they must restart manually
                    MessageBox.Show(userError, "Restat Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    // Logging failures are swallowed so they cannot interrupt the error handling.
                    // This branch does not call Application.Exit.
                    try
                    {
                        if (System.IO.File.Exists(logFile))
                        {
                            System.IO.File.Delete(logFile);
                        }
                        System.IO.File.WriteAllText(logFile, userError);
                    }
                    catch (Exception) { }
                }
                else
                {
                    try
                    {
                        if (System.IO.File.Exists(logFile))
                        {
                            System.IO.File.Delete(logFile);
                        }
                        System.IO.File.WriteAllText(logFile, "Restarting shell.  Starting: " + restartPath);
                    }
                    catch (Exception) { }

                    // If Process.Start throws, the outer catch swallows the exception and
                    // Application.Exit is never reached.
                    System.Diagnostics.Process.Start(restartPath);
                    Application.Exit();
                }
            }
            catch (Exception) { }
        }
    }
}
