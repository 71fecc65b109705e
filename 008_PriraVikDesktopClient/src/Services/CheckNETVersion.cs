/*
 * Reads a release number from the 32-bit view of the local machine registry and compares it with
 * 528040. When a non-empty message is passed and the stored release is below that threshold, it
 * shows a popup carrying the message. The popup view model comes from the Unity container and is
 * announced through the event aggregator's OpenPopupWindow event. Resolving and publishing are
 * queued on the application dispatcher.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Client.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using Microsoft.Win32;
using System;
using System.Windows;

namespace PriraVik.Desktop.Client.Services
{
    public class CheckNETVersion : ICheckNETVersion
	{
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;


        public CheckNETVersion(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _Logger = logger;
            _Container = container;
            _EventAggregator = eventAggregator;
        }

        public void CheckNETVersionFor48(string message)
        {
            // An empty or null message skips the registry read entirely, so no popup can appear
            // without text to show.
            if (!String.IsNullOrEmpty(message))
            {
                // OpenSubKey returns null when the subkey is absent, and the null check below then
                // ends the method quietly; the using block disposes the opened subkey.
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(Constants.NETVersionRegistrySubKey))
                {
                    if (baseKey != null && baseKey.GetValue(Constants.RegistrySubKeyRelease) != null)
                    {
                        if ((int)baseKey.GetValue(Constants.RegistrySubKeyRelease) < 528040)
                        {
                            // BeginInvoke queues the work on the UI dispatcher and returns at
                            // once, so the popup opens after this method has already returned.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ViewModels.CheckNETVersionPopupViewModel popup = _Container.Resolve<ViewModels.CheckNETVersionPopupViewModel>();

                                if (popup != null)
                                {
                                    popup.NETFrameworkVersionMessage = message;
                                }

                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(popup);
                            }));
                        }
                    }
                }
            }


        }


    }
}
