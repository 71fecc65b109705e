/*
 * The main window binds to a new ViewModel as its data context and shows the executable's file
 * version in its title.
 */
using System.Windows;

namespace ToolboxRestore {
 /// <summary>
 /// Interaction logic for MainWindow.xaml
 /// </summary>
 public partial class MainWindow : Window {
  private ViewModel _viewModel = new ViewModel();
  public MainWindow() {
   InitializeComponent();
   this.DataContext = _viewModel;
   this.Title = "Toolbox Backup / Restore v" + version;
  }

  string version {
   get {
    System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
    // Read from the file's version resource, not from the assembly version.
    System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);

    return info.FileVersion;
   }
  }
 }
}
