/*
 * Code-behind for the script action popup. It loads its XAML in the constructor and exposes
 * DataContext as an IViewModel. Setting ViewModel replaces the binding source for every binding in
 * the view.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Link.CSharpActions.ViewModels;
using System.Windows.Controls;

namespace PriraVik.Desktop.Link.CSharpActions.Views
{
    /// <summary>
    /// Interaction logic for ScriptActionPopupView.xaml
    /// </summary>
    public partial class ScriptActionPopupView : UserControl, IScriptActionPopupView
    {
        public ScriptActionPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // A null DataContext casts to null, while a DataContext of any other
                // non-IViewModel type throws.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }


}
