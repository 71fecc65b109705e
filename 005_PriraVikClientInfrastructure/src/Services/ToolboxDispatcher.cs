using System.Windows.Threading;

namespace PriraVik.Client.Infrastructure.Services
{
    public class ToolboxDispatcher : IDispatcher
    {
        public DispatcherOperation BeginInvoke(DispatcherPriority priority, System.Delegate method, object arg)
        {
            return System.Windows.Application.Current.Dispatcher.BeginInvoke(method, new object[] {arg});
        }

        public DispatcherOperation BeginInvoke(System.Delegate method)
        {
            return BeginInvoke(method, null);
        }

        public DispatcherOperation BeginInvoke(System.Delegate method, DispatcherPriority priority, params object[] args)
        {
            return System.Windows.Application.Current.Dispatcher.BeginInvoke(method, args);
        }

        public DispatcherOperation BeginInvoke(System.Delegate method, params object[] args)
        {
            return System.Windows.Application.Current.Dispatcher.BeginInvoke(method, args);
        }

        public DispatcherOperation BeginInvoke(DispatcherPriority priority, System.Delegate method, object arg, params object[] args)
        {
            return System.Windows.Application.Current.Dispatcher.BeginInvoke(priority, method, arg, args);

        }
        public DispatcherOperation BeginInvoke(DispatcherPriority priority, System.Delegate method)
        {
            return System.Windows.Application.Current.Dispatcher.BeginInvoke(priority, method);
        }
    }
}
