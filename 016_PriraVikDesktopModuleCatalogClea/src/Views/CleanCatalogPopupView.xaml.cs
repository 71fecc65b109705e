/*
 * WPF user control that keeps its view model in DataContext, so the XAML bindings resolve against
 * whichever view model is assigned.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleCatalogCleaner.Views
{
    /// <summary>
    /// Interaction logic for CleanCatalogPopupView.xaml
    /// </summary>
    public partial class CleanCatalogPopupView : UserControl, ICleanCatalogPopupView, IView
    {
        public CleanCatalogPopupView()
        {
            // Loads the XAML markup, which creates the control's content.
            this.InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        #region Implementation of IView

        public IViewModel ViewModel
        {
            // A null DataContext yields null, while any object that is not an IViewModel makes
            // this cast throw.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion
    }
}
