/*
 * Holds the fixed display name that identifies this backup and restore module.
 */
namespace PriraVik.Desktop.BackupRestore.Models
{
    public static class ModuleName
    {
        public const string Name = "Backup Restore Provider";
    }
}
