/*
 * WPF popup control that loads its XAML layout on construction and exposes its DataContext as the
 * ViewModel the markup binds to.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Desktop.UIObjects.Rating;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for PrintFSQPopupView.xaml
    /// </summary>
    public partial class PrintFSQPopupView : UserControl, IPrintFSQPopupView
    {
        public PrintFSQPopupView()
        {
            // This must run first, because the elements named in the markup exist only after it
            // has loaded the layout.
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                return (PriraVik.Client.Infrastructure.IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
