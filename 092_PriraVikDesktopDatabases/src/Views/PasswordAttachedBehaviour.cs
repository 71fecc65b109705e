/*
 * Attached property that binds an ICommand to the Return key on an element. Setting
 * EnterKeyDownCommand in XAML calls CommandChanged, which adds a KeyDown handler to the element.
 * On Return, ExecuteCommand marks the key as handled and runs the command stored on the element
 * that raised the event. It passes that element as the parameter when it is a PasswordBox and null
 * otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriraVik.Desktop.Databases.Views
{
    class PasswordAttachedBehaviour
    {
        /// <summary>
        /// Holds the command set most recently; the command executed is read from the element
        /// that raised the key event.
        /// </summary>
        private static ICommand command;
        /// <summary>
        /// The change callback is what adds the key handler, so the behaviour starts working only
        /// once a value is set.
        /// </summary>
        public static readonly DependencyProperty EnterKeyDownCommandProperty =
            DependencyProperty.RegisterAttached("EnterKeyDownCommand", typeof(ICommand),
                typeof(PasswordAttachedBehaviour), new UIPropertyMetadata(null, CommandChanged));

        public static ICommand GetEnterKeyDownCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(EnterKeyDownCommandProperty);
        }

        public static void SetEnterKeyDownCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(EnterKeyDownCommandProperty, value);
        }

        private static void CommandChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var control = obj as FrameworkElement;
            command = e.NewValue as ICommand;
            // A handler is added on each change, including a change to null, and AddHandler does
            // not skip duplicates.
            control.AddHandler(Control.KeyDownEvent, new RoutedEventHandler(ExecuteCommand));
        }

        private static void ExecuteCommand(object sender, RoutedEventArgs e)
        {
            if (e is KeyEventArgs)
            {
                var keyArgs = (KeyEventArgs)e;
                if (keyArgs.Key == Key.Return)
                {
                    // The key is marked handled before the null check, so Return stops routing
                    // even when no command is set.
                    keyArgs.Handled = true;
                    // For a sender that is not a PasswordBox, box is null and the command is
                    // executed with a null parameter.
                    var box = sender as PasswordBox;
                    var current = GetEnterKeyDownCommand((DependencyObject)sender);
                    if (current != null)
                        current.Execute(box);
                }
            }
        }
    }
}
