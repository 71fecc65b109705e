/*
 * WPF code-behind that loads its XAML layout and exposes its view model through DataContext, so
 * the markup binds to whatever is assigned here.
 */
using System.Windows.Controls;
using Infrastructure = PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for ThirdPartyAccountView.xaml
    /// </summary>
    public partial class ThirdPartyAccountView : UserControl, IThirdPartyAccountView
    {
        public ThirdPartyAccountView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds whatever value the caller assigns; 0 by default.
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }

        public Infrastructure.IViewModel ViewModel
        {
            get { return (Infrastructure.IViewModel)DataContext; }
            // Setting a new view model rebinds every binding in this control to it.
            set { DataContext = value; }
        }
    }
}
