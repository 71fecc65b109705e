/*
 * Code-behind for the data table popup; ViewModel is the DataContext itself, so assigning a view
 * model binds the XAML to it, and reading casts the current DataContext back.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Import.FlatFile.Views;

namespace PELVAVIO.Import.FlatFile.Views
{
    /// <summary>
    /// Interaction logic for DisplayDataTablePopupView.xaml
    /// </summary>
    public partial class DisplayDataTablePopupView : UserControl, IDisplayDataTablePopupView
    {
        public DisplayDataTablePopupView()
        {
            InitializeComponent();
        }

        #region IView
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
        #endregion
    }
}
