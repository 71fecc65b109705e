#define DEBUG_TRACE
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Logging;
using PriraVik.Client.Infrastructure.Util;
using PriraVik.Desktop.Shipping.ViewModels;
using Unity;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for LANNEVELForm.xaml
    /// </summary>
    public partial class LANNEVELForm : UserControl, IMPSView
    {
        public LANNEVELForm()
        {
            // Loads the XAML markup; without it the control shows nothing and named elements stay
            // null.
            InitializeComponent();
        }

        /// <summary>
        /// DisplayIndex
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }

        /// <summary>A key typed in the weight field tells the view model the weight is typed in.</summary>
        private void Weight_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var vm = DataContext as LANNEVELViewModel;
            if (vm != null && vm.WeightKeyPressedCommand.CanExecute(e.Key)) vm.WeightKeyPressedCommand.Execute(e.Key);
        }

        #region IView Members

        /// <summary>
        /// ViewModel
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                // Returns null when DataContext is unset or not an IViewModel. A context inherited
                // from a parent element also counts.
                return DataContext as IViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        #endregion
    }
}
