using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Scale.BusinessObjects.Enums;
using Priravik.Scale.Mettler.CargoScan.Enums;
using Priravik.Scale.Mettler.CargoScan.Models;
using System.IO.Ports;

namespace Priravik.Scale.Mettler.CargoScan.Services
{
    /// <summary>
    /// The CargoScan's stored settings, read and written item by item through ScaleImplemenation's
    /// Settings. Enum items carry their enum type so ValueEnum reads them back. The field items
    /// are 1-based positions in the comma-separated reply; an error field of 0 turns that check off.
    /// </summary>
    public class MyScaleSettings : BaseSettingClass
    {
        public MyScaleSettings(ISettingsProvider provider)
        {
            Initialize();
            SettingsProvider = provider;
        }

        public MyScaleSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            ModuleName = SettingsName.Name;
            EncryptedCollection = false;
            GlobalSettings = false;
            CustomSetupScreen = true;
            Keys = new[]
            {
                "CommunicationType-DimensionalizerCSN810", "COM-BaudRate-DimensionalizerCSN810", "COM-Port-DimensionalizerCSN810",
                "COM-Parity-DimensionalizerCSN810", "COM-StopBits-DimensionalizerCSN810", "COM-DataBits-DimensionalizerCSN810",
                "COM-TimeOut-DimensionalizerCSN810", "TCP-Address-DimensionalizerCSN810", "TCP=Port-DimensionalizerCSN810",
                "TCP-TimeOut-DimensionalizerCSN810", "StringToSend-DimensionalizerCSN810", "WeightField-DimensionalizerCSN810",
                "WeightUnits-DimensionalizerCSN810", "WeightErrorField-DimensionalizerCSN810", "LengthField-DimensionalizerCSN810",
                "WidthField-DimensionalizerCSN810", "HeightField-DimensionalizerCSN810", "DIMErrorField-DimensionalizerCSN810",
                "DIMUnits-DimensionalizerCSN810"
            };
            var level = SettingsImplementationLevel.Station;

            AddItem("CommunicationType-DimensionalizerCSN810", "Communication Type", ModuleName, false, CommunicationType.COM, null, level, typeof(CommunicationType), null, false, true);
            AddItem("COM-BaudRate-DimensionalizerCSN810", "Baud Rate", ModuleName, false, "9600", "", level, typeof(string));
            AddItem("COM-Port-DimensionalizerCSN810", "COM Port", ModuleName, false, PortType.COM1, null, level, typeof(PortType), null, false, true);
            AddItem("COM-Parity-DimensionalizerCSN810", "Parity", ModuleName, false, Parity.None, null, level, typeof(Parity), null, false, true);
            AddItem("COM-StopBits-DimensionalizerCSN810", "Stop Bits", ModuleName, false, StopBits.One, null, level, typeof(StopBits), null, false, true);
            AddItem("COM-DataBits-DimensionalizerCSN810", "Data Bits", ModuleName, false, "8", "", level, typeof(string));
            AddItem("COM-TimeOut-DimensionalizerCSN810", "COM Time Out", ModuleName, false, "10000", "", level, typeof(string));
            AddItem("TCP-Address-DimensionalizerCSN810", "IP Address", ModuleName, false, "", "", level, typeof(string));
            AddItem("TCP=Port-DimensionalizerCSN810", "IP Port", ModuleName, false, "8000", "", level, typeof(string));
            AddItem("TCP-TimeOut-DimensionalizerCSN810", "IP Time Out", ModuleName, false, "10000", "", level, typeof(string));
            AddItem("StringToSend-DimensionalizerCSN810", "String To Send", ModuleName, false, "", "", level, typeof(string));
            AddItem("WeightField-DimensionalizerCSN810", "Weight Field", ModuleName, false, "1", "", level, typeof(string));
            AddItem("WeightUnits-DimensionalizerCSN810", "Weight Units", ModuleName, false, WeightType.Pounds, null, level, typeof(WeightType), null, false, true);
            AddItem("WeightErrorField-DimensionalizerCSN810", "Weight Error Field", ModuleName, false, "0", "", level, typeof(string));
            AddItem("LengthField-DimensionalizerCSN810", "Length Field", ModuleName, false, "2", "", level, typeof(string));
            AddItem("WidthField-DimensionalizerCSN810", "Width Field", ModuleName, false, "3", "", level, typeof(string));
            AddItem("HeightField-DimensionalizerCSN810", "Height Field", ModuleName, false, "4", "", level, typeof(string));
            AddItem("DIMErrorField-DimensionalizerCSN810", "DIM Error Field", ModuleName, false, "0", "", level, typeof(string));
            AddItem("DIMUnits-DimensionalizerCSN810", "DIM Units", ModuleName, false, DimensionMeasurementType.Inches, null, level, typeof(DimensionMeasurementType), null, false, true);
        }
    }
}
