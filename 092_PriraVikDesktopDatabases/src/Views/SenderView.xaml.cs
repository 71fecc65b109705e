/*
 * WPF code-behind that builds its XAML layout and reads and writes the view model through
 * DataContext, which the markup's bindings use.
 */
using System.Windows.Controls;
using Infrastructure = PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for SenderView.xaml
    /// </summary>
    public partial class SenderView : UserControl, ISenderView
    {
        public SenderView()
        {
            // Elements and bindings declared in the XAML exist only after this call.
            InitializeComponent();
        }

        #region IIView Members
        public int DisplayIndex
        {
            get;
            set;
        }
        public Infrastructure.IViewModel ViewModel
        {
            // DataContext inherits from parent elements, so an unset view returns its parent's
            // context, cast.
            get { return (Infrastructure.IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion IIView Members
    }
}
