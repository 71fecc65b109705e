/*
 * Code-behind for the configuration popup. The constructor loads the XAML, DisplayIndex is a plain
 * stored number, and ViewModel is a typed view of DataContext, so assigning it sets what the XAML
 * bindings resolve against.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.RateValidation.Views
{
    /// <summary>
    /// Interaction logic for ConfiguratonPopupView.xaml
    /// </summary>
    public partial class ConfiguratonPopupView : UserControl, IConfiguratonPopupView
    {
        public ConfiguratonPopupView()
        {
            InitializeComponent();
        }
        #region Implements IView
        /// <summary>
        /// IView.DisplayIndex implementation
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }
        /// <summary>
        /// IView.ViewModel implementation
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                // A DataContext holding something other than an IViewModel makes this cast throw;
                // null passes through.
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
