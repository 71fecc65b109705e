/*
 * Represents one module in a backup/restore list, holding the module's field view models;
 * selecting the module pushes the same value to each field through its own PropertyChanged
 * handler. Backup writes the selected fields into a subfolder named after the module, and Restore
 * reads them back. Both choose per field the first matching strategy: a provider resolved from the
 * container, the setting-file provider with XML files, a single file, or all files with an
 * extension. Both return the collected message text, and Restore raises RestartRequired when a
 * provider asks for it.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class BackupItemViewModel : BaseViewModel
    {
        private IUnityContainer _container { get; set; }

        #region constructor
        public BackupItemViewModel(IUnityContainer container)
        {
            _container = container;
            IsSelected = false;
            ModuleName = "";
            Fields = new List<BackupFieldViewModel>();
            PropertyChanged += BackupItemViewModel_PropertyChanged;
        }
        /// <summary>
        /// After this Fields is null, and the handler's null check on _fields makes a later
        /// IsSelected change a no-op.
        /// </summary>
        public void Dispose()
        {
            PropertyChanged -= BackupItemViewModel_PropertyChanged;
            if (Fields != null) Fields.Clear();
            Fields = null;
        }
        private void BackupItemViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Selecting or clearing the module sets every field the same way; changing a field
            // alone never updates the module's IsSelected.
            if (e.PropertyName == @"IsSelected")
            {
                if (_fields != null)
                {
                    foreach (BackupFieldViewModel m in Fields)
                    {
                        m.IsSelected = IsSelected;
                    }
                }
            }
        }
        #endregion

        #region Backup

        /// <summary>
        /// Restore finds XML setting backups by this suffix together with the field's SettingType.
        /// </summary>
        private String backupFileEnding = @"dbFileBkUp.XML";
        /// <summary>
        /// The target folder is created and given a trailing backslash even when nothing is
        /// selected, and info itself is never changed.
        /// </summary>
        public string Backup(BackupRestoreInformation info)
        {
            StringBuilder message = new StringBuilder();

            String path = info.FolderPath;
            if (!path.EndsWith(@"\")) {path += @"\";}
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // The clone receives the module subfolder, so providers write there while the caller's
            // info keeps the parent folder.
            BackupRestoreInformation newInfo = info.Clone();
            
            // The module folder is made when the module or any field is selected, yet only fields
            // whose own IsSelected is true are backed up.
            if (IsSelected || Fields.Count(k => k.IsSelected) > 0)
            {
                String newPath = path + ModuleName + @"\";
                if (!Directory.Exists(newPath))
                {
                    Directory.CreateDirectory(newPath);
                }
                newInfo.FolderPath = newPath;
                foreach (BackupFieldViewModel l in Fields)
                {
                    if (l.IsSelected)
                    {
                        // The first matching strategy wins: provider, then setting types, then
                        // FilePath, then FileExtension.
                        if (l.ItemProviderEnabled)
                        {
                            // The field's provider type is resolved from the container and cast,
                            // so a type not implementing IBackupRestoreProvider throws here.
                            IBackupRestoreProvider prov = (IBackupRestoreProvider)_container.Resolve(l.ItemProvider);
                            BackupRestoreStatus rv = prov.Backup(newInfo);
                            message.Append(rv.Message);
                        }
                        else if (l.SettingType != null && l.SettingType.Trim() != "" && l.SubSettingType != null)
                        {
                            ISettingFileProvider pro = _container.Resolve<ISettingFileProvider>();
                            if (pro != null)
                            {
                                String lbl = l.SettingType;
                                String lbl2 = l.SubSettingType;
                                List<SettingFileBackup> data = pro.Backup(l.SettingType, l.SubSettingType);
                                foreach (SettingFileBackup k in data)
                                {
                                    // Each item gets its own file named "<32 hex
                                    // digits>_<SettingType><yyyyMMdd_HHmmss>dbFileBkUp.XML"; the
                                    // GUID keeps names distinct within the same second. These
                                    // items add nothing to the returned message.
                                    String fileName = Guid.NewGuid().ToString().Replace("-", "").Replace("_", "") + "_" + k.SettingType + DateTime.Now.ToString("yyyyMMdd_HHmmss") + backupFileEnding;
                                    fileName = newPath + fileName;
                                    using (StreamWriter writer = new StreamWriter(fileName))
                                    {
                                        XmlSerializer serializer = new XmlSerializer(typeof(SettingFileBackup));
                                        serializer.Serialize(writer, k);
                                    }
                                }
                            }
                        }
                        else if(l.FilePath != null && l.FilePath != "")
                        {
                            if (File.Exists(l.FilePath))
                            {
                                string fileName = System.IO.Path.GetFileName(l.FilePath);
                                // The copy overwrites any earlier backup of the same name in the
                                // module folder.
                                System.IO.File.Copy(l.FilePath, newPath + fileName, true);
                                message.Append(l.Description + ": " + fileName).Append(System.Environment.NewLine);
                            }
                        }
                        else if (l.FileExtension != "")
                        {
                            string fileExtension = l.FileExtension;
                            // Only the top level of BasePath is searched, and the extension match
                            // is a case-insensitive suffix test on the full path.
                            String[] files = Directory.GetFiles(l.BasePath);
                            foreach(String file in files)
                            {
                                if(file.ToUpper().EndsWith(fileExtension.ToUpper()))
                                {
                                    string fileName = System.IO.Path.GetFileName(file);
                                    System.IO.File.Copy(file, newPath + fileName, true);
                                    message.Append(l.Description + ": " + fileName).Append(System.Environment.NewLine);
                                    
                                }
                            }
                        }
                    }
                }
                
            }
            string s = message.ToString();
            return s; 
        }
        public bool RestartRequired { get; set; }
        /// <summary>
        /// Adds a trailing backslash unless one is present.
        /// </summary>
        private String AddBackslash(String q)
        {
            if (q.EndsWith(@"\")) return q;
            else return q + @"\";
        }
        public string Restore(BackupRestoreInformation info)
        {
            StringBuilder message = new StringBuilder();

            // A missing folder falls back to its parent when that exists: "E:\Bk\Mod\" is trimmed
            // to "E:\Bk\Mod", then cut to "E:\Bk".
            if (!Directory.Exists(info.FolderPath))
            {
                String q = info.FolderPath;
                while (q.EndsWith(@"\"))
                {
                    q = q.Substring(0, q.Length - 1);
                }
                int i = q.LastIndexOf(@"\");
                if(i > 0)
                {
                    q = q.Substring(0, i);
                    if (Directory.Exists(q)) info.FolderPath = q;
                }
            }
            info.FolderPath = AddBackslash(info.FolderPath);
            foreach (BackupFieldViewModel s in Fields)
            {
                if (s.IsSelected)
                {
                    if (Directory.Exists(info.FolderPath))
                    {
                        if (s.ItemProviderEnabled)
                        {
                            IBackupRestoreProvider prov = (IBackupRestoreProvider)_container.Resolve(s.ItemProvider);
                            // Any provider asking for a restart sets RestartRequired, which is
                            // never reset to false here.
                            BackupRestoreStatus rv = prov.Restore(info);
                            if (rv.RestartRequired) this.RestartRequired = true;
                            message.Append(rv.Message);
                        }
                        else if (s.SettingType != null && s.SettingType.Trim() != "" && s.SubSettingType != null)
                        {
                            ISettingFileProvider pro = _container.Resolve<ISettingFileProvider>();
                            List<SettingFileBackup> backups = new List<SettingFileBackup>();
                            // Only the top level of the folder is scanned; a file qualifies when
                            // its full path contains SettingType and ends with the suffix, and
                            // this suffix test is case-sensitive.
                            foreach (String file in Directory.GetFiles(info.FolderPath))
                            {
                                 if (file.Contains(s.SettingType) && file.EndsWith(backupFileEnding))
                                 {
                                    using (StreamReader stream = new StreamReader(file))
                                    {
                                        XmlSerializer serializer = new XmlSerializer(typeof(SettingFileBackup));
                                        SettingFileBackup backup = (SettingFileBackup)serializer.Deserialize(stream);
                                        backups.Add(backup);
                                    }
                                }
                            }
                            // All matching backups for the field go to the provider in one call.
                            if (backups.Count > 0) pro.Restore(backups);
                            foreach (SettingFileBackup backup in backups)
                                message.Append(backup.Name + "restored");
                        }
                        else if (s.FilePath != null && s.FilePath != "")
                        {
                            string fileName = System.IO.Path.GetFileName(s.FilePath);
                            string newPath1 = info.FolderPath + fileName;
                            // The module subfolder copy, where Backup writes it, is preferred over
                            // one at the folder root; either one overwrites the original FilePath.
                            string newPath2 = info.FolderPath + ModuleName + @"\" + fileName;
                            if (File.Exists(newPath2))
                            {
                                System.IO.File.Copy(newPath2, s.FilePath, true);
                                message.Append(s.Description + ": " + fileName).Append(System.Environment.NewLine);
                            }
                            else if (File.Exists(newPath1))
                            {
                                System.IO.File.Copy(newPath1, s.FilePath, true);
                                message.Append(s.Description + ": " + fileName).Append(System.Environment.NewLine);
                            }
                        }
                        else if (s.FileExtension != "")
                        {
                            string fileExtension = s.FileExtension;
                            string newPath2 = info.FolderPath + ModuleName + @"\";
                            string backupPath = s.BasePath + @"\";
                            // The location is chosen by whether the module folder exists, not by
                            // where matching files are; files go back to BasePath, overwriting.
                            if (Directory.Exists(newPath2))//look for files in module folder
                            {
                                String[] files = Directory.GetFiles(newPath2);
                                foreach (String file in files)
                                {
                                    if (file.ToUpper().EndsWith(fileExtension.ToUpper()))
                                    {
                                        string fileName = System.IO.Path.GetFileName(file);
                                        System.IO.File.Copy(file, backupPath + fileName, true);
                                        message.Append(s.Description + ": " + fileName).Append(System.Environment.NewLine);

                                    }
                                }
                            }
                            else//look for file in main folder
                            {
                                String[] files = Directory.GetFiles(info.FolderPath);
                                foreach (String file in files)
                                {
                                    if (file.ToUpper().EndsWith(fileExtension.ToUpper()))
                                    {
                                        string fileName = System.IO.Path.GetFileName(file);
                                        System.IO.File.Copy(file, backupPath + fileName, true);
                                        message.Append(s.Description + ": " + fileName).Append(System.Environment.NewLine);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This message is added for every selected field when the folder is still
                        // missing after the parent fallback.
                        message.Append(s.Description + " restore failed because the folder was not found.  Expected restore folder: `" + info.FolderPath + "`");
                    }
                }
            }
            return message.ToString();
        }
        #endregion

        #region properties
        public List<BackupFieldViewModel> Fields { get { return _fields; } set { _fields = value; OnPropertyChanged(@"Fields"); } }
        public string ModuleName { get { return _moduleName; } set { _moduleName = value; OnPropertyChanged(@"ModuleName"); } }
        /// <summary>
        /// Setting this raises PropertyChanged, which the constructor's handler uses to cascade the
        /// value to each field.
        /// </summary>
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; OnPropertyChanged(@"IsSelected"); } }
        private bool _isSelected;
        private string _moduleName;
        private List<BackupFieldViewModel> _fields;
        #endregion


    }
}
