/*
 * Code-behind for the add/clone profile popup, exposing its DataContext as the view model that
 * IView requires.
 */
using System.Windows.Controls;

namespace PriraVik.Desktop.UserProfiles.GUI.Views
{
    /// <summary>
    /// Interaction logic for ProfileAddClonePopupView.xaml
    /// </summary>
    public partial class ProfileAddClonePopupView : UserControl, IProfileAddClonePopupView
    {
        public ProfileAddClonePopupView()
        {
            InitializeComponent();
        }

        #region IProfileAddClonePopupView Members

        public int DisplayIndex { get; set; }

        #endregion
        #region IView Members

        /// <summary>
        /// The getter casts DataContext, so a non-null context that is not an IViewModel throws.
        /// DisplayIndex is stored with no further logic.
        /// </summary>
        public Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                return (Client.Infrastructure.IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion
    }
}
