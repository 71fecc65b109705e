/*
 * Adapts the WPF Dispatcher to IDispatcher so view models can send work to the UI thread through
 * an injectable interface. It captures the application's dispatcher once, forwards every call
 * unchanged, and returns the DispatcherOperation wherever the underlying overload does.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using PriraVik.Client.Infrastructure.Services;
namespace PELVAVIO.Location.DataProvider.Utilities
{
    public class DispatcherWrapper : IDispatcher
    {
        System.Windows.Threading.Dispatcher dispatcher;
        /// <summary>
        /// Application.Current must be set at construction, or the read below throws.
        /// </summary>
        public DispatcherWrapper()
        {
            dispatcher = Application.Current.Dispatcher;
        }
        /// <summary>
        /// Blocks the caller until the action has run on the UI thread.
        /// </summary>
        public void Invoke(Action action)
        {
            dispatcher.Invoke(action);
        }
        /// <summary>
        /// Queues the action and returns at once; the DispatcherOperation is dropped, so it cannot
        /// be awaited or cancelled.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            dispatcher.BeginInvoke(action);

        }

        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg) { return dispatcher.BeginInvoke(priority, method, arg); }
        public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args) { return dispatcher.BeginInvoke(method, priority, args); }
        public DispatcherOperation BeginInvoke(Delegate method, params object[] args) { return dispatcher.BeginInvoke(method, args); }
        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args) { return dispatcher.BeginInvoke(priority, method, arg, args); }
        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method) { return dispatcher.BeginInvoke(priority, method); }
        public DispatcherOperation BeginInvoke(Delegate method) { return dispatcher.BeginInvoke(method); }

    }
}
