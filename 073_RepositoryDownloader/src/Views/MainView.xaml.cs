using System.Windows.Controls;
using RepositoryDownloader.ViewModels;
using PriraVik.Client.Infrastructure;

namespace RepositoryDownloader.Views
{
    /// <summary>
    /// Main View of Module for RepositoryDownloader Notice the way that most of the code is small ..
    /// that is because we only want to know what we "see" in the view not what it should do.
    /// </summary>
    public partial class MainView : UserControl, IMainView
    {
        public MainView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        /// <summary>
        /// The view model is the DataContext. A DataContext that is not an IViewModel makes the
        /// getter throw InvalidCastException.
        /// </summary>
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
