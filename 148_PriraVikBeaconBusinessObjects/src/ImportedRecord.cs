/*
 * Holds one imported shipment record as a bindable object: each settable property stores its value
 * in a backing field and raises PropertyChanged, so a bound view sees every change. The
 * constructor gives most fields a non-null default, including an empty chargeable-code collection
 * and a requested-scan set. Several properties are derived rather than stored: Time and Date read
 * and parse the separate UnitLocalTime and UnitLocalDate values, Size formats weight and
 * dimensions, ProductIndex, ApplicationData and TrackingNumber slice Barcode by its length, and
 * ChargeableCodesFormatted turns the selected chargeable codes into a pipe-separated list and
 * back. The setters of Messages, ChargeableCode and AirbillTypeCode also update related state or
 * raise notifications for the properties derived from them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Beacon.BusinessObjects
{
	/// <summary>
	/// Implements INotifyPropertyChanged through OnPropertyChanged at the end of the class; setters
	/// raise the event on every assignment, even when the new value equals the old one.
	/// </summary>
	public class ImportedRecord : INotifyPropertyChanged
	{
		/// <summary>
		/// Backing fields for the properties below that pass their own names to OnPropertyChanged
		/// as string literals, so renaming one of those properties also means changing the literal
		/// in its setter to match.
		/// </summary>
		private bool _DexSignatureFlag;
		private string _DexPlacePackageLeft;
		private string _DexReleaseNumber;
		private string _DexShipperName;
		private string _DexComments;
		private string _DexPostalCode;
		private string _ScanApplyTime;
		private DateTime? _CustomScanTime;
		private string _HALPhoneNumber;
		private string _HALComment;
		private string _HALRecipientName;
		private string _HALShipperName;
		private NameType _HALRecipientNameType;


		private string _URSACode;

		/// <summary>
		/// Because ScansRequested is created before Messages is assigned, the Messages setter can
		/// call into ScansRequested. Each assignment here raises PropertyChanged, but a new
		/// instance has no subscribers yet, so nothing is delivered.
		/// </summary>
		public ImportedRecord()
		{
			ScanApplyTime = "";
			Visible = true;
			ImportRecord = true;
			Barcode = "";
			BaseServiceCode = "";
			// Assigning an empty string goes through the ChargeableCodesFormatted setter, which
			// builds an empty ChargeableCode collection and wires its change handlers, so
			// ChargeableCode is non-null after construction.
			ChargeableCodesFormatted = "";
			Comment = "";
			CosmosDispatchNumber = "";
			DatabaseID = null;
			DeliveryDayCode = VanScanDeliveryDayType.NONE;
			DeliveryRouteNumber = "";
			DestinationCityName = "";
			DestinationLocationCode = "";
			DimConfidence = "";
			DimUnits = DimensionMeasurementType.IN;
			FileID = null;
			FormID = "";
			Height = 0;
			InterfaceSoftwareVersion = "0.0.0.0";
			Length = 0;
			LocationID = "";
			this.PackageType = "0";
			PickupRouteNumber = "";
			this.PickupStopType = PickupStopType.NONE;
			RecordBarcodeCount = 0;
			ScansRequested = new ImportedScanTypes();
			SerialRecordNumber = "";
			TrackingCountryCode = "US";
			// Both unit timestamps start from the same placeholder value, so Time reads "01:01"
			// until a real time is set.
			UnitLocalDate = new DateTime(1900, 1, 1, 1, 1, 1);
			UnitLocalTime = new DateTime(1900, 1, 1, 1, 1, 1);
			this.Weight = 0;
			WeightUnits = WeightType.LB;
			Width = 0;
			// The code "1" parses to AirBillTypeInt 1; it is not zero-padded here because padding
			// happens only in the AirBillTypeInt setter.
			AirbillTypeCode = "1";
			SIPRouteNumber = "";
			SOPRouteNumber = "";
			Processed = false;
			// An empty list makes the Messages setter loop zero times, so no scans are marked
			// applied on a new record.
			this.Messages = new List<Messages>();
			PUXDropBoxNumber = "";
			PUXComment = "";
			PODLocationType = DexDeliveryLocation.NONE;
			PODRouteNumber = "";
			TrackCityZip = "";
			SpecialHandlingCodes = new ObservableCollection<SpecialHandlingCode>();
			ExtraHours = 0;
			// This second assignment leaves PackageType as "01" on a new record, replacing the "0"
			// set earlier.
			this.PackageType = "01";
			CommitmentCode = "";
			URSACode = "";
			HALComment = "";
			HALRecipientName = "";
			HALShipperName = "";
			HALRecipientNameType = NameType.Contact;
			HALPhoneNumber = "";
			CustomScanTime = null;
			DexSignatureFlag = false;
			DexPlacePackageLeft = "";
			DexReleaseNumber = "";
			DexShipperName = "";
			DexComments = "";
			DexPostalCode = "";
}

		public string DexPostalCode
		{
			get { return _DexPostalCode; }
			set
			{
				_DexPostalCode = value;
				OnPropertyChanged("DexPostalCode");
			}
		}
		public string DexComments
		{
			get { return _DexComments; }
			set
			{
				_DexComments = value;
				OnPropertyChanged("DexComments");
			}
		}

		public string DexShipperName
		{
			get { return _DexShipperName; }
			set
			{
				_DexShipperName = value;
				OnPropertyChanged("DexShipperName");
			}
		}
		public string DexReleaseNumber
		{
			get { return _DexReleaseNumber; }
			set
			{
				_DexReleaseNumber = value;
				OnPropertyChanged("DexReleaseNumber");
			}
		}
		public string DexPlacePackageLeft
		{
			get { return _DexPlacePackageLeft; }
			set
			{
				_DexPlacePackageLeft = value;
				OnPropertyChanged("DexPlacePackageLeft");
			}
		}
		public bool DexSignatureFlag
		{
			get { return _DexSignatureFlag; }
			set
			{
				_DexSignatureFlag = value;
				OnPropertyChanged("DexSignatureFlag");
			}
		}
		public string ScanApplyTime
		{
			get { return _ScanApplyTime; }
			set
			{
				_ScanApplyTime = value;
				OnPropertyChanged("ScanApplyTime");
			}
		}
		public DateTime? CustomScanTime
		{
			get { return _CustomScanTime; }
			set
			{
				_CustomScanTime = value;
				OnPropertyChanged("CustomScanTime");
			}
		}

		public string HALPhoneNumber
		{
			get { return _HALPhoneNumber; }
			set
			{
				_HALPhoneNumber = value;
				OnPropertyChanged("HALPhoneNumber");
			}
		}
		public NameType HALRecipientNameType
		{
			get { return _HALRecipientNameType; }
			set
			{
				_HALRecipientNameType = value;
				OnPropertyChanged("HALRecipientNameType");
			}
		}
		
		public string HALShipperName
		{
			get { return _HALShipperName; }
			set
			{
				_HALShipperName = value;
				OnPropertyChanged("HALShipperName");
			}
		}

		public string HALRecipientName
		{
			get { return _HALRecipientName; }
			set
			{
				_HALRecipientName = value;
				OnPropertyChanged("HALRecipientName");
			}
		}

		public string HALComment
		{
			get { return _HALComment; }
			set
			{
				_HALComment = value;
				OnPropertyChanged("HALComment");
			}
		}

		public string URSACode
		{
			get
			{
				return _URSACode;
			}
			set
			{
				_URSACode = value;
				// GetCurrentMethod returns the setter accessor, named "set_URSACode" by the
				// language's property convention; Substring(4) drops "set_" and yields "URSACode",
				// so the raised name follows the property name automatically. The setters below
				// use the same pattern.
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private int _ExtraHours;
		public int ExtraHours
		{
			get
			{
				return _ExtraHours;
			}
			set
			{
				_ExtraHours = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		/// <summary>
		/// Builds display text from weight and weight unit and, only when Length is positive, the
		/// three dimensions and their unit: Weight 2.5, LB, Length 10, Width 8, Height 4, IN gives
		/// "2.5LB 10x8x4 IN". With the constructor defaults it reads "0LB " with a trailing space.
		/// Numbers use the current culture's formatting. An exception is swallowed and the text
		/// built so far is returned. No notification is raised for Size when its parts change.
		/// </summary>
		public string Size
		{
			get
			{
				string returnVal = "";
				try
				{

					returnVal = returnVal + this.Weight.ToString() + WeightUnits.ToString() + " ";
					if (Length > 0)
					{
						returnVal = returnVal + Length.ToString() + "x" + Width + "x" + Height + " " + DimUnits.ToString();
					}
				}
				catch (Exception)
				{
					
				}
				return returnVal;
			}
		}

		private bool _Visible;

		private string _TrackCityZip;
		public string TrackCityZip
		{
			get
			{
				return _TrackCityZip;
			}
			set
			{
				_TrackCityZip = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		/// <summary>
		/// Not set by the constructor, so it holds the enum's zero value until assigned.
		/// </summary>
		private Stat14Codes _Scan_STAT_Stat14ReturnStatus;
		public Stat14Codes Scan_STAT_Stat14ReturnStatus
		{
			get
			{
				return _Scan_STAT_Stat14ReturnStatus;
			}
			set
			{
				_Scan_STAT_Stat14ReturnStatus = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _Scan_STAT_ReturnTrackingNumber;
		public string Scan_STAT_ReturnTrackingNumber
		{
			get
			{
				return _Scan_STAT_ReturnTrackingNumber;
			}
			set
			{
				_Scan_STAT_ReturnTrackingNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _CommitmentCode;
		public string CommitmentCode
		{
			get
			{
				return _CommitmentCode;
			}
			set
			{
				_CommitmentCode = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _PODRouteNumber;
		public string PODRouteNumber
		{
			get
			{
				return _PODRouteNumber;
			}
			set
			{
				_PODRouteNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private DexDeliveryLocation _PODLocationType;
		public DexDeliveryLocation PODLocationType
		{
			get
			{
				return _PODLocationType;
			}
			set
			{
				_PODLocationType = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _PUXDropBoxNumber;
		public string PUXDropBoxNumber
		{
			get
			{
				return _PUXDropBoxNumber;
			}
			set
			{
				_PUXDropBoxNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		private string _PUXComment;
		public string PUXComment
		{
			get
			{
				return _PUXComment;
			}
			set
			{
				_PUXComment = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		/// <summary>
		/// Unlike most string fields, this one and _DexRefusalReason get their empty default from
		/// the field initializer rather than from the constructor.
		/// </summary>
		private string _DexRouteNumber="";
		public string DexRouteNumber
		{
			get
			{
				return _DexRouteNumber;
			}
			set
			{
				_DexRouteNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _DexRefusalReason="";
		public string DexRefusalReason
		{
			get
			{
				return _DexRefusalReason;
			}
			set
			{
				_DexRefusalReason = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private DexDeliveryLocation _DexDeliveryLocation = DexDeliveryLocation.NONE;
		public DexDeliveryLocation DexDeliveryLocation
		{
			get
			{
				return _DexDeliveryLocation;
			}
			set
			{
				_DexDeliveryLocation = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		/// <summary>
		/// This field and the DEX name, delivery-date, HalPostalCode and STAT fields that follow
		/// are not set by the constructor and stay null until assigned.
		/// </summary>
		private string _DEXRecipientAddress;
		public string DEXRecipientAddress
		{
			get
			{
				return _DEXRecipientAddress;
			}
			set
			{
				_DEXRecipientAddress = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		private string _DEXRecipientName;
		public string DEXRecipientName
		{
			get
			{
				return _DEXRecipientName;
			}
			set
			{
				_DEXRecipientName = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		private string _FutureDeliveryDate;
		public string FutureDeliveryDate
		{
			get
			{
				return _FutureDeliveryDate;
			}
			set
			{
				_FutureDeliveryDate = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		private string _DEXReattemptTime;
		public string DEXReattemptTime
		{
			get
			{
				return _DEXReattemptTime;
			}
			set
			{
				_DEXReattemptTime = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		private string _DeliveryDate;
		public string DeliveryDate
		{
			get
			{
				return _DeliveryDate;
			}
			set
			{
				_DeliveryDate = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		private string _HalPostalCode;

		public string HalPostalCode
		{
			get
			{
				return _HalPostalCode;
			}
			set
			{
				_HalPostalCode = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		private bool _PackagesRouted;

		public bool PackagesRouted
		{
			get
			{
				return _PackagesRouted;
			}
			set
			{
				_PackagesRouted = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		private string _Scan_STAT_ReturnName;
		public string Scan_STAT_ReturnName
		{
			get
			{
				return _Scan_STAT_ReturnName;
			}
			set
			{
				_Scan_STAT_ReturnName = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _SOPRouteNumber; //stop type route number delim

		public string SOPRouteNumber
		{
			get
			{
				return _SOPRouteNumber;
			}
			set
			{
				_SOPRouteNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _STAT_Comment;
		public string STAT_Comment
		{
			get
			{
				return _STAT_Comment;
			}
			set
			{
				_STAT_Comment = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _SIPRouteNumber;
		public string SIPRouteNumber
		{
			get
			{
				return _SIPRouteNumber;
			}
			set
			{
				_SIPRouteNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		
		[Description("Visible")]
		public bool Visible
		{
			get
			{
				return _Visible;
			}
			set
			{
				_Visible = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		private bool _ImportRecord;
		private List<Messages> _Messages;

		[Description("Messages")]
		public List<Messages> Messages
		{
			get
			{
				return _Messages;
			}
			set
			{
				_Messages = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				// Notification is raised first, then, for a non-null list, each message's
				// AppliedScans is passed to ScansRequested.SetApplied. Any exception, such as one
				// from a null message, is swallowed after the list is already stored, which can
				// leave only the earlier messages applied. Adding to the list later does not call
				// SetApplied, because List raises no events.
				try
				{
					if (value != null)
						foreach (Messages msg in this.Messages)
							ScansRequested.SetApplied(msg.AppliedScans);
				}
				catch (Exception)
				{
				}
			}
		}

		[Description("Imported Status")]
		public bool ImportRecord
		{
			get
			{
				return _ImportRecord;
			}
			set
			{
				_ImportRecord = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private bool _Processed;

		[Description("Processed Flag")]
		public bool Processed
		{
			get
			{
				return _Processed;
			}
			set
			{
				_Processed = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		/// <summary>
		/// Airbill Type Code
		/// </summary>
		private String _AirbillTypeCode;

		[Description("Airbill Type Code")]
		public String AirbillTypeCode
		{
			get { return _AirbillTypeCode; }
			set
			{
				_AirbillTypeCode = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				// AirBillTypeInt has no backing field and is derived from this code, so its
				// listeners are notified here too.
				OnPropertyChanged("AirBillTypeInt");
			}
		}

		private int? _DatabaseID;

		/// <summary>
		/// Nullable and null on a new record, as is FileID.
		/// </summary>
		[Description("Record ID")]
		public int? DatabaseID
		{
			get
			{
				return _DatabaseID;
			}
			set
			{
				_DatabaseID = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _InterfaceSoftwareVersion;
		/// <summary>
		/// The version of the interface that created this Airbill
		/// </summary>
		[Description("Interface Software Version")]
		public String InterfaceSoftwareVersion
		{
			get { return _InterfaceSoftwareVersion; }
			set {
				_InterfaceSoftwareVersion = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		/// <summary>
		/// Serial Number of Unit when captured
		/// </summary>
		private string _SerialRecordNumber;

		[Description("Record Number")]
		public String SerialRecordNumber
		{
			get { return _SerialRecordNumber; }
			set {
				_SerialRecordNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private DateTime _UnitLocalTime;
		/// <summary>
		/// Unit Time when the scan was created
		/// </summary>
		[Description("Unit Time")]
		public DateTime UnitLocalTime
		{
			get { return _UnitLocalTime; }
			set {
				_UnitLocalTime = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				// Time is computed from this field, so bound views of Time refresh when it
				// changes.
				OnPropertyChanged("Time");
			}
		}
		/// <summary>
		/// Scan Time formatted as a string
		/// </summary>
		[Description("Unit Time Formatted")]
		public String Time
		{
			get
			{
				// Reads only the hour and minute of _UnitLocalTime; the date part is ignored, and
				// Date reads UnitLocalDate instead.
				return _UnitLocalTime.ToString("HH:mm");
			}
			set
			{
				// Accepts "H:m" text. Null or blank input, fewer than two colon-separated parts, a
				// non-numeric part, an hour outside 0-23 or a minute outside 0-59 leave the time
				// unchanged. Extra parts are ignored, so "14:05:30" sets 14:05 with seconds 0, and
				// TryParse allows surrounding spaces, so " 9: 5" sets 09:05. The day is taken from
				// UnitLocalDate.
				if (value == null || value.Trim() == "") return;
				string[] temp = value.Split(':');
				if (temp.Length >= 2)
				{
					int H = 1, m = 1;
					if (int.TryParse(temp[0], out H))
					{
						if (int.TryParse(temp[1], out m) && H >= 0 && H < 24 && m >= 0 && m < 60)
						{
							UnitLocalTime = new DateTime(UnitLocalDate.Year, UnitLocalDate.Month, UnitLocalDate.Day, H, m, 0);

						}
					}
				}
			}
		}
		[Description("Unit Date Formatted")]
		public String Date
		{
			get
			{
				// Formats UnitLocalDate, not UnitLocalTime, so the two properties can show days
				// from different values.
				return UnitLocalDate.ToString("yyyy-MM-dd");
			}
			set
			{
				//yyyy-MM-dd
				if (value == null || value.Trim() == "") return;
				// Splits on '-'. Blank input or a non-numeric part is ignored. A combination
				// DateTime rejects, such as month 13 or day 31 in a 30-day month, throws
				// ArgumentOutOfRangeException, which is caught, so the date stays as it was. Hour
				// and minute are copied from UnitLocalTime, whose own day is not updated.
				string[] temp = value.Split('-');
				if (temp.Length >= 3)
				{
					int yyyy = 1900, mm = 1, dd = 1;
					if (int.TryParse(temp[0], out yyyy))
					{
						if (int.TryParse(temp[1], out mm))
						{
							if (int.TryParse(temp[2], out dd))
							{
								try
								{
									UnitLocalDate = new DateTime(yyyy, mm, dd, UnitLocalTime.Hour, UnitLocalTime.Minute, 0);
								}
								catch (ArgumentOutOfRangeException)
								{
								}

							}
						}
					}
				}
			}
		}
		private DateTime _UnitLocalDate;
		/// <summary>
		/// Unit Date when the scan was created
		/// </summary>
		[Description("Unit Date")]
		public DateTime UnitLocalDate
		{
			get { return _UnitLocalDate; }
			set {
				_UnitLocalDate = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				// Date is derived from this field, so its listeners are notified as well.
				OnPropertyChanged("Date");
			}
		}

		private int _RecordBarcodeCount;
		/// <summary>
		/// The Number of bar code labels associated with the record
		/// </summary>
		[Description("Barcode Count")]
		public int RecordBarcodeCount
		{
			get { return _RecordBarcodeCount; }
			set {
				_RecordBarcodeCount = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private String _Barcode;
		/// <summary>
		/// Barcode ID used "encore reference
		/// </summary>
		[Description("Barcode")]
		public String Barcode
		{
			get { return _Barcode; }
			set {
				_Barcode = value;
				// ProductIndex, ApplicationData and TrackingNumber are derived from Barcode, but
				// no notification is raised for them here, so bound views of those see new values
				// only when refreshed some other way.
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private double _Length;
		[Description("Length")]
		public double Length
		{
			get { return _Length; }
			set {
				_Length = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		private double _Width;

		[Description("Width")]
		public double Width
		{
			get { return _Width; }
			set {
				_Width = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		private double _Height;
		[Description("Height")]
		public double Height
		{
			get { return _Height; }
			set {
				_Height = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		private string _DimConfidence;

		[Description("Dim Confidence")]
		public string DimConfidence
		{
			get { return _DimConfidence; }
			set {
				_DimConfidence = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private double _Weight;
		[Description("Weight")]
		public double Weight
		{
			get { return _Weight; }
			set {
				_Weight = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		private WeightType _WeightUnits;

		[Description("Weight Units")]
		public WeightType WeightUnits
		{
			get { return _WeightUnits; }
			set {
				_WeightUnits = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		private DimensionMeasurementType _DimUnits;
		[Description("Dim Units")]
		public DimensionMeasurementType DimUnits
		{
			get { return _DimUnits; }
			set {
				_DimUnits = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private String _FormID;
		[Description("Form ID")]
		public String FormID
		{
			get { return _FormID; }
			set {
				_FormID = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private int? _FileID;

		[Description("File Database ID")]
		public int? FileID
		{
			get
			{
				return _FileID;
			}
			set
			{
				_FileID = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private ImportedScanTypes _ScansRequested;
		/// <summary>
		/// The list of scans requested
		/// </summary>
		[Description("Requested Scans")]
		public ImportedScanTypes ScansRequested
		{
			get { return _ScansRequested; }
			set
			{
				// Replacing the set does not re-apply the Messages' AppliedScans; only the
				// Messages setter calls SetApplied.
				_ScansRequested = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private String _LocationID;
		/// <summary>
		/// The ID of the station this airbill was created at
		/// </summary>
		[Description("Location ID")]
		public String LocationID
		{
			get { return _LocationID; }
			set {
				_LocationID = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private String _Comment;
		[Description("Comment")]
		public String Comment
		{
			get { return _Comment; }
			set {
				_Comment = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		private String _DeliveryRouteNumber;

		[Description("Delivery Route Number")]
		public String DeliveryRouteNumber
		{
			get { return _DeliveryRouteNumber; }
			set {
				_DeliveryRouteNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private VanScanDeliveryDayType _DeliveryDayCode;

		[Description("Delivery Day Code")]
		public VanScanDeliveryDayType DeliveryDayCode
		{
			get
			{
				return _DeliveryDayCode;
			}
			set
			{
				_DeliveryDayCode = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private PickupStopType _PickupStopType;

		[Description("Pickup Stop Type")]
		public PickupStopType PickupStopType
		{
			get { return _PickupStopType; }
			set {
				_PickupStopType = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private String _PickupRouteNumber;

		[Description("Pickup Route Number")]
		public String PickupRouteNumber
		{
			get { return _PickupRouteNumber; }
			set {
				_PickupRouteNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private String _DestinationCityName;
		[Description("Destination City Name")]
		public String DestinationCityName
		{
			get { return _DestinationCityName; }
			set { _DestinationCityName = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}

		private String _DestinationLocationCode;

		[Description("Destination Postal Code")]
		public String DestinationLocationCode
		{
			get { return _DestinationLocationCode; }
			set { _DestinationLocationCode = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
		}

		private String _TrackingCountryCode;

		[Description("Tracking Country Code")]
		public String TrackingCountryCode
		{
			get { return _TrackingCountryCode; }
			set {
				_TrackingCountryCode = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private String _PackageType;

		[Description("Package Type")]
		public String PackageType
		{
			get { return _PackageType; }
			set {
				_PackageType = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private String _BaseServiceCode;

		[Description("Base Service Code")]
		public String BaseServiceCode
		{
			get { return _BaseServiceCode; }
			set {
				_BaseServiceCode = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}


		private String _CosmosDispatchNumber;

		[Description("COSMOS Dispatch Number")]
		public String CosmosDispatchNumber
		{
			get { return _CosmosDispatchNumber; }
			set {
				_CosmosDispatchNumber = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private ObservableCollection<SpecialHandlingCode> _SpecialHandlingCodes;
		public ObservableCollection<SpecialHandlingCode> SpecialHandlingCodes
		{
			get { return _SpecialHandlingCodes; }
			set {
				_SpecialHandlingCodes = value;
				// Only replacing the collection raises a notification; adds and removals inside it
				// raise none from this record.
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}



		/// <summary>
		/// The list of value chareable to include on the airbill
		/// </summary>

		private ObservableCollection<ChargeableCode> _ChargeableCode;

		/// <summary>
		/// An auto-property, so assigning it raises no PropertyChanged.
		/// </summary>
		[Description("NOTIMPORTABLE")]
		public ChargeableCode BindingChargeableCode { get; set; }

		[Description("NOTIMPORTABLE")]
		public ObservableCollection<ChargeableCode> ChargeableCode
		{
			get
			{
				return _ChargeableCode;
			}
			set
			{
				// Moves all subscriptions from the old collection to the new one: it unhooks the
				// old collection and each of its items, stores the new value, notifies for
				// ChargeableCode and the derived ChargeableCodesFormatted, then hooks the new
				// collection and its items. Without the unhooking, edits to a discarded collection
				// would still raise ChargeableCodesFormatted on this record.
				if (_ChargeableCode != null)
				{
					_ChargeableCode.CollectionChanged -= _ChargeableCode_CollectionChanged;
					foreach (ChargeableCode code in _ChargeableCode)
					{
						// A new delegate over the same instance method compares equal to the one
						// that was added, so this removal detaches the earlier subscription.
						code.PropertyChanged -= new PropertyChangedEventHandler(k_PropertyChanged);
					}
				}
				_ChargeableCode = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				OnPropertyChanged("ChargeableCodesFormatted");
				if (_ChargeableCode != null)
				{
					_ChargeableCode.CollectionChanged += _ChargeableCode_CollectionChanged;
					foreach (ChargeableCode code in _ChargeableCode)
					{
						code.PropertyChanged += new PropertyChangedEventHandler(k_PropertyChanged);
					}
				}
			}
		}

		/// <summary>
		/// Any property change on a chargeable code, such as toggling Selected, can change the
		/// formatted list, so the derived property is re-announced.
		/// </summary>
		void k_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged("ChargeableCodesFormatted");
		}

		/// <summary>
		/// Keeps item subscriptions in step with adds and removals and re-announces the formatted
		/// list after every collection change, even one where neither OldItems nor NewItems is
		/// present.
		/// </summary>
		void _ChargeableCode_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
				foreach (ChargeableCode code in e.OldItems)
					code.PropertyChanged -= new PropertyChangedEventHandler(k_PropertyChanged);
			if (e.NewItems != null)
				foreach (ChargeableCode code in e.NewItems)
					code.PropertyChanged += new PropertyChangedEventHandler(k_PropertyChanged);
			OnPropertyChanged("ChargeableCodesFormatted");
		}

		[Description("NOTIMPORTABLE")]
		public int AirBillTypeInt
		{
			get
			{
				// Returns 0 when AirbillTypeCode is null, empty or not an integer; "01" gives 1
				// and "X" gives 0.
				int result = 0;
				int.TryParse(AirbillTypeCode, out result);
				return result;
			}
			set
			{
				// Pads with leading zeros to at least two characters and stores the result through
				// AirbillTypeCode, which raises both notifications: 5 becomes "05", while 12, 123
				// and -5 are stored as given because they are already two or more characters long.
				string s = "";
				s = value.ToString();
				while (s.Length < 2)
				{
					s = "0" + s;

				}
				AirbillTypeCode = s;
			}
		}

		[Description("Chargeable Codes")]
		public string ChargeableCodesFormatted
		{
			get
			{
				// Joins the Number of each Selected code, in collection order, with '|' and strips
				// the trailing separator: codes 3 (selected), 7 (not selected) and 12 (selected)
				// give "3|12". A null collection or no selected codes give "".
				if (this.ChargeableCode == null)
					return "";
				string result = "";
				foreach (ChargeableCode code in this.ChargeableCode.Where(pk => pk.Selected))
				{
					result += code.Number + "|";
				}
				if (result.EndsWith("|"))
					result = result.Substring(0, result.Length - 1);
				return result;
			}
			set
			{
				// The ChargeableCode collection is always replaced through its setter, so handlers
				// are wired before items are added, and each Add then raises CollectionChanged.
				// Empty segments are dropped and unparsable ones become 0, so "3||x|12" yields
				// codes 3, 0 and 12, all Selected. A null value leaves an empty collection.
				this.ChargeableCode = new ObservableCollection<ChargeableCode>();
				if (value != null)
				{
					string[] temp = value.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string s in temp)
					{
						int cc = 0;
						int.TryParse(s, out cc);
						this.ChargeableCode.Add(new ChargeableCode() { Number = cc, Selected = true });
					}
				}
			}
		}



		[Description("Product Index")]
		public String ProductIndex
		{
			get
			{
				// A 34-character barcode holds an 8-character product index, 12 characters of
				// application data and a 14-character tracking number, in that order; a
				// 32-character barcode gets a zero product index here. Null or any other length
				// gives an empty string.
				if (Barcode != null && Barcode.Length == 34)
					return Barcode.Substring(0, 8);
				else if (Barcode != null && Barcode.Length == 32)
					return "00000000";
				else
					return "";
			}
		}

		[Description("Application Data")]
		public String ApplicationData
		{
			get
			{
				// Characters 8 through 19 of a 34-character barcode; a 32-character barcode yields
				// the fixed "0000" rather than a slice, and other lengths give "".
				if (Barcode != null && Barcode.Length == 34)
					return Barcode.Substring(8, 12);
				else if (Barcode != null && Barcode.Length == 32)
					return "0000";
				else
					return "";
			}
		}

		[Description("Tracking Number")]
		public String TrackingNumber
		{
			get
			{
				// For 34 characters this returns positions 20-33; for 32 characters it returns the
				// 12 characters at positions 16-27, leaving the first 16 and last 4 unused here.
				// Any other non-empty barcode is returned whole, and null or empty gives "".
				if (Barcode != null && Barcode.Length == 34)
					return Barcode.Substring(20, 14);
				if (Barcode != null && Barcode.Length == 32)
					return Barcode.Substring(16, 12);
				else if (string.IsNullOrEmpty(Barcode) == false)
					return Barcode;
				else
					return "";
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged with this record as sender only when a handler is attached. The
		/// name is not checked against the class's properties, so a mistyped literal is sent as
		/// given.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

	}
}
