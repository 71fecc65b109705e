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
        /// Captures Application.Current's dispatcher here, so the WPF Application must already
        /// exist.
        /// </summary>
        public DispatcherWrapper()
        {
            dispatcher = Application.Current.Dispatcher;
        }
        public void Invoke(Action action)
        {
            dispatcher.Invoke(action);
        }
        /// <summary>
        /// Queues the action and returns without waiting, unlike Invoke.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            dispatcher.BeginInvoke(action);

        }

    }
}
