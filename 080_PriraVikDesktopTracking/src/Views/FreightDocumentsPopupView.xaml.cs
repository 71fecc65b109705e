/*
 * WPF user control acting as the freight documents popup; it holds no logic beyond loading its
 * XAML and exposing DataContext as the view model.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Tracking.Views
{
    public partial class FreightDocumentsPopupView : UserControl, IFreightDocumentsPopupView
    {
        public FreightDocumentsPopupView()
        {
            InitializeComponent();
        }

        #region IneterFace
        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get
            {
                // Throws InvalidCastException if DataContext holds an object that is not an
                // IViewModel; a null DataContext yields null.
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
