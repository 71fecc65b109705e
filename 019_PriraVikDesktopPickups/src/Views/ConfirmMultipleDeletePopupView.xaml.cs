using System.Windows.Controls;
using PriraVik.Desktop.Pickups.Interfaces;

namespace PriraVik.Desktop.Pickups.Views
{
    public partial class ConfirmMultipleDeletePopupView : UserControl, IConfirmMultipleDeletePopupView
    {
        public ConfirmMultipleDeletePopupView()
        {
            this.InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
