using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.ImportWizard.GUI.Views
{
    /// <summary>
    /// Interaction logic for CSharpScriptPopupView.xaml.
    /// </summary>
    public partial class CSharpScriptPopupView : UserControl, ICSharpScriptPopupView
    {
        public CSharpScriptPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
