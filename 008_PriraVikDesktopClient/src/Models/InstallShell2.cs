/*
 * Starts a new thread running an empty body and returns at once without waiting for it.
 */
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using System.Threading;

namespace PriraVik.Desktop.Client.Models
{
    public static class InstallShell2
    {

        public static void UpdateShell(IEventAggregator events)
        {
            Thread notifyUserThreadInstance = new Thread(() =>
            {
            });

            notifyUserThreadInstance.Start();
        }
    }
}
