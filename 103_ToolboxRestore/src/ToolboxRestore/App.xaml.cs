/*
 * Allows one running copy per executable file name by checking a global named mutex at startup;
 * when another process already holds it, a message is shown and the app shuts down.
 */
using System.Windows;

namespace ToolboxRestore {
 public partial class App : System.Windows.Application {
  private static System.Threading.Mutex instanceMutex;
  static bool IsAlreadyRunning() {
   string curLoc = System.Reflection.Assembly.GetExecutingAssembly().Location;
   System.IO.FileSystemInfo fileInfo = new System.IO.FileInfo(curLoc);
   string name = fileInfo.Name;
   bool notRunning;
   System.Threading.Mutex appinstance = new System.Threading.Mutex(true,"Global\\"+ name, out notRunning);
   // Ownership is released at once, but the static field keeps the mutex object alive, so its name
   // stays taken.
   if (notRunning) appinstance.ReleaseMutex();
   instanceMutex = appinstance;

   return !notRunning;
  }
  protected override void OnStartup(StartupEventArgs e) {
   if (IsAlreadyRunning()) {
    MessageBox.Show("Only one instance of Toolbox Restore may be open at a time.");
    Application.Current.Shutdown();
   } else base.OnStartup(e);
  }
 }
}
