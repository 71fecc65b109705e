/*
 * Prunes the module catalog and its folders. RemoveOldItems works on one module, optionally
 * keeping a given number, or on all modules.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IModuleCatalogCleaner
    {
        void CleanModuleCatalogAndFolders();
        void RemoveOldItems(string moduleID, int numberToKeep);
        void RemoveOldItems(string moduleID);
        void RemoveOldItems();
        void RemoveUnlinkedModuleFolders();
    }
}
