/*
 * Code-behind for the reset-password popup; it loads its XAML and exposes the DataContext as the
 * view model.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Security.Configuration.Views
{
    /// <summary>
    /// Interaction logic for ResetPasswordPopupView.xaml
    /// </summary>
    public partial class ResetPasswordPopupView : UserControl, IResetPasswordPopupView
    {
        #region Public Constructors

        public ResetPasswordPopupView()
        {
            this.InitializeComponent();
        }

        #endregion Public Constructors

        public int DisplayIndex { get; set; }

        #region Public Properties

        public IViewModel ViewModel
        {
            get
            {
                // Setting stores the object as the binding source; reading casts it back, giving
                // null when unset and throwing InvalidCastException for a non-IViewModel.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion Public Properties
    }
}
