using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace Priravik.Scale.Mettler.CargoScan.Views
{
    /// <summary>
    /// Interaction logic for SettingsPopupView.xaml
    /// </summary>
    public partial class SettingsPopupView : UserControl, ISettingsPopupView
    {
        public SettingsPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
