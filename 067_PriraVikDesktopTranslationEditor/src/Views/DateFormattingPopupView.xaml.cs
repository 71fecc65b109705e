/*
 * Builds its visual tree from XAML at construction and implements IDateFormattingPopupView,
 * keeping the assigned view model in DataContext where the markup's bindings pick it up.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
    /// Interaction logic for DateFormattingPopupView.xaml
    public partial class DateFormattingPopupView : UserControl, IDateFormattingPopupView
    {
        #region Ctor

        public DateFormattingPopupView()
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
                // Setting DataContext here replaces any inherited one for this control and its
                // descendants.
                this.DataContext = value;
            }
        }

        #endregion
    }
}
