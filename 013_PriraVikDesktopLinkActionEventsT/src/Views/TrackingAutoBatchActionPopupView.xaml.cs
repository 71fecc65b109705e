/*
 * A WPF user control that loads its XAML layout and exposes its DataContext as a typed view model,
 * so its bindings resolve against whatever view model is assigned.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Views
{
    /// <summary>
    /// Interaction logic for TrackingAutoBatchActionPopupView.xaml
    /// </summary>
    public partial class TrackingAutoBatchActionPopupView : UserControl, ITrackingAutoBatchActionPopupView
    {
        public TrackingAutoBatchActionPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A null DataContext returns null, but a DataContext set to an object that does not
            // implement IViewModel makes this cast throw InvalidCastException.
            get { return (IViewModel) DataContext; }
            set { DataContext = value; }
        }
    }
}
