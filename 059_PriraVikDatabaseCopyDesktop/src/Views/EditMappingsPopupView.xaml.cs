/*
 * Code-behind for the table options popup: loads the XAML and exposes DataContext as the
 * IViewModel, so assigning ViewModel binds the view.
 */
namespace PriraVik.DatabaseCopy.Desktop.Views
{
    using System.Windows.Controls;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for EditMappingsPopupView.xaml
    /// </summary>
    public partial class EditMappingsPopupView : UserControl, IEditMappingsPopupView
    {
        public EditMappingsPopupView()
        {
            this.InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Throws InvalidCastException if DataContext holds something other than an IViewModel.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
