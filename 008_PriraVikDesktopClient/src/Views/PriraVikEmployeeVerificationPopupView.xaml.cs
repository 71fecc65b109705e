/*
 * Code-behind for the employee verification popup: its view model is simply the DataContext, and
 * each time the control becomes visible it moves keyboard focus to the PriraVikCICLoginEmployeeID
 * field. A CanExecute handler disables cut and copy while the DataContext is a
 * PriraVikEmployeeVerificationPopupViewModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Client.ViewModels;

namespace PriraVik.Desktop.Client.Views
{
    public partial class PriraVikEmployeeVerificationPopupView: UserControl, IPriraVikEmployeeVerificationPopupView
    {
        #region Variables
        public PriraVikEmployeeVerificationPopupView()
        {
            InitializeComponent();
            this.IsVisibleChanged += PriraVikEmployeeVerificationPopupView_IsVisibleChanged;
        }

        private void PriraVikEmployeeVerificationPopupView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisibleChanged fires on both showing and hiding; only showing moves focus.
            if (IsVisible)
            {
                // Queues the focus call on the dispatcher instead of calling it inside the
                // visibility change, so it runs after this handler returns.
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    PriraVikCICLoginEmployeeID.Focus();
                }),System.Windows.Threading.DispatcherPriority.Normal);
            }
        }

        #region IView Members
        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get
            {
                // A null DataContext returns null, but a DataContext of any other type throws
                // InvalidCastException here.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
        #endregion [IView Members]

        #endregion [Properties]

        #region Private Methods
        /// <summary>
        /// Handles the CanExecute event of ApplicationCommands.Cut, ApplicationCommands.Copy and ApplicationCommands.Paste.
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">CanExecuteRoutedEventArgs</param>
        private void HandleCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only blocks commands while the DataContext is a
            // PriraVikEmployeeVerificationPopupViewModel; otherwise cut and copy stay enabled.
            if (this.ViewModel is PriraVikEmployeeVerificationPopupViewModel)
            {
                // Only Cut and Copy are matched; any other command leaves e untouched so its usual
                // CanExecute routing continues.
                if (e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Copy)
                {
                    e.CanExecute = false;
                    // Marking the event handled stops the CanExecute query from reaching other
                    // handlers that could re-enable the command.
                    e.Handled = true;
                }
            }
        }
        #endregion [Private Methods]
    }
}
