/*
 * Loads, on a thread-pool task, the profiles available to the current user and picks one to
 * preselect. The user resolved at construction supplies the user id and group ids when
 * authenticated; otherwise the id stays null and the group list stays empty. The profiles are
 * sorted by name into a new collection, and a placeholder "None" entry is added when the provider
 * returns none. The preselected entry is the one whose DatabaseID equals the configured default
 * id, otherwise the first entry. A failure in the provider work is not rethrown; its message goes
 * into Error, which callers should check after awaiting UpdateProfileList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Security;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Interface
{
    /// <summary>
    /// This class handles the initialization of data related to Profiles.
    /// </summary>
    public class LoadProfilesAsyncOperation : ILoadProfilesAsyncOperation
    {
        #region Local variables
        /// <summary>
        /// Providers and settings are resolved from the container on each UpdateProfileList call
        /// rather than at construction.
        /// </summary>
        private IUnityContainer container;
        private readonly IUser user;
        private ObservableCollection<Profile> profiles;
        private Profile selectedDefaultProfile;
        #endregion

        /// <summary>
        /// Constructor 
        /// </summary>
        public LoadProfilesAsyncOperation(IUnityContainer container)
        {
            this.container = container;
            // The user is resolved once here, but its authentication state and groups are read
            // only when UpdateProfileList runs.
            user = container.Resolve<IUser>();
        }

        /// <summary>
        /// Profiles of a given user.
        /// </summary>
        public ObservableCollection<Profile> Profiles
        {
            get { return profiles; }
            set { profiles = value; }
        }

        /// <summary>
        /// Default Profile of a given user.
        /// </summary>
        public Profile SelectedDefaultProfile
        {
            get { return selectedDefaultProfile; }
            set { selectedDefaultProfile = value; }
        }

        /// <summary>
        /// Error thrown in DB while doing some operations.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Initializes the Profiles foe the particlar user.
        /// </summary>
        public async Task UpdateProfileList()
        {
            // The body runs synchronously inside the task, so Profiles and SelectedDefaultProfile
            // are set by the time the returned task completes.
            await Task.Factory.StartNew(() =>
            {
                var includeDefault = true;
                int? userId = null;
                

            List<int> groupIds = new List<int>();
			if (user.IsAuthenticated)
			{ 
                userId = user.UserId;
            foreach (var group in user.Groups)
                {
                    // Groups without a GroupId are skipped.
                    if (group.GroupId != null) groupIds.Add((int)group.GroupId);
                }
            }

                DefaultProfile defaultProfile = new DefaultProfile();
                try
                {
                    IProfileProvider profileProvider = container.Resolve<IProfileProvider>();
                    var userProfiles = profileProvider.Get(userId, groupIds, includeDefault);

                    // This ensures at least one entry, so the selection below has something to
                    // pick. The placeholder has a null DatabaseID.
                    if (userProfiles.Count == 0)
                        userProfiles.Add(new Profile {DatabaseID = null, Name = "None"});

                    IDefaultUserProfileProvider idupProvider = container.Resolve<IDefaultUserProfileProvider>();
                    
                    // A positive default id is passed to the profile item provider. A null or
                    // non-positive id skips that step.
                    defaultProfile.ProfileID = container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName;

                    if (defaultProfile.ProfileID != null && defaultProfile.ProfileID > 0)
                    {
                        IProfileItemProvider profileItemProvider = container.Resolve<IProfileItemProvider>();
                        profileItemProvider.GetProfile((int)defaultProfile.ProfileID);
                    }

                    // A new collection replaces the previous one instead of clearing it, so
                    // handlers subscribed to the old collection's change events do not see the new
                    // entries.
                    this.Profiles = new ObservableCollection<Profile>();
                    foreach (Profile p in userProfiles.OrderBy(k => k.Name))
                    {
                        this.Profiles.Add(p);
                    }

                    if (defaultProfile != null && defaultProfile.ProfileID != null)
                    {
                        // With profiles sorted as Alpha(3), Beta(7) and a default id of 7, Beta is
                        // selected. With an id of 9, which matches nothing, Alpha is selected as
                        // the first by name.
                        if (this.Profiles.Count(k => k.DatabaseID == defaultProfile.ProfileID) > 0)
                        {
                            SelectedDefaultProfile = this.Profiles.First(k => k.DatabaseID == defaultProfile.ProfileID);
                        }
                        else
                        {
                            if (this.Profiles.Count > 0)
                            {
                                SelectedDefaultProfile = this.Profiles[0];
                            }
                        }
                    }
                    else
                    {
                        if (this.Profiles.Count > 0)
                        {
                            SelectedDefaultProfile = this.Profiles[0];
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the message is kept, and the task completes without an exception.
                    // Profiles and SelectedDefaultProfile may still hold values from before the
                    // failure or only partially updated ones.
                    Error = ex.Message.ToString();
                }
            });
        }       
    }
}
