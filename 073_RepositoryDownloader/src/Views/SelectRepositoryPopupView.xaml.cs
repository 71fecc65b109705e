/*
 * Code-behind for the repository selection popup, holding no logic beyond InitializeComponent;
 * ViewModel reads and writes DataContext directly, so the getter casts whatever DataContext
 * currently holds to IViewModel.
 */
using System.Windows.Controls;
using RepositoryDownloader.ViewModels;
using PriraVik.Client.Infrastructure;

namespace RepositoryDownloader.Views
{
    /// <summary>
    /// Interaction logic for SelectRepositoryPopupView.xaml
    /// </summary>
    public partial class SelectRepositoryPopupView : UserControl, ISelectRepositoryPopupView
    {
        public SelectRepositoryPopupView()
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
