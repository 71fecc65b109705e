/*
 * Code-behind for the settings popup. It loads the XAML and maps ViewModel onto DataContext for
 * binding.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.LargeBatch.Views
{
    /// <summary>
    /// Interaction logic for SettingsPopupView.xaml
    /// </summary>
    public partial class SettingsPopupView : UserControl, ISettingsPopupView
    {
        public SettingsPopupView()
        {
            InitializeComponent();
        }


        #region Properties
        #region DisplayIndex
        public int DisplayIndex { get; set; }
        #endregion

        #region ViewModel
        /// <summary>
        /// The getter casts DataContext, so it returns null when unset and throws if DataContext
        /// holds an object that is not an IViewModel.
        /// </summary>
        public IViewModel ViewModel { get { return (IViewModel)DataContext; } set { DataContext = value; } }
        #endregion
        #endregion



    }
}
