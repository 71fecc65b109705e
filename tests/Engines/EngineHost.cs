using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Unity;

namespace PriraVik.Tests.Engines
{
    /// <summary>
    /// The services a carrier engine resolves, as the shell registers them, for a sender whose web
    /// services meter points at a closed port on this machine: a call that gets past the request
    /// building fails at once, and no carrier host is ever asked.
    /// </summary>
    internal sealed class EngineHost
    {
        /// <summary>A port on the loopback address that nothing listens on.</summary>
        public static readonly int ClosedPort = FindClosedPort();

        public readonly UnityContainer Container = new UnityContainer();
        public readonly EventAggregator Events = new EventAggregator();
        public readonly Sender Sender = new Sender();
        public readonly List<TransactionEventArgs> Logged = new List<TransactionEventArgs>();

        /// <param name="gateway">The account's web services address; a closed loopback port when left out.</param>
        /// <param name="proxyPort">A loopback port for the machine's proxy setting; no proxy when 0.</param>
        public EngineHost(string gateway = null, int proxyPort = 0)
        {
            Sender.AccountNumber = "510087000";
            Sender.WebServicesMeter = new WebServicesUserCredentials
            {
                Account = "510087000",
                Meter = "118000001",
                Key = "userkey",
                Password = "userpassword",
                Server = ServerType.Custom,
                Gateway = gateway ?? "https://127.0.0.1:" + ClosedPort + "/web-services",
            };
            var senders = new CurrentSenderService();
            senders.SetSender(Sender);
            var accounts = new WebServiceAccounts();
            accounts.Add(Sender.WebServicesMeter);
            var locale = new LocaleService();

            Container.RegisterInstance<IEventAggregator>(Events);
            Container.RegisterInstance<ICurrentSender>(senders);
            Container.RegisterInstance<IWebServiceAccounts>(accounts);
            Container.RegisterInstance<ILocaleService>(locale);
            Container.RegisterInstance<ITransactionProcessingService>(new TransactionProcessingService());
            Container.RegisterInstance<IUserSecurityPermissions>(new UserSecurityPermissions());
            Container.RegisterInstance<ILogger>(new NoLogger());
            Container.RegisterInstance<ISettingsProvider>(new NetworkSettingsStore(proxyPort));
            Events.GetEvent<TransacationSentReceivedEvent>().Subscribe(e => { lock (Logged) Logged.Add(e); }, true);
        }

        public ILogger Logger { get { return Container.Resolve<ILogger>(); } }

        /// <summary>
        /// Makes the next published transaction of the given type end the exchange, as an
        /// exception from the transaction log, so the request never leaves this machine.
        /// </summary>
        public void StopAt(TransacationType type)
        {
            Events.GetEvent<TransacationSentReceivedEvent>().Subscribe(e =>
            {
                if (e.TransacationType == type) throw new InvalidOperationException("stopped at the logged request");
            }, true);
        }

        public string LoggedText(TransacationType type)
        {
            lock (Logged) return Logged.Where(e => e.TransacationType == type).Select(e => e.Transacation).FirstOrDefault();
        }

        /// <summary>The values of the elements with this local name in the logged transaction.</summary>
        public List<string> Sent(TransacationType type, string element)
        {
            var xml = System.Xml.Linq.XDocument.Parse(LoggedText(type));
            return xml.Descendants().Where(e => e.Name.LocalName == element).Select(e => e.Value).ToList();
        }

        private static int FindClosedPort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private sealed class NoLogger : ILogger
        {
            public void Log(string message, string category, Priority priority, int eventId, TraceEventType eventType) { }
            public bool LoggingEnabled() { return false; }
            public void ReloadSettings(string settingsPath) { }
        }

        /// <summary>The machine's network settings, held in memory: a loopback proxy or none.</summary>
        private sealed class NetworkSettingsStore : ISettingsProvider
        {
            private readonly int _proxyPort;
            public NetworkSettingsStore(int proxyPort) { _proxyPort = proxyPort; }

            public SettingItem[] GetItem(string moduleName, SettingsImplementationLevel sType, string AssociationId = "")
            {
                if (moduleName != NetworkSettings.SettingsName || _proxyPort == 0) return new SettingItem[0];
                return new[]
                {
                    new SettingItem { Key = NetworkSettings.ProxyEnabledKey, Value = "True" },
                    new SettingItem { Key = NetworkSettings.ProxyServerAddressKey, Value = "http://127.0.0.1" },
                    new SettingItem { Key = NetworkSettings.ProxyServerPortKey, Value = _proxyPort.ToString() },
                };
            }

            public int AddUpdate(SettingItem item) { return 0; }
            public void Delete(int id) { }
            public void DeleteAssociation(string association, SettingsImplementationLevel sType) { }
            public void DeleteSettingKey(string key) { }
            public void SaveAll(List<SettingItem> items, SettingsImplementationLevel level, string AssociationId) { }
        }
    }
}
