/*
 * Code-behind for a popup view. Its ViewModel property is DataContext seen as IViewModel, so the
 * getter throws if DataContext is not an IViewModel; DisplayIndex is simply stored.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
   
    public partial class SetFieldsActionsPopupView : IView, ISetFieldsActionsPopupView
    {
       
        public  int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        public SetFieldsActionsPopupView()
        {
            InitializeComponent();
        }
    }
}
