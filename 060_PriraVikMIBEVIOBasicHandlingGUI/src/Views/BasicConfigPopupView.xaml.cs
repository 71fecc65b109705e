/*
 * Code-behind for a WPF user control that loads its XAML layout, exposes its DataContext as the
 * view model and stores a display index.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Views
{
    /// <summary>
    /// Interaction logic for BasicConfigPopupView.xaml
    /// </summary>
    public partial class BasicConfigPopupView : UserControl,IBasicConfigPopupView
    {
        #region Constructor

        public BasicConfigPopupView()
        {
            // Builds the controls declared in the XAML, so it must run before any of them are
            // used.
            InitializeComponent();
        }

        #endregion

        #region IView Members

        public IViewModel ViewModel
        {
            // A null DataContext gives null, but a DataContext of another type throws
            // InvalidCastException.
            get { return (IViewModel)DataContext;}
            set { DataContext = value; }
        }

        #endregion

        #region IRegionItem Members

        public int DisplayIndex
        {
            get;
            set;
        }
        #endregion

        private void tabHandling_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

    }
}
