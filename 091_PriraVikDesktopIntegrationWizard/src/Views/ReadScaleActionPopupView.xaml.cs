/*
 * Code-behind for a popup view that adds nothing to its XAML beyond making DataContext reachable
 * as an IViewModel through ViewModel and keeping a DisplayIndex value.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
   
    public partial class ReadScaleActionPopupView : IView, IReadScaleActionPopupView
    {        
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        public ReadScaleActionPopupView()
        {
            InitializeComponent();            
        }
    }
}
