/*
 * Declares the Large Batch module's user-level settings (keys, captions, defaults and types) and
 * exposes typed properties over them. Initialize registers each item through AddItem and must run
 * before any property is read; both constructors call it, and the provider constructor sets
 * SettingsProvider afterwards. Each property looks its item up by key on every access, reads
 * ValueBool, ValueInt or Value, and writes back the string form of the new value.
 */
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.BusinessObjects;
using System;

namespace PriraVik.Desktop.LargeBatch.Services
{
    public class ModuleSettings : BaseSettingClass
    {
        /// <summary>
        /// Each property below finds its item by one of these keys, so a key must match the one
        /// passed to AddItem in Initialize.
        /// </summary>
        public const string Key_NumberOfThreads = "lgb_NoThreads";
        public const string Key_DataFolder = "lgb_DataFolder";
        public const string Key_ExportMappedColumns = "lgb_ExpMpdClmn";

        public const string Key_SPODPath = "lgb_SPODPath";

        public const string Key_DownloadSPOD = "lgb_DownloadSPOD";
        public const string Key_DownloadDetails = "lgb_DownloadDetails";
        public const string Key_ExportAllColumns = "lgb_ExportAllColumns";

        public const string Key_MaxConcurrentJobs = "lgb_MaxJobsAtOnce";

        public ModuleSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }
        public ModuleSettings()
        {
            Initialize();
        }


        public void Initialize()
        {
            ModuleName = "Large Batch Module";
            EncryptedCollection = false;
            GlobalSettings = false;

            CustomSetupScreen = true;

            // Keys lists only the first three settings; the other five are still registered by the
            // AddItem calls below.
            Keys = new string[3] { Key_NumberOfThreads, Key_DataFolder, Key_ExportMappedColumns };

            List<string> threads = new List<string>();

            // Choice list for Number of Threads. The loop stops before 20, giving "1" to "19", and
            // the default "5" lies within that range.
            for (int i = 1; i < 20; i++) threads.Add(i.ToString());

            // The default is a PriraVikLargeBatch folder under the user's Personal folder. SPOD Path
            // below defaults to the same folder.
            string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PriraVikLargeBatch\\";


            // Defaults are stored as strings, such as "false" for the boolean items and "2" for
            // Max Concurrent Jobs. They are converted through ValueBool or ValueInt when read.
            AddItem(Key_DataFolder, "Data Path", ModuleName, false, dataFolder, "", SettingsImplementationLevel.USER, typeof(string));
            AddItem(Key_ExportMappedColumns, "Export Mapped Columns", ModuleName, false, "false", "", SettingsImplementationLevel.USER, typeof(bool));
            // Declared with type string, but NumberOfThreads reads it through ValueInt, so its
            // choices must stay numeric.
            AddItem(Key_NumberOfThreads, "Number of Threads", ModuleName, false, "5", "", SettingsImplementationLevel.USER, typeof(string), threads.ToArray());

            AddItem(Key_SPODPath, "SPOD Path", ModuleName, false, dataFolder, "", SettingsImplementationLevel.USER, typeof(string));
            AddItem(Key_DownloadSPOD, "Download SPODs", ModuleName, false, "false", "", SettingsImplementationLevel.USER, typeof(bool));
            AddItem(Key_DownloadDetails, "Download Detail Scans", ModuleName, false, "false", "", SettingsImplementationLevel.USER, typeof(bool));
            AddItem(Key_ExportAllColumns, "Export All Columns", ModuleName, false, "false", "", SettingsImplementationLevel.USER, typeof(bool));
            AddItem(Key_MaxConcurrentJobs, "Max Concurrent Jobs", ModuleName, false, "2", "", SettingsImplementationLevel.USER, typeof(int));

        }

        /// <summary>
        /// The setter stores bool.ToString(), which gives "True" or "False"; the getter converts it
        /// back through ValueBool.
        /// </summary>
        public bool ExportMappedColumns
        {
            get
            {
                return GetSettingItem(Key_ExportMappedColumns).ValueBool;
            }
            set
            {
                GetSettingItem(Key_ExportMappedColumns).Value = value.ToString();
            }
        }

        public string DataFolder
        {
            get
            {
                return GetSettingItem(Key_DataFolder).Value;
            }
            set
            {
                GetSettingItem(Key_DataFolder).Value = value;
            }
        }

        /// <summary>
        /// Stored as the decimal string of the int; for example, 3 becomes "3".
        /// </summary>
        public int MaxConcurrentJobs
        {
            get
            {
                return GetSettingItem(Key_MaxConcurrentJobs).ValueInt;
            }
            set
            {
                GetSettingItem(Key_MaxConcurrentJobs).Value = value.ToString();
            }
        }

        public int NumberOfThreads
        {
            get
            {
                return GetSettingItem(Key_NumberOfThreads).ValueInt;
            }
            set
            {
                GetSettingItem(Key_NumberOfThreads).Value = value.ToString();
            }
        }

        /// <summary>
        /// Defaults to the same folder as DataFolder.
        /// </summary>
        public string SPODPath
        {
            get
            {
                return GetSettingItem(Key_SPODPath).Value;
            }
            set
            {
                GetSettingItem(Key_SPODPath).Value = value.ToString();
            }
        }

        /// <summary>
        /// The boolean download and export properties all follow the ExportMappedColumns pattern.
        /// </summary>
        public bool DownloadSPOD
        {
            get
            {
                return GetSettingItem(Key_DownloadSPOD).ValueBool;
            }
            set
            {
                GetSettingItem(Key_DownloadSPOD).Value = value.ToString();
            }
        }

        public bool DownloadDetails
        {
            get
            {
                return GetSettingItem(Key_DownloadDetails).ValueBool;
            }
            set
            {
                GetSettingItem(Key_DownloadDetails).Value = value.ToString();
            }
        }

        public bool ExportAllColumns
        {
            get
            {
                return GetSettingItem(Key_ExportAllColumns).ValueBool;
            }
            set
            {
                GetSettingItem(Key_ExportAllColumns).Value = value.ToString();
            }
        }
    }
}
