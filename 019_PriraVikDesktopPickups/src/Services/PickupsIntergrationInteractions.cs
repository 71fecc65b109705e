using PriraVik.Desktop.Pickups.Interfaces;

namespace PriraVik.Desktop.Pickups.Services
{
    /// <summary>
    /// The pickup screen's integration interactions; the module registers it as a container
    /// singleton. No integration asks it for anything yet.
    /// </summary>
    public class PickupsIntergrationInteractions : IPickupsIntegrationInteractions
    {
    }
}
