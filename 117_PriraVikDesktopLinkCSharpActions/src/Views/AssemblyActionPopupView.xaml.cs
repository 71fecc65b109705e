/*
 * Code-behind for the assembly action popup. The constructor loads the XAML. The ViewModel
 * property reads and writes DataContext, so bindings in the markup act on whichever view model is
 * assigned.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Link.CSharpActions.ViewModels;
using System.Windows.Controls;

namespace PriraVik.Desktop.Link.CSharpActions.Views
{
    public partial class AssemblyActionPopupView : UserControl, IAssemblyActionPopupView
    {
        public AssemblyActionPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }


}
