/*
 * Describes the five serial-port settings of the SPK scale to the shared settings manager and
 * reads them back. Initialize registers each key with a label, a default value and a type, all at
 * computer level, and the getters fetch the stored item by the same key. Baud rate and data bits
 * come back as strings, so the caller has to parse them. Parity and stop bits are stored as enums
 * and cast back.
 */
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Scale.BusinessObjects.Services;
using System.IO.Ports;

namespace PriraVik.Scale.SPK.Services
{
    /// <summary>
    /// Class to manage the settings of the scale implementation.  Uses the PriraVik.Client.Infrastructure
    /// settings manager library.  Inherits from BaseSettingClass, which is built on ISettingsCollection.
    /// </summary>
    public class MyScaleSettings : BaseSettingClass
    {
        #region keys

        /// <summary>
        /// Each key names one setting item, and Initialize and every getter refer to that item
        /// through the same constant.
        /// </summary>
        public const string Key_Port = "SPK_Key_Port-KT20170216";
        public const string Key_Baud = "SPK_Key_Baud-KT20170216";
        public const string Key_StopBits = "SPK_Key_StopBits-KT20170216";
        public const string Key_Parity = "SPK_Key_Parity-KT20170216";
        public const string Key_DataBits = "SPK_Key_DataBits-KT20170216";

        #endregion // end keys

        /// <summary>
        /// Used when a settings provider is supplied: the items are registered first and the
        /// provider is attached afterwards.
        /// </summary>
        public MyScaleSettings(ISettingsProvider provider)
        {
            Initialize();
            this.SettingsProvider = provider;
        }

        /// <summary>
        /// Class constructor.  Initializes the settings.
        /// </summary>
        public MyScaleSettings()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes our object
        /// </summary>
        public void Initialize()
        {
            this.ModuleName = "SPK Dimensionalizer Module";
            this.EncryptedCollection = false;
            this.GlobalSettings = false;
            this.CustomSetupScreen = true;
            this.Keys = new string[] { Key_Port, Key_Baud, Key_StopBits, Key_Parity, Key_DataBits };

            this.AddItem(Key_Port, "COM Port", this.ModuleName, false, "COM1", "", SettingsImplementationLevel.Computer, typeof(string));
            this.AddItem(Key_Baud, "Baud Rate", this.ModuleName, false, "19200", "", SettingsImplementationLevel.Computer, typeof(string));
            this.AddItem(Key_DataBits, "Data Bits", this.ModuleName, false, "8", null, SettingsImplementationLevel.Computer, typeof(string));

            // Parity and stop bits are registered with their enum types, which lets GetParity and
            // GetStopBits cast ValueEnum back.
            this.AddItem(Key_Parity, "Parity", this.ModuleName, false, Parity.None, null, SettingsImplementationLevel.Computer, typeof(Parity), null, false, true);
            this.AddItem(Key_StopBits, "Stop Bits", this.ModuleName, false, StopBits.One, null, SettingsImplementationLevel.Computer, typeof(StopBits), null, false, true);
        }

        public StopBits GetStopBits()
        {
            return (StopBits)this.GetSettingItem(Key_StopBits).ValueEnum;
        }

        public Parity GetParity()
        {
            return (Parity)this.GetSettingItem(Key_Parity).ValueEnum;
        }

        /// <summary>
        /// Returned as text; ReadSPKScale converts it with Int32.Parse, so a non-numeric stored
        /// value fails there rather than here.
        /// </summary>
        public string GetDataBits()
        {
            return this.GetSettingItem(Key_DataBits).Value;
        }

        public string GetBaudRate()
        {
            return this.GetSettingItem(Key_Baud).Value;
        }
        public string GetPort()
        {
            return this.GetSettingItem(Key_Port).Value;
        }
    }
}
