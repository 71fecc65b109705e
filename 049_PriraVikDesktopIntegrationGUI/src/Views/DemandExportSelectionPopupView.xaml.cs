/*
 * Code-behind for a WPF user control: the constructor builds its XAML layout, ViewModel reads and
 * writes the control's DataContext, and DisplayIndex is a plain stored number.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Interaction logic for DemandExportSelectionPopupView
    /// </summary>
    public partial class DemandExportSelectionPopupView : UserControl, IDemandExportSelectionPopupView
    {
        public DemandExportSelectionPopupView()
        {
            InitializeComponent();
        }
        #region IDemandExportSelectionPopupView Members

        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get
            {
                // The cast throws if DataContext holds an object that does not implement
                // IViewModel; null passes through as null.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion
    }
}
