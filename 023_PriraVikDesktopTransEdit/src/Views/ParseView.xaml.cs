/*
 * Code-behind for a WPF user control implementing IParseView: the view model lives in DataContext
 * so XAML bindings resolve against it, and DisplayIndex is a plain stored value that this control
 * never reads.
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
    /// Interaction logic for ParseView.xaml
    /// </summary>
    public partial class ParseView : System.Windows.Controls.UserControl, IParseView
    {
        public ParseView()
        {
            InitializeComponent();
        }
        #region IParseView Members

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // Returns null when DataContext is unset, also returns a DataContext inherited
                // from a parent element, and throws if the value is not an IViewModel.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        public int DisplayIndex
        {
            get;
            set;
        }




        #endregion

    }
}
