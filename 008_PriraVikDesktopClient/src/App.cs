using System;
using System.Windows;

namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// The desktop program, PriraVik.Desktop.Client.exe, started by ToolboxLauncher: the
    /// bootstrapper builds the container, the module catalog and the shell, then initializes the
    /// modules. Closing the shell ends the program.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            App app = new App();
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            app.Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new Bootstrapper().Run();
        }
    }
}
