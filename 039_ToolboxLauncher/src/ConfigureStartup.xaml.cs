using System.Windows;

namespace ToolboxLauncher
{
    /// <summary>
    /// Shown by App while the first-run install and the shell configuration run in the background.
    /// </summary>
    public partial class ConfigureStartup : Window
    {
        public ConfigureStartup()
        {
            InitializeComponent();
        }
    }
}
