/*
 * Code-behind for the setup popup's user control. The ViewModel property reads and writes
 * DataContext, so assigning a view model also makes it the binding source for the XAML.
 * DisplayIndex is a plain stored value that this control never reads.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ActionSets;
using PriraVik.Client.Infrastructure.Actions;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Import.MIBEVIOProvider.Models;
using PriraVik.Client.Infrastructure.InterfaceActions;
using PriraVik.Client.Infrastructure.Utility;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Microsoft.Win32;


namespace PriraVik.Desktop.Import.MIBEVIOProvider.Views
    {
    /// <summary>
    /// Interaction logic for MIBEVIOSetupViewModelPopupView.xaml
    /// </summary>
    public partial class MIBEVIOSetupViewModelPopupView : UserControl, IFXCTSetupViewModelPopupView
{
        public MIBEVIOSetupViewModelPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        #region IView
        public IViewModel ViewModel
        {
            // Returns null while DataContext is null. If DataContext holds an object that does not
            // implement IViewModel, the cast throws InvalidCastException.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        #endregion
    }
}
