/*
 * Code-behind for a WPF user control implementing ITransEditView; its view model is held in
 * DataContext, the source its XAML bindings use, while DisplayIndex is an auto-property that
 * nothing here reads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Threading;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TransEdit.Views
{
    /// <summary>
    /// Interaction logic for TransEditView.xaml
    /// </summary>
    public partial class TransEditView : System.Windows.Controls.UserControl, ITransEditView
    {
        public TransEditView()
        {
            InitializeComponent();
        }
        #region ITransEditView Members

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                // Setting DataContext locally overrides any value inherited from parent elements
                // and re-evaluates this control's bindings.
                DataContext = value;
            }
        }

        public int DisplayIndex
        {
            get;
            set;
        }


        #endregion

        private void CurrentTransIn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }









    }
}
