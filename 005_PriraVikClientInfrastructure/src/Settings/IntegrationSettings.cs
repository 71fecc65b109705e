/*
 * Defines the global integration settings group. It holds a single string item naming the default
 * integration, exposed read-only through IntegrationID. Initialize builds the item before either
 * constructor stores the container or the provider.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Compression;
using System;
using System.Xml.Serialization;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    public partial class IntegrationSettings : BaseSettingClass
    {
        #region Keys

        public const string Key_Integration = "E87384DB-CEC7-485F-A774-221C94876FC9";

        #endregion
        #region Constructor

        public IntegrationSettings(ISettingsProvider provider, IUnityContainer container)
        {
            Initialize();
            SettingsProvider = provider;
            Container = container;
        }

        public IntegrationSettings(IUnityContainer container)
        {
            Initialize();
            Container = container;
        }

        #endregion
        #region Initialize

        public void Initialize()
        {
            ModuleName = "Integration";
            EncryptedCollection = false;
            GlobalSettings = true;
            Keys = new[] { Key_Integration };
            AddItem(Key_Integration, "Default Integration", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof (string));
        }

        #endregion
        #region Properties

        public string IntegrationID
        {
            // Any exception from looking up or reading the item is swallowed and an empty string
            // is returned. Callers therefore see "" both when nothing is configured and when the
            // read fails.
            get { try { return GetSettingItem(Key_Integration).Value; } catch (Exception) { } return ""; }
        }

        #endregion


    }
}
