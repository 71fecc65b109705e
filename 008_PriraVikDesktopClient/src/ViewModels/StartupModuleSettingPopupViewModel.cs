/*
 * Lets the user pick and order the modules opened at startup, and stores that list in a settings
 * collection. The constructor works out the allowed save levels from the resolved user, subscribes
 * to the menu reply event and then requests the menu items. Each reply passes through LoadMenus
 * into AllModules and then into LoadSettings, which reads the stored list and copies the matching
 * entries into Modules. The add, remove, up and down commands edit Modules in place. The save
 * command writes Modules back as one separator-joined string of view type full names and then
 * closes the popup.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Client.ViewModels
{
	/// <summary>
	/// Offers the view two lists of the same StartModule instances. AllModules holds every distinct
	/// view type from the menu, and Modules holds the chosen ones in startup order, so a Selected
	/// flag set through one list shows in the other.
	/// </summary>
	public class StartupModuleSettingPopupViewModel : PopupViewModelBase, IStartupModuleSettingPopupViewModel
    {
        #region private fields
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private List<StartModule> _AllModules;
        private ObservableCollection<StartModule> _Modules;

        private RelayCommand _AddCommand;
        private RelayCommand _RemoveCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _DownCommand;
        private StartModule _SelectedItem;
        private RelayCommand _UpCommand;
        #endregion

        #region constructor
        /// <summary>
        /// Levels the settings may be written to, filled once in the constructor.
        /// </summary>
        public List<SettingFileType> SaveLevels { get { return _SaveLevels; } set { _SaveLevels = value; } }
        public StartupModuleSettingPopupViewModel(IStartupModuleSettingPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Startup Modules", "Shell", "DefaultStartupModule", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Modules = new ObservableCollection<StartModule>();
            AllModules = new List<StartModule>();
            SaveLevels = new List<SettingFileType>();

            // you can always save to this level
            SaveLevels.Add(SettingFileType.xGlobal);

            // xUser is offered only to an authenticated user with a UserId of 0 or more. xGroup
            // also needs that user's parent group to have a GroupId of 0 or more. A null or
            // unauthenticated user leaves xGlobal as the only level.
            var user = _Container.Resolve<IUser>();
            if (user != null)
            {
                if (user.IsAuthenticated == true)
                {
                    if (user.UserId.HasValue && user.UserId.Value > -1) SaveLevels.Add(SettingFileType.xUser);
                    if (user.ParentGroup != null && user.ParentGroup.GroupId.HasValue && user.ParentGroup.GroupId.Value > -1)
                        SaveLevels.Add(SettingFileType.xGroup);
                }
            }

            // The subscription comes before the request, so a reply delivered during Publish still
            // reaches LoadMenus. Every later ReturnMenuItemsEvent runs LoadMenus again, and that
            // re-applies the stored selection.
            _EventAggregator.GetEvent<ReturnMenuItemsEvent>().Subscribe(LoadMenus);
            _EventAggregator.GetEvent<RequestMenuItemsEvent>().Publish("");
        }
        /// <summary>
        /// Drops the constructor's subscription so that menu replies stop reaching this instance,
        /// then empties and releases SaveLevels and Modules.
        /// </summary>
        public void Dispose()
        {
            _EventAggregator.GetEvent<ReturnMenuItemsEvent>().Unsubscribe(LoadMenus);

            if (SaveLevels != null) SaveLevels.Clear();
            if (Modules != null) Modules.Clear();

            SaveLevels = null;
            Modules = null;
        }
        #endregion

        #region public fields
        SettingFileType _settingFileType = SettingFileType.xGlobal;
        /// <summary>
        /// _level and _id hold the level and identity worked out on each load and save; the Load
        /// and Save calls themselves take the local implType and id computed after them.
        /// </summary>
        SettingsImplementationLevel _level = SettingsImplementationLevel.NotImplemented;
        List<SettingFileType> _SaveLevels = new List<SettingFileType>();

        String _id = "";
        /// <summary>
        /// Reads the stored startup list for the current settings level and marks each listed
        /// module as chosen. It reads nothing when no collection is registered under Start Modules.
        /// AllModules must already be filled, because entries are matched against it.
        /// </summary>
        private void LoadSettings()
        {
            var ctx = _Container.Resolve<ISettingsContext>();
            var configInfo = _Container.Resolve<ISettingsCollection>("Start Modules");
            SettingFileType dir = SettingFileType.xUser;

            if (ctx == null)
            {
                _level = SettingsImplementationLevel.Machine;
                _id = "JUNK";
            }
            else
            {
                _level = ctx.ImplementationLevel;
                if (ctx.ImplementationLevel == SettingsImplementationLevel.Machine) _id = ctx.MachineName;
                else if (ctx.ImplementationLevel == SettingsImplementationLevel.User) _id = ctx.UserName;
            }

            // alternate method for determining setting level and ID
            var implType = SettingsImplementationLevel.NotImplemented;
            // With no settings context, the machine level is used and the identity comes from
            // Environment.MachineName. With a context, its level decides whether the machine name
            // or the user name is the identity; any other level leaves id empty.
            var id = "";
            if (ctx == null)
            {
                implType = SettingsImplementationLevel.Machine;
                id = Environment.MachineName;
            }
            else
            {
                implType = ctx.ImplementationLevel;
                if (ctx.ImplementationLevel == SettingsImplementationLevel.Machine) id = ctx.MachineName;
                else if (ctx.ImplementationLevel == SettingsImplementationLevel.User) id = ctx.UserName;
            }
            if (configInfo != null)
            {
                configInfo.Load(implType, id);

                // If the key is absent, data stays empty and gives no entries. If the stored value
                // is null, the parsing block is skipped. If the key occurs twice, the last value
                // wins.
                string data = "";
                foreach (var s in configInfo.Values)
                {
                    switch (s.Key)
                    {
                        case "DftModule-6b5244396030":
                            data = s.Value;
                            break;
                    }
                }
                if (data != null)
                {
                    if (Modules != null)
                    {
                        // Each view type full name is stored followed by the separator, so
                        // RemoveEmptyEntries drops the empty trailing piece: A.X~^~B.Y~^~ yields
                        // A.X and B.Y, in the order Modules gets.
                        var entries = data.Split(new string[] { "~^~" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var e_ in entries)
                        {
                            // Names with no match in AllModules are skipped. The Contains check
                            // stops a name listed twice, or a reload after another menu reply,
                            // from adding the same module again.
                            if (AllModules.Where(k => k.ViewType.FullName == e_).Count() > 0)
                            {
                                var module = AllModules.Where(k => k.ViewType.FullName == e_).First();
                                module.Selected = true;
                                if (Modules.Contains(module) == false)
                                    Modules.Add(module);
                            }
                        }
                    }
                }
            }
        }
        public List<StartModule> AllModules { get { return _AllModules; } set { _AllModules = value; base.OnPropertyChanged("AllModules"); } }
        public ObservableCollection<StartModule> Modules { get { return _Modules; } set { _Modules = value; base.OnPropertyChanged("Modules"); } }

        /// <summary>
        /// Adds one StartModule per non-null ViewType not yet in AllModules, so repeated replies
        /// only append new types. Line breaks in menu names become spaces and the name is trimmed.
        /// A null list returns without reloading settings.
        /// </summary>
        private void LoadMenus(List<MenuItemViewModel> m)
        {
            if (m == null) return;

            if (_AllModules == null) _AllModules = new List<StartModule>();
            foreach (var mod in m)
            {
                if (mod.ViewType != null && _AllModules.Where(k => k.ViewType == mod.ViewType).Count() < 1)
                {
                    _AllModules.Add(new StartModule()
                    {
                        Name = mod.Name.
                                   Replace(Environment.NewLine, " ").
                                   Replace("\n", " ").Trim(),
                        ViewType = mod.ViewType
                    });
                }
            }

            LoadSettings();
        }

        /// <summary>
        /// Appends the StartModule passed as the parameter to Modules and marks it Selected. A
        /// parameter of another type, or a module already in the list, is ignored.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param != null && param is StartModule)
                            {
                                var m = (StartModule)param;

                                if (Modules.Contains(m) == false)
                                {
                                    m.Selected = true;
                                    Modules.Add(m);
                                }
                            }
                        },
                        (param) => { return true; });
                }
                return _AddCommand;
            }
        }
        /// <summary>
        /// Removes the given module from Modules and clears Selected. The module stays in
        /// AllModules, so it can be added again.
        /// </summary>
        public ICommand RemoveCommand
        {
            get
            {
                if (_RemoveCommand == null)
                {
                    _RemoveCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param != null && param is StartModule)
                            {
                                var m = (StartModule)param;

                                if (Modules.Contains(m))
                                {
                                    m.Selected = false;
                                    Modules.Remove(m);
                                }
                            }
                        },
                        (param) => { return true; });
                }
                return _RemoveCommand;
            }
        }
        /// <summary>
        /// Saves first and closes the popup only after the write returns.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        (param) =>
                        {
                            Save();
                            WindowState = PopupWindowState.Closed;
                        },
                        (param) => { return true; });
                }
                return _SaveCommand;
            }
        }
        /// <summary>
        /// Moves SelectedItem one place later in Modules by removing it and inserting it again.
        /// </summary>
        public ICommand DownCommand
        {
            get
            {
                if (_DownCommand == null)
                {
                    _DownCommand = new RelayCommand(
                        (param) =>
                        {
                            if (SelectedItem != null)
                            {
                                int index = Modules.IndexOf(SelectedItem);
                                if (index > -1 && index < Modules.Count)
                                {
                                    var p = Modules[index];
                                    Modules.RemoveAt(index);
                                    // For the last item the insert is past the end. With three
                                    // items, index 2 is removed, Insert at 3 throws, and the catch
                                    // puts the item back at 2, so the order does not change.
                                    try
                                    {
                                        Modules.Insert(index + 1, p);
                                    }
                                    catch (Exception)
                                    {
                                        Modules.Insert(index, p);
                                    }

                                    // Setting SelectedItem again raises its notification, so a
                                    // bound list can reselect the item after it was removed and
                                    // reinserted.
                                    SelectedItem = p;
                                }
                            }
                        },
                        (param) => { return true; });
                }
                return _DownCommand;
            }
        }
        public StartModule SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                base.OnPropertyChanged("SelectedItem");
            }
        }
        /// <summary>
        /// Moves SelectedItem one place earlier; the index &gt; 0 check leaves the first item where
        /// it is.
        /// </summary>
        public ICommand UpCommand
        {
            get
            {
                if (_UpCommand == null)
                {
                    _UpCommand = new RelayCommand(
                        (param) =>
                        {
                            if (SelectedItem != null)
                            {
                                int index = Modules.IndexOf(SelectedItem);
                                if (index > 0)
                                {
                                    var p = Modules[index];
                                    Modules.RemoveAt(index);
                                    // Since index is at least 1, index - 1 lies inside the
                                    // shortened list; if the insert fails, the catch restores the
                                    // old position.
                                    try
                                    {
                                        Modules.Insert(index - 1, p);
                                    }
                                    catch (Exception)
                                    {
                                        Modules.Insert(index, p);
                                    }

                                    SelectedItem = p;
                                }
                            }
                        },
                        (param) => { return true; });
                }
                return _UpCommand;
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Writes Modules in the form LoadSettings parses: each ViewType.FullName followed by the
        /// separator. Modules A.X and B.Y give A.X~^~B.Y~^~, and an empty list gives an empty
        /// string. Level and identity are worked out as in LoadSettings.
        /// </summary>
        private void Save()
        {
            var ctx = _Container.Resolve<ISettingsContext>();
            var configInfo = _Container.Resolve<ISettingsCollection>("Start Modules");

            var sep = "~^~";
            var result = "";
            if (Modules != null)
            {
                foreach (var m in Modules)
                {
                    result += m.ViewType.FullName + sep;
                }
            }

            // code to save back to level
            if (ctx == null)
            {
                _level = SettingsImplementationLevel.Machine;
                _id = "JUNK";
            }
            else
            {
                _level = ctx.ImplementationLevel;
                if (ctx.ImplementationLevel == SettingsImplementationLevel.Machine) _id = ctx.MachineName;
                else if (ctx.ImplementationLevel == SettingsImplementationLevel.User) _id = ctx.UserName;
            }

            // alternate method for determining setting level and ID
            var implType = SettingsImplementationLevel.NotImplemented;
            var id = "";
            if (ctx == null)
            {
                implType = SettingsImplementationLevel.Machine;
                id = Environment.MachineName;
            }
            else
            {
                implType = ctx.ImplementationLevel;
                if (ctx.ImplementationLevel == SettingsImplementationLevel.Machine) id = ctx.MachineName;
                else if (ctx.ImplementationLevel == SettingsImplementationLevel.User) id = ctx.UserName;
            }
            if (configInfo != null)
            {
                // Loading first refreshes the values, so only the startup key changes before the
                // whole collection is written back. If that key is not among the loaded values,
                // nothing is changed before Save.
                configInfo.Load(implType, id);

                foreach (var s in configInfo.Values)
                {
                    switch (s.Key)
                    {
                        case "DftModule-6b5244396030":
                            s.Value = result;
                            break;
                    }
                }

                configInfo.Save(implType, id);
            }
        }
        #endregion
    }

    

    #region StartModule Class
    /// <summary>
    /// Item shared by AllModules and Modules. Only Selected raises change notification; Name and
    /// ViewType are set when LoadMenus creates the item.
    /// </summary>
    public class StartModule : BaseNotificationModel
    {
        bool _Selected = false;
        public string Name { get; set; }
        public Type ViewType { get; set; }
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public StartModule()
        {
            Name = "";
            ViewType = null;
            Selected = false;
        }
    } 
    #endregion
}
