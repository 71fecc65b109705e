/*
 * Shows a modal WPF message box for the application's own dialog kinds and turns the user's answer
 * into the infrastructure's MessageBoxResult, so callers never touch System.Windows result types.
 * Show works in two steps in order: the first switch picks the button set and opens the box, and
 * the second translates the WPF answer.
 */
using System.Windows;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.Client.Services
{
    public class MessageBoxService : IMessageBoxService
    {
        /// <summary>
        /// Blocks until the user closes the box; title and message pass through unchanged, and
        /// every kind uses the Asterisk icon.
        /// </summary>
        public PriraVik.Client.Infrastructure.Events.MessageBoxResult Show(string title, string message, MessageBoxTypes type)
        {
            PriraVik.Client.Infrastructure.Events.MessageBoxResult result = PriraVik.Client.Infrastructure.Events.MessageBoxResult.None;
            System.Windows.MessageBoxResult r = System.Windows.MessageBoxResult.None;
            // A type outside the four cases opens no box, so r stays None and the call returns
            // None.
            switch (type)
            {
                case MessageBoxTypes.OKCancel :
                    r = System.Windows.MessageBox.Show(message, title,  MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Asterisk);
                    break;
                case MessageBoxTypes.OKOnly :
                    r = System.Windows.MessageBox.Show(message, title, MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    break;
                case MessageBoxTypes.YesNo :
                    r = System.Windows.MessageBox.Show(message, title, MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Asterisk);
                    break;
                case MessageBoxTypes.YesNoCancel :
                    r = System.Windows.MessageBox.Show(message, title, MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Asterisk);
                    break;
            }

            switch (r)
            {
                case System.Windows.MessageBoxResult.Cancel :
                    return PriraVik.Client.Infrastructure.Events.MessageBoxResult.Cancel;
                case System.Windows.MessageBoxResult.No :
                    return PriraVik.Client.Infrastructure.Events.MessageBoxResult.No;
                case System.Windows.MessageBoxResult.None :
                    return PriraVik.Client.Infrastructure.Events.MessageBoxResult.None;
                // OK is the only name that differs between the two enums: WPF's OK becomes Ok.
                case System.Windows.MessageBoxResult.OK :
                    return PriraVik.Client.Infrastructure.Events.MessageBoxResult.Ok;
                case System.Windows.MessageBoxResult.Yes :
                    return PriraVik.Client.Infrastructure.Events.MessageBoxResult.Yes;
            }
            // Fallback for a WPF result no case names; result is still None here.
            return result ;
        }

    }
}
