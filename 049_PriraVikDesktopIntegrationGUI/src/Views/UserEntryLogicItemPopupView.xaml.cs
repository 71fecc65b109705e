/*
 * WPF code-behind for the user-entry logic item pop-up. It loads its XAML and exposes its
 * DataContext as the IViewModel that the view interface requires.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows;
using System.Windows.Controls;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ViewModels;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.DataHelper;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Integration.Business;
using PriraVik.Desktop.Integration.GUI.Controls;
using PriraVik.Integration.Checker;
using System.Windows.Interop;
using PriraVik.Desktop.Integration.Services.Handler;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure.Data;
using PriraVik.Integration.Business.Models;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Interaction logic for UserEntryLogicItemPopupView.xaml
    /// </summary>
    public partial class UserEntryLogicItemPopupView : UserControl, IUserEntryLogicItemPopupView
    {
        public UserEntryLogicItemPopupView()
        {
            InitializeComponent();

        }
        /// <summary>
        /// A plain position value that this class stores but never reads itself.
        /// </summary>
        public int DisplayIndex { get; set; }
        /// <summary>
        /// Reads and writes DataContext directly, so bindings in the XAML follow whatever view
        /// model is assigned here. The getter's cast throws if DataContext holds something that is
        /// not an IViewModel.
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
      }
    }
}
