/*
 * Adapts the WPF Dispatcher to IDispatcher. It captures the current Application's dispatcher once,
 * at construction, then forwards Invoke as a blocking call and BeginInvoke as a queued call.
 */
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Windows.Threading;

namespace PELVAVIO.Location.DataProvider.Utilities
{
    public class DispatcherWrapper : IDispatcher
    {
        private Dispatcher dispatcher;

        /// <summary>
        /// A WPF Application must already exist when this runs, because Application.Current is read
        /// here and not looked up again later.
        /// </summary>
        public DispatcherWrapper()
        {
            dispatcher = System.Windows.Application.Current.Dispatcher;
        }

        public void Invoke(Action action)
        {
            dispatcher.Invoke(action);
        }

        public void BeginInvoke(Action action)
        {
            dispatcher.BeginInvoke(action);
        }
    }
}
