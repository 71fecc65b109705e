// The settings tab of one module in the profile settings popup; ProfileSettingsPopupViewModel
// builds one for each module that has profile items.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Unity;

namespace PriraVik.Desktop.UserProfiles.GUI.Models
{
    /// <summary>
    /// One module's profile items, split into sub-collections by SubGroup. The items shown are
    /// copies of the module's defaults, so editing them leaves the module's list untouched.
    /// </summary>
    public class SettingsGroup : INotifyPropertyChanged
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _ModuleName;
        private IModuleProfileItems _ProfileItems;
        private ObservableCollection<SettingsModel> _SubCollections;

        public event PropertyChangedEventHandler PropertyChanged;

        public SettingsGroup(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string ModuleName
        {
            get { return _ModuleName; }
            set { _ModuleName = value; OnPropertyChanged("ModuleName"); }
        }

        /// <summary>
        /// Setting the module's items builds the sub-collections from its defaults.
        /// </summary>
        public IModuleProfileItems ProfileItems
        {
            get { return _ProfileItems; }
            set { _ProfileItems = value; OnPropertyChanged("ProfileItems"); Clear(); }
        }

        public ObservableCollection<SettingsModel> SubCollections
        {
            get { return _SubCollections; }
            set { _SubCollections = value; OnPropertyChanged("SubCollections"); }
        }

        /// <summary>
        /// Puts every setting back to the module's default.
        /// </summary>
        public void Clear()
        {
            SetValues(new List<ProfileItem>());
        }

        /// <summary>
        /// Shows the saved values: each default whose Key has a saved item takes that item's
        /// value, behaviour and IDs; the others keep their defaults.
        /// </summary>
        public void SetValues(List<ProfileItem> saved)
        {
            var collections = new ObservableCollection<SettingsModel>();
            if (_ProfileItems != null && _ProfileItems.ProfileItems != null)
            {
                foreach (var subGroup in _ProfileItems.ProfileItems.GroupBy(k => k.SubGroup ?? ""))
                {
                    var model = new SettingsModel { ModuleName = subGroup.Key, Settings = new ObservableCollection<ProfileItem>() };
                    foreach (ProfileItem item in subGroup)
                    {
                        ProfileItem copy = Copy(item);
                        ProfileItem stored = saved.FirstOrDefault(k => k.Key == item.Key);
                        if (stored != null)
                        {
                            copy.Value = stored.Value;
                            copy.Behaviour = stored.Behaviour;
                            copy.DatabaseID = stored.DatabaseID;
                            copy.ProfileID = stored.ProfileID;
                        }
                        model.Settings.Add(copy);
                    }
                    collections.Add(model);
                }
            }
            SubCollections = collections;
        }

        private static ProfileItem Copy(ProfileItem item)
        {
            return new ProfileItem
            {
                Key = item.Key,
                Name = item.Name,
                Value = item.Value,
                SubGroup = item.SubGroup,
                Behaviour = item.Behaviour,
                AllowedBehaviours = item.AllowedBehaviours,
                AllowedValues = item.AllowedValues,
                Type = item.Type,
                ResolveEnumValues = item.ResolveEnumValues
            };
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The settings of one sub-group of a module; ModuleName is the sub-group's name.
    /// </summary>
    public class SettingsModel
    {
        public string ModuleName { get; set; }
        public ObservableCollection<ProfileItem> Settings { get; set; }
    }
}
