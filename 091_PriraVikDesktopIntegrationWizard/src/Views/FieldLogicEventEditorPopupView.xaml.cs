/*
 * Code-behind for a popup view whose ViewModel property reads and writes DataContext, so assigning
 * a view model sets what its XAML binds to; DisplayIndex is a plain stored number.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public partial class FieldLogicEventEditorPopupView : IView, IFieldLogicEventEditorPopupView
    {
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        public FieldLogicEventEditorPopupView()
        {
            InitializeComponent();
        }
    }
}
