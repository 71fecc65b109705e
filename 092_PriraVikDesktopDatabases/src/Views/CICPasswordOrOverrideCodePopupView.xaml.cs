/*
 * Code-behind for a popup that asks for a password or override code. It wires its view model
 * through DataContext and handles a CanExecute event that stops text from being cut or copied out
 * of the popup while its view model is a CICPasswordOrOverrideCodePopupViewModel.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Databases.ViewModels;
using System.Windows.Input;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// interaction logic for CICPasswordOrOverrideCodePopupView
    /// </summary>
    public partial class CICPasswordOrOverrideCodePopupView : ICICPasswordOrOverrideCodePopupView
    {
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CICPasswordOrOverrideCodePopupView()
        {
            // The markup is expected to attach HandleCanExecute, so it must load here.
            this.InitializeComponent();

        }
        #endregion constructor

        #region IView Members
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // Also runs on every call to HandleCanExecute, so a DataContext of the wrong type
                // throws there as well.
                return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion IView Members

        #region IPopupContentView Members

        public int DisplayIndex { get; set; }

        #endregion

        /// <summary>
        /// Works as a CanExecute handler; Paste and every other command pass through unchanged.
        /// </summary>
        private void HandleCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // For any other view model, or none, the event is left untouched and the default
            // command rules apply.
            if (ViewModel is CICPasswordOrOverrideCodePopupViewModel)
            {
                if (e.Command == ApplicationCommands.Cut ||
                    e.Command == ApplicationCommands.Copy)
                {
                    e.CanExecute = false;
                    // Marking the event handled stops it from routing further, so no later handler
                    // can turn Cut or Copy back on.
                    e.Handled = true;
                }
            }
        }
    }
}
