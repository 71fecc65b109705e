/*
 * WPF code-behind for a user control whose view model is held in DataContext for its bindings.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    public partial class ImagesView : System.Windows.Controls.UserControl, IImagesView
    {
        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            // Inherited DataContext values are returned as well; null casts to null, other
            // non-IViewModel objects throw InvalidCastException.
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        public ImagesView()
        {
            this.InitializeComponent();
        }
    }
}
