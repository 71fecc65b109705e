/*
 * Code-behind for a WPF user control: the constructor loads its XAML, and ViewModel reads and
 * writes the control's DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.NewInstallWizard.Views
{
    /// <summary>
    /// Interaction logic for CreateAccountPopupView.xaml
    /// </summary>
    public partial class CreateAccountPopupView : UserControl, ICreateAccountPopupView
    {
        public CreateAccountPopupView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A DataContext of another type throws InvalidCastException here, while a null
            // DataContext comes back as null.
            get { return ((IViewModel)DataContext); }
            set
            {
                DataContext = value;
            }
        }
    }
}
