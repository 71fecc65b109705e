/*
 * Builds a query for saved settings files of one setting type from the current user and the
 * requested load level, passes it to the container's ISettingsFileStore, and labels each returned
 * file with an owner. The level narrows or replaces the user ID, group IDs and global flag taken
 * from the user.
 */
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.Client.Models
{
    public static class GetSettingsFile
    {        
        public static List<SettingFile> GetFiles(IUnityContainer Container, Type settingType, Type subType,
            bool local = true, bool global = true,  int? defaultID = null,
            SettingsLoadLevel level = SettingsLoadLevel.Any) {

            string UserName = "";
            IUser User = Container.Resolve<IUser>();
            var group = new List<int>();
            int? userid = null;
 
            // An unauthenticated user leaves userid null, the group list empty and UserName empty,
            // which later gives LocalComputer files a blank owner.
            if (User.IsAuthenticated) {
                userid = User.UserId;
                UserName = User.UserName;
                foreach (var G in User.Groups)
                {
                    if (G.GroupId != null) group.Add(G.GroupId.Value);
                }
            }

            //STEP ONE:  FIlter out the files that should be loaded.
            switch (level) {
                case SettingsLoadLevel.Global:
                    userid = null;
                    group.Clear();
                    break;

                // Group level searches only the group given by defaultID. With defaultID 7, the
                // query has no user, groups [7] and no global files; with no defaultID, the group
                // list stays empty.
                case SettingsLoadLevel.Group:
                    userid = null;
                    group.Clear();
                    global = false;
                    if (defaultID != null) group.Add(defaultID.Value);
                    break;

                // User level takes defaultID as the user ID, even when it is null, and drops
                // groups and global files.
                case SettingsLoadLevel.User:
                    userid = defaultID;             
                    group.Clear();
                    global = false;
                    break;

                // Any keeps the authenticated user's ID and groups and the caller's global flag.
                case SettingsLoadLevel.Any:
                    break;                
            }

            // SearchLocal follows the local argument.
            GetSavedSettingsFiles ReadFiles = new GetSavedSettingsFiles() {
                Groups = group,
                SearchGlobal = global,
                SearchLocal = local,
                SettingSubType = subType != null ? subType.FullName : null,
                SettingType = settingType.FullName,
                UserID = userid
                };

            var FileServices = Container.Resolve<ISettingsFileStore>();
            List<SettingFile> LoadedFiles;
            LoadedFiles = FileServices.GetFiles(ReadFiles);


            //Decorate the file with owner details.
            foreach (var Item in LoadedFiles) {
                if (Item.UserLevel == SettingFile.SaveLevel.Global) Item.Owner = "Everyone";
                if (Item.UserLevel == SettingFile.SaveLevel.LocalComputer) Item.Owner = UserName;
                // A LocalUser file gets an owner only when its ID matches one of the user's
                // groups; for example, a group named Sales gives "Sales Group". Otherwise Owner
                // keeps whatever the store set.
                if (Item.UserLevel == SettingFile.SaveLevel.LocalUser)               {

                    if (User != null && User.IsAuthenticated) {
                        if (Item.UserOrGroupID.HasValue && User.Groups.Count(k => k.GroupId == Item.UserOrGroupID.Value) > 0) {
                            Item.Owner = User.Groups.First(k => k.GroupId == Item.UserOrGroupID).GroupName + " Group";

                        }
                    }
                }
            }

            return LoadedFiles;
        }
    }
}
