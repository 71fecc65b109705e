namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Backs up or restores according to the given information, and returns the status of the
    /// operation.
    /// </summary>
    public interface IBackupRestoreProvider
    {
        /// <summary>
        /// Backups the specified information.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        BackupRestoreStatus Backup(BackupRestoreInformation info);

        /// <summary>
        /// Restores the specified information.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        BackupRestoreStatus Restore(BackupRestoreInformation info);
    }
}
