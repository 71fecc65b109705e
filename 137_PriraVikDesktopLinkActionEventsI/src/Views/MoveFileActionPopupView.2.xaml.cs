/*
 * Code-behind for the move-file popup: DisplayIndex is kept in a plain field, and ViewModel reads
 * and writes the control's DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Views
{
    public partial class MoveFileActionPopupView : UserControl, IMoveFileActionPopupView
    {
        int _displayIndex;

        #region Ctor

        public MoveFileActionPopupView()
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
