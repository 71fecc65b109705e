/*
 * Code-behind for a password popup that keeps putting focus on its password box: once in the
 * constructor, again each time the view becomes visible, and whenever a stack panel's visibility
 * handler runs.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for PasswordPopupView.xaml
    /// </summary>
    public partial class PasswordPopupView : IPasswordPopupView
    {
        public PasswordPopupView()
        {
            this.InitializeComponent();
            _passwordBox.Focus();

            this.IsVisibleChanged += PasswordPopupView_IsVisibleChanged;
        }

        /// <summary>
        /// The focus call is queued on the dispatcher instead of being made at once, so it runs
        /// after the current visibility change has finished. Changes to hidden are ignored.
        /// </summary>
        void PasswordPopupView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                Dispatcher.BeginInvoke(new Action(() => _passwordBox.Focus()),
                                               System.Windows.Threading.DispatcherPriority.Normal);
            }
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// This sets both logical and keyboard focus on the password box, and it does so on every
        /// visibility change, including a change to hidden.
        /// </summary>
        private void StackPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _passwordBox.Focus();
            Keyboard.Focus(_passwordBox);
        }
    }
}
