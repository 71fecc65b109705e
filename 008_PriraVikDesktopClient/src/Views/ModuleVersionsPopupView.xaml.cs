/*
 * Code-behind for a popup that builds its XAML content and keeps its view model as the data
 * context, so the XAML bindings resolve against it.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System.Windows;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for ModuleVersionsPopupView.xaml
    /// </summary>
    public partial class ModuleVersionsPopupView : IModuleVersionsPopupView
    {
        public ModuleVersionsPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The cast throws for a data context that is not an IViewModel, and a null data
            // context is returned as null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
