namespace PriraVik.Desktop.Client.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Attached property that runs a command when Return is pressed in the element it is set on.
    /// </summary>
    class PasswordAttachedBehaviour
    {
        /// <summary>
        /// Command most recently set on any element.
        /// </summary>
        private static ICommand command;

        /// <summary>
        /// To Represent a ICommand.
        /// </summary>
        public static readonly DependencyProperty EnterKeyDownCommandProperty =
            DependencyProperty.RegisterAttached("EnterKeyDownCommand", typeof(ICommand), typeof(PasswordAttachedBehaviour),
            new UIPropertyMetadata(null, CommandChanged));

        /// <summary>
        /// To Get Command
        /// </summary>
        /// <param name="obj">Reference Object</param>
        /// <returns>Object as Interface Returns</returns>
        public static ICommand GetEnterKeyDownCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(EnterKeyDownCommandProperty);
        }

        /// <summary>
        /// To Set the Command.
        /// </summary>
        /// <param name="obj">Reference object</param>
        /// <param name="value">Value to Set</param>
        public static void SetEnterKeyDownCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(EnterKeyDownCommandProperty, value);
        }

        /// <summary>
        /// Binding source to the target otherwise null
        /// </summary>
        /// <param name="obj">Reference Object</param>
        /// <param name="e">To Get the Event</param>
        private static void CommandChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = obj as FrameworkElement;
            PasswordAttachedBehaviour.command = e.NewValue as ICommand;
            // The handler is attached to the element when the property changes, not when it is
            // first declared.
            element.AddHandler(FrameworkElement.KeyDownEvent, new RoutedEventHandler(PasswordAttachedBehaviour.ExecuteCommand));
        }

        /// <summary>
        /// To Execute the KeyDown for Return to Make a PasaswordPopup View
        /// </summary>
        /// <param name="sender">Reference Change Object</param>
        /// <param name="e">To Get the Event</param> 
        private static void ExecuteCommand(object sender, RoutedEventArgs e)
        {
            System.Windows.Input.KeyEventArgs keyargs = e as KeyEventArgs; 

            if (keyargs != null)
            {
                // Only Return triggers the command; every other key passes through untouched.
                if (keyargs.Key == Key.Return)
                {
                    ((KeyEventArgs)e).Handled = true;
                    PasswordBox passwordbox = sender as PasswordBox;
                    // The PasswordBox itself is passed because its Password property cannot be
                    // bound. The parameter is null if the sender is not a PasswordBox.
                    ICommand elementCommand = GetEnterKeyDownCommand((DependencyObject)sender);
                    if (elementCommand != null)
                    {
                        elementCommand.Execute(passwordbox);
                    }
                }
            }
        }
    }
}
