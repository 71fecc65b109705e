/*
 * Code-behind for the offline update popup: it builds the XAML-defined control and exposes its
 * DataContext as ViewModel, so assigning ViewModel sets the source for every binding in the view.
 */
using System.Windows.Controls;
using RepositoryDownloader.ViewModels;
using PriraVik.Client.Infrastructure;

namespace RepositoryDownloader.Views
{
    /// <summary>
    /// Interaction logic for OfflineUpdatePopupView.xaml
    /// </summary>
    public partial class OfflineUpdatePopupView : UserControl, IOfflineUpdatePopupView
    {
        public OfflineUpdatePopupView()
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
