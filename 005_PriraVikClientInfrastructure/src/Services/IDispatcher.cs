/*
 * Mirrors the WPF Dispatcher's BeginInvoke overloads behind an interface, so code can queue
 * delegates without holding a Dispatcher. Each call returns a DispatcherOperation that a caller
 * can wait on or abort.
 */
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
