/*
 * WPF user control that keeps its view model in DataContext, so bindings in its markup resolve
 * against that view model.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Purge.Views
{
    public partial class PurgeView : UserControl, IPurgeView
    {
        public PurgeView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Returns null when DataContext is null, but throws InvalidCastException if
            // DataContext holds an object that does not implement IViewModel.
            get { return (IViewModel) DataContext; }
            set { DataContext = value; }
        }
    }
}
