/*
 * A dialog that shows an error text under a caption, with the executable's file version in its
 * title. Setting Message or Caption writes straight into the named controls, so
 * InitializeComponent must run first.
 */
using System.Windows;
namespace ToolboxRestore {
 public partial class frmMessage : System.Windows.Window {

  public frmMessage() {
   InitializeComponent();
   this.Title = "Toolbox Backup / Restore v" + version;
  }

  string version {
   get {
    System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
    System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);

    return info.FileVersion;
   }
  }
  void Button_Click(object sender, RoutedEventArgs e) {
   // Hides the window instead of closing it.
   this.Visibility = Visibility.Collapsed;
  }
  private string _Message;
  public string Message {
   get { return _Message; }
   set { _Message = value;
    this.txtMeesage.Text = value;
   }
  }

  private string _Caption;
  public string Caption {
   get { return _Caption; }
   set { _Caption = value;
    this.grp.Header = value;
   }
  }
 }
}
