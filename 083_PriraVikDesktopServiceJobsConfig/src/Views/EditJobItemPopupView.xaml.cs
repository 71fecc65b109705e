using System.Windows.Controls;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Views
{
  public partial class EditJobItemPopupView : UserControl, IEditJobItemPopupView
  {
    public EditJobItemPopupView()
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
