/*
 * Exposes a configured WebProxy, read-only.
 */
using System.Net;

namespace PriraVik.Client.Infrastructure.Settings
{
    public interface IProxySettings
    {
        WebProxy ProxyServer { get; }
    }
}
