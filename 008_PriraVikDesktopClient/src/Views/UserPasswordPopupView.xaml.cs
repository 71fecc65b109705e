/*
 * Popup user control whose view model is simply its DataContext, exposed through
 * IUserPasswordPopupView.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Client.Views
{
    public partial class UserPasswordPopupView : UserControl, IUserPasswordPopupView
    {
		public UserPasswordPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The explicit cast throws if DataContext holds a non-IViewModel object. A null value
            // passes through.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
