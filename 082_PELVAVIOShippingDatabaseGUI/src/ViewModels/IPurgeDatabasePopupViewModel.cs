/*
 * Contract for the purge popup's view model. SetDatabase picks a database by ID and scope, and the
 * model exposes that database's name and a purge ID.
 */
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.Database.GUI.Models;

namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
    public interface IPurgeDatabasePopupViewModel : IViewModel
    {
        string DatabaseName { get; }
        void SetDatabase(int ID, DatabaseTypes type);
        string PurgeID { get; set; }
    }
}
