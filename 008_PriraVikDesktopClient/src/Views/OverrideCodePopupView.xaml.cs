/*
 * Code-behind for a code-entry popup that stores its view model as the data context and, while
 * that view model is an OverrideCodePopupViewModel, reports Cut and Copy as unavailable.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System.Windows;
    using System.Windows.Input;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Desktop.Client.ViewModels;

    /// <summary>
    /// Interaction logic for OverrideCodePopupView.xaml
    /// </summary>
    public partial class OverrideCodePopupView : IOverrideCodePopupView
    {
        public OverrideCodePopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// For Cut and Copy it sets CanExecute to false and marks the event handled, so no later
        /// handler can enable them. Other commands, and any other view model type, leave the event
        /// untouched.
        /// </summary>
        void HandleCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.ViewModel is OverrideCodePopupViewModel)
            {
                if (e.Command == ApplicationCommands.Cut ||
                    e.Command == ApplicationCommands.Copy)
                {
                    e.CanExecute = false;
                    e.Handled = true;
                }
            }
        }
    }
}
