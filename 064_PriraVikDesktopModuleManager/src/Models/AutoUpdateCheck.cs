/*
 * Starts an application update: it loads the module catalog settings and, if updates are not
 * disabled, opens the update popup straight away. If updates are disabled, it first asks the user
 * to confirm in a Yes/No dialog run on a background worker. When that worker completes with Yes, a
 * second worker shows the CIC password box, and the popup opens only if that call returns true.
 * The popup itself is opened by queuing work on the application dispatcher, which resolves the
 * popup view model from the container and publishes it through the OpenPopupWindow event.
 */
using System;
using System.ComponentModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using PriraVik.Desktop.ModuleManager.ViewModels;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public static class AutoUpdateCheck
    {
        public static void StartAutoUpdate(IEventAggregator eventAggregator, IUnityContainer container)
        {
            ModuleCatalogSettings settings = new ModuleCatalogSettings(null, container);
            settings.Load();
            // When DoNotInstallUpdates is false, neither the confirmation dialog nor the password
            // box is shown.
            if (!settings.DoNotInstallUpdates)
            {
                ShowUpdate(eventAggregator, container);
                return;
            }

            BackgroundWorker worker;
            bool CICApproved = false;
            ICICPasswordBoxService CICLoginService = container.Resolve<ICICPasswordBoxService>();

            DialogBox box = new DialogBox() { Title = "Application Update?", Message = "Application updates have been disabled by PriraVik Personnel.  Are you sure you wish to update the application at this time?" };
            box.Buttons.Yes = true;
            box.Buttons.No = true;
            // The lambdas capture status: DoWork writes it and RunWorkerCompleted reads it after
            // DoWork has finished. Any result other than Yes, including None if the dialog never
            // sets it, ends the flow with no update.
            DialogBoxStatus status = DialogBoxStatus.None;

            worker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            worker.DoWork += (s, args) =>
            {
                DialogBoxService service = container.Resolve<DialogBoxService>();
                status = service.Show(box); 
            };

            worker.RunWorkerCompleted += (s, args) =>
                {
                    if (status == DialogBoxStatus.Yes)
                    {
                        BackgroundWorker worker1 = new BackgroundWorker();
                        // CICApproved is set on the second worker and read only in its completion
                        // handler; if it is false, nothing further happens.
                        worker1.DoWork += (s1, args1) => { CICApproved = CICLoginService.Show(); };
                        worker1.RunWorkerCompleted += (s1, args1) =>
                            {
                                if (CICApproved)
                                {
                                    //if User has access, then do update
                                    ShowUpdate(eventAggregator, container);
                                }
                            };
                        worker1.RunWorkerAsync();
                    }
                };
            worker.RunWorkerAsync();

        }

        private static void ShowUpdate(IEventAggregator eventAggregator, IUnityContainer container)
        {
            var dispatcher = System.Windows.Application.Current.Dispatcher;
            // BeginInvoke queues the work and returns without waiting, so the caller is not
            // blocked while the view model is resolved and the event is published on the
            // dispatcher thread.
            dispatcher.BeginInvoke(new Action(() =>
            {
                //Create and Initialize an instance of the popup viewmodel
                var popupViewModel = container.Resolve<ShellModuleUpdatePopupViewModel>();

                //Publish the event to open the popup
                eventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(popupViewModel);
            }), null);
        }

    }
}
