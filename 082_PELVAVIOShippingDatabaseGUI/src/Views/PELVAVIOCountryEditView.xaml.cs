/*
 * Code-behind for PELVAVIOAddressEditView, registered as ITNTAddressEditView alongside the address
 * edit popup view model. It loads its XAML and keeps the view model in DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Interactivity;
using System.Windows;

namespace PELVAVIO.Shipping.Database.GUI.Views
{
    /// <summary>
    /// Interaction logic for PELVAVIOAddressEditView.xaml
    /// </summary>
    public partial class PELVAVIOAddressEditView : UserControl, ITNTAddressEditView
    {
        public PELVAVIOAddressEditView()
        {
            InitializeComponent();
        }

        #region ITNTAddressEditView

        public int DisplayIndex
        {
            get;
            set;
        }

        #endregion ITNTAddressEditView    
    
        #region IView implementation
        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public IViewModel ViewModel
        {
            // Returns whatever was put in DataContext; a value there that is not an IViewModel
            // makes this cast throw.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion IView implementation
    }
}
