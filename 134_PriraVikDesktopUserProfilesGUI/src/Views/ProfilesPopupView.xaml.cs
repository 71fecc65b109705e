/*
 * Code-behind for a WPF user control implementing IProfilesPopupView; the constructor loads the
 * XAML and the view model lives in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.UserProfiles.GUI.Views
{
    /// <summary>
    /// Interaction logic for ProfilesPopupView.xaml
    /// </summary>
    public partial class ProfilesPopupView : UserControl, IProfilesPopupView
    {
        public ProfilesPopupView()
        {
            InitializeComponent();
        }

        #region IProfilesPopupView Implementation

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A direct cast, so a null DataContext yields null and one not implementing IViewModel
            // throws InvalidCastException.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion
    }
}
