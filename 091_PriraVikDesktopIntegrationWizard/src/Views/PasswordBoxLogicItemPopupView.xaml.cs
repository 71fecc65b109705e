/*
 * Code-behind for a popup view: reading ViewModel casts DataContext to IViewModel, writing it
 * replaces DataContext, and DisplayIndex is an auto-property with no use inside the view.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
   
    public partial class PasswordBoxLogicItemPopupView : IView, IPasswordBoxLogicItemPopupView
    {
       
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        public PasswordBoxLogicItemPopupView()
        {
            InitializeComponent();
        }
    }
}
