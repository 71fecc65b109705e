/*
 * Code-behind for a UserControl implementing ILogicStatementPopupView: InitializeComponent loads
 * the XAML layout, and the ViewModel property casts DataContext on read and assigns it on write,
 * so the markup binds to the current view model.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
    /// Interaction logic for LogicStatementPopupView.xaml
    public partial class LogicStatementPopupView : UserControl, ILogicStatementPopupView
    {
        #region Ctor

        public LogicStatementPopupView()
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
