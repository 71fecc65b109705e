/*
 * Stores settings objects as XML strings produced by SerializerString, either as files in
 * Paths.SettingsPath or as rows handled by an ISettingFileProvider that each method resolves from
 * the container. Save picks the store from the setting's access level, while Get and Delete follow
 * the SettingFile.PhysicalFile flag. GetFiles merges database entries with matching local files.
 * Local files are named subtype__name__type.XML by FormatName, and GetFiles parses names back by
 * the same pattern, so the two must change together. Throughout, a DatabaseID of zero or more
 * marks an existing database row.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Authentication;

using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Services;


namespace PriraVik.Client.Infrastructure.Services
{
    public class SettingsFileDatabaseStore : ISettingsFileStore
    {
        /// <summary>
        /// Unity Container used for resolving service references.
        /// </summary>
        public IUnityContainer Container { get; set; }
        public IEventAggregator EventAggregator { get; set; }

        public SettingsFileDatabaseStore(IUnityContainer container, IEventAggregator eventAggregator)
        {
            this.Container = container;
            this.EventAggregator = eventAggregator;
        }


       


        public void Save(SaveFileSettings settings)
        {
            // Serialization runs before the switch, so a failure here throws before any file or
            // row is touched.
            string XmlString = SerializerString.Save(settings.ItemToSave, settings.ExtraTypes);
            bool saveToDatabase = true;

            int? userID = null;
            int? groupID = null;

            switch (settings.FileTypeAccessLevel)
            {
                // Local settings go only to a file in Paths.SettingsPath; saveToDatabase is
                // cleared below, so nothing reaches the database for this level.
                case SettingFileType.Local:
                    //local files are still stored in XML however they are also 
                    //considered as an offline cache for settings files and they are located in a specific 
                    // directory and the name is prefixed with the settings name.  We need to save properly scoped
                    // settings to the db as well as local copies for local caching when the applications starts up.

                    string fileName = FormatName(settings.SettingType, settings.SettingSubType, settings.Name);

                    if (Directory.Exists(Paths.SettingsPath))
                    {
                        string physicalFile = Paths.SettingsPath + @"\" + fileName;

                        // Deleting first makes a save with the same type, subtype and name fully
                        // replace the earlier file.
                        if (File.Exists(physicalFile))
                            File.Delete(physicalFile);

                        File.WriteAllText(physicalFile, XmlString);

                        //issue: get a security error when trying to read from the created file.  This ensures that we can
                        //read and write.
                        FileIOSecurity.AdjustReadWriteFile(physicalFile);
                        

                    }
                    else
                    {
                        // A missing settings directory is an error; this method never creates it.
                        throw new Exception("Settings store `" + Paths.SettingsPath + "` does not exist.");
                    }

                    saveToDatabase = false;
                    
                    break;
                // Scope is carried by which ID is set: Global leaves both IDs null, Group sets
                // only GroupID, and User sets only UserID.
                case SettingFileType.Global:
                  //default values are null
                    break;
                case SettingFileType.Group:
                    groupID = settings.UserOrGroupID;
                    break;
                case SettingFileType.User:
                    userID = settings.UserOrGroupID;
                    break;
            }


            if (saveToDatabase)
            {

                ISettingFileProvider provider = Container.Resolve<ISettingFileProvider>();
                if (provider == null)
                    throw new Exception("Settings file database provider is missing.");

                DatabaseSettingFile item = new DatabaseSettingFile
                {
                    DatabaseID = settings.DatabaseID,
                    GroupID = groupID,
                    Name = settings.Name,
                    SettingSubType = settings.SettingSubType,
                    SettingType = settings.SettingType,
                    UserID = userID, //setting the property to its default value if the userid is less than 0
                    XML = XmlString
                };

                // A negative user ID is stored as null. A null UserID compares false here and
                // stays null. GroupID gets no such adjustment.
                if (item.UserID < 0 )
                    item.UserID = null;




                // A DatabaseID of 0 or more updates the existing row; null or any negative value
                // inserts a new row.
                if (item.DatabaseID.HasValue && item.DatabaseID.Value > -1)
                    provider.Update(item);
                else
                    provider.Insert(item);
            }

        }


        public T Get<T>(SettingFile file, Type[] extraTypes = null)
        {


            // For physical entries, FileName is the full path that GetFiles records.
            if (file.PhysicalFile)
            {
                if (File.Exists(file.FileName))
                {
                    string xmlText = File.ReadAllText(file.FileName);
                    object o =  SerializerString.Load(xmlText, typeof(T), extraTypes);
                    return (T)o;                
                }
                else
                {
                    throw new Exception("Physical XML setting file does not exist.");
                }
            }
            else
            {
                ISettingFileProvider provider = Container.Resolve<ISettingFileProvider>();
                if (provider == null)
                    throw new Exception("Settings file database provider is missing.");

                // Database reads need a DatabaseID of 0 or more. The cast throws
                // InvalidCastException if the stored XML deserializes to a type other than T.
                if (file.DatabaseID.HasValue && file.DatabaseID.Value > -1)
                {

                    DatabaseSettingFile file2 = provider.GetItem(file.DatabaseID.Value);
                    object o = SerializerString.Load(file2.XML, typeof(T), extraTypes);

                    return (T)o;

                }
                else
                {
                    throw new Exception("Setting file database ID is NULL.  Item can not be found.");
                }
            }



        }


        public List<SettingFile> GetFiles(GetSavedSettingsFiles information)
        {

            List<SettingFile> items = new List<SettingFile>();

            // Null type and subtype become empty strings so that FormatName and the suffix checks
            // below can call Trim on them.
            string objectType = information.SettingType;

            if (objectType == null)
                objectType = "";

            string objectSubType = information.SettingSubType;

            if (objectSubType == null)
                objectSubType = "";


            //get all of the data saved in the database
            ISettingFileProvider provider = Container.Resolve<ISettingFileProvider>();
            if (provider == null)
                throw new Exception("Settings file database provider is missing.");

            //if we want to get per machine settings from the db then we need to change this api call to do so
            List<DatabaseSettingFile> o = provider.GetItemNames(objectType, objectSubType, information.UserID, information.Groups, information.SearchGlobal);

            foreach (DatabaseSettingFile file in o)
            {
                // For database entries, FileName is only a formatted display name, not a path;
                // PhysicalFile false sends Get and Delete to the provider.
                SettingFile sf = new SettingFile()
                {
                    DatabaseID = file.DatabaseID,
                    FileExtension = "XML",
                    FileName = FormatName(objectType, objectSubType, file.Name),
                    GroupingName = "",
                    ModifyDate = file.CreateDate,
                    Name = file.Name,
                    ObjectSubType = objectSubType,
                    ObjectType = objectType,
                    PhysicalFile = false,
                };


                // When both IDs are set, group scope wins. Only IDs of 0 or more count, so an
                // entry with neither is listed as global.
                if (file.GroupID.HasValue && file.GroupID.Value > -1)
                {
                    sf.UserLevel = SettingFile.SaveLevel.group;
                    sf.UserOrGroupID = file.GroupID;
                }
                else if (file.UserID.HasValue && file.UserID.Value > -1)
                {
                    sf.UserLevel = SettingFile.SaveLevel.user;
                    sf.UserOrGroupID = file.UserID;
                }
                else
                    sf.UserLevel = SettingFile.SaveLevel.@global;

                items.Add(sf);
            }


            //check for physical files that match object type
            if (information.SearchLocal)
            {

                // Only the settings directory itself is scanned, not subfolders;
                // Directory.GetFiles throws if the directory is missing.
                string[] files = Directory.GetFiles(Paths.SettingsPath);

                foreach (string f in files)
                {
                    //this is the physical file name.
                    string fileName = Path.GetFileName(f);
                    //this is the name we will use in the list of settings
                    string cleanName = fileName;


                    //the beginning of the file name is determined by the object subtype behavior settings
                    //startsWith(obsub + "__")...trim off these characters to get the clean name

                    //if the object subtype is null and string is empty then it doesn't need to match
                    bool matches = true;

                    // With no subtype given, any file ending in the type suffix matches, and a
                    // subtype prefix the file carries stays in its display name.
                    if (information.SettingSubType == null || information.SettingSubType.Trim() == "")
                    { }
                    else
                    {
                        // The match is case-sensitive. Example: subtype "Grid", type "Layout" and
                        // file "Grid__My view__Layout.XML" give the name "My view". Replace
                        // removes every occurrence of the prefix text, not only the leading one.
                        if (fileName.StartsWith(information.SettingSubType.Trim() + "__"))
                        {
                            cleanName = cleanName.Replace(information.SettingSubType.Trim() + "__", "");
                        }
                        else
                        {
                            matches = false;
                        }



                    }

                    if (matches)
                    {
                        //the end of the file name is determined by the ObjectType
                        //endsWith("__" + objecttype + ".XML")
                        if (fileName.EndsWith("__" + objectType.Trim() + ".XML"))
                        {


                            cleanName = cleanName.Replace("__" + objectType.Trim() + ".XML", "");

                            //if we have done all the right stuff then this
                            //physical file matches type and subtype and is valid
                            //add this to the items list

                            SettingFile fi = new SettingFile
                            {
                                FileExtension = ".XML",
                                FileName = f, //set to the same as the XML value
                                Name = cleanName,
                                ObjectSubType = information.SettingSubType,
                                ObjectType = information.SettingType,
                                PhysicalFile = true
                            };

                            FileInfo info = new FileInfo(f);

                            // Local entries report the file's creation time as ModifyDate.
                            fi.ModifyDate = info.CreationTime;


                            items.Add(fi);
                        }
                        else
                        {

                            matches = false;
                        }

                    }

                }
            }


            return items;
        }

        public void Delete(SettingFile file)
        {

            // A missing physical file, or a database entry without a valid ID, is silently
            // ignored, so repeating a delete does not throw.
            if (file.PhysicalFile)
            {
                if (File.Exists(file.FileName))
                {
                    File.Delete(file.FileName);
                }
            }
            else
            {

                if (file.DatabaseID.HasValue && file.DatabaseID.Value > -1)
                {
                    ISettingFileProvider provider = Container.Resolve<ISettingFileProvider>();
                    if (provider == null)
                        throw new Exception("Settings file database provider is missing.");

                    provider.Delete(file.DatabaseID.Value);
                }
            }
        }
        #region Helpers


        /// <summary>
        /// Example: type "Layout", subtype "Grid" and name "My:view" give
        /// "Grid__Myview__Layout.XML"; a blank subtype drops the prefix. objecType and Name must be
        /// non-null.
        /// </summary>
        private static string FormatName(string objecType, string ObjectSubType, string Name)
        {
            CleanName(ref Name);
            string fileName = Name.Trim() + "__" + objecType.Trim() + ".XML";

            if (ObjectSubType != null && ObjectSubType.Trim() != "")
                fileName = ObjectSubType.Trim() + "__" + fileName;

            return fileName;
        }


        private static string GetName(string objectType, string objectSubType, string fileName)
        {
            // Strips the type suffix, then the subtype prefix. objectSubType must be non-null, and
            // an empty one removes every remaining "__" from the name.
            string strippedString = Path.GetFileName(fileName);

            strippedString = strippedString.Replace("__" + objectType.Trim() + ".XML", "");
            strippedString = strippedString.Replace(objectSubType.Trim() + "__", "");

            return strippedString;

        }

        /// <summary>
        /// Strips out special characters that can not be present in a filename that is essentially used
        /// as a name value.
        /// </summary>
        /// <param name="s"></param>
        private static void CleanName(ref string s)
        {
            // Only these twelve characters are removed; FormatName then trims the result and uses
            // it as the name part.
            s = s.Replace(":", "");
            s = s.Replace(";", "");
            s = s.Replace(@"\", "");
            s = s.Replace(@"/", "");
            s = s.Replace(@"!", "");
            s = s.Replace(@"@", "");
            s = s.Replace(@"#", "");
            s = s.Replace(@"$", "");
            s = s.Replace(@"%", "");
            s = s.Replace(@"^", "");
            s = s.Replace(@"&", "");
            s = s.Replace(@"*", "");

        }

        #endregion

        public List<T> GetAll<T>(SettingFile file, Type[] extraTypes = null)
        {
            List<T> items = new List<T>();
            bool searchGlobal = true;
            int? userID = null;
            List<int> groups = new List<int> { };

            // An authenticated user supplies the user ID and the group IDs, skipping groups
            // without an ID. Otherwise userID stays null and groups stays empty. searchGlobal is
            // always true, so global entries are always included in the query.
            IUser user = Container.Resolve<IUser>();
            if (user != null)
            {
                if (user.IsAuthenticated)
                {
                    userID = user.UserId;
                    foreach (Group g in user.Groups)
                        if (g.GroupId.HasValue)
                            groups.Add(g.GroupId.Value);
                }
            }


            if (file.PhysicalFile)
            {
                // Only database entries are supported. The file's ObjectType and ObjectSubType
                // select the rows; its DatabaseID and Name are not used.
                throw new Exception("Method does not support physical files");
            }


            ISettingFileProvider provider = Container.Resolve<ISettingFileProvider>();
            if (provider == null)
                throw new Exception("Settings file database provider is missing.");

            

            try
            {
                List<DatabaseSettingFile> o = provider.GetItems(file.ObjectType, file.ObjectSubType, userID, groups, searchGlobal);

                foreach (DatabaseSettingFile f in o)
                {
                    // Each row's XML is deserialized to T. One row that fails to load throws, and
                    // no partial list is returned.
                    object obj = SerializerString.Load(f.XML, typeof(T), extraTypes);


                    items.Add((T)obj);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return items;

        }



    }
}
