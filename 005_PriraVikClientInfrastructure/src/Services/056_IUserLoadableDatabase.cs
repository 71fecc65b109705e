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
        // Further names the modules use.
        ALLUSERS,
        Admin,
        DefaultRestore,
        EVERYONE,
        GROUP,
        GroupsManaged,
        LocalMachineRestore,
        Minimal,
        SystemSetup,
        USER,
        UserGroup,
        UserRestore,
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
        APPEND,
        Copy,
        OVERWRITE,
        Purge,
        REPLACE,
        Replace,
        ReplaceSame,
        RestoreAppend,
        RestoreOverwrite,
        Select,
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
