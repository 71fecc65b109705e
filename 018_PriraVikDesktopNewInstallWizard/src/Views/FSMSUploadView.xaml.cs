/*
 * Code-behind for a WPF user control that loads its XAML in the constructor and exposes its
 * DataContext as a typed ViewModel property, alongside a settable integer DisplayIndex.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.NewInstallWizard.Views
{
    /// <summary>
    /// FSMSPopupView.xaml 的交互逻辑
    /// </summary>
    public partial class FSMSPopupView : UserControl, IFSMSPopupView
    {
        #region Constructor

        public FSMSPopupView()
        {
            InitializeComponent();
        }

        #endregion

        # region Properties
        public int DisplayIndex { get; set; }

        public Client.Infrastructure.IViewModel ViewModel
        {
            // The explicit cast passes null through, but a DataContext object that does not
            // implement IViewModel makes it throw InvalidCastException.
            get { return (Client.Infrastructure.IViewModel)DataContext; }
            set { this.DataContext = value; }
        }
        #endregion
    }
}
