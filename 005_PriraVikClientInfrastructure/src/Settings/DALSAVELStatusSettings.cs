/*
 * Two settings classes share the "DALSAVELStatus" module name and persist locally.
 * BasicControlPanelSecurity holds an enabled flag, a password, a security question and an answer;
 * the password and answer are stored only as Rijndael-encrypted text and are checked by encrypting
 * the input again and comparing the results. CICAutoLoginEnabledSettings holds one auto-login
 * flag, stored as a fresh salt, a divider and text encrypted with that salt. Each class registers
 * its items in Initialize through the inherited AddItem. Its accessors then read items through
 * GetSettingItem and write them into the inherited Values collection by exact key.
 */
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Encryption;
using Unity;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Controls;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// Guards the control panel with a password and a security question. The secret values never
    /// sit in Values as plain text.
    /// </summary>
    public class BasicControlPanelSecurity : BaseSettingClass
    {



        /// <summary>
        /// The accessors below look items up by these exact strings, so each one must match the key
        /// passed to AddItem in Initialize.
        /// </summary>
        public const string Key_Enabled = "CTLPDWEnabled-20160426";
        public const string Key_Password = "CTLPDWZYT-20160426";
        public const string Key_Question = "CTLPDWQuestion-20160426";
        public const string Key_Answer = "CTLPDWAnswer-20160426";

        string ky = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Initialize runs before the provider and container are assigned, so it must not depend on
        /// them. The parameterless constructor never sets either one.
        /// </summary>
        public BasicControlPanelSecurity(ISettingsProvider provider, IUnityContainer container)
        {

            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/ControlPanelPassword.png";
            Initialize();
            SettingsProvider = provider;
            PersistLocal = true;
            Container = container;

            EncryptedCollection = true;
            CustomSetupScreen = true;

        }

        public BasicControlPanelSecurity()
        {

            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/ControlPanelPassword.png";

            Initialize();
            PersistLocal = true;
            EncryptedCollection = true;
            CustomSetupScreen = true;

        }

        /// <summary>
        /// Every key used by the accessors is registered here. The setters write through
        /// Values.FirstOrDefault and the getters through GetSettingItem, so the items must exist
        /// before any property or Set method is used.
        /// </summary>
        public void Initialize()
        {

            ModuleName = "DALSAVELStatus";
            EncryptedCollection = true;
            PersistLocal = true;

            Keys = new string[] { Key_Enabled, Key_Password, Key_Question, Key_Answer };

            AddItem(
                Key_Enabled,
                "Control Panel Password Enabled",
                ModuleName,
                false,
                false,
                "",
                SettingsImplementationLevel.Global,
                typeof(Boolean),
                new string[] { }, false, false);

            AddItem(
                Key_Password,
                "Control Panel Password",
                ModuleName,
                true,
                "",
                "",
                SettingsImplementationLevel.Global,
                typeof(string),
                new string[] { }, false, false);

            AddItem(
                Key_Question,
                "Control Panel Security Question",
                ModuleName,
                false,
                "",
                "",
                SettingsImplementationLevel.Global,
                typeof(string),
                new string[] { }, false, false);

            AddItem(
                Key_Answer,
                "Control Panel Security Answer",
                ModuleName,
                true,
                "",
                "",
                SettingsImplementationLevel.Global,
                typeof(string),
                new string[] { }, false, false);




        }

        /// <summary>
        /// The getter returns the trimmed question, or "" for null or whitespace. The setter stores
        /// the value as given, without trimming it.
        /// </summary>
        public string SecurityQuestion
        {
            get
            {
                
                string s = GetSettingItem(Key_Question).Value;
                if (s == null || s.Trim() == "") return "";
                return s.Trim();
            }
            set
            {

                this.Values.FirstOrDefault(k => k.Key == Key_Question).Value = value;

            }
        }


        /// <summary>
        /// Only the encrypted form is stored. The password is not trimmed or lowercased, so "Abc"
        /// and "abc" give different stored values and CheckPassword is case-sensitive.
        /// </summary>
        public void SetPassword(System.Security.SecureString s)
        {
            Values.FirstOrDefault(k => k.Key == Key_Password).Value = enc(s);

        }

        /// <summary>
        /// Copies the SecureString to a plain string and, when toLower is set, trims and lowercases
        /// it. It then encrypts the result with ky. Any exception returns "", which CheckPassword
        /// and CheckAnswer read the same way as "nothing stored".
        /// </summary>
        private string enc(System.Security.SecureString s, bool toLower = false)
        {
            try
            {

                string t = GetString(s);
                PriraVik.Encryption.EncryptionManager em = new PriraVik.Encryption.EncryptionManager();
                if (toLower)
                {
                    t = t.Trim().ToLower();
                }
                string rt = em.EncryptTextRijndael(ky, t);
                return rt;
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// The answer is normalized before encryption, so " Blue " is stored as the encrypted form
        /// of "blue".
        /// </summary>
        public void SetAnswer(System.Security.SecureString s)
        {
            Values.FirstOrDefault(k => k.Key == Key_Answer).Value = enc(s, true);
        }

        /// <summary>
        /// Applies the same trim and lowercase as the SecureString overload, with null treated as
        /// "". If encryption throws, es stays "" and that empty value is what gets stored.
        /// </summary>
        public void SetAnswer(string s)
        {

            string es = "";
            if (s == null) s = "";

            s = s.Trim().ToLower();
            try
            {
                PriraVik.Encryption.EncryptionManager em = new PriraVik.Encryption.EncryptionManager();
                es = em.EncryptTextRijndael(ky, s);
            }
            catch (Exception)
            {

            }
            Values.FirstOrDefault(k => k.Key == Key_Answer).Value = es;
        }

        /// <summary>
        /// When a password is stored, the supplied one is encrypted again and the two encrypted
        /// strings are compared. A match therefore needs the same key and text to encrypt to the
        /// same output every time. With nothing stored, the input is compared against an empty
        /// string instead.
        /// </summary>
        public bool CheckPassword(System.Security.SecureString s)
        {
            string e = "";
            string s1 = Values.FirstOrDefault(k => k.Key == Key_Password).Value;
            if (s1 == null || s1 == "")
            {
            }
            else
            {

                return enc(s) == s1;
            }

            return CompareSecureStrings.Compare(s, e);

        }

        /// <summary>
        /// Works like CheckPassword, but the input is trimmed and lowercased first. This matches
        /// how SetAnswer stored it, so case and surrounding spaces do not affect the result.
        /// </summary>
        public bool CheckAnswer(System.Security.SecureString s)
        {
            string e = "";
            string s1 = Values.FirstOrDefault(k => k.Key == Key_Answer).Value;
            if (s1 == null || s1 == "")
            {
            }
            else
            {
                return enc(s, true) == s1;
            }

            return CompareSecureStrings.Compare(s, e);

        }

        /// <summary>
        /// Copies the secure contents into an unmanaged Unicode buffer and reads that buffer into a
        /// managed string. The finally block zeroes and frees the buffer whether or not the read
        /// succeeds. Null input returns "".
        /// </summary>
        private string GetString(SecureString s1)
        {
            if (s1 == null) return "";

            IntPtr ptr1 = IntPtr.Zero;
            try
            {
                ptr1 = Marshal.SecureStringToGlobalAllocUnicode(s1);
                return Marshal.PtrToStringUni(ptr1);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr1);
            }
        }
        /// <summary>
        /// Only the exact text "APPROVED" counts as enabled. Null, blank, "HECK_NO" or any other
        /// text reads as false.
        /// </summary>
        public bool Enabled
        {
            get
            {
                string s = GetSettingItem(Key_Enabled).Value;
                if (s == null || s.Trim() == "") return false;
                if (s == "APPROVED") return true;

                return false;
            }
            set
            {

                if (value)
                {
                    Values.FirstOrDefault(k => k.Key == Key_Enabled).Value = "APPROVED";
                }
                else
                {
                    Values.FirstOrDefault(k => k.Key == Key_Enabled).Value = "HECK_NO";
                }
            }
        }

    }

    /// <summary>
    /// Holds the auto-login flag under the same module name, stored encrypted with a new salt on
    /// every save.
    /// </summary>
    public class CICAutoLoginEnabledSettings : BaseSettingClass
    {



        public const string Key_Enabled = "Enabled-9C69FAD16541";
        /// <summary>
        /// The getter splits the stored value on this text. The salt and the encrypted text are
        /// therefore read back correctly only if neither of them contains it.
        /// </summary>
        string devider = "^(TBIQWERTY)^||";

        public CICAutoLoginEnabledSettings(ISettingsProvider provider, IUnityContainer container)
        {

            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/IntegrationIcon.png";
            Initialize();
            SettingsProvider = provider;
            PersistLocal = true;
            Container = container;

            CustomSetupScreen = true;

        }

        public CICAutoLoginEnabledSettings()
        {

            ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/IntegrationIcon.png";

            Initialize();
            PersistLocal = true;
            CustomSetupScreen = true;

        }

        public void Initialize()
        {

            ModuleName = "DALSAVELStatus";
            PersistLocal = true;



            Keys = new string[] { Key_Enabled };

            AddItem(
                Key_Enabled,
                "Auto Login Enabled",
                ModuleName,
                true,
                "",
                "",
                SettingsImplementationLevel.Global,
                typeof(string),
                new string[] { }, false, false);

        }

        /// <summary>
        /// The getter accepts two stored forms: salt, divider and encrypted text, or a plain
        /// "APPROVED". Every other form returns false.
        /// </summary>
        public bool Enabled
        {
            get
            {


                try
                {
                    string s = GetSettingItem(Key_Enabled).Value;
                    if (s == null || s.Trim() == "") return false;

                    if (s.Contains(devider))
                    {
                        // With RemoveEmptyEntries, the first part is the salt, used as the
                        // decryption key, and the second is the encrypted text. Any parts after
                        // the second are ignored, and fewer than two parts falls through to false.
                        string[] st = s.Split(new[] { devider }, StringSplitOptions.RemoveEmptyEntries);
                        if (st.Length > 1)
                        {
                            string k = st[0];
                            string e = st[1];

                            EncryptionHelper eh = new EncryptionHelper();

                            s = eh.Decrypt(e, k);
                            // The code tests with Contains rather than equality because the setter
                            // appends "_" and a timestamp, as in "APPROVED_" followed by the time.
                            if (s.ToUpper().Contains("APPROVED")) return true;
                            

                        }
                    }
                    else
                    {
                        // A value with no divider is compared as plain text, so an unencrypted
                        // "APPROVED" still reads as true.
                        if (s == "APPROVED") return true;
                        return false;
                    }
                }
                catch (Exception)
                {




                }
                // Reached on failed decryption, a missing or empty item, or an encrypted value
                // that did not contain "APPROVED".
                return false;


            }
            // The setter builds "APPROVED_" or "HECK_NO_" plus the current time, so each save
            // encrypts different text. It encrypts that under a newly created salt and stores salt
            // + devider + encrypted text. Any exception is swallowed and the previous value stays
            // in place.
            set
            {

                try
                {
                    string tVal = "HECK_NO";
                    if (value) tVal = "APPROVED";
                    tVal = tVal + "_" + DateTime.Now.ToString();

                    EncryptionHelper eh = new EncryptionHelper();
                    string k = eh.CreateNewSalt(20, 7);
                    string tVal1 = k + this.devider+ eh.Encrypt(tVal.ToString(), k);

                    Values.FirstOrDefault(k1 => k1.Key == Key_Enabled).Value = tVal1;
                }
                catch (Exception)
                {




                }


            }
        }

    }

}
