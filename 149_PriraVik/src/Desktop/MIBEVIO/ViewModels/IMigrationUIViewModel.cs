/*
 * A view-model contract that adds one Migrate action to the IViewModel base.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public interface IMigrationUIViewModel : IViewModel
    {
        void Migrate();
    }
}
