/*
 * Loads the popup's XAML on construction and maps the ViewModel property straight onto
 * DataContext, so bindings declared in the markup resolve against whatever view model is assigned.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.NewInstallWizard.Views
{
    /// <summary>
    /// 安装路径和License Key弹出view
    /// </summary>
    public partial class InstallPopupView : UserControl, IInstallPopupView
    {
        #region Constructor
        public InstallPopupView()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Stays at 0 until a caller sets it; nothing in this class reads it.
        /// </summary>
        public int DisplayIndex { get; set; }

        public Client.Infrastructure.IViewModel ViewModel
        {
            get { return (Client.Infrastructure.IViewModel)DataContext; }
            // Child elements inherit this DataContext unless they set their own, so one assignment
            // feeds every binding in the view.
            set { this.DataContext = value; }
        }
        #endregion

        #region Event

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }
        #endregion
    }
}
