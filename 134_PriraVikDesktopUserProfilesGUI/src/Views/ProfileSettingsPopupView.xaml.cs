/*
 * Code-behind for the profile settings popup, exposing its DataContext as the view model that
 * IView requires.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.UserProfiles.GUI.Views
{
    /// <summary>
    /// Interaction logic for ProfileSettingsPopupView.xaml
    /// </summary>
    public partial class ProfileSettingsPopupView : UserControl, IProfileSettingsPopupView
    {
        public ProfileSettingsPopupView()
        {
            InitializeComponent();
        }


        #region IProfileSettingsPopupView Members

        public int DisplayIndex { get; set; }

        #endregion
        #region IView Members

        /// <summary>
        /// The getter casts DataContext, so a non-null context that is not an IViewModel throws.
        /// DisplayIndex is stored with no further logic.
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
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
