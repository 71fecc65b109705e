/*
 * Code-behind for the Large Batch TaaS job configuration popup. The constructor loads the XAML,
 * and DisplayIndex is a plain settable value. ViewModel reads and writes the view's DataContext,
 * so assigning a view model makes it the binding source for the XAML.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ServiceProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.LargeBatch.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.LargeBatch.Views
{
    /// <summary>
    /// Interaction logic for LargeBatch_TaaSJobConfiguration_PopupView.xaml
    /// </summary>
    public partial class LargeBatch_TaaSJobConfiguration_PopupView : UserControl, ILargeBatch_TaaSJobConfiguration_PopupView
    {
        #region Constructors
        public LargeBatch_TaaSJobConfiguration_PopupView()
        {
            InitializeComponent();
        }


        #endregion
        #region Properties
        #region DisplayIndex
        public int DisplayIndex { get; set; }
        #endregion

        #region ViewModel
        /// <summary>
        /// Returns null when no DataContext is set. A DataContext that is not an IViewModel makes
        /// the cast throw.
        /// </summary>
        public IViewModel ViewModel { get { return (IViewModel)DataContext; } set { DataContext = value; } }

        #endregion


        #endregion

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
