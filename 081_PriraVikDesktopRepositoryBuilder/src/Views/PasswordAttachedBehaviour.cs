using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriraVik.Desktop.RepositoryBuilder.Views
{
#region Old User Credentials

    /// <seealso cref="System.Object" />
    class PasswordAttachedBehaviour
    {
        /// <summary>
        /// The enter key down command property
        /// </summary>
        public static readonly DependencyProperty EnterKeyDownCommandProperty =
                                 DependencyProperty.RegisterAttached("EnterKeyDownCommand",
                                 typeof(ICommand), typeof(PasswordAttachedBehaviour),
                                 new UIPropertyMetadata(default(ICommand), CommandChanged));

        /// <summary>
        /// The command
        /// </summary>
        private static ICommand command;

        /// <summary>
        /// Gets the enter key down command.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>ICommand used for handling key down</returns>
        public static ICommand GetEnterKeyDownCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(EnterKeyDownCommandProperty);
        }

        /// <summary>
        /// Sets the enter key down command.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The value.</param>
        public static void SetEnterKeyDownCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(EnterKeyDownCommandProperty, value);
        }

        /// <summary>
        /// Commands the changed.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void CommandChanged(
            DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            var ctrl = obj as FrameworkElement;
            // The static field holds the most recent assignment only; each element's own command
            // is read from the element when Enter is pressed.
            command = e.NewValue as ICommand;
            // The handler is registered as a RoutedEventHandler, so ExecuteCommand checks for
            // KeyEventArgs itself before reading the key.
            ctrl.AddHandler(UIElement.KeyDownEvent, new RoutedEventHandler(ExecuteCommand));
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private static void ExecuteCommand(object sender, RoutedEventArgs e)
        {
            if (e is KeyEventArgs)
            {
                var keyArgs = (KeyEventArgs)e;
                // Only Return runs the command. Marking it handled stops later handlers on the
                // route from seeing the key.
                if (keyArgs.Key == Key.Return)
                {
                    keyArgs.Handled = true;
                    // The sender is passed as the command parameter so the command can read the
                    // password. For any element other than a PasswordBox, the parameter is null.
                    var passwordBox = sender as PasswordBox;
                    var elementCommand = GetEnterKeyDownCommand((DependencyObject)sender);
                    if (elementCommand != null)
                    {
                        elementCommand.Execute(passwordBox);
                    }
                }
            }
        }
    }
    #endregion
}
