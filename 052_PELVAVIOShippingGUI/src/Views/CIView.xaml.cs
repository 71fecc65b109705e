/*
 * Code-behind for the CIPopupView user control; ViewModel is a typed view of its DataContext, so
 * setting it supplies the source for the XAML's bindings.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// Interaction logic for CIView.xaml
    /// </summary>
    public partial class CIPopupView : UserControl, ICIPopupView
    {

        public int DisplayIndex
        { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public CIPopupView()
        {
            InitializeComponent();
        }
    }
}
