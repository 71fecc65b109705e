/*
 * Code-behind for a WPF user control that loads its XAML layout and keeps its view-model in
 * DataContext, where the control's bindings pick it up.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Interaction logic for EditIntegrationPopupView
    /// </summary>
    public partial class EditIntegrationPopupView : UserControl, IEditIntegrationPopupView
    {
        public EditIntegrationPopupView()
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
                // The cast throws if DataContext holds an object that does not implement
                // IViewModel; an unset DataContext yields null.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion

        private void ComboBox_Selected(object sender, RoutedEventArgs e)
        {

        }
    }
}
