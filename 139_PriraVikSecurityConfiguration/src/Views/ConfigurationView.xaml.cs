/*
 * Code-behind for the main configuration view: it loads the XAML-defined content and exposes its
 * DataContext as the view model.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Extentions;
using Microsoft.Practices.Prism.Events;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Security.Configuration.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : UserControl, IConfigurationView
    {
        #region Public Constructors

        public ConfigurationView()
        {
            this.InitializeComponent();
        }

        #endregion Public Constructors

        /// <summary>
        /// A plain auto-property with no logic; it returns whatever was last stored.
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// The Loaded and IsVisibleChanged handlers take no action.
        /// </summary>
        private void groupWindow_Loaded(object sender, RoutedEventArgs e)
        {
          
        }

        private void groupWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            
        }

        #region Public Properties

        public IViewModel ViewModel
        {
            get
            {
                // The cast returns null for a null DataContext and throws InvalidCastException for
                // one that is not an IViewModel.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion Public Properties
    }
}
