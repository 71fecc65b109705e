/*
 * Code-behind for the script constants popup. It only loads its XAML and maps the ViewModel
 * property onto DataContext, so the assigned view model becomes the source for the markup's
 * bindings.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Link.CSharpActions.ViewModels;
using System.Windows.Controls;

namespace PriraVik.Desktop.Link.CSharpActions.Views
{
    public partial class ScriptConstantsPopupView : UserControl, IScriptConstantsPopupView
    {
        public ScriptConstantsPopupView()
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
