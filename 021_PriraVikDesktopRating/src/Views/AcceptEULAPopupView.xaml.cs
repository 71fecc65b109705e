/*
 * Backs a WPF user control whose view model is stored in and read back from its DataContext,
 * alongside a settable display index.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for AcceptEULAPopupView.xaml
    /// </summary>
    public partial class AcceptEULAPopupView : UserControl, IAcceptEULAPopupView
    {
        public AcceptEULAPopupView()
        {
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel 
        {
            get 
            {
                // The explicit cast throws InvalidCastException if DataContext holds a
                // non-IViewModel object, while a null DataContext returns null.
                return (IViewModel)this.DataContext;
            }
            set 
            {
                this.DataContext = value;
            }
        }

        #endregion
    }
}
