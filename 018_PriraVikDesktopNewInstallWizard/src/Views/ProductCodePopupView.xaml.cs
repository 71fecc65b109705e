/*
 * WPF user control whose constructor builds the XAML tree and whose ViewModel property reads and
 * writes DataContext directly, with no extra logic in between.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.NewInstallWizard.Views
{
    /// <summary>
    /// ProductCodePopupView.xaml 的交互逻辑
    /// </summary>
    public partial class ProductCodePopupView : UserControl, IProductCodePopupView
    {
        #region Constructor
        public ProductCodePopupView()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        public int DisplayIndex { get; set; }

        public Client.Infrastructure.IViewModel ViewModel
        {
            // Reads the local or inherited DataContext, so it returns null only when neither
            // exists.
            get { return (Client.Infrastructure.IViewModel)DataContext; }
            set { this.DataContext = value; }
        }
        #endregion
    }
}
