/*
 * Code-behind for a popup that builds its content from XAML and keeps its view model as the data
 * context, so the XAML bindings read from it.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System.Windows;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for FSMSChangeServerPopupView.xaml
    /// </summary>
    public partial class FSMSChangeServerPopupView : IFSMSChangeServerPopupView
    {
        public FSMSChangeServerPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A data context that is not an IViewModel makes this cast throw, while a null one
            // gives null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
