/*
 * Declares the global authentication settings group: three key constants, a module name, an image
 * path and one setting item per key. Both constructors call Initialize before anything else, so
 * the keys and items exist before the container is stored and, in the first constructor, before
 * the settings provider is attached.
 */
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Compression;
using System.Xml.Serialization;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    public partial class AuthenticationSettings : BaseSettingClass
    {
        /// <summary>
        /// Each key string is the identity of its item. The Keys array and every AddItem call must
        /// use the same constant.
        /// </summary>
        public const string Key_AuthenticationEnabled = "BF9E7A0F-9DA8-4ED0-B1B6-E101EAB82931";
        public const string Key_AuthenticationMethod = "E79D3608-B105-47C3-8062-551734243B2E";
        public const string Key_Domain = "Domain-B105-47C3-8062-551734243B2E";


        #region Constructor

        public AuthenticationSettings(ISettingsProvider provider, IUnityContainer container)
        {
            Initialize();
            SettingsProvider = provider;
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/Authentication.png";
            Container = container;
        }

        public AuthenticationSettings(IUnityContainer container)
        {
            Initialize();
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/Authentication.png";
            Container = container;
        }

        #endregion
        #region Initialize

        public void Initialize()
        {
            ModuleName = "Authentication";
            EncryptedCollection = false;
            GlobalSettings = true;
            // The order of Keys differs from the order of the AddItem calls below, but both cover
            // the same three constants.
            Keys = new[] { Key_AuthenticationEnabled, Key_AuthenticationMethod, Key_Domain };
            AddItem(Key_AuthenticationEnabled, "Authentication Enabled", ModuleName, false, false, "", SettingsImplementationLevel.Global, typeof(bool));
            AddItem(Key_Domain, "Domain Name", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            // The provider item is typed as IAuthorize rather than string. It also receives an
            // empty string array and a trailing true flag, arguments the other two items leave at
            // their defaults.
            AddItem(Key_AuthenticationMethod, "Authentication Provider", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(IAuthorize), new string[] { }, true);
        }
        #endregion
    }
}
