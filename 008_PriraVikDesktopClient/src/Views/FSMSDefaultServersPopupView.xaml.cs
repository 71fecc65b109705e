/*
 * Code-behind for a popup whose layout comes from XAML and whose view model is stored as the WPF
 * data context that its bindings resolve against.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System.Windows;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for FSMSDefaultServersPopupView.xaml
    /// </summary>
    public partial class FSMSDefaultServersPopupView : IFSMSDefaultServersPopupView
    {
        public FSMSDefaultServersPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The cast throws for a data context of another type, and a null data context comes
            // back as null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
