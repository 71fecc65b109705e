using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Mapping.Views
{
    /// <summary>
    /// Interaction logic for MapAddressPopupView.xaml
    /// </summary>
    public partial class MapAddressPopupView : UserControl, IMapAddressPopupView
    {
       
        /// <summary>
        /// Initializes a new instance of the <see cref="MapAddressPopupView"/> class.
        /// </summary>
        public MapAddressPopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the display index.
        /// </summary>
        /// <value>
        /// The display index.
        /// </value>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public IViewModel ViewModel
        {
            get
            {
                // Throws InvalidCastException if DataContext holds an object that does not
                // implement IViewModel.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
