/*
 * WPF user control for the edit-mapping popup; it stores its view model as its DataContext and
 * carries a settable display index.
 */
using System.Windows.Controls;

namespace PriraVik.Desktop.File.Translator.Views
{
    /// <summary>
    /// Interaction logic for EditMappingPopupView.xaml
    /// </summary>
    public partial class EditMappingPopupView : UserControl, IEditMappingPopupView
    {
        public EditMappingPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        /// <summary>
        /// The getter casts DataContext, so a null DataContext returns null and a non-IViewModel
        /// one throws InvalidCastException.
        /// </summary>
        public Client.Infrastructure.IViewModel ViewModel
        {
            get { return (Client.Infrastructure.IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
