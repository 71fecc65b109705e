/*
 * Holds one shipment scan record for data binding, and most setters raise PropertyChanged so bound
 * views refresh. Assigning Barcode goes through SetBarcode, which cleans the raw text and splits
 * it by length into TrackingNumber, ProductIndex, ApplicationData, FormID and MultiCode. Assigning
 * a non-blank EmployeeID rebuilds RecordGroupingID from that ID and today's date, so the order of
 * assignments matters, as the constructor and Clone show. CustomScanDateValue and
 * CustomScanTimeValue accept loosely formatted text, rewrite part of CustomScanDate and switch
 * CustomScanDateEnabled on. Validate gathers missing-field messages into one string instead of
 * throwing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace PriraVik.Beacon.BusinessObjects
{
    [Serializable]
    public class ImportedShipment : INotifyPropertyChanged
    {
        private int? _ID;
        private string _AirbillTypeCode;
        private DateTime _ImportDate;
        private string _Barcode;
        private Dimensions _Dimensions;
        private Weight _Weight;
        private string _ProductIndex;
        private string _TrackingNumber;
        private string _ApplicationData;
        private string _FormID;
        private bool _Processed;
        private string _RecordGroupingID;
        private string _EmployeeID;
        private string _MultiCode;
        private string _ImagePath;
        private DateTime _CustomScanDate;
        private bool _CustomScanDateEnabled;

        /// <summary>
        /// Copies each property into a new instance; Weight is copied through its own Clone, while
        /// Dimensions is assigned as it is.
        /// </summary>
        public ImportedShipment Clone()
        {
            ImportedShipment clone = new ImportedShipment();
            clone.ID = ID;
            clone.AirbillTypeCode = AirbillTypeCode;
            clone.ImportDate = ImportDate;
            // Setting Barcode makes SetBarcode derive fields on the copy, but ProductIndex,
            // TrackingNumber, ApplicationData, FormID and MultiCode are assigned afterwards, so
            // the source's real values win.
            clone.Barcode = Barcode;
            clone.Dimensions = Dimensions;
            clone.Weight = Weight.Clone();
            clone.ProductIndex = ProductIndex;
            clone.TrackingNumber = TrackingNumber;
            clone.ApplicationData = ApplicationData;
            clone.FormID = FormID;
            clone.Processed = Processed;
            // EmployeeID comes before RecordGroupingID because its setter rebuilds the grouping ID.
            clone.EmployeeID = EmployeeID;
            clone.RecordGroupingID = RecordGroupingID;
            clone.Selected = Selected;
            clone.MultiCode = MultiCode;
            clone.ImagePath = ImagePath;
            clone.CustomScanDate = CustomScanDate;
            clone.CustomScanDateEnabled = CustomScanDateEnabled;

            return clone;
        }
        /// <summary>
        /// Returns an empty string when every enabled check passes, otherwise one message per
        /// failed check, each ending in Environment.NewLine. TrackingNumber and EmployeeID are
        /// checked every time; the flags add the three track-data strings, the weight amount and
        /// the three dimensions. Blank or whitespace-only text counts as missing.
        /// </summary>
        public string Validate(bool weightRequired, bool dimsRequired, bool trackDataRequired)
        {
            StringBuilder errors = new StringBuilder();
            if (isEmpty(TrackingNumber)) errors.Append("Tracking Number is required.").Append(Environment.NewLine);
            if (trackDataRequired)
            {
                if (isEmpty(ProductIndex)) errors.Append("Product Index is required.").Append(Environment.NewLine);
                if (isEmpty(FormID)) errors.Append("Form ID is required.").Append(Environment.NewLine);
                if (isEmpty(ApplicationData)) errors.Append("Application Data is required.").Append(Environment.NewLine);
            }
            if (isEmpty(EmployeeID)) errors.Append("Employee ID is required.").Append(Environment.NewLine);
            if (weightRequired)
            {
                // Weight.Amount and the dimension values are nullable, so a zero passes and only
                // an unset value fails.
                if (!Weight.Amount.HasValue) errors.Append("Weight is required.").Append(Environment.NewLine);
            }
            if (dimsRequired)
            {
                if (!Dimensions.Length.HasValue) errors.Append("Length is required.").Append(Environment.NewLine);
                if (!Dimensions.Width.HasValue) errors.Append("Width is required.").Append(Environment.NewLine);
                if (!Dimensions.Height.HasValue) errors.Append("Height is required.").Append(Environment.NewLine);
            }

            return errors.ToString();
        }
        public string Validate()
        {
            return Validate(true, true, true);
        }

        /// <summary>
        /// Each setter raises PropertyChanged with its own accessor name minus the first four
        /// characters; the runtime names a property setter set_ImagePath, so the event carries
        /// ImagePath, and renaming a property renames its event with it.
        /// </summary>
        public string ImagePath { get { return _ImagePath; } set { _ImagePath = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); } }
        public string MultiCode { get { return _MultiCode; } set { _MultiCode = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); } }
        /// <summary>
        /// Treats null, empty and whitespace-only text as empty.
        /// </summary>
        private bool isEmpty(string s)
        {
            if (s == null || s.Trim() == "") return true;
            return false;
        }
        [Description("NOTIMPORTABLE")]
        public bool Selected { get { return _Selected; } set { _Selected = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); } }
        private bool _Selected = false;
        /// <summary>
        /// Most backing fields are set directly, so no PropertyChanged is raised for them; the
        /// later lines go through the setters.
        /// </summary>
        public ImportedShipment()
        {
            _ID = null;
            _AirbillTypeCode = "";
            _ImportDate = DateTime.Now;
            _Barcode = "";
            _Dimensions = new Dimensions();
            _Weight = new Weight();
            _ProductIndex = "";
            _TrackingNumber = "";
            _ApplicationData = "";
            _FormID = "";
            Processed = false;
            // RecordGroupingID is cleared before EmployeeID is set, and the default EmployeeID is
            // non-blank, so a new instance ends with a grouping ID of that ID, an underscore and
            // today's date; swapping these two lines would leave it empty.
            RecordGroupingID = "";
            EmployeeID = "00000000000000";
            ImagePath = "";
            CustomScanDateEnabled = false;
            // The date starts at creation time but stays disabled, so CustomScanDateFormatted
            // reports [NONE] until a date or time is parsed or the flag is set.
            CustomScanDate = DateTime.Now;
        }

        /// <summary>
        /// The getter formats CustomScanDate as yyyyMMdd. The setter ignores null or empty input,
        /// strips spaces, slashes, backslashes, dots, dashes and colons, and needs at least 8
        /// characters: characters 0-3 give the year, 4-5 the month, 6-7 the day, and anything after
        /// that is ignored. Hour and minute come from the current CustomScanDate and seconds become
        /// zero. CustomScanDateEnabled is set only after a successful parse; a non-numeric part or
        /// an impossible date is swallowed and leaves both properties unchanged.
        /// </summary>
        [Description("Custom Scan Date yyyyMMdd or yyyy-MM-dd")]
        public string CustomScanDateValue { get { return CustomScanDate.ToString("yyyyMMdd"); } set { if (String.IsNullOrEmpty(value)) return; value = value.Replace(" ", "").Replace("/", "").Replace(@"\", "").Replace(".", "").Replace("-", "").Replace(":", "").Trim().ToUpper(); try { if (value.Length > 7) { int year = Convert.ToInt32(value.Substring(0, 4)); int month = Convert.ToInt32(value.Substring(4, 2)); int day = Convert.ToInt32(value.Substring(6, 2)); int hour = Convert.ToInt32(CustomScanDate.ToString("HH")); int minute = Convert.ToInt32(CustomScanDate.ToString("mm")); int sec = 0; CustomScanDate = new DateTime(year, month, day, hour, minute, sec); CustomScanDateEnabled = true; } } catch (Exception) {} } }

        /// <summary>
        /// Uses the same cleanup as the date setter but needs at least 4 characters, e.g. 14:30
        /// becomes 1430, giving hour 14 and minute 30 on the existing day with seconds zero.
        /// Shorter input is ignored, and a failed conversion or an out-of-range hour is swallowed.
        /// </summary>
        [Description("Custom Scan Time HHmm or HH:mm")]
        public string CustomScanTimeValue { get { return CustomScanDate.ToString("HHmm"); } set { if (String.IsNullOrEmpty(value)) return; value = value.Replace(" ", "").Replace("/", "").Replace(@"\", "").Replace(".", "").Replace("-", "").Replace(":", "").Trim().ToUpper(); try { if (value.Length > 3) { int year = CustomScanDate.Year; int month = CustomScanDate.Month; int day = CustomScanDate.Day; int hour = Convert.ToInt32(value.Substring(0, 2)); int minute = Convert.ToInt32(value.Substring(2, 2)); int sec = 0; CustomScanDate = new DateTime(year, month, day, hour, minute, sec); CustomScanDateEnabled = true; } } catch (Exception) {} } }

        /// <summary>
        /// Notifies with a literal name rather than the reflection-based name the other setters
        /// use.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public DateTime CustomScanDate { get { return _CustomScanDate; } set { _CustomScanDate = value; OnPropertyChanged("CustomScanDate"); } }
        /// <summary>
        /// Returns [NONE] unless CustomScanDateEnabled is set, otherwise the date and time as
        /// yyyyMMddHHmm; it raises no change event of its own.
        /// </summary>
        public string CustomScanDateFormatted { get { string s = "[NONE]"; if (CustomScanDateEnabled) { s = CustomScanDate.ToString("yyyyMMddHHmm"); } return s; } }
        [Description("NOTIMPORTABLE")]
        public bool CustomScanDateEnabled { get { return _CustomScanDateEnabled; } set { _CustomScanDateEnabled = value; OnPropertyChanged("CustomScanDateEnabled"); } }

        /// <summary>
        /// Sets the form ID without raising PropertyChanged, unlike the FormID setter.
        /// </summary>
        public void SetFormID(string s)
        {
            _FormID = s;
        }

        [Description("Employee ID")]
        public string EmployeeID
        {
            get { return _EmployeeID; }
            set
            {
                _EmployeeID = value;
                OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));
                // A null or blank ID leaves RecordGroupingID as it was; otherwise it becomes the
                // ID, an underscore and the current date as yyyy_MM_dd, so ID 42 gives 42_
                // followed by today's date.
                if (EmployeeID != null && EmployeeID.Trim() != "") RecordGroupingID = EmployeeID + "_" + DateTime.Now.ToString("yyyy_MM_dd");
            }
        }
        [Description("Record Grouping ID")]
        public string RecordGroupingID
        {
            get { return _RecordGroupingID; }
            set { _RecordGroupingID = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Scans Uploaded")]
        public bool Processed
        {
            get { return _Processed; }
            set { _Processed = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Database ID")]
        public int? ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Import Date (Record Date)")]
        public DateTime ImportDate
        {
            get { return _ImportDate; }
            set { _ImportDate = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Barcode")]
        public string Barcode
        {
            get { return _Barcode; }
            // SetBarcode runs after the raw value is stored and the Barcode event fires, and then
            // rewrites _Barcode and the derived fields.
            set { _Barcode = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); SetBarcode(); }
        }
        [Description("Dimensions")]
        public Dimensions Dimensions
        {
            get { return _Dimensions; }
            set { _Dimensions = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Weight")]
        public Weight Weight
        {
            get { return _Weight; }
            set { _Weight = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Product Index")]
        public string ProductIndex
        {
            get { return _ProductIndex; }
            set { _ProductIndex = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Tracking Number")]
        public string TrackingNumber
        {
            get { return _TrackingNumber; }
            set { _TrackingNumber = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Application Data")]
        public string ApplicationData
        {
            get { return _ApplicationData; }
            set { _ApplicationData = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Form ID")]
        public string FormID
        {
            get { return _FormID; }
            set { _FormID = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        [Description("Airbill Type Code")]
        public string AirbillTypeCode
        {
            get { return _AirbillTypeCode; }
            set { _AirbillTypeCode = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Public, so callers can reparse the current barcode. A blank barcode returns before any
        /// field changes. The layout is chosen purely by the cleaned length; a length with no case
        /// changes nothing derived except MultiCode, which becomes 0.
        /// </summary>
        public void SetBarcode()
        {
            if (_Barcode == null || _Barcode.Trim() == "") return;
            
            string priravikFormCode = "1100";
            string thirdPartyFormCode = "1101";

            MultiCode = "0";

            // Cleaning writes _Barcode directly, so later reads of Barcode return the cleaned text
            // without entering this method again.
            _Barcode = _Barcode.Replace("'", "").Replace("\"", "").Replace("`", "").Replace(",", "").Trim(); //remove stray file quotes

            switch (_Barcode.Length)
            {
                case 11:
                    //this is going to be a weird barcode that contains no data from the bill, just the tracking number
                    ProductIndex = "00000";
                    ApplicationData = "00000";
                    TrackingNumber = Barcode;
                    MultiCode = "0";
                    // Tracking numbers ending in "01" get priravikFormCode; all others get
                    // thirdPartyFormCode.
                    if (TrackingNumber.EndsWith("01")) { FormID = priravikFormCode; } else { FormID = thirdPartyFormCode; };
                    break;
                // Nine- and thirteen-character codes are taken whole as the tracking number, under
                // priravikFormCode.
                case 9:
                case 13:
                    ProductIndex = "00000";
                    ApplicationData = "00000";
                    TrackingNumber = Barcode;
                    MultiCode = "0";
                    FormID = priravikFormCode;                    
                    break;
                case 12:
                    //lost shipment barcode
                    ProductIndex = "00000";
                    ApplicationData = "00000";
                    MultiCode = "0";
                    TrackingNumber = Barcode;
                    FormID = "000";
                    break;
                // For 32 characters, index 10 gives MultiCode, indexes 16-27 the tracking number
                // and 28-30 the form ID; the other positions are not stored separately.
                case 32:
                    ProductIndex = "00000";
                    ApplicationData = "00000";
                    MultiCode = Barcode.Substring(10, 1);
                    TrackingNumber = Barcode.Substring(16, 12);
                    FormID = Barcode.Substring(28, 3); //Customer Enterprise costumer defined data based on market or country
                    break;
                // For 34 characters, 0-7 become ProductIndex, 8-19 ApplicationData and 20-33 the
                // tracking number, and MultiCode at index 10 lies inside the ApplicationData span.
                // FormID is not assigned here, so it keeps whatever it held before.
                case 34:
                    ProductIndex = Barcode.Substring(0, 8); //Data Identifier 420 + Customer enterprise customer defined data ZIP Code
                    MultiCode = Barcode.Substring(10, 1);
                    ApplicationData = Barcode.Substring(8, 12);
                    TrackingNumber = Barcode.Substring(20, 14);
                    break;
                // For 24 characters only the first nine form the tracking number.
                case 24:
                    ProductIndex = "00000";
                    ApplicationData = "00000";
                    TrackingNumber = Barcode.Substring(0, 9);
                    MultiCode = "0";
                    FormID = priravikFormCode;
                    break;
            }
            // Raised after every parse, so bound views refresh these four fields even when the
            // length matched no case.
            OnPropertyChanged("ProductIndex");
            OnPropertyChanged("ApplicationData");
            OnPropertyChanged("FormID");
            OnPropertyChanged("MultiCode");
        }

        /// <summary>
        /// Read-only text forms of Weight and Dimensions; no PropertyChanged is raised under these
        /// names.
        /// </summary>
        public string WeightString { get { return this.Weight.ToString(); } }
        public string DimString { get { return this.Dimensions.ToString(); } }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
