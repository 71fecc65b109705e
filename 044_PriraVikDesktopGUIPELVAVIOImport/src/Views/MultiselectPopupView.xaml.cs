/*
 * Code-behind for the multiselect popup view, which loads its XAML and exposes its DataContext as
 * the view model.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels;
using System.Windows.Controls;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Views
{
    /// <summary>
    /// Interaction logic for MultiselectPopupView.xaml
    /// </summary>
    public partial class MultiselectPopupView : UserControl, IMultiselectPopupView, IView
    {
        public MultiselectPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Null gives null; a DataContext that is not an IViewModel throws
            // InvalidCastException.
            get { return (IViewModel)this.DataContext; }
            set
            {
                this.DataContext = value;
            }
        }

        
    }
}
