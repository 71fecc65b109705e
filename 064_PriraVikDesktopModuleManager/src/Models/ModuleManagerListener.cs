/*
 * Turns update-dialog requests into popup openings: the constructor subscribes to the request
 * event, and each notification resolves the update popup view model from the container and
 * publishes it as an open-popup event.
 */
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public class ModuleManagerListener : IModuleManagerListener
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;

        public ModuleManagerListener(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _EventAggregator.GetEvent<RequestApplicationUpdateDialog>().Subscribe(LoadUpdate);            
        }

        /// <summary>
        /// The string payload is ignored.
        /// </summary>
        private void LoadUpdate(string s)
        {
            var viewModel = _Container.Resolve<ViewModels.ShellModuleUpdatePopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
        }
    }
}
