using System.Windows.Controls;

namespace PriraVik.Desktop.ModuleManager.Views
{
    /// <summary>
    /// Interaction logic for Spinner.xaml
    /// </summary>
    public partial class Spinner : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the XAML-defined content; this control has no code-behind
        /// logic.
        /// </summary>
        public Spinner()
        {
            this.InitializeComponent();
        }
    }
}
