/*
 * Exposes a settable Unity container for a settings collection.
 */
using System.Net.NetworkInformation;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    public interface ISettingsCollectionWithUnity
    {
        IUnityContainer Container { get; set; }
    }
}
