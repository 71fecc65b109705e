/*
 * Looks up saved setting files of a given type through the container's ISettingsFileStore and
 * labels each one with an owner. The signed-in user's ID and group IDs are gathered first, then
 * narrowed or replaced according to the requested load level. They are then packed into a
 * GetSavedSettingsFiles query, and the returned files get an Owner label for display.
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
        public static List<SettingFile> GetFiles(IUnityContainer Container, Type settingType, Type subType, bool local = true, bool global = true, int? defaultID = null, SettingsLoadLevel level = SettingsLoadLevel.Any )
        {
            string uName = "";
            var user = Container.Resolve<IUser>();
            List<int> gs = new List<int>();
            int? uID = null;
            // For an unauthenticated user, uID stays null, uName stays empty and no groups are
            // collected; groups without an ID are skipped even for an authenticated user.
            if (user.IsAuthenticated)
            {
                uID = user.UserId;
                uName = user.UserName;
                foreach (Group g in user.Groups)
                    if (g.GroupId.HasValue)
                        gs.Add(g.GroupId.Value);
            }
            // Any keeps the user and all their groups; Global drops both but keeps the caller's
            // global flag; Group searches only the group in defaultID (no group if it is null)
            // with global off; User searches only defaultID as the user ID, with groups and global
            // off.
            switch(level)
            {
                case SettingsLoadLevel.Any:
                    //no changes here
                    break;
                
                case SettingsLoadLevel.Global:
                    uID = null;
                    gs.Clear();
                    break;

                case SettingsLoadLevel.Group:
                    uID = null;
                    gs.Clear();
                    global = false;
                    if(defaultID.HasValue)
                        gs.Add(defaultID.Value);
                    break;

                case SettingsLoadLevel.User:
                    uID = defaultID;
                    gs.Clear();
                    global = false; //avoid complications
                    break;

            }
            

            GetSavedSettingsFiles args = new GetSavedSettingsFiles();
            args.Groups = gs;
            args.SearchGlobal = global;
            args.SearchLocal = true;
            if (subType != null)
                args.SettingSubType = subType.FullName;
            args.SettingType = settingType.FullName;
            args.UserID = uID;

            ISettingsFileStore filestore = Container.Resolve<ISettingsFileStore>();
            List<SettingFile> files = filestore.GetFiles(args);

            // Owner is set by save level: global files show Everyone, user files the current
            // user's name, and group files the matching group's name plus " Group" when the user
            // belongs to that group; otherwise Owner keeps whatever the store returned.
            foreach (SettingFile file in files)
            {
                if (file.UserLevel == SettingFile.SaveLevel.Global)
                    file.Owner = "Everyone";

                else if (file.UserLevel == SettingFile.SaveLevel.User)
                    file.Owner = uName;

                else if (file.UserLevel == SettingFile.SaveLevel.Group)
                {
                    
                    //try to get a friendly name out of the user's groups
                    if (user != null)
                        if (user.IsAuthenticated)
                            if (file.UserOrGroupID.HasValue)
                                if (user.Groups.Count(k => k.GroupId == file.UserOrGroupID.Value) > 0)
                                    file.Owner = user.Groups.First(k => k.GroupId == file.UserOrGroupID).GroupName + " Group";
                }
            }

            return files;
            
           
        }
    }
}
