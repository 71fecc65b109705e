using System;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// Builds the web service settings of a call from the network settings of this machine: the
    /// proxy, the receive time-out and the largest message. The caller adds the account's
    /// credentials.
    /// </summary>
    public static class WebServiceSettings
    {
        public static WSSettings GetSettings(IUnityContainer container)
        {
            var network = new NetworkSettings(container);
            network.Load(SettingsImplementationLevel.Machine, Environment.MachineName);

            var settings = new WSSettings();
            settings.ProxyEnabled = network.GetSettingItem(NetworkSettings.ProxyEnabledKey).ValueBool;
            settings.Proxy = network.ProxyServer;
            settings.ProxyType = network.ProxyType;
            int timeout = network.GetSettingItem(NetworkSettings.WebServicesReceiveTimeOut).ValueInt;
            if (timeout > 0) settings.RecieveTimeOut = TimeSpan.FromMilliseconds(timeout);
            int maxLength = network.GetSettingItem(NetworkSettings.MaxLengthWebServicesLength).ValueInt;
            if (maxLength > 0) settings.MaxLength = maxLength;
            return settings;
        }
    }
}
