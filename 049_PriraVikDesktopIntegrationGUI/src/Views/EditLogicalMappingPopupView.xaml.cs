/*
 * Code-behind for a WPF user control that builds its XAML layout and exposes DataContext as an
 * IViewModel property.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Interaction logic for EditLogicalMappingPopupView
    /// </summary>
    public partial class EditLogicalMappingPopupView : UserControl, IEditLogicalMappingPopupView
    {
        public EditLogicalMappingPopupView()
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
                return (IViewModel)this.DataContext;
            }
            set
            {
                // Elements inside the control that inherit DataContext bind to this object from
                // now on.
                this.DataContext = value;
            }
        }

        #endregion
    }
}
