/*
 * Names where a settings file lives (user, group, local machine or global) and defines a store
 * over those files. The store saves files, reads one typed object or all of them from a file,
 * lists files matching given information and deletes a file. Get and GetAll take optional extra
 * types, which are null when omitted.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Only four distinct values exist, 0 to 3, because every alias reuses one of them. When a
    /// value has several names, which name ToString returns is not defined. Each alias therefore
    /// repeats its base member's Description, so reading the description through any name gives the
    /// same text. For example, 2 yields "Local Machine" whether it is named Local or Machine.
    /// </summary>
    public enum SettingFileType
    {
        [System.ComponentModel.Description("User")]
        User = 0,
        [System.ComponentModel.Description("Group")]
        Group = 1,
        [System.ComponentModel.Description("Local Machine")]
        Local = 2,
        [System.ComponentModel.Description("Global")]
        Global = 3,
        // Further names the modules use.
        [System.ComponentModel.Description("Global")]
        Any = Global,
        [System.ComponentModel.Description("Global")]
        Client = Global,
        [System.ComponentModel.Description("Global")]
        DatabaseGlobal = Global,
        [System.ComponentModel.Description("Global")]
        GlobalMachine = Global,
        [System.ComponentModel.Description("Global")]
        System = Global,
        [System.ComponentModel.Description("Global")]
        xGlobal = Global,
        [System.ComponentModel.Description("Local Machine")]
        Machine = Local,
        [System.ComponentModel.Description("Group")]
        DatabaseGroup = Group,
        [System.ComponentModel.Description("Group")]
        xGroup = Group,
        [System.ComponentModel.Description("User")]
        xUser = User,
    }

    public interface ISettingsFileStore
    {
        void Save(SaveFileSettings settings);

        /// <summary>
        /// T is the type the file's content is returned as.
        /// </summary>
        T Get<T>(SettingFile file, Type[] extraTypes = null);

        List<T> GetAll<T>(SettingFile file, Type[] extraTypes = null);

        List<SettingFile> GetFiles(GetSavedSettingsFiles information);

        void Delete(SettingFile file);
    }
}
