/*
 * Holds a per-user, locally persisted password for configuration access, stored encrypted together
 * with the index that rebuilds its salt. SetPassword picks a random index, derives a salt from it,
 * encrypts the plain text and stores both the cipher text and the index. PasswordMatch reads the
 * index back, rebuilds the same salt and compares the decrypted value with the candidate. Both
 * methods turn the SecureString into a managed string through SecureStringToString.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Compression;
using System;
using System.Xml.Serialization;
using System.Security;
using System.Runtime.InteropServices;

namespace PriraVik.Client.Infrastructure.Settings
{
    public partial class ConfigurationPasswordSettings : BaseSettingClass
    {
        #region Keys

        public const string Key_Enabled = "CFGPWDEnabled_20171003_NZ";

        public const string Key_Password = "CFGPNACL_20171003_NZ";

        public const string Key_Salt = "CFGPIDX_20171003_NZ";

        /// <summary>
        /// Salt length passed to CreateNewSalt. SetPassword and PasswordMatch must use the same
        /// value, or the rebuilt salt will not decrypt passwords that were already stored.
        /// </summary>
        private int _encryptionLength = 15;

        #endregion
        #region Constructor

        public ConfigurationPasswordSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public ConfigurationPasswordSettings()
        {
            Initialize();
        }

        #endregion
        #region Initialize

        public void Initialize()
        {
            ModuleName = "Locale";
            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/Language.png";
            EncryptedCollection = false;
            GlobalSettings = false;
            CustomSetupScreen = true;
            PersistLocal = true;
            Keys = new[] { Key_Enabled, Key_Password, Key_Salt };
            AddItem(Key_Enabled, "User Config Password Enabled", ModuleName, false, "", "false", SettingsImplementationLevel.User, typeof(bool), customSetupScreen: true);
            AddItem(Key_Password, "User Config Password", ModuleName, true, "", "", SettingsImplementationLevel.User, typeof(string), customSetupScreen: true);
            AddItem(Key_Salt, "SALT", ModuleName, true, "", "", SettingsImplementationLevel.User, typeof(string), customSetupScreen: true);
        }

        #endregion
        #region Properties

        public bool PasswordEnabled
        {
            get { return GetSettingItem(Key_Enabled).ValueBool; }
            set
            {
                GetSettingItem(Key_Enabled).Value = value.ToString();
            }
        }

        public bool PasswordMatch(SecureString str)
        {
            // Any failure while reading the index, building the salt or decrypting is caught. A
            // missing or damaged entry therefore yields false rather than an exception.
            try
            {
                int idx = GetSettingItem(Key_Salt).ValueInt;
                string salt = StringEncryptionHelper.CreateNewSalt(idx, _encryptionLength);
                if ( SecureStringToString(str) == StringEncryptionHelper.Decrypt(GetSettingItem(Key_Password).Value, salt))
                    return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        public void SetPassword(SecureString str)
	{
            // RandomIndex(19) returns a start position of 1 or more. Only this index is stored, so
            // the salt itself never persists and is recomputed from the index on every check.
            int idx = StringEncryptionHelper.RandomIndex(19);
            string salt = StringEncryptionHelper.CreateNewSalt(idx, _encryptionLength);
            GetSettingItem(Key_Password).Value = StringEncryptionHelper.Encrypt(SecureStringToString(str), salt);
            // The index is saved as a decimal string, so PasswordMatch can read it back through
            // ValueInt.
            GetSettingItem(Key_Salt).Value = idx.ToString();
    }

        private string SecureStringToString(SecureString value)
        {
            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                // Copies the secure contents into unmanaged memory and builds a managed string
                // from them. The finally block zeroes and frees that buffer even if the conversion
                // throws.
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }
        #endregion


    }
}
