using System;
using System.Windows.Threading;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IDispatcher
    {
        DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg);

        DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args);

        DispatcherOperation BeginInvoke(Delegate method, params object[] args);
        DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args);
        DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method);
        DispatcherOperation BeginInvoke(Delegate method);
    }
}
