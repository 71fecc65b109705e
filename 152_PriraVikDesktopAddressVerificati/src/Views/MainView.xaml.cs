using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.AddressVerification.Batch.ViewModels;
using System.Windows.Controls;

namespace PriraVik.Desktop.AddressVerification.Batch.Views
{
    /// <summary>
    /// Description for MainView.
    /// </summary>
    public partial class MainView : UserControl, IMainView
    {
       /// <summary>
        /// Initializes a new instance of the MainView class.
        /// </summary>
        public MainView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // The view model lives in the DataContext, so anything else assigned there that
                // lacks IViewModel makes this cast throw. Null passes through.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
