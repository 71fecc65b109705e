using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Modules register what they contribute to backup and restore; AddField attaches a field to a
    /// module already registered under moduleName.
    /// </summary>
    public interface IBackupRestoreRegistry
    {
        /// <summary>
        /// Registers the module.
        /// </summary>
        /// <param name="moudleData">The moudle data.</param>
        void RegisterModule(BackupRestoreItem moudleData);

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        List<BackupRestoreItem> Items { get; }

        /// <summary>
        /// Adds the field.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="moduleName">Name of the module.</param>
        void AddField(BackupFields field,string moduleName);
    }
}
