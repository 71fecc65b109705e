/*
 * Loads the rating profiles available to the current user and chooses the one to select.
 * LoadProfiles runs on a background task and gathers the user's ID and groups before fetching
 * active profiles. When IsClearButtonPressed is set, it takes the default profile from the
 * per-user provider. Otherwise it reads the default profile from the settings and also derives
 * ShellProductCode. Profiles are sorted by name into a new RatingProfiles collection, from which
 * SelectedRatingProfile is chosen. Exceptions are caught and their message is stored in Error.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public class LoadProfilesAsyncOperation : ILoadProfilesAsyncOperation
    {
        private IUnityContainer container;
        readonly IUser user;
        private bool isClearBtnPressed;

        private Profile selectedRatingProfile;
        private string shellProductCode; 

        private ObservableCollection<Profile> ratingProfiles;
        public LoadProfilesAsyncOperation(IUnityContainer container)
        {
            this.container = container;
            user = container.Resolve<IUser>();
        }

        public bool IsClearButtonPressed
        {
            get { return isClearBtnPressed; }
            set { isClearBtnPressed = value; }
        }

        public Profile SelectedRatingProfile
        {
            get { return selectedRatingProfile; }
            set { selectedRatingProfile = value; }
        }

        public string ShellProductCode
        {
            get { return shellProductCode; }
            set { shellProductCode = value; }
        }

        public ObservableCollection<Profile> RatingProfiles
        {
            get { return ratingProfiles; }
            set{ ratingProfiles = value;}
        }
        /// <summary>
        /// Holds the message of an exception caught during LoadProfiles; a new load does not reset
        /// it.
        /// </summary>
        public string Error { get; set; }
        public async Task LoadProfiles()
        {
            await Task.Factory.StartNew(() =>
            {
                #region Populate Profiles
                bool _activeOnly = true;
                int? userId = null;
                List<int> groups = new List<int>();
                // For an unauthenticated user, userId stays null and groups stays empty; group IDs
                // that are null are skipped.
                if (user.IsAuthenticated)
                {
                    userId = user.UserId;
                    foreach (Group group in user.Groups)
                    {
                        if (group.GroupId != null)
                        {
                            groups.Add((int)group.GroupId);
                        }
                    }
                }

                DefaultProfile defaultProfile = new DefaultProfile();
                try
                {
                    List<Profile> profileList = new List<Profile>();

                    IProfileProvider profileProvider = container.Resolve<IProfileProvider>();

                    profileList = profileProvider.Get(userId, groups, _activeOnly);

                    // An empty result is replaced by a single placeholder named None with a null
                    // DatabaseID, so the list has at least one entry to select from here on.
                    if (profileList.Count == 0)
                    {
                        profileList.Add(new Profile() { DatabaseID = null, Name = "None" });
                    }

                    IDefaultUserProfileProvider _defaultProfileProvider = container.Resolve<IDefaultUserProfileProvider>();

                    // When the clear button was pressed, the default profile comes from the
                    // per-user provider, keyed by user name, and ShellProductCode keeps its
                    // previous value.
                    if (IsClearButtonPressed == true)
                        defaultProfile = _defaultProfileProvider.Get(user.UserName);
                    else
                    { // Default User Profile
                        // Otherwise the profile ID comes from the default-profile setting, and the
                        // shell product code is recomputed below.
                        defaultProfile.ProfileID = container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName;

                        if (defaultProfile.ProfileID != null)
                        {
                            if (defaultProfile.ProfileID > 0)
                            {
                            IProfileItemProvider profileItemProvider = container.Resolve<IProfileItemProvider>();

                            var _profileitem = profileItemProvider.GetProfile((int)defaultProfile.ProfileID);
                            }
                        }

                        // Get PTM ProductCode
                        IProductCodeProvider _objProductCode = container.Resolve<IProductCodeProvider>();
                        List<ProductCodes> _listofProductCodes = _objProductCode.Get();

                        string _strShellProductCode = string.Empty;

                        // Each matching product code overwrites the previous one, so the last
                        // match wins; hyphens are removed and a prefix added, so a code "AB-12"
                        // becomes "Toolbox_AB12". With no match, ShellProductCode becomes an empty
                        // string.
                        foreach (ProductCodes _shellPCode in _listofProductCodes.Where(kvp => kvp.ModuleName.Contains("Core Features") || kvp.ModuleName.Contains("Desktop Shell")))
                        {
                            _strShellProductCode = _shellPCode.ProductCode.Replace("-", "");
                            _strShellProductCode = "Toolbox_" + _strShellProductCode;
                        }

                        ShellProductCode = _strShellProductCode;
                    } 
                    // A new collection replaces the old one instead of clearing it, so anyone
                    // holding the previous instance still sees the old items.
                    RatingProfiles = new ObservableCollection<Profile>();
                    foreach (Profile profile in profileList.OrderBy(k => k.Name).ToList())
                    {
                        RatingProfiles.Add(profile);
                    }
                    // The profile whose DatabaseID equals the default ProfileID is selected if
                    // present; otherwise the first profile by name is. Example: with B (ID 2) and
                    // A (ID 5) and default ID 2, B is selected; with default ID 9, A is selected.
                    // A null default profile or ProfileID also selects the first.
                    if (defaultProfile != null)
                    {
                        if (defaultProfile.ProfileID != null)
                        {
                            if (RatingProfiles.Count(k => k.DatabaseID == defaultProfile.ProfileID) > 0)
                            {
                                SelectedRatingProfile = RatingProfiles.First(k => k.DatabaseID == defaultProfile.ProfileID);
                            }
                            else if (RatingProfiles.Count > 0)
                            {
                                SelectedRatingProfile = RatingProfiles[0];
                            }
                        }
                        else
                        {
                            if (RatingProfiles.Count > 0)
                            {
                                SelectedRatingProfile = RatingProfiles[0];
                            }
                        }
                    }
                    else
                    {
                        if (RatingProfiles.Count > 0)
                        {
                            SelectedRatingProfile = RatingProfiles[0];
                        }
                    }
                }
                catch (Exception exp)
                {
                    Error = exp.Message.ToString();
                }
                #endregion
            }
           );
        }
    }
}
