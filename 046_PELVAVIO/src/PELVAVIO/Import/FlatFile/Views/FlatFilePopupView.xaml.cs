/*
 * Code-behind for the flat file settings popup; ViewModel reads and writes the DataContext
 * directly, so the XAML binds to whatever view model is assigned. A non-null DataContext that is
 * not an IViewModel makes the getter throw.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PELVAVIO.Import.FlatFile.Views
{
    /// <summary>
    /// Interaction logic for FlatFilePopupView.xaml
    /// </summary>
    public partial class FlatFilePopupView : UserControl, IFlatFilePopupView
    {
        public FlatFilePopupView()
        {
            InitializeComponent();
            
        }

        #region IView
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
        #endregion
    }
}
