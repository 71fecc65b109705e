// The ILoadUserProfile implementation, which 021, 042, 060, 080, 113
// and 149 resolve to read a user profile.
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The profile items every registered module defines (IModuleProfileItems), as copies, so
    /// callers may change them; LoadedProfile puts the values stored under a profile over them.
    /// </summary>
    public class LoadUserProfile : ILoadUserProfile
    {
        private readonly IUnityContainer _container;

        public LoadUserProfile(IUnityContainer container)
        {
            _container = container;
        }

        public List<ProfileItem> CleanProfile
        {
            get
            {
                var items = new List<ProfileItem>();
                foreach (IModuleProfileItems module in _container.ResolveAll<IModuleProfileItems>())
                {
                    if (module.ProfileItems == null) continue;
                    items.AddRange(module.ProfileItems.Select(Copy));
                }
                return items;
            }
        }

        /// <summary>
        /// A stored item takes the place of the default with its Key; stored items no module
        /// defines are kept as they are.
        /// </summary>
        public List<ProfileItem> LoadedProfile(int id)
        {
            List<ProfileItem> items = CleanProfile;
            List<ProfileItem> stored = _container.Resolve<IProfileItemProvider>().GetProfile(id) ?? new List<ProfileItem>();
            foreach (ProfileItem s in stored)
            {
                int i = items.FindIndex(k => k.Key == s.Key);
                if (i < 0)
                {
                    items.Add(s);
                    continue;
                }
                ProfileItem item = items[i];
                item.DatabaseID = s.DatabaseID;
                item.ProfileID = s.ProfileID;
                item.Value = s.Value;
                item.Behaviour = s.Behaviour;
            }
            return items;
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
    }
}
