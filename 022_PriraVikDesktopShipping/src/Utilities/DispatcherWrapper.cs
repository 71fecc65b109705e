using System;
using System.Windows;
using System.Windows.Threading;

namespace PriraVik.Desktop.Shipping.Utilities
{
    /// <summary>
    /// Runs actions on the dispatcher of the WPF application, so view-model code can reach the UI
    /// thread through IDispatcher.
    /// </summary>
    public class DispatcherWrapper : IDispatcher
    {
        readonly Dispatcher dispatcher;

        public DispatcherWrapper()
        {
            // Captures the application dispatcher when the object is built, so Application.Current
            // must already exist at that point.
            this.dispatcher = Application.Current.Dispatcher;
        }

        public void Invoke(Action action)
        {
            // Blocks until the action has run on the UI thread.
            this.dispatcher.Invoke(action);
        }

        public void BeginInvoke(Action action)
        {
            // Queues the action and returns without waiting.
            this.dispatcher.BeginInvoke(action);
        }
    }
}
