/*
 * WPF code-behind that loads its XAML layout and stores the view model in DataContext for the
 * markup's bindings, plus a plain display index.
 */
using System.Windows.Controls;
using Infrastructure = PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for SmartPostView.xaml
    /// </summary>
    public partial class SmartPostView : UserControl, ISmartPostHubView
    {
        public SmartPostView()
        {
            InitializeComponent();
        }

        #region IIView Members
        /// <summary>
        /// Auto-property with no logic; defaults to 0.
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }
        public Infrastructure.IViewModel ViewModel
        {
            // Throws if DataContext holds anything that is not a view model, including an
            // inherited one.
            get { return (Infrastructure.IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion IIView Members
    }
}
