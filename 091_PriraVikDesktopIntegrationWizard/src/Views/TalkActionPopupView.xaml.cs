/*
 * Code-behind for a popup view whose constructor only loads its XAML; ViewModel passes through to
 * DataContext and DisplayIndex holds whatever number a caller assigns.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public partial class TalkActionPopupView : IView, ITalkActionPopupView
    {   
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        public TalkActionPopupView()
        {
            InitializeComponent();
           
        }
    }
}
