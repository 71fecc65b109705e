using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Client.Infrastructure.Transaction
{
    /// <summary>
    /// The program's own key and password for the carrier's web services (the CSP credentials),
    /// kept encrypted in the local settings collection "Web Service Keys".
    /// </summary>
    public static class WebServiceKeys
    {
        public static string Key
        {
            get { return Load().GetSettingItem(WebServiceKeySettings.Key_Key).Value; }
        }

        public static string Password
        {
            get { return Load().GetSettingItem(WebServiceKeySettings.Key_Password).Value; }
        }

        /// <summary>The client product id that the carrier's web service requests carry (026, 136).</summary>
        public static string CSPClientProductID
        {
            get { return Load().GetSettingItem(WebServiceKeySettings.Key_ClientProductID).Value; }
        }

        /// <summary>The client product version that the carrier's web service requests carry (026, 136).</summary>
        public static string VendorProductVersion
        {
            get { return Load().GetSettingItem(WebServiceKeySettings.Key_ProductVersion).Value; }
        }

        /// <summary>The CSP solution id that the subscription (meter) request carries (136).</summary>
        public static string CSPSolutionID
        {
            get { return Load().GetSettingItem(WebServiceKeySettings.Key_SolutionID).Value; }
        }

        private static WebServiceKeySettings Load()
        {
            var settings = new WebServiceKeySettings();
            settings.Load(SettingsImplementationLevel.Global, "");
            return settings;
        }
    }

    /// <summary>
    /// The settings collection that holds the web service key and password.
    /// </summary>
    public class WebServiceKeySettings : BaseSettingClass
    {
        public const string Key_Key = "WebServiceKeys-Key";
        public const string Key_Password = "WebServiceKeys-Password";
        public const string Key_ClientProductID = "WebServiceKeys-ClientProductID";
        public const string Key_ProductVersion = "WebServiceKeys-ProductVersion";
        public const string Key_SolutionID = "WebServiceKeys-SolutionID";

        public WebServiceKeySettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            ModuleName = "Web Service Keys";
            PersistLocal = true;
            EncryptedCollection = true;
            Keys = new[] { Key_Key, Key_Password, Key_ClientProductID, Key_ProductVersion, Key_SolutionID };
            AddItem(Key_Key, "Web Services Key", ModuleName, true, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_Password, "Web Services Password", ModuleName, true, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_ClientProductID, "Web Services Client Product ID", ModuleName, true, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_ProductVersion, "Web Services Client Product Version", ModuleName, true, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_SolutionID, "Web Services CSP Solution ID", ModuleName, true, "", "", SettingsImplementationLevel.Global, typeof(string));
        }
    }
}
