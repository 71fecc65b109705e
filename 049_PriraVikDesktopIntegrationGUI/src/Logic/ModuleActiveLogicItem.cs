/*
 * A logic item that is true when a chosen view model is the selected one in the main content
 * region. Its settings, an ActiveModuleLogicSettingItem, hold the full type name to match. Each
 * evaluation resolves the region manager from the container, walks the views of the content
 * region, and compares each IView's view model type name and IsSelected flag. Null settings,
 * settings of another exact type, views that are not IView, and any exception during the walk all
 * give false; an exception is also logged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Unity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Integration.Business;
using PriraVik.BusinessObjects;

using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.DataHelper.TranslationMethods;
using PriraVik.DataHelper.Table;

using Point = System.Windows.Point;


namespace PriraVik.Desktop.Integration.GUI.Logic
{
    public class ModuleActiveLogicItem : ILogicItem
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        private ISavedScriptsAndTranslationService _scripts = null;

        public ModuleActiveLogicItem(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
        }

        #region ILogicProcessor Members

        public Type ControlForEditing
        {
            get 
            {
                return typeof(ModuleActiveLogicSettingsPopupViewModel);
            }
        }

        public string Description
        {
            get 
            {
                return "Active Module"; 
            }
        }

        public Type SettingType
        {
            get { return typeof(ActiveModuleLogicSettingItem); }
        }

        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null)
            {
                return false;
            }
            // Exact type equality, so a subclass of ActiveModuleLogicSettingItem is not evaluated
            // and yields false.
            if (persistedSettings.GetType() == SettingType)
            {
                try
                {
                    ActiveModuleLogicSettingItem s = (ActiveModuleLogicSettingItem)persistedSettings;

                    // Resolved on every call rather than in the constructor, so the region manager
                    // only has to be registered by the time logic runs. Any exception while
                    // looking up the region or its views is caught below and turns into false.
                    IRegionManager manager = _Container.Resolve<IRegionManager>();
                    foreach (var view in manager.Regions[RegionNames.ContentRegion].Views)
                    {
                        if (view is IView)
                        {
                            // FullName includes the namespace, so ViewModelTypeName must hold the
                            // full form, such as Namespace.ClassName; the comparison is exact and
                            // case-sensitive.
                            string vName = ((IView)view).ViewModel.GetType().FullName;
                            bool isSelected = ((IView)view).ViewModel.IsSelected;


                            // Both conditions must hold: a matching view that is not selected does
                            // not count. The first selected match returns true without looking at
                            // the remaining views.
                            if (vName == s.ViewModelTypeName && isSelected == true)
                            {
                                return true;
                            }

                        }
                    }
                    return false;
                }
                catch (Exception e)
                {
                    _Logger.Log("Action error" + e.Message, ModuleName.Name, Priority.High, 43, TraceEventType.Error);
                }
            }

            return false;
        }

        public Type EditingType
        {
            get { return typeof(string); }
        }

        #endregion
    }
}
