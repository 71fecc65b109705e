/*
 * Code-behind for a popup view. ViewModel is a typed wrapper over DataContext, so setting it gives
 * the XAML bindings their source, and DisplayIndex is a simple stored value.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public partial class MessageBoxActionPopupView : IView, IMessageBoxActionPopupView
    {
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        public MessageBoxActionPopupView()
        {
            InitializeComponent();
        }
    }
}
