using System.Collections.Generic;
using Unity;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// All covers every level; order matters only if values are stored as numbers.
    /// </summary>
    public enum RestoreLevel
    {
        User,
        Group,
        Global,
        All,
        // Further names the modules use. The providers read the unfiltered backup of every user's
        // items (ALLUSERS in 090, Admin in 127, All in 062) and the backup of the user's own and
        // group items with the rest (EVERYONE, GroupsManaged, All in 127) under names of their
        // own, so these keep their values; the shell's SystemSetup (its Global list) is Global.
        ALLUSERS,
        Admin,
        EVERYONE,
        GroupsManaged,
        Minimal,
        UserGroup,
        USER = User,
        UserRestore = User,
        LocalMachineRestore = User,
        GROUP = Group,
        DefaultRestore = Global,
        SystemSetup = Global,
    }

    /// <summary>
    /// The numbers are set explicitly and may be stored; Description is shown to users.
    /// </summary>
    public enum RestoreAppendOverwriteType
    {
        [System.ComponentModel.Description("Append Records")]
        Append = 0,
        [System.ComponentModel.Description("Append Records, Overwrite Duplicates (when applicable)")]
        AppendOverwrite = 1,
        [System.ComponentModel.Description("Overwrite Existing")]
        Overwrite = 2,
        // Further names the modules use.
        Copy,
        [System.ComponentModel.Description("Append Records")]
        APPEND = Append,
        [System.ComponentModel.Description("Append Records")]
        RestoreAppend = Append,
        [System.ComponentModel.Description("Append Records, Overwrite Duplicates (when applicable)")]
        RestoreOverwrite = AppendOverwrite,
        [System.ComponentModel.Description("Append Records, Overwrite Duplicates (when applicable)")]
        ReplaceSame = AppendOverwrite,
        [System.ComponentModel.Description("Append Records, Overwrite Duplicates (when applicable)")]
        Select = AppendOverwrite,
        [System.ComponentModel.Description("Overwrite Existing")]
        OVERWRITE = Overwrite,
        [System.ComponentModel.Description("Overwrite Existing")]
        REPLACE = Overwrite,
        [System.ComponentModel.Description("Overwrite Existing")]
        Replace = Overwrite,
        [System.ComponentModel.Description("Overwrite Existing")]
        Purge = Overwrite,
    }

    public interface IUserLoadableDatabase
    {
        string DatabaseName { get; }
        /// <summary>
        /// A null UserId leaves out the user level; Groups and Global add the group and global
        /// levels.
        /// </summary>
        void LoadSecuredUserDatabase(int? UserId, List<int> Groups, bool Global, IUnityContainer container);
    }
}
