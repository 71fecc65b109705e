/*
 * Code-behind for a WPF user control: DisplayIndex is a plain stored number, and ViewModel reads
 * and writes DataContext as an IViewModel.
 */
using System.Windows.Controls;

namespace PriraVik.Beacon.GUI.Views
{
    /// <summary>
    /// Interaction logic for CharagableCodeDatabasePopupView.xaml
    /// </summary>
    public partial class CharagableCodeDatabasePopupView : UserControl, ICharagableCodeDatabasePopupView
    {
        public CharagableCodeDatabasePopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public Client.Infrastructure.IViewModel ViewModel
        {
            // This is an explicit cast, so a null DataContext returns null, but any object not
            // implementing IViewModel throws InvalidCastException.
            get { return (Client.Infrastructure.IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
