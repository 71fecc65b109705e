/*
 * Describes the user-level Auto Restart settings: an enabled flag, plus an hour and a minute
 * picked from zero-padded lists. Both constructors run Initialize, which sets the image path,
 * module name, keys and items. The constructor that takes a provider assigns it afterwards.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Restart.Models;
using System;
using System.Linq;
using System.Reflection;

namespace PriraVik.Desktop.Restart
{
    public class RestartSettings : BaseSettingClass
    {
        /// <summary>
        /// RestartService looks up these keys in the loaded values, so changing them must be
        /// matched there.
        /// </summary>
        public const string Key_Hours = "RstHours-4377febcdbc9";
        public const string Key_Minute = "RstMin-eecbe5490eec";
        public const string Key_Enabled = "RstEnabled-3b37cee67550";

        public RestartSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public RestartSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            var imageLocation = Assembly.GetExecutingAssembly().FullName;
            string path = "Views/Images/Restart40.png";
            Uri uri = new Uri("pack://application:,,,/" + imageLocation + ";component/" + path, UriKind.RelativeOrAbsolute);
            ImagePackPath = uri.ToString();

            ModuleName = SettingsName.Name;
            EncryptedCollection = false;
            GlobalSettings = false;
            // Keys lists exactly the three items added below.
            Keys =new string[] { Key_Enabled, Key_Hours, Key_Minute };

            // Hour choices run "00" to "23", and minute choices run "00" to "59".
            string[] hrs = FormattedTimeInteger.FormattedTime(23).ToArray();
            string[] mins = FormattedTimeInteger.FormattedTime(59).ToArray();

            AddItem(Key_Enabled, "Enabled", ModuleName, false, "", "", SettingsImplementationLevel.User, typeof(bool));
            // The defaults "01" and "42" match the 01:42 fallback time that RestartService starts
            // with.
            AddItem(Key_Hours, "Hour", ModuleName, false, "01", "", SettingsImplementationLevel.User, typeof(string[]), hrs);
            AddItem(Key_Minute, "Minute", ModuleName, false, "42", "", SettingsImplementationLevel.User, typeof(string[]), mins);
        }
    }
}
