/*
 * Defines the "Network" settings module. It declares keys for the proxy, thread count, transaction
 * length, receive timeout, retry count and proxy type, and registers each one with a default in
 * Initialize. Both constructors set the container and icon path and then call Initialize, so every
 * item exists once construction finishes. ProxyServer and ProxyType read the stored values through
 * GetSettingItem on each access and fall back to null or HTTP when a read throws. GetServers and
 * GetCafe resolve server lists from the Unity container and return their names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using PriraVik.BusinessObjects;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Client.Infrastructure.Settings
{
    public class NetworkSettings : BaseSettingClass, IProxySettings, ISettingsCollectionWithUnity
    {
        public const string SettingsName = "Network";


        public const string ProxyEnabledKey = "71316602-BCEF-44CE-8A2E-829A984C670C";
        public const string ProxyServerAddressKey = "3081DB7B-AA4A-46F0-8EB9-956B9DA5BD5C";
        public const string ProxyServerUserKey = "8813F5C2-D6B0-49D0-B62B-87E3DF20E553";
        public const string ProxyServerPasswordKey = "52F000A7-0845-4116-9D25-FE12A74D0E4A";
        public const string ProxyServerDomainKey = "F4BA4ADF-3881-46EC-894C-0AE2DEA3FB59";
        public const string ProxyServerPortKey = "DA17AC58-90E9-4F77-BD47-AB6F12E45118";

        public const string MaxLengthWebServicesLength = "1C3B07BF-9A0B-4438-B9D1-D5018F412400";
        public const string WebServicesReceiveTimeOut = "EA2379CA-F8E3-4E90-A3E2-A4CEFC23628A";
        public const string MaxNumberThreads = "EC29EA35-EB4F-4E97-B212-AEEA90628864";
        public const string RetryCount = "TransRetryCount_NZ_20190131";
        public const string ProxyTypeKey = "ProxyType_NZ_20200811";
        /// <summary>
        /// SettingsProvider is assigned before Initialize runs. The container-only overload below
        /// never assigns it.
        /// </summary>
        public NetworkSettings(ISettingsProvider provider, IUnityContainer container)
        {
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/NetworkIcon.png";
            SettingsProvider = provider;
            this.Container = container;
           
            Initialize();
        }

        public NetworkSettings(IUnityContainer container)
        {
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/NetworkIcon.png";
            this.Container = container;
            Initialize();
        }
        

        public ProxyTypes ProxyType
        {
            get
            {
                // HTTP is returned only when GetSettingItem throws. If the stored text does not
                // parse, Enum.TryParse overwrites this variable with the enum's default value, and
                // that value is returned instead.
                ProxyTypes ProxyType = ProxyTypes.HTTP;
                try
                {
                    
                    string enumkey = GetSettingItem(ProxyTypeKey).Value;
                    Enum.TryParse(enumkey, out ProxyType);
                }
                catch (Exception)
                { }
                return ProxyType;
            }
        }

        /// <summary>
        /// This returns null when the proxy is disabled or when reading any item or building the
        /// proxy throws. Callers must handle null. A new WebProxy is built on every access.
        /// </summary>
        public WebProxy ProxyServer
        {
            get
            {
                if (this.GetSettingItem(ProxyEnabledKey).ValueBool)
                {
                    string ProxyServerAddress;
                    string ProxyServerUser;
                    string ProxyServerPassword;
                    string ProxyServerDomain;
                    string ProxyServerPort;
                    try
                    {
                        ProxyServerAddress = this.GetSettingItem(ProxyServerAddressKey).Value;
                        ProxyServerUser = this.GetSettingItem(ProxyServerUserKey).Value;
                        ProxyServerPassword = this.GetSettingItem(ProxyServerPasswordKey).Value;
                        ProxyServerDomain = this.GetSettingItem(ProxyServerDomainKey).Value;
                        ProxyServerPort = this.GetSettingItem(ProxyServerPortKey).Value;
                        if (ProxyServerAddress.Length > 7)
                        {
                            if (ProxyServerAddress.Substring(0, 7).ToLower() != "http://")
                            {
                                ProxyServerAddress = "http://" + ProxyServerAddress;
                            } 
                        }

                        if (ProxyServerPort != "")
                        {
                            ProxyServerAddress = ProxyServerAddress + ":" + ProxyServerPort;
                        }

                        
                        WebProxy proxy = new WebProxy(ProxyServerAddress);

                        // The stored user, password and domain are always attached as credentials,
                        // even when they are empty strings.
                        NetworkCredential ProxyCredentials = new NetworkCredential(ProxyServerUser, ProxyServerPassword, ProxyServerDomain);
                        proxy.Credentials = ProxyCredentials;

                        return proxy;
                    }
                    catch (Exception)
                    {

                      
                    }
                }

                return null;
            }
        }

        public void Initialize()
        {
            ModuleName = SettingsName;
            EncryptedCollection = false;
            PersistLocal = false;

            // Keys lists only the six proxy items. The thread, transaction length, timeout, retry
            // and proxy type items are added below but are not included here.
            Keys = new string[]
            {
                ProxyEnabledKey,
                ProxyServerAddressKey,
                ProxyServerDomainKey,
                ProxyServerPasswordKey,
                ProxyServerPortKey,
                ProxyServerUserKey,
              };

            // Each ProxyTypes member name is collected here, and the array is passed as the choice
            // list of the ProxyType item.
            List<string> Proxytypelist = new List<string>();
            foreach (Object value in
                PriraVik.BusinessObjects.Enums.EnumValues.Of(typeof(ProxyTypes)))
            {
                Proxytypelist.Add(((Enum)value).MemberName()); 
            }
            

            // Network Settings
            AddItem(ProxyEnabledKey, "Proxy Server Enabled", ModuleName, false, "False", "", SettingsImplementationLevel.Machine, typeof(bool));
            AddItem(ProxyServerAddressKey, "Proxy Server", ModuleName, false, "", "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(ProxyServerUserKey, "Proxy Server User", ModuleName, false, "", "", SettingsImplementationLevel.Machine, typeof(string));
            // Of all the items, only the password passes true as the fourth argument.
            AddItem(ProxyServerPasswordKey, "Proxy Server Password", ModuleName, true, "", "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(ProxyServerDomainKey, "Domain", ModuleName, false, "", "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(ProxyServerPortKey, "Proxy Server Port", ModuleName, false, "", "", SettingsImplementationLevel.Machine, typeof(string));

            AddItem(MaxNumberThreads, "Maximum Number of Threads", ModuleName, false, "5", "", SettingsImplementationLevel.Machine, typeof(int));

            // The default is int.MaxValue, written as its decimal string.
            AddItem(MaxLengthWebServicesLength, "Max Transaction Length", ModuleName, false, int.MaxValue.ToString(), "", SettingsImplementationLevel.Machine, typeof(int));

            // The receive timeout and the retry count are registered as strings, even though their
            // defaults are numeric. Readers must parse them.
            AddItem(WebServicesReceiveTimeOut, "Receive Time Out in ms", ModuleName, false, "600", "", SettingsImplementationLevel.Machine, typeof(string));

            AddItem(RetryCount, "Number of Retries", ModuleName, false, "3", "", SettingsImplementationLevel.Machine, typeof(string));
            // The default "HTTP" must match a ProxyTypes member name for the ProxyType getter to
            // parse it.
            AddItem(ProxyTypeKey, "Proxy Type", ModuleName, false,"HTTP", "", SettingsImplementationLevel.Machine, typeof(ProxyTypes),Proxytypelist.ToArray(),false,true);
            
        }

       /// <summary>
       /// Returns the Name of each server exposed by the IFSMSServers resolved from the container.
       /// If resolution or enumeration throws, it returns whatever names were collected before the
       /// failure, which may be none.
       /// </summary>
       private string[] GetServers()
        {
           
            List<string> servers = new List<string>();

            try
            {
                IFSMSServers fsmsServers = this.Container.Resolve<IFSMSServers>();

                foreach (FSMSServer server in fsmsServers.Servers)
                {
                    servers.Add(server.Name);
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message.ToString();
            }
        
            return servers.ToArray();
        }


      
       private string[] GetCafe()
       {

           List<string> cafe = new List<string>();

           try
           {

               // Like GetServers, this returns the names gathered before any exception, possibly
               // an empty array.
               IPriraVikShipManagerCafes fsmsaartSevers = this.Container.Resolve<IPriraVikShipManagerCafes>();

               foreach (FSMSServer server in fsmsaartSevers.Servers)
               {
                   cafe.Add(server.Name);
               }
           }
           catch (Exception)
           {



           }
           return cafe.ToArray();

       }
    }
}
