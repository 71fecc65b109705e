/*
 * Built the same way as the other code-behind classes here: the constructor loads the markup once,
 * and the view model is held only in DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationPopupView.xaml
    /// </summary>
    public partial class ConfigurationPopupView : UserControl, IConfigurationPopupView
    {
        public ConfigurationPopupView()
        {
            // Builds the elements declared in the XAML; named parts are unusable before this runs.
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion
        
    }
}
