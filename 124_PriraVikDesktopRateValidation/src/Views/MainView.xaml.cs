using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.RateValidation.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl, IMainView
    {
        public MainView()
        {
            // Loads the XAML. The grid binds to BatchInfo.Items one way and generates its columns
            // from that data.
            InitializeComponent();
        }
        #region Implements IView
        /// <summary>
        /// IView.DisplayIndex implementation
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }
        /// <summary>
        /// IView.ViewModel implementation
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                // A direct cast: a DataContext of the wrong type throws InvalidCastException, and
                // a null DataContext returns null.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion
    }
}
