/*
 * Holds the editable CargoScan settings as change-notifying properties, plus the lists of choices
 * shown for selection. Numeric settings are kept as strings and accepted only when they consist of
 * digits. Rejected input either falls back to a fixed default or keeps the previous value, and
 * change notification fires in both cases. The communication type drives the derived ISCOM flag,
 * and SelectedComPort is a second name for ComPort.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using PriraVik.Scale.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Enums;
using Priravik.Scale.Mettler.CargoScan.Enums;

namespace Priravik.Scale.Mettler.CargoScan.Models
{
    [Serializable]
    public class ScaleSettings : BaseModel
    {
        #region private fields
        //property backing variables here
        private string _IPTimeOut;
        private string _IPPort;
        private string _IPAddress;
        private string _COMTimeOut;
        private PortType _ComPort;
        private StopBits _SelectedStopBits;
        private string _StringToSend;
        private string _WeightErrorField;
        private WeightType _SelectedWeightType;
        private string _WidthField;
        private string _HeightField;
        private string _DimError;
        private DimensionMeasurementType _SelectedDimUnitType;
        private string _LengthField;
        private Parity _SelectedParity;
        private string _DataBits;
        /// <summary>
        /// Only a scratch copy: ISCOM recomputes it from the selected communication type on every
        /// read.
        /// </summary>
        private Boolean _ISCOM;
        private CommunicationType _SelectedCommunicationType;
        private string _WeightField;
        private string _BaudRate;
        private Boolean _Enabled;
        #endregion
        /// <summary>
        /// The lists are filled here, so each new instance, including those built by the Settings
        /// getter, gets its own choices.
        /// </summary>
        public ScaleSettings()
        {
            LoadLists();
        }

        #region public lists
        public List<PortType> ComPorts { get; set; }
        public List<WeightType> WeightType { get; set; }
      
        public List<StopBits> StopBits { get; set; }
        public List<Parity> Parity { get; set; }
        public List<DimensionMeasurementType> DimUnits { get; set; }
        public List<CommunicationType> CommunicationTypes { get; set; }
        #endregion
        #region public properties

        public Boolean Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; OnPropertyChanged("Enabled"); }
        }
        public string BaudRate
        {
            // A null baud rate reads as "9600" and is stored, so this getter never returns null.
            get { if (_BaudRate == null) { _BaudRate = "9600"; } return _BaudRate; }
            // Baud rate, data bits and COM timeout fall back to a default on bad input. The field
            // positions, IP port and IP timeout keep their previous value instead.
            set { _BaudRate = IsNumber(value) ? value : "9600";  OnPropertyChanged("BaudRate"); }
        }
        /// <summary>
        /// True for one or more digits; in .NET, \d also matches non-ASCII decimal digits. Inputs
        /// such as "-1", "" and " 8" fail, while "8\n" passes because $ matches before a final
        /// newline. A null input makes IsMatch throw.
        /// </summary>
        private Boolean IsNumber(string input)
        {
            Regex regex = new Regex("^\\d+$");
            return regex.IsMatch(input);
        }
        public string WeightField
        {
            get { return _WeightField; }
            set { _WeightField = IsNumber(value) ? value : _WeightField; OnPropertyChanged("WeightField"); }
        }

        public CommunicationType SelectedCommunicationType
        {
            get { return _SelectedCommunicationType; }
            // Also raises ISCOM, since that flag is derived from this value.
            set { _SelectedCommunicationType = value; OnPropertyChanged("ISCOM");  OnPropertyChanged("SelectedCommunicationType"); }
        }

        /// <summary>
        /// Derived: true only for CommunicationType.COM. Assignments are ignored because the setter
        /// recomputes the value from the selection.
        /// </summary>
        public Boolean ISCOM
        {
            get { _ISCOM = SelectedCommunicationType == Priravik.Scale.Mettler.CargoScan.Enums.CommunicationType.COM ? true : false; return _ISCOM; }
            set { _ISCOM = SelectedCommunicationType == Priravik.Scale.Mettler.CargoScan.Enums.CommunicationType.COM ? true : false; }
        }

        public string DataBits
        {
            get { return _DataBits; }
            set { _DataBits = IsNumber(value) ? value : "8"; OnPropertyChanged("DataBits"); }
        }

        public Parity SelectedParity
        {
            get { return _SelectedParity; }
            set { _SelectedParity = value; OnPropertyChanged("SelectedParity"); }
        }

        public StopBits SelectedStopBits
        {
            get { return _SelectedStopBits; }
            set { _SelectedStopBits = value; OnPropertyChanged("SelectedStopBits"); }
        }
        /// <summary>
        /// Alias for ComPort. Setting it raises "ComPort" and then "SelectedComPort".
        /// </summary>
        public PortType SelectedComPort
        {
            get { return ComPort; }
            set { ComPort = value; OnPropertyChanged("SelectedComPort"); }
        }


        public string COMTimeOut
        {
            get { return _COMTimeOut; }
            set { _COMTimeOut = IsNumber(value) ? value : "10000"; OnPropertyChanged("COMTimeOut"); }
        }
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; OnPropertyChanged("IPAddress"); }
        }
        public string IPPort
        {
            get { return _IPPort; }
            set { _IPPort = IsNumber(value) ? value : _IPPort; OnPropertyChanged("IPPort"); }
        }
        public string IPTimeOut
        {
            get { return _IPTimeOut; }
            set { _IPTimeOut = IsNumber(value) ? value : _IPTimeOut; OnPropertyChanged("IPTimeOut"); }
        }
        public string StringToSend
        {
            get { return _StringToSend; }
            set { _StringToSend = value; OnPropertyChanged("StringToSend"); }
        }
        public string WeightErrorField
        {
            get { return _WeightErrorField; }
            set
            {
                _WeightErrorField = IsNumber(value) ? value : _WeightErrorField; OnPropertyChanged("WeightErrorField");
                
            }
        }
        public WeightType SelectedWeightType
        {
            get { return _SelectedWeightType; }
            set { _SelectedWeightType = value; OnPropertyChanged("SelectedWeightType"); }
        }
        public string WidthField
        {
            get { return _WidthField; }
            set { _WidthField = IsNumber(value) ? value : _WidthField; OnPropertyChanged("WidthField"); }
        }
        public string HeightField
        {
            get { return _HeightField; }
            set { _HeightField = IsNumber(value) ? value : _HeightField; OnPropertyChanged("HeightField"); }
        }
        public string DimError
        {
            get { return _DimError; }
            set { _DimError = IsNumber(value) ? value : _DimError; OnPropertyChanged("DimError"); }
        }
        public DimensionMeasurementType SelectedDimUnitType
        {
            get { return _SelectedDimUnitType; }
            set { _SelectedDimUnitType = value; OnPropertyChanged("SelectedDimUnitType"); }
        }
        public string LengthField
        {
            get { return _LengthField; }
            set { _LengthField = IsNumber(value) ? value : _LengthField; OnPropertyChanged("LengthField"); }
        }
        public PortType ComPort
        {
            get { return _ComPort; }
            set
            {
                _ComPort = value;
                // Inside a property setter the current method is named "set_ComPort", so dropping
                // four characters gives "ComPort". This keeps the notification name in step if the
                // property is renamed.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion
        #region private methods
        /// <summary>
        /// Load the ComboBox selection items.
        /// </summary>
        private void LoadLists()
        {
            // Only PortType values whose names contain "COM", in any letter case, are offered.
            ComPorts = new List<PortType>();
            foreach (PortType port in Enum.GetValues(typeof(PortType)))
            {
                if (port.ToString().ToUpper().Contains("COM"))
                {
                    ComPorts.Add(port);
                }
            }
            /* for clarity, load up Weight Types here is some code that uses a different solution approach.
             * Instead of using Enum.GetValues, we create a new list of the enums, and then load it together with
             * what we want added. This allows us to then refer to it in the xaml for display and selecting.*/
            WeightType = new List<PriraVik.BusinessObjects.Enums.WeightType>();
            // Only pounds and kilograms are offered for weight.
            WeightType.Add(PriraVik.BusinessObjects.Enums.WeightType.Pounds);
            WeightType.Add(PriraVik.BusinessObjects.Enums.WeightType.Kilograms);
            
            StopBits = new List<System.IO.Ports.StopBits>();
            // Stop bits, parity and communication types list every member of their enums.
            foreach (StopBits stopbit in Enum.GetValues(typeof(StopBits)))
            {
                StopBits.Add(stopbit);
            }
            Parity = new List<System.IO.Ports.Parity>();
            foreach (Parity par in Enum.GetValues(typeof(Parity)))
            {
                Parity.Add(par);
            }
            CommunicationTypes = new List<Priravik.Scale.Mettler.CargoScan.Enums.CommunicationType>();
            foreach (var comtype in Enum.GetValues(typeof(Priravik.Scale.Mettler.CargoScan.Enums.CommunicationType)))
            {
                CommunicationTypes.Add((CommunicationType)comtype);
            }
            DimUnits = new List<PriraVik.BusinessObjects.Enums.DimensionMeasurementType>();
            // Only centimeters and inches are offered for dimensions.
            DimUnits.Add(PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Centimeters);
            DimUnits.Add(PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Inches);



        }
        #endregion
    }
}
