/*
 * Stores a client's link restart request as a global, unencrypted settings module with three
 * string items: the initiating client, the request time and a message. Both constructors run
 * Initialize, which registers the keys and items, and the provider constructor assigns
 * SettingsProvider only after that. Each property finds its item in Values by key with First, so a
 * missing item makes the setters and the two string getters throw. The date getter is the
 * exception, because its lookup sits inside a try block.
 */
using System;
using System.Linq;
using System.Windows;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.VersionManager;

namespace PriraVik.Desktop.Integration.GUI
{
    /// <summary>
    /// Link Restart Request Settings
    /// </summary>
    public class LinkResetRequestSettings : BaseSettingClass
    {
        #region Keys

        public const string Key_InitiatingClient = "InitiatingClient";
        public const string Key_RestartDate = "RestartDateTime";
        public const string Key_Message = "Message";

        public const string SettingName = "Link Restart";

        #endregion

        #region Constructors and Initialization

        public LinkResetRequestSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public LinkResetRequestSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            ModuleName = SettingName;
            EncryptedCollection = false;
            GlobalSettings = true;
            CustomSetupScreen = true;

            // These are the same three keys registered by AddItem below, and the properties look
            // their items up by these names.
            Keys = new[] { Key_InitiatingClient, Key_RestartDate, Key_Message };

            AddItem(Key_InitiatingClient, "Client Name", ModuleName, false, "", "", SettingsImplementationLevel.Both, typeof(string), null, false, false);
            AddItem(Key_RestartDate, "Request Time UTC", ModuleName, false, "", "", SettingsImplementationLevel.Both, typeof(string), null, false, false);
            AddItem(Key_Message, Key_Message, ModuleName, false, "", "", SettingsImplementationLevel.Both, typeof(string), null, false, false);
        }

        #endregion

        #region Settings

        /// <summary>
        /// Return/Set the MachineName of client initiating the request
        /// </summary>
        public String MachineName
        {
            get
            {
                return Values.First(k => k.Key == Key_InitiatingClient).Value;
            }
            set
            {
                Values.First(k => k.Key == Key_InitiatingClient).Value = value;
            }
        }

        /// <summary>
        /// Return or Set the RestartRequestDate in UTC.  If can't parse it, it will return January 1, 1900
        /// </summary>
        public DateTime RestartRequestDate
        {
            get
            {
                try
                {
                    string date = Values.First(k => k.Key == Key_RestartDate).Value;
                    if (!String.IsNullOrEmpty(date))
                    {
                        DateTime restartDate = default(DateTime);
                        // TryParse reads the text with the current culture, so a value written
                        // under another culture may fail to parse and fall through to the
                        // fallback.
                        if (DateTime.TryParse(date, out restartDate))
                        {
                            return restartDate;
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Fallback for null or empty text, unparseable text, or any exception from the
                // lookup, including a missing item.
                return new DateTime(1900, 1, 1, 1, 1, 1);

            }
            set
            {
                // ToString() uses the current culture's general format, which drops fractional
                // seconds and carries no DateTimeKind. A UTC value set here therefore reads back
                // as Unspecified and truncated to whole seconds.
                string restartDate = value.ToString().Trim();
                Values.First(k => k.Key == Key_RestartDate).Value = restartDate;
            }
        }

        /// <summary>
        /// Return the message sent by the client to the Client Restart Service
        /// </summary>
        public String RestartMessage
        {
            get
            {
                return Values.First(k => k.Key == Key_Message).Value;
            }
            set
            {
                Values.First(k => k.Key == Key_Message).Value = value;
            }

        }
        #endregion
    }
}
