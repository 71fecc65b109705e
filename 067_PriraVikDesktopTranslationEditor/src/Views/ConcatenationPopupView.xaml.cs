/*
 * Code-behind for a UserControl implementing IConcatenationPopupView; InitializeComponent builds
 * the XAML layout, and the ViewModel property is a typed wrapper over DataContext, so assigning a
 * view model rebinds everything in the markup.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
    /// Interaction logic for ConcatenationPopupView.xaml
    public partial class ConcatenationPopupView : UserControl, IConcatenationPopupView
    {
        #region Ctor

        public ConcatenationPopupView()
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
