/*
 * Hosts a XAML-defined popup control and satisfies IAppendTextPopupView by mapping its ViewModel
 * property onto the WPF DataContext, so the markup's bindings see whatever view model a caller
 * assigns.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
    /// Interaction logic for AppendTextPopupView.xaml
    public partial class AppendTextPopupView : UserControl, IAppendTextPopupView
    {
        #region Ctor

        public AppendTextPopupView()
        {
            InitializeComponent();
        } 

        #endregion 

        #region Interface Impls

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // A DataContext that is not an IViewModel makes this cast throw.
                return ((IViewModel)this.DataContext);
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion
    }
}
