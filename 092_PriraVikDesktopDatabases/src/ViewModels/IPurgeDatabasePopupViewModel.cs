/*
 * Contract for the purge-database popup view model. SetDatabase takes an ID and a DatabaseTypes
 * value, alongside a read-only DatabaseName and a settable PurgeID.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Databases.Models;

namespace PriraVik.Desktop.Databases.ViewModels
{
    public interface IPurgeDatabasePopupViewModel : IViewModel
    {
        void SetDatabase(int ID, DatabaseTypes type);
        string DatabaseName { get; }
        string PurgeID { get; set; }
    }
}
