/*
 * Opens, activates and closes module views in the shell through Prism regions and the Unity
 * container. Views are searched among the ContentRegion views that implement IView and are
 * compared by runtime type or full type name. Opening and closing go through the
 * IApplicationCommands resolved from the container, matched against the container's registrations.
 * Each method resolves what it needs when called, so the fields only hold the injected services.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services {
    public class OpenModuleService : ICoreScreenModuleService {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private Adapters.Logging.ILogger _logger;

        public OpenModuleService(IEventAggregator eventAggregator, IUnityContainer container, Adapters.Logging.ILogger logger) {
            _EventAggregator = eventAggregator;
            _Container = container;
            _logger = logger;
        }
        /// <summary>
        /// If GetTypes.ReturnType cannot resolve the name it returns null, and the call does
        /// nothing.
        /// </summary>
        public void ActivateModuleByViewTypeName(string ViewFullTypeName) {
            Type viewtype = GetTypes.ReturnType(ViewFullTypeName);
            if (viewtype != null) {
                ActivateModuleByViewType(viewtype);
            }
        }
        /// <summary>
        /// Sets IsSelected to true on the view model of every open content-region view whose
        /// runtime type equals ViewType exactly, so a subclass does not match. A shell view model
        /// type is resolved from the container by name first. Any exception, such as a missing
        /// region, is caught and its message is kept only in a local, so the caller sees no
        /// failure.
        /// </summary>
        public void ActivateModuleByViewType(Type ViewType) {
            string err = "";
            try {
                string viewmodelstarter = "PriraVik.Desktop.Client.ViewModels.ShellViewModel";
                var maintype = GetTypes.ReturnType(viewmodelstarter);
                var mainapp = _Container.Resolve(maintype);
                IRegionManager regionManager = _Container.Resolve<IRegionManager>();
                foreach (object view in regionManager.Regions[RegionNames.ContentRegion].Views) {
                    if (view is IView) {
                        if (view.GetType() == ViewType) {
                            var viewb = (IView)view;
                            var vb = viewb.ViewModel;
                            vb.IsSelected = true;
                        }
                    }
                }
            }
            catch (Exception ec) {
                err = ec.Message;
            }
        }

        public void CloseModuleByViewTypeName(string fullViewTypeName) {
            IApplicationCommands _commands = _Container.Resolve<IApplicationCommands>();
            IEnumerable<IContainerRegistration> i = _Container.Registrations;
            foreach (IContainerRegistration p in i) {
                // When either the registered or the mapped type has the given full name, CloseView
                // is called for both types. The view is therefore closed whether the interface
                // name or the concrete name is passed.
                if (p.RegisteredType.FullName == fullViewTypeName || p.MappedToType.FullName == fullViewTypeName) {
                    _commands.CloseView(p.RegisteredType);
                    _commands.CloseView(p.MappedToType);
                }
            }
        }
        public void CloseAllModules() {
            IApplicationCommands _commands = _Container.Resolve<IApplicationCommands>();
            _commands.CloseAllViews();
        }
        public void OpenModule(string fullViewTypeName) {
            IApplicationCommands _commands = _Container.Resolve<IApplicationCommands>();
            IEnumerable<IContainerRegistration> i = _Container.Registrations;
            foreach (IContainerRegistration p in i) {
                // Only the registered type's name is compared here, and each match makes one
                // OpenView call with the fixed first argument "test".
                if (p.RegisteredType.FullName == fullViewTypeName) {
                    _commands.OpenView("test", p.RegisteredType);
                }
            }
        }
        /// <summary>
        /// Full type names of the IView views now in the content region, in the region's
        /// enumeration order; views that do not implement IView are skipped.
        /// </summary>
        public List<string> OpenModules {
            get {
                List<string> l = new List<string>();
                IRegionManager regionManager = _Container.Resolve<IRegionManager>();
                foreach (object view in regionManager.Regions[PriraVik.Client.Infrastructure.RegionNames.ContentRegion].Views) {
                    if (view is IView) {
                        l.Add(view.GetType().FullName);
                    }
                }
                return l;
            }
        }
        /// <summary>
        /// Uses the same full-name comparison as OpenModules, so it returns true exactly when that
        /// list would contain the name.
        /// </summary>
        public bool ModuleIsOpen(string fullViewTypeName) {
            IRegionManager regionManager = _Container.Resolve<IRegionManager>();
            foreach (object view in regionManager.Regions[RegionNames.ContentRegion].Views) {
                if (view is IView) {
                    if (view.GetType().FullName == fullViewTypeName) return true;
                }
            }
            return false;
        }
    }
}
