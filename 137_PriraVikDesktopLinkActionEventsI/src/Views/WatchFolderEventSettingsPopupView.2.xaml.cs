/*
 * Code-behind for the watch-folder settings popup: DisplayIndex is kept in a plain field with no
 * change notification, and ViewModel reads and writes the DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Views
{
    public partial class WatchFolderEventSettingsPopupView : UserControl, IWatchFolderEventSettingsPopupView
    {
        int _displayIndex;

        #region Ctor

        public WatchFolderEventSettingsPopupView()
        {
            InitializeComponent();
        }

        #endregion

        #region Interface Implementations


        public int DisplayIndex
        {
            get => _displayIndex;
            set => _displayIndex = value;
        }


        public IViewModel ViewModel
        {
            // A null DataContext comes back as null, but any other object that is not an
            // IViewModel makes this cast throw.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        #endregion
    }
}
