/*
 * Code-behind for the export type popup. It loads its XAML and exposes the bound view model
 * through DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.LargeBatch.Views
{
    /// <summary>
    /// Interaction logic for ExportTypePopupView.xaml
    /// </summary>
    public partial class ExportTypePopupView : UserControl, IExportTypePopupView
    {
        public ExportTypePopupView()
        {
            InitializeComponent();
        }


        #region Properties
        #region DisplayIndex
        public int DisplayIndex { get; set; }
        #endregion

        #region ViewModel
        /// <summary>
        /// The getter casts DataContext, so it returns null when unset and throws if DataContext is
        /// not an IViewModel.
        /// </summary>
        public IViewModel ViewModel { get { return (IViewModel)DataContext; } set { DataContext = value; } }
        #endregion
        #endregion



    }
}
