using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The Description text is what users see; the numbers are set explicitly, so do not renumber
    /// them.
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
        Any,
        Client,
        DatabaseGlobal,
        DatabaseGroup,
        GlobalMachine,
        Machine,
        System,
        xGlobal,
        xGroup,
        xUser,
    }

    public interface ISettingsFileStore
    {
        void Save(SaveFileSettings settings);

        /// <summary>
        /// extraTypes are the extra known types needed to deserialize the stored content; null
        /// means none.
        /// </summary>
        T Get<T>(SettingFile file, Type[] extraTypes = null);

        List<T> GetAll<T>(SettingFile file, Type[] extraTypes = null);

        List<SettingFile> GetFiles(GetSavedSettingsFiles information);

        void Delete(SettingFile file);
    }
}
