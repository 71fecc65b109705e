// 131 holds its own PriraVik.Client.Infrastructure.Paths, so it is referenced under an alias.
extern alias ToolboxRestart;

using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace PriraVik.Tests.Start
{
    /// <summary>
    /// 131 ToolboxRestart run as the program it is: under Mono, in a virtual X display, with its
    /// settings folder taken from SettingsPath.cfg in its working directory.
    /// </summary>
    public class ToolboxRestartTests
    {
        [Fact]
        public void Restart_StartsTheLauncherNamedInTheSettingsAndLogsIt()
        {
            string root = NewRoot();
            string launcher = WriteLauncher(root, "launcher.sh");

            RunRestart(root, 60);

            Assert.True(WaitFor(Path.Combine(root, "started")), "the launcher was not started");
            string log = Path.Combine(root, "AppData", "PriraVik Client", "Logging", "Restart.log");
            Assert.Equal("Restarting shell.  Starting: " + launcher, File.ReadAllText(log));
        }

        [Fact]
        public void Restart_RefusesAStarterPathThatNamesTheShell()
        {
            string root = NewRoot();
            WriteLauncher(root, "PriraVik.Desktop.Client.exe");

            // The refusal waits on a message box, so the run is cut off after the 5 s wait.
            RunRestart(root, 8);

            Assert.False(WaitFor(Path.Combine(root, "started")), "the shell itself was started");
        }

        private static string NewRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "ToolboxRestart_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "AppData", "PriraVik Client"));
            File.WriteAllText(Path.Combine(root, "SettingsPath.cfg"), Path.Combine(root, "AppData"));
            return root;
        }

        /// <summary>
        /// Writes an executable script that leaves a "started" file, and names it in
        /// ApplicationLauncherPath.cfg as the launcher does.
        /// </summary>
        private static string WriteLauncher(string root, string name)
        {
            string launcher = Path.Combine(root, name);
            File.WriteAllText(launcher, "#!/bin/sh\ntouch '" + Path.Combine(root, "started") + "'\n");
            Process.Start("chmod", "+x '" + launcher + "'").WaitForExit();
            File.WriteAllText(Path.Combine(root, "AppData", "PriraVik Client", "ApplicationLauncherPath.cfg"), launcher);
            return launcher;
        }

        private static void RunRestart(string root, int seconds)
        {
            string exe = typeof(ToolboxRestart::ToolboxRestart.Form1).Assembly.Location;
            var start = new ProcessStartInfo("xvfb-run", "-a timeout " + seconds + " mono \"" + exe + "\"")
            {
                WorkingDirectory = root,
                UseShellExecute = false
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(start))
            {
                Assert.True(p.WaitForExit((seconds + 30) * 1000));
            }
        }

        private static bool WaitFor(string file)
        {
            for (int i = 0; i < 20 && !File.Exists(file); i++)
                Thread.Sleep(100);
            return File.Exists(file);
        }
    }
}
