/*
 * Code-behind for the module's main screen. It loads its XAML and exposes the view model as its
 * DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;


namespace PriraVik.Desktop.LargeBatch.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl, IMainView
    {
        #region Constructors

        public MainView()
        {
            InitializeComponent();

        }
        #endregion

        #region Properties
        #region DisplayIndex
        public int DisplayIndex { get; set; }
        #endregion



        #region ViewModel
        /// <summary>
        /// Assigning a view model sets DataContext, making it the source of every binding in the
        /// XAML, and reading casts it back.
        /// </summary>
        public IViewModel ViewModel { get { return (IViewModel)DataContext; } set { DataContext = value; } }
        #endregion
        #endregion


    }
}
