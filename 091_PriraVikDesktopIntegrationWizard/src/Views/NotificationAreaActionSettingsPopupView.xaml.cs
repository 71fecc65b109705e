/*
 * Code-behind for a popup view with no logic of its own: ViewModel gets and sets DataContext,
 * casting it to IViewModel on read, and DisplayIndex is stored as given.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
   
    public partial class NotificationAreaActionSettingsPopupView : IView, INotificationAreaActionSettingsPopupView
    {
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        public NotificationAreaActionSettingsPopupView()
        {
            InitializeComponent();
        }
    }
}
