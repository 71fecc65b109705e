/*
 * Stores one encrypted, locally persisted user-level value: the id of the default user profile.
 * The property getter reloads the user-level collection before each read, and the setter saves
 * immediately after writing, so callers never call Load or Save themselves. A missing or
 * unreadable value comes back as -1 rather than as an exception.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Compression;
using System;
using System.Xml.Serialization;
using System.Linq;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    public partial class DefaultUserProfileEnabledSettings : BaseSettingClass
    {
        #region Keys

        public const string Key_DefaultProfile = "DfltUsrPrl_20160711_nz";


        #endregion
        #region Constructor

        public DefaultUserProfileEnabledSettings(ISettingsProvider provider, IUnityContainer container)
        {
            // ImagePackPath is set before Initialize because Initialize never touches it.
            // CustomSetupScreen is set only in the constructors, not in Initialize.
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/IntegrationIcon.png";
            Initialize();
            SettingsProvider = provider;
            PersistLocal = true;
            Container = container;
            EncryptedCollection = true;
            CustomSetupScreen = true;
        }

        public DefaultUserProfileEnabledSettings()
        {
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/IntegrationIcon.png";
            Initialize();
            PersistLocal = true;
            EncryptedCollection = true;
            CustomSetupScreen = true;
        }

        #endregion
        #region Initialize

        public void Initialize()
        {
            ModuleName = "UsrPfrl";
            EncryptedCollection = true;
            PersistLocal = true;
            Keys = new[] { Key_DefaultProfile };

            AddItem(Key_DefaultProfile, "Default User Profile", ModuleName, true, "", "", SettingsImplementationLevel.User, typeof(string), new string[] { });
        }

        #endregion
        #region Properties

        /// <summary>
        /// Although the type is Nullable&lt;int&gt;, the getter never returns null. A stored id is
        /// returned as is, and any exception from Load or ValueInt yields -1.
        /// </summary>
        public Nullable<int> DefaultUserProfileName
        {
            get
            {
                try
                {
                    Load( SettingsImplementationLevel.User , "" );
                    int id = GetSettingItem(Key_DefaultProfile).ValueInt;
                    return new Nullable<int>(id);
                }
                catch (Exception)
                {
                }
                return new Nullable<int>(-1);
            }
            set
            {
                // Null is written as "-1", which matches the getter's fallback, so a cleared
                // profile and an unreadable value read back the same way.
                if (value == null)
                    Values.FirstOrDefault(k => k.Key == Key_DefaultProfile).Value = "-1";
                else
                    Values.FirstOrDefault(k => k.Key == Key_DefaultProfile).Value = value.ToString();
                // Every assignment saves at User level with an empty second argument, the same
                // arguments the getter passes to Load.
                Save( SettingsImplementationLevel.User , "");
            }

        }
        #endregion


    }
}
