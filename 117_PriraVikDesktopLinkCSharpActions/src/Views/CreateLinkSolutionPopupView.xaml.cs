/*
 * Code-behind for the solution-creation popup. InitializeComponent builds the XAML tree, and
 * ViewModel is just a typed view of DataContext. DisplayIndex is a plain stored integer that
 * nothing here reads.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Link.CSharpActions.ViewModels;
using System.Windows.Controls;

namespace PriraVik.Desktop.Link.CSharpActions.Views
{
    /// <summary>
    /// Interaction logic for CreateLinkSolutionPopupView.xaml
    /// </summary>
    public partial class CreateLinkSolutionPopupView : UserControl, ICreateLinkSolutionPopupView
    {
        public CreateLinkSolutionPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // An explicit cast, so a null DataContext gives null, but a DataContext that does
                // not implement IViewModel throws InvalidCastException.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }


}
