/*
 * Turns a Shipment into a block of fixed-layout EDI record lines and, when e-mail alerts are on, a
 * CSV row for those alerts. GenerateEDI first asks the integration helper for permission, checks
 * the shipment, and derives shared values such as the account, trading partner, totals, ordered
 * service options and hazmat UN number. It then fills and appends records in a fixed order: 00
 * control, 01 consignment, 03 sender and receiver, optional 03 collection and delivery, then per
 * package an 02 record with 04 and 05 records per article, and finally 06 piece references. The
 * text passes through the after hook, may trigger CreateASN, is published as an event and is
 * returned converted to code page 1251.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Diagnostics; 
using System.Xml.Serialization;
using PELVAVIO.Shipping.EDI.Extensions;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Events;
using Microsoft.Practices.Prism.Events;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;
using InDebug = PriraVik.Client.Infrastructure.Services.InDebug;

namespace PELVAVIO.Shipping.EDI.Models
{
	/// <summary>
	/// EDIShipment builds the EDI record lines for a Shipment object and collects the ASN rows
	/// for the shipment's e-mail alerts.
	/// </summary>
	[Serializable()]
	public class EDIShipment : IEDIProvider
	{
		/// <summary>
		/// Each record field below is replaced by a new instance on every GenerateEDI call, so
		/// after a call it holds that shipment's record; being public, it is included when Save
		/// serializes the object.
		/// </summary>
		public ControlRecord00 ControlRecord_00;
		public ConsignmentDetailsRecord01 ConsignmentDetailsRecord01;		
		public Record_03 Record03R;
		/// <summary>
		/// Record03R and Record03S are rebuilt on every call, for every shipment.
		/// </summary>
		public Record_03 Record03S; 
		/// <summary>
		/// Assigned only inside the collection branch of GenerateEDI, so on a call that skips that
		/// branch it keeps whatever it held before; Record03D behaves the same way in the delivery
		/// branch.
		/// </summary>
		public Record_03 Record03C; 
		public Record_03 Record03D;
		/// <summary>
		/// Working slot for the current package's 02 record; as a private field it is skipped by
		/// XmlSerializer, while the same instances are also kept in Record02List.
		/// </summary>
		private Record_02 Record02;

		/// <summary>
		/// Accumulates the CSV header and one row per CreateASN call; GenerateEDI never clears it,
		/// so rows from successive shipments build up on one instance.
		/// </summary>
		public string ASNText { get; set; }

		/// <summary>
		/// Serializes this whole object to XML. With no file name, it writes a randomly named .xml
		/// under the settings path's PELVAVIO\EDI folder and creates that folder first. Any failure
		/// is logged and swallowed, so callers never see an exception.
		/// </summary>
		public void Save(string fullFileName = "")
		{
			try
			{
				var fn = fullFileName;
				if (fullFileName == "")
				{
					// The folder path is built by plain concatenation, so SettingsPath must end
					// with a path separator for the file to land inside that folder.
					var path = PriraVik.Client.Infrastructure.Paths.SettingsPath + @"PELVAVIO\EDI\";
					if (!Directory.Exists(path)) Directory.CreateDirectory(path);
					// GetRandomFileName returns an eight-character name with a three-character
					// extension, so the file is named like "xxxxxxxx.xxx.xml"; FileMode.Create
					// overwrites any file that already has that name.
					fn = path + Path.GetRandomFileName() + ".xml";
				}
				// XmlSerializer writes public fields and properties only, so private state such as
				// Record02, the container and the logger is not written.
				var serializer = new XmlSerializer(GetType());
				using (Stream fileStream = new FileStream(fn, FileMode.Create, FileAccess.Write))
				{
					serializer.Serialize(fileStream, this);
				}

			}
			catch (Exception ex)
			{
				// Only the exception message is logged, at Information level with high priority,
				// and the method returns normally.
				_logger.LogItem("Unable to Serialize EDI Shipment\r\n" + ex.Message,
					 Priority.High,
					 TraceEventType.Information,
					 WriteOptions.Log);
			}
		}

		/// <summary>
		/// NonSerialized affects only formatter-based serialization under [Serializable];
		/// XmlSerializer in Save already leaves these private fields out.
		/// </summary>
		[NonSerialized]
		private IUnityContainer _container;
		[NonSerialized]
		private Logger _logger;
		[NonSerialized]
		ITNTConfigurationItems configItem;
		/// <summary>
		/// Set at the start of every GenerateEDI call from the executing assembly's file version
		/// and used for EDI_VERS_NO and SYS_VERS in the 00 record.
		/// </summary>
		[NonSerialized]
		private string _version;
		/// <summary>
		/// Integration helper from the container, used for the before and after hooks around each
		/// EDI build.
		/// </summary>
		private IIntegrationHelper _LinkIntegration;

		

		/// <summary>
		/// These lists grow on every GenerateEDI call and nothing here clears them, so an instance
		/// used for several shipments keeps the records of all of them.
		/// </summary>
		public List<Record_02> Record02List = new List<Record_02>();
		public List<Record_04> Record04List = new List<Record_04>();
		public List<Record_05> Record05List = new List<Record_05>();
		public List<Record_06> Record06List = new List<Record_06>();

		/// <summary>
		/// The 38 column names of the ASN CSV; CreateASN writes this once as the first line of
		/// ASNText, and ASN.ToString emits its values in the same order, so a column added here
		/// must be added there in the same place.
		/// </summary>
		private string Header = "SUBSCRIBERKEY,EMAILADDRESS,FNAME,LNAME,CONS_NO,FROM_COMPANY,FROM_STREET,FROM_CITY,FROM_COUNTRY,FROM_POSTCODE,TO_COMPANY,TO_STREET,TO_CITY,TO_COUNTRY,TO_POSTCODE,TO_EMAIL,TO_TEL,COLLECTION_DATE,COUNTRY_LANGUAGE,SHIPMENT_REFERENCE,DESCRIPTION,DYNAMIC_LINK,LOCALE,DELIVERY_DATE,TYPE,WEIGHT,PRICE_EX,PRICE_INC,INTERNATIONAL,FROM_EMAIL,FROM_TEL,BOOKING_NO,CONS_KEY,WINDOW,CONTACT_NAME,CCADDRESS,BCCADDRESS,SEND_DATE";
		
		 

		#region EDI Constructor
		/// <summary>
		/// Parameterless constructor, which XmlSerializer requires; it sets no container, logger or
		/// integration helper, and GenerateEDI uses all three, so only the container constructor
		/// gives an instance that can build EDI.
		/// </summary>
		public EDIShipment()
		{
			ASNText = "";
		}

		/// <summary>
		/// Splits a phone number into the 7- and 9-character halves used by the 03 record. Example:
		/// "0123456789" pads to "0123456789" plus six spaces, giving "0123456" and "789" plus six
		/// spaces, nine characters. A number longer than 16 characters after trimming leaves a
		/// second half longer than 9. Null or empty input gives halves of 7 and 9 spaces.
		/// </summary>
		private List<string> PhoneSplit(string data)
		{
			List<string> retVal = new List<string> { "", "" };
			try
			{
				data = string.IsNullOrEmpty(data) ? "".PadRight(16) : data.Trim().PadRight(16);//15 is technically the max length but we want the split to happen at the 7th digit in the phone number
				retVal[0] = data.Substring(0, 7);//PELVAVIO phone numbers are as much as 16 long (7 to each half makes 14, 16 - 14 = 2 + any area codes are concatenated to the second one which is longer than the first by 1).
				retVal[1] = data.Substring(7);// this will be 9 characters, problem is not all phone numbers are that long, auto padd right solves the problem
			}
			catch { }
			// After padding to 16 characters both Substring calls are in range, so the result
			// always has exactly two entries; the catch would leave them as empty strings.
			return retVal;
		}

		/// <summary>
		/// Logger, integration helper and configuration items all come from this container;
		/// configItem is resolved again in CreateASN.
		/// </summary>
		public EDIShipment(IUnityContainer container)
		{
			_container = container;
			_logger = new Logger(_container);
			_LinkIntegration = _container.Resolve<IIntegrationHelper>();
			configItem = _container != null ? _container.Resolve<ITNTConfigurationItems>() : null;
			ASNText = "";
		}
		#endregion

		/// <summary>
		/// Builds the EDI record lines for the shipment and returns them converted to code page 1251.
		/// </summary>
		/// <param name="shipment"></param>
		/// <returns></returns>
		public string GenerateEDI(Shipment shipment)
		{

			Assembly exeAssembly = Assembly.GetExecutingAssembly();
			FileVersionInfo info = FileVersionInfo.GetVersionInfo(exeAssembly.Location);
            _version = info.FileVersion;
			var param = new Dictionary<string, object>();
			param.Add("Object", shipment);
			// The before hook receives the shipment under the "Object" key; when it returns false
			// the build logs and returns an empty string, and this happens before the shipment is
			// checked for null.
			var proceed = _LinkIntegration.FireBeforeEvent(param, "PELVAVIO_BEFORE_CREATE_EDI_LINE");
			if (!proceed)
			{
				_logger.LogItem("Generate EDI for shipment", Priority.High, TraceEventType.Information, WriteOptions.Log);
				return "";
			}

			// Checks run in order: null shipment, then receiver missing or disabled, then sender
			// missing or disabled, each throwing a plain Exception after the before hook has
			// already run.
			if(shipment == null)
			{

				string msg = "Shipment Object is null";
				_logger.LogItem(msg, Priority.High, TraceEventType.Information, WriteOptions.Log);
				throw new Exception(msg);
			}

			if(shipment.Receiver == null || !shipment.Receiver.Enabled)
			{
				string msg = "Receiver is null or not enabled.";
				_logger.LogItem(msg, Priority.High, TraceEventType.Information, WriteOptions.Log);
				throw new Exception(msg);
			}

			if (shipment.Sender == null) throw new Exception("Sender is null.");
			if (shipment.Sender == null || !shipment.Sender.Enabled) throw new Exception("Sender is not enabled.");

			var senderAccount = shipment.Sender.AccountNumber;
			var sactt = shipment.Sender.AccountType;

			// GetPELVAVIOConversion signals a missing mapping by returning "NOT FOUND". Both that
			// and an empty result stop the build here.
			var eID = ReflectionCopy.GetPELVAVIOConversion(shipment.Service.EntityType) ?? ""; // get the entity code ID
			if (eID == "NOT FOUND" || eID=="") throw new Exception("Unable to find Entity Code");
			var serviceCode = shipment.Service.ProductCode;			

			//this determines if we have the block guid or not
			var isBlockGuid = (sactt == PELVAVIOAccountType.UK_National) ? true : false;

			// The sender account left-padded with zeros to 10 characters and cut to the first 10,
			// so "12345" becomes "0000012345" and a 12-character account keeps only its first 10;
			// it is used for BATCH_NO and CPN_NAD_ID only on UK_National accounts.
			string batchOriginator = senderAccount.PadLeft(10,'0').Substring(0,10);

			var sendDt = shipment.ShipDate;
			// year is the century, the first two digits of the four-digit year, and yearShort the
			// last two, so the year 2024 gives "20" and "24"; the 01 collection fields and the 04
			// document dates all reuse these strings.
			var year = sendDt.ToString("yyyy").Substring(0, 2);
			var yearShort = sendDt.ToString("yy");
			var month = sendDt.ToString("MM");
			var day = sendDt.ToString("dd");
			var hour = sendDt.ToString("HH");
			var minute = sendDt.ToString("mm");

			// The totals add up each package's TotalWeight and TotalVolume, treating null as zero;
			// decimal.ToString follows the current culture, so the decimal separator in the weight
			// and volume fields follows it too.
			decimal totWeight = 0;
			decimal totVol = 0;
			var totalPieces = shipment.Packages.Count.ToString();
			var traidingpartner = ""; // blank for now.
			try
			{
                // Written to TRANSMISSION in every record; a missing setting or any error while
                // reading it leaves the trading partner empty.
                traidingpartner = configItem.GetValue<string>("PELVAVIO_20190603_TRADE_PTR").Trim();
			}
			catch (Exception)
			{
				traidingpartner = ""; // if we get here then this tp may not exist yet and we can default to normal.
			}
			List<string> pkgRefs = new List<string>();
			// Package references are collected in package order here and later become one 06
			// record each.
			foreach(Package pkg in shipment.Packages) { totWeight += pkg.TotalWeight ?? 0; totVol += pkg.TotalVolume??0; pkgRefs.Add(pkg.Reference); }
			string totWgtStr = totWeight.ToString();
			string totVolStr = totVol.ToString();

			StringBuilder sb = new StringBuilder();

			var specialservices = shipment.SpecialServices;

			//BEGIN SERVICE Rules
			var documentType = shipment.DocumentCommodityType;
			// options refers to the list the property returns, so the removals and swaps below
			// change that list object itself.
			List<string> options = specialservices.AppliedSpecialServiceCodes;
			var serviceCount = 0;
			string optionOne = "";
			string optionTwo = "";
			string optionThree = "";
			string optionFour = "";
			string tempStorage = "";
			// List.Remove deletes only the first occurrence, so a single RT and a single EL are
			// dropped before the count check.
			if (options.Contains("RT"))
			{
				options.Remove("RT");
			}
			if (options.Contains("EL"))
			{
				options.Remove("EL");
			}

			// Four matches the OPTION_1 to OPTION_4 and CUST_SERV2 to CUST_SERV5 slots; the count
			// is taken after RT and EL are removed, so five codes of which one is RT pass.
			if (options.Count > 4) throw new Exception("Can not have more than 4 option codes in a shipment");// if there are more than 4 options then errors will occur lets blow up before that.

			// ok if it has an IN we need it last					
			int loc = options.IndexOf("IN");
			// IN is moved to the last slot by swapping it with the last entry; on UK_National
			// accounts the last slot is set to empty instead, which drops IN. Example: [IN, PD,
			// HZ] becomes [HZ, PD, IN], or [HZ, PD, ""] on a UK_National account.
			if (loc != -1 && loc != options.Count - 1)
			{
				// let the swapping come.
				tempStorage = options.Last();
				options[options.Count - 1] = (isBlockGuid) ? "" : options[loc];
				options[loc] = tempStorage;
			}
			// now the HZ we need it first.
			loc = options.IndexOf("HZ");
			// HZ is swapped into the first slot; since IN already sits last, the two moves do not
			// disturb each other when both codes are present. Example: [PD, HZ] becomes [HZ, PD].
			if (loc != -1 && loc != 0)
			{
				tempStorage = options.First();
				options[0] = options[loc];
				options[loc] = tempStorage;
			}

			// The ordered codes fill optionOne to optionFour in sequence and unused slots stay
			// empty, so two codes leave the third and fourth options as "".
			foreach (string option in options)
			{
				serviceCount++;
				switch (serviceCount)
				{
					case 1:
						optionOne = option;
						break;
					case 2:
						optionTwo = option;
						break;
					case 3:
						optionThree = option;
						break;
					case 4:
						optionFour = option;
						break;


				}
			}

			
			//hazmat
			var hasHazmat = (shipment.SpecialServices.HazMat != null && shipment.SpecialServices.HazMat.Enabled) ? true : false;
			// Only the first applied UN number is used, and only when the HazMat service is
			// enabled; a hazmat shipment without one is logged as an error while the build carries
			// on with CON_UN_CD empty.
			var hasHaz = (hasHazmat && shipment.AppliedHazUNNumbers != null && shipment.AppliedHazUNNumbers.Count > 0) ? shipment.AppliedHazUNNumbers.First() : "";
			if (hasHazmat && hasHaz == "")_logger.LogItem("No UN Number Found for shipment " + shipment.ConsignmentNumber, Priority.Critical, TraceEventType.Error, WriteOptions.Log );			
			//END SERVICE RULES
			 
			
			
			
				#region TestLineIfSettingIsSet 
			if (InDebug.ToolboxInDevelopment)
			{
				// In development mode a missing consignment number and an unset label type are
				// written onto the shipment object itself, so the caller's shipment changes.
				if (shipment.ConsignmentNumber == "")
					shipment.ConsignmentNumber = "123456785";
				if (shipment.LabelType == PELVAVIOLabelType.NONE)
				{
					shipment.LabelType = isBlockGuid ? PELVAVIOLabelType.ExpressLabel : PELVAVIOLabelType.AddressLabel;
				}
			}
			#endregion
			 
			#region Rec00 Header
			// Every record follows the same pattern: set fields, log the full field list, build
			// one line and append it with AppendLine, so each record line ends with the
			// environment newline.
			ControlRecord_00 = new ControlRecord00();
			ControlRecord_00.UpdateByFieldName("TO_USER", "");
			ControlRecord_00.UpdateByFieldName("TRANSMISSION", traidingpartner);
			// UK_National accounts send nine zeros in SENDER_ACC in every record instead of the
			// real account.
			ControlRecord_00.UpdateByFieldName("SENDER_ACC", isBlockGuid ? "000000000" : senderAccount);
			ControlRecord_00.UpdateByFieldName("CON_ID", shipment.ConsignmentNumber);
			ControlRecord_00.UpdateByFieldName("PACK_ID_C", " ");
			ControlRecord_00.UpdateByFieldName("ART_ID", " ");
			ControlRecord_00.UpdateByFieldName("ART_LINE_ID", " ");
			ControlRecord_00.UpdateByFieldName("REC_ID", "00");
			ControlRecord_00.UpdateByFieldName("EDI_VERS_NO", _version);
			// The label type conversion is done here and throws for an unknown label type; its
			// result is used later as CND_NOTE_SRC in the 01 record on accounts other than
			// UK_National.
			var lbType = (ReflectionCopy.GetTNTEDIConversion(shipment.LabelType) ?? "") == "NOT FOUND" ? throw new Exception("Unable to determine Label type for Consignment " + shipment.ConsignmentNumber) : ReflectionCopy.GetTNTEDIConversion(shipment.LabelType) ?? "";
			ControlRecord_00.UpdateByFieldName("ORIG_SYS", "Toolbox" + shipment.SystemID);
			ControlRecord_00.UpdateByFieldName("SYS_VERS", _version);
			
			
			
			
			_logger.LogItem("Record00--\r\n" + Helpers.PropInfo(ControlRecord_00.ControlRecordList) + "\r\nEnd Record00", Priority.High, TraceEventType.Information, WriteOptions.Log);
			if (InDebug.ToolboxInDevelopment)
			{
				Debug.WriteLine("------------------------Record00 ------------\r\n" + Helpers.PropInfo(ControlRecord_00.ControlRecordList) + "\r\n--------------------Record00 End------------");
			}
			// The line builder gets the list in its declared order, so field order in the output
			// comes from the list and not from the order of the updates above.
			var line = Helpers.MakeLine(ControlRecord_00.ControlRecordList);
			sb.AppendLine(line);
			#endregion

			#region Rec01 Consignment
			ConsignmentDetailsRecord01 = new ConsignmentDetailsRecord01();
			ConsignmentDetailsRecord01.UpdateByFieldName("TO_USER","");
			ConsignmentDetailsRecord01.UpdateByFieldName("TRANSMISSION", traidingpartner);
			ConsignmentDetailsRecord01.UpdateByFieldName("SENDER_ACC", isBlockGuid ? "000000000" : senderAccount);
			ConsignmentDetailsRecord01.UpdateByFieldName("CON_ID", shipment.ConsignmentNumber);
			ConsignmentDetailsRecord01.UpdateByFieldName("REC_ID","01");
			ConsignmentDetailsRecord01.UpdateByFieldName("CON_COM_ID","WW");
			// The same weight and volume totals go into both the OPSA and OC fields of the 01
			// record.
			ConsignmentDetailsRecord01.UpdateByFieldName("OPSA_TGRS_WT", totWgtStr);
			ConsignmentDetailsRecord01.UpdateByFieldName("OA_TOT_VL", totVolStr);
			ConsignmentDetailsRecord01.UpdateByFieldName("TOT_PIECE_QT", totalPieces);
			ConsignmentDetailsRecord01.UpdateByFieldName("DIV_ID", shipment.Service.Division);
			ConsignmentDetailsRecord01.UpdateByFieldName("PRD_ID_CONTR",serviceCode );
			// With insurance enabled the amount has two decimals and both currency fields get the
			// shipment currency; without it the amount is "0" and the currencies are empty.
			ConsignmentDetailsRecord01.UpdateByFieldName("INS_AM", shipment.SpecialServices.Insurance.Enabled ? String.Format("{0:F2}", shipment.SpecialServices.Insurance.Amount) : "0");
			ConsignmentDetailsRecord01.UpdateByFieldName("CUY_ID_INS", shipment.SpecialServices.Insurance.Enabled ? shipment.Currency.CurrencyAbbrev : "");
			ConsignmentDetailsRecord01.UpdateByFieldName("CUY_ID_CUST", shipment.SpecialServices.Insurance.Enabled ? shipment.Currency.CurrencyAbbrev : "");
			ConsignmentDetailsRecord01.UpdateByFieldName("PACKING_DS", shipment.GoodDescription);
			ConsignmentDetailsRecord01.UpdateByFieldName("CLNT_REF_TX", shipment.Reference);			
			// Collection date and time take the century, two-digit year, month, day, hour and
			// minute strings derived from ShipDate above.
			ConsignmentDetailsRecord01.UpdateByFieldName("COLL_DT_CC", year);
			ConsignmentDetailsRecord01.UpdateByFieldName("COLL_DT_YY", yearShort);
			ConsignmentDetailsRecord01.UpdateByFieldName("COLL_DT_MM", month);
			ConsignmentDetailsRecord01.UpdateByFieldName("COLL_DT_DD", day);
			ConsignmentDetailsRecord01.UpdateByFieldName("COLL_TM_HH", hour);
			ConsignmentDetailsRecord01.UpdateByFieldName("COLL_TM_MM", minute);
			var inv_amt = shipment.InvoiceValue.Amount;
			// The invoice value gets two decimals, for example 1234.5 becomes "1234.50" in a
			// culture that uses a period as separator.
			var invalfmt = $"{inv_amt:F2}";
			ConsignmentDetailsRecord01.UpdateByFieldName("VAL_OF_GOODS", invalfmt);
			ConsignmentDetailsRecord01.UpdateByFieldName("CUY_ID_VAL_G", shipment.Currency.CurrencyAbbrev);
			ConsignmentDetailsRecord01.UpdateByFieldName("CUY_ID_CUST2", shipment.Currency.CurrencyAbbrev);
			ConsignmentDetailsRecord01.UpdateByFieldName("OC_TOT_VL", totVolStr);
			ConsignmentDetailsRecord01.UpdateByFieldName("OPS_INSTR_TX", shipment.DeliveryInstructions);
			ConsignmentDetailsRecord01.UpdateByFieldName("OC_TGRS_WT", totWgtStr);
			
			
			
			
			// OPTION_1 to OPTION_4 and CUST_SERV2 to CUST_SERV5 receive the same ordered codes,
			// while CUST_SERV1 holds the product code.
			ConsignmentDetailsRecord01.UpdateByFieldName("OPTION_1", optionOne);
			ConsignmentDetailsRecord01.UpdateByFieldName("OPTION_2", optionTwo);
			ConsignmentDetailsRecord01.UpdateByFieldName("OPTION_3", optionThree);
			ConsignmentDetailsRecord01.UpdateByFieldName("OPTION_4", optionFour);
			// A payment type conversion of "NOT FOUND" becomes "S", a null conversion becomes
			// empty, and any other result is used as it is.
			var THETOP = (ReflectionCopy.GetPELVAVIOConversion(shipment.PaymentType.PaymentType) == "NOT FOUND" && ReflectionCopy.GetPELVAVIOConversion(shipment.PaymentType.PaymentType) != "") ? "S" : ReflectionCopy.GetPELVAVIOConversion(shipment.PaymentType.PaymentType) ?? "";
			ConsignmentDetailsRecord01.UpdateByFieldName("TOP_ID_OPS", THETOP);
			// UK_National accounts send "UN" as the note source; other accounts send the label
			// conversion from the 00 section.
			ConsignmentDetailsRecord01.UpdateByFieldName("CND_NOTE_SRC", isBlockGuid ? "UN":lbType);
			ConsignmentDetailsRecord01.UpdateByFieldName("SRC_VERS_CD", "61201");
			ConsignmentDetailsRecord01.UpdateByFieldName("CUST_SERV1",serviceCode );
			ConsignmentDetailsRecord01.UpdateByFieldName("CUST_SERV2",optionOne );
			ConsignmentDetailsRecord01.UpdateByFieldName("CUST_SERV3",optionTwo );
			ConsignmentDetailsRecord01.UpdateByFieldName("CUST_SERV4",optionThree );
			ConsignmentDetailsRecord01.UpdateByFieldName("CUST_SERV5",optionFour );
			ConsignmentDetailsRecord01.UpdateByFieldName("BUL_ID1", (shipment.RoutingInfo != null) ? shipment.RoutingInfo.OriginAlphaCode : "");
			ConsignmentDetailsRecord01.UpdateByFieldName("BUL_ID2", (shipment.RoutingInfo != null) ? shipment.RoutingInfo.DestinationAlphaCode : "");

			var hasIns = false;
			var hasEL = false;
			if (shipment.SpecialServices.Insurance != null)
				hasIns = shipment.SpecialServices.Insurance.Enabled;
			if (shipment.SpecialServices.EnhancedLiability != null)
				hasEL = shipment.SpecialServices.EnhancedLiability.Enabled;
			// CMR is "Y" when insurance or enhanced liability is enabled; a missing service object
			// counts as disabled.
			ConsignmentDetailsRecord01.UpdateByFieldName("CMR", (hasEL || hasIns) ? "Y" : "N");
			ConsignmentDetailsRecord01.UpdateByFieldName("LABEL_IN","Y" );
			ConsignmentDetailsRecord01.UpdateByFieldName("HAZ_IN", hasHazmat?"Y":"N" );
			ConsignmentDetailsRecord01.UpdateByFieldName("TDOC_ID","");
			ConsignmentDetailsRecord01.UpdateByFieldName("COD_IN", shipment.SpecialServices.COD.Enabled?"Y":"N" );
			// POD_REQD_IN becomes "1" only when PD is among the option codes; otherwise it keeps
			// its empty default.
			var cloc =  options.IndexOf("PD");//proof of dilivery
			if (cloc != -1)
			{
				ConsignmentDetailsRecord01.UpdateByFieldName("POD_REQD_IN","1" );
			}
			ConsignmentDetailsRecord01.UpdateByFieldName("SELF_COLL_IN","N" );
			ConsignmentDetailsRecord01.UpdateByFieldName("SIGN_NM","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("PELVAVIO_REF_ID","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("INV_INSTR_TX","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("CODF_AM","" );
			// CUY_ID_COD is cleared here and, for COD shipments, overwritten with the currency
			// below; both calls reach only the first CUY_ID_COD entry.
			ConsignmentDetailsRecord01.UpdateByFieldName("CUY_ID_COD","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("OOQ_IN","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("SENDER_REF1","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("SENDER_REF2","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("RCVR_REF1","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("RCVR_REF2","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("PRT_IN","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("CON_ID_ALT","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("ACN_ID","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("COL_ZONE","" );
			// DEL_ZONE is "01" on UK_National accounts and empty otherwise.
			ConsignmentDetailsRecord01.UpdateByFieldName("DEL_ZONE", isBlockGuid ? "01":"");
			ConsignmentDetailsRecord01.UpdateByFieldName("BUL_ID_CREAT","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("OOQ_REF_ID","" );
			ConsignmentDetailsRecord01.UpdateByFieldName("TOT_REORG_P","" );

			if(shipment.SpecialServices.COD != null && shipment.SpecialServices.COD.Enabled)
			{
				// The COD amount gets two decimals; for shipments without COD, COD_AM is never
				// set.
				string codA = string.Format("{0:F2}", shipment.SpecialServices.COD.Value.Amount);
				ConsignmentDetailsRecord01.UpdateByFieldName("COD_AM", codA);
				ConsignmentDetailsRecord01.UpdateByFieldName("CUY_ID_COD", shipment.Currency.CurrencyAbbrev);
			}
			
			ConsignmentDetailsRecord01.UpdateByFieldName("GOODS_DS", shipment.GoodDescription);
			if(isBlockGuid)
			{
				ConsignmentDetailsRecord01.ConsignmentDetailsList[96].FillZero = false;
				ConsignmentDetailsRecord01.ConsignmentDetailsList[96].PadType = Padding.Right;
			    // On UK_National accounts BATCH_NO carries the zero-padded sender account from
			    // batchOriginator.
			    ConsignmentDetailsRecord01.UpdateByFieldName("BATCH_NO", batchOriginator);
			}
			ConsignmentDetailsRecord01.UpdateByFieldName("EUROPALET_QT", "00");
			ConsignmentDetailsRecord01.UpdateByFieldName("GITTERBOX_QT", "00");
			ConsignmentDetailsRecord01.UpdateByFieldName("CON_UN_CD", hasHaz);
			ConsignmentDetailsRecord01.UpdateByFieldName("NEUTRAL_IN","N" );
			ConsignmentDetailsRecord01.UpdateByFieldName("HIGHVALUE_IN"," " );
			ConsignmentDetailsRecord01.UpdateByFieldName("EXHIBITIO_IN","N" );

			// COD_TYPE_CD starts from the converted COD collection type, with "NOT FOUND" giving a
			// blank; a sender in ES then forces "0" and a sender in NL forces a blank, whatever
			// the conversion was.
			var codType = ReflectionCopy.GetPELVAVIOConversion(shipment.SpecialServices.COD.CollectionType) ?? "";
			if (codType == "NOT FOUND") codType = " ";
			if (shipment.Sender.Country == "ES") codType = "0";
			if (shipment.Sender.Country == "NL") codType = " ";
			ConsignmentDetailsRecord01.UpdateByFieldName("COD_TYPE_CD", codType);
			// BUL_ID_SPEC is "00999" on UK_National accounts and five spaces otherwise.
			ConsignmentDetailsRecord01.UpdateByFieldName("BUL_ID_SPEC",isBlockGuid?"00999":"     " );
			ConsignmentDetailsRecord01.UpdateByFieldName("CONTROLED_IN",shipment.CustomsControlled ?"Y" :"N" );
			ConsignmentDetailsRecord01.UpdateByFieldName("EX_WHOUSE_IN", shipment.ExWarehouse?"Y":"N" );
			ConsignmentDetailsRecord01.UpdateByFieldName("CON--OC-TGRS-WT2","" );

			_logger.LogItem("Record01--\r\n" + Helpers.PropInfo(ConsignmentDetailsRecord01.ConsignmentDetailsList) + "\r\nEnd Record01", Priority.High, TraceEventType.Information, WriteOptions.Log);
			if (InDebug.ToolboxInDevelopment)
			{
				Debug.WriteLine("------------------------Record01 ------------\r\n" + Helpers.PropInfo(ConsignmentDetailsRecord01.ConsignmentDetailsList) + "\r\n--------------------Record01 End------------");
			}
			line = Helpers.MakeLine(ConsignmentDetailsRecord01.ConsignmentDetailsList);
			sb.AppendLine(line);
			#endregion

			#region Rec03 Sender

			// The sender record is written for every shipment; its address parts are trimmed and
			// its e-mail is filled only when sender alerts are on.
			Record03S = new Record_03(Record03Type.S);
			Record03S.UpdateByFieldName("TO_USER", "");
			Record03S.UpdateByFieldName("TRANSMISSION", traidingpartner);
			Record03S.UpdateByFieldName("SENDER_ACC", isBlockGuid ? "000000000" : senderAccount);
			Record03S.UpdateByFieldName("CON_ID",shipment.ConsignmentNumber.Trim());
			Record03S.UpdateByFieldName("CPN_VAT_ID",shipment.Sender.TaxID.Trim());
			Record03S.UpdateByFieldName("CPN_ADDR1",shipment.Sender.Address1.Trim());
			Record03S.UpdateByFieldName("CPN_ADDR2",shipment.Sender.Address2.Trim());
			Record03S.UpdateByFieldName("CPN_ADDR3",shipment.Sender.Address3.Trim());
			Record03S.UpdateByFieldName("CPN_PCODE_CD",shipment.Sender.PostalCode.Trim());
			// PhoneSplit supplies the 7- and 9-character halves for the two telephone fields.
			var stoSplit = PhoneSplit(shipment.Sender.Telephone);
			Record03S.UpdateByFieldName("CPN_TEL_1_ID",stoSplit[0]);
			Record03S.UpdateByFieldName("CPN_TEL_2_ID",stoSplit[1]);
			Record03S.UpdateByFieldName("CPN_ACC_ID",shipment.Sender.AccountNumber.Trim());
			Record03S.UpdateByFieldName("CPN_NM",shipment.Sender.CompanyName.Trim());
			Record03S.UpdateByFieldName("CPN_COU_ID",shipment.Sender.Country);
			Record03S.UpdateByFieldName("CPN_CITY_NM",shipment.Sender.City.Trim() );
			Record03S.UpdateByFieldName("CPN_CPF_LAST",shipment.Sender.ContactName );
			Record03S.UpdateByFieldName("CPN_PRV_NM",shipment.Sender.State );
			Record03S.UpdateByFieldName("CPN_CUST_COU",shipment.Sender.Country );
			if(isBlockGuid)
			{
				Record03S.RecordList[33].FillZero = false;
				Record03S.RecordList[33].PadType = Padding.Right;
				Record03S.UpdateByFieldName("CPN_NAD_ID", batchOriginator);
			}
			Record03S.UpdateByFieldName("EMAIL_ADDR",shipment.SpecialServices.EmailAlerts.Sender?shipment.Sender.EmailAddress.Trim():"");
			
			_logger.LogItem("Record03S--\r\n" + Helpers.PropInfo(Record03S.RecordList) + "\r\nEnd Record03S", Priority.High, TraceEventType.Information, WriteOptions.Log);
			if (InDebug.ToolboxInDevelopment)
			{
				Debug.WriteLine("------------------------Record03S ------------\r\n" + Helpers.PropInfo(Record03S.RecordList) + "\r\n--------------------Record03S End------------");
			}
			line = Helpers.MakeLine(Record03S.RecordList);
			sb.AppendLine(line);
			#endregion

			#region Rec03 Receiver
			// The receiver record is written for every shipment; its e-mail is filled only when
			// recipient alerts are on.
			Record03R = new Record_03(Record03Type.R);
			Record03R.UpdateByFieldName("TO_USER", "");
			Record03R.UpdateByFieldName("TRANSMISSION", traidingpartner);
			Record03R.UpdateByFieldName("SENDER_ACC", isBlockGuid ? "000000000" : senderAccount );
			Record03R.UpdateByFieldName("CON_ID",shipment.ConsignmentNumber.Trim() );
			Record03R.UpdateByFieldName("REC_ID","03" );		
			Record03R.UpdateByFieldName("CPN_VAT_ID",shipment.Receiver.TaxID.Trim() );
			Record03R.UpdateByFieldName("CPN_ADDR1",shipment.Receiver.Address1.Trim() );			
			Record03R.UpdateByFieldName("CPN_ADDR2",shipment.Receiver.Address2.Trim() );			
			Record03R.UpdateByFieldName("CPN_ADDR3",shipment.Receiver.Address3.Trim() );
			Record03R.UpdateByFieldName("CPN_PCODE_CD",shipment.Receiver.PostalCode.Trim() );
			var rtoSplit = PhoneSplit(shipment.Receiver.Telephone);
			Record03R.UpdateByFieldName("CPN_TEL_1_ID",rtoSplit[0]);
			Record03R.UpdateByFieldName("CPN_TEL_2_ID",rtoSplit[1]);	
			// An empty or all-space receiver account is written as nine spaces; otherwise the
			// trimmed account is used.
			if(shipment.Receiver.AccountNumber.Trim() == "")
			{
				Record03R.RecordList[16].FillZero =false;
				Record03R.UpdateByFieldName("CPN_ACC_ID", "         ");
			}	
			else
			    Record03R.UpdateByFieldName("CPN_ACC_ID",shipment.Receiver.AccountNumber.Trim() );
			Record03R.UpdateByFieldName("CPN_NM",shipment.Receiver.CompanyName.Trim() );
			Record03R.UpdateByFieldName("CPN_COU_ID",shipment.Receiver.Country );
			Record03R.UpdateByFieldName("CPN_CITY_NM",shipment.Receiver.City.Trim() );
			Record03R.UpdateByFieldName("CPN_CPF_LAST",shipment.Receiver.ContactName );
			Record03R.UpdateByFieldName("CPN_PRV_NM",shipment.Receiver.State );
			Record03R.UpdateByFieldName("CPN_CUST_COU",shipment.Receiver.Country );
			Record03R.UpdateByFieldName("EMAIL_ADDR",shipment.SpecialServices.EmailAlerts.Recipient?shipment.Receiver.EmailAddress.Trim():"" );
			var doSms = false;
			// SMS numbers go out only for Mexico accounts on division C, compared after
			// upper-casing so "c" also qualifies, or for UK_National accounts with the BC option;
			// the delivery record below uses the same doSms decision.
			if ((sactt == PELVAVIOAccountType.Mexico && shipment.Service.Division.ToUpper() == "C")
				|| (sactt == PELVAVIOAccountType.UK_National && options.Contains("BC")))
{
				doSms = true;
			}			
			// The receiver's cell phone is split like the landline; when doSms is false both SMS
			// fields are set empty.
			var smsSplit = PhoneSplit(shipment.Receiver.CellPhoneNumber);
			Record03R.UpdateByFieldName("CON_SMS1", doSms ? smsSplit[0] : "");
			Record03R.UpdateByFieldName("CON_SMS2", doSms ? smsSplit[1] : "");			

			_logger.LogItem("Record03R--\r\n" + Helpers.PropInfo(Record03R.RecordList) + "\r\nEnd Record03R", Priority.High, TraceEventType.Information, WriteOptions.Log);
			if (InDebug.ToolboxInDevelopment)
			{
				Debug.WriteLine("------------------------Record03SR------------\r\n" + Helpers.PropInfo(Record03R.RecordList) + "\r\n--------------------Record03R End------------");
			}
			line = Helpers.MakeLine(Record03R.RecordList);
			sb.AppendLine(line);
			#endregion

			#region Rec03 Pickup
			// Pickup.Enabled is read only when Pickup is not null.
			// Collection and delivery address records are never written for BlockGuid accounts.
			if(shipment.Pickup != null && shipment.Pickup.Enabled && !isBlockGuid)
			{				
				// The collection record reuses the pickup phone halves for PSHIP_EDI_S3 and
				// PSHIP_EDI_S4 and leaves EMAIL_ADDR empty.
				Record03C = new Record_03(Record03Type.C);
				Record03C.UpdateByFieldName("TO_USER","");
				Record03C.UpdateByFieldName("TRANSMISSION",traidingpartner);
				Record03C.UpdateByFieldName("SENDER_ACC",isBlockGuid?"000000000":senderAccount);
				Record03C.UpdateByFieldName("CON_ID",shipment.ConsignmentNumber.Trim() );
				Record03C.UpdateByFieldName("REC_ID","03" );	

				Record03C.UpdateByFieldName("CPN_VAT_ID",shipment.Pickup.TaxID.Trim() );
				Record03C.UpdateByFieldName("CPN_ADDR1",shipment.Pickup.Address1.Trim() );			
				Record03C.UpdateByFieldName("CPN_ADDR2",shipment.Pickup.Address2.Trim() );			
				Record03C.UpdateByFieldName("CPN_ADDR3",shipment.Pickup.Address3.Trim() );
				Record03C.UpdateByFieldName("CPN_PCODE_CD",shipment.Pickup.PostalCode.Trim() );
				var cSplit = PhoneSplit(shipment.Pickup.Telephone);
				Record03C.UpdateByFieldName("CPN_TEL_1_ID",cSplit[0]);
				Record03C.UpdateByFieldName("CPN_TEL_2_ID",cSplit[1]);	
				// A blank pickup account is replaced by nine spaces.
				var pacct = shipment.Pickup.AccountNumber.Trim()==""?"         ":shipment.Pickup.AccountNumber;
				Record03C.RecordList[16].FillZero = (pacct == "         " ? false : true);
				Record03C.UpdateByFieldName("CPN_ACC_ID",pacct );
				Record03C.UpdateByFieldName("CPN_NM",shipment.Pickup.CompanyName.Trim() );
				Record03C.UpdateByFieldName("CPN_COU_ID",shipment.Pickup.Country );
				Record03C.UpdateByFieldName("CPN_CITY_NM",shipment.Pickup.City.Trim() );
				Record03C.UpdateByFieldName("CPN_CPF_LAST",shipment.Pickup.ContactName );
				Record03C.UpdateByFieldName("CPN_PRV_NM",shipment.Pickup.State );
				Record03C.UpdateByFieldName("CPN_CUST_COU",shipment.Pickup.Country );
				Record03C.UpdateByFieldName("EMAIL_ADDR","" );
				Record03C.UpdateByFieldName("PSHIP_EDI_S3", cSplit[0]);
				Record03C.UpdateByFieldName("PSHIP_EDI_S4",cSplit[1]);

				_logger.LogItem("Record03C--\r\n" + Helpers.PropInfo(Record03C.RecordList) + "\r\nRecord03C", Priority.High, TraceEventType.Information, WriteOptions.Log);
				if (InDebug.ToolboxInDevelopment)
				{
					Debug.WriteLine("------------------------Record03C ------------\r\n" + Helpers.PropInfo(Record03C.RecordList) + "\r\n--------------------Record03C End------------");
				}
				var lineA = Helpers.MakeLine(Record03C.RecordList);
				sb.AppendLine(lineA);
			}
			#endregion

			#region Rec03 Delivery
			// The delivery record is written only when a delivery party is enabled and the account
			// is not UK_National.
			if(shipment.Delivery != null && shipment.Delivery.Enabled && !isBlockGuid)
			{				
				Record03D = new Record_03(Record03Type.D);
				Record03D.UpdateByFieldName("TO_USER","");
				Record03D.UpdateByFieldName("TRANSMISSION",traidingpartner);
				Record03D.UpdateByFieldName("SENDER_ACC",isBlockGuid?"000000000":senderAccount );
				Record03D.UpdateByFieldName("CON_ID",shipment.ConsignmentNumber.Trim() );
				Record03D.UpdateByFieldName("REC_ID","03" );	

				Record03D.UpdateByFieldName("CPN_VAT_ID",shipment.Delivery.TaxID.Trim() );
				Record03D.UpdateByFieldName("CPN_ADDR1",shipment.Delivery.Address1.Trim() );			
				Record03D.UpdateByFieldName("CPN_ADDR2",shipment.Delivery.Address2.Trim() );			
				Record03D.UpdateByFieldName("CPN_ADDR3",shipment.Delivery.Address3.Trim() );
				Record03D.UpdateByFieldName("CPN_PCODE_CD",shipment.Delivery.PostalCode.Trim() );
				var dSplit = PhoneSplit(shipment.Delivery.Telephone);
				Record03D.UpdateByFieldName("CPN_TEL_1_ID",dSplit[0]);
				Record03D.UpdateByFieldName("CPN_TEL_2_ID",dSplit[1]);	
				var dacct = shipment.Delivery.AccountNumber.Trim()==""?"         ":shipment.Delivery.AccountNumber.Trim();
				if(dacct == "         ")
					Record03D.RecordList[16].FillZero = false;
				Record03D.UpdateByFieldName("CPN_ACC_ID",dacct );
				Record03D.UpdateByFieldName("CPN_NM",shipment.Delivery.CompanyName.Trim() );
				Record03D.UpdateByFieldName("CPN_COU_ID",shipment.Delivery.Country );
				Record03D.UpdateByFieldName("CPN_CITY_NM",shipment.Delivery.City.Trim() );
				Record03D.UpdateByFieldName("CPN_CPF_LAST",shipment.Delivery.ContactName );
				Record03D.UpdateByFieldName("CPN_PRV_NM",shipment.Delivery.State );
				Record03D.UpdateByFieldName("CPN_CUST_COU",shipment.Delivery.Country );
				Record03D.UpdateByFieldName("EMAIL_ADDR","" );
				var dSmsSplit = PhoneSplit(shipment.Delivery.CellPhoneNumber);
				Record03D.UpdateByFieldName("CON_SMS1",doSms ? dSmsSplit[0] : "");
				Record03D.UpdateByFieldName("CON_SMS2",doSms ? dSmsSplit[1] : "");			
				
				_logger.LogItem("Record03D--\r\n" + Helpers.PropInfo(Record03D.RecordList) + "\r\nRecord03D", Priority.High, TraceEventType.Information, WriteOptions.Log);
				if (InDebug.ToolboxInDevelopment)
				{
					Debug.WriteLine("------------------------Record03D ------------\r\n" + Helpers.PropInfo(Record03D.RecordList) + "\r\n--------------------Record03D End------------");
				}
				var lineA = Helpers.MakeLine(Record03D.RecordList);
				sb.AppendLine(lineA);
			}
			#endregion

			#region Rec02 Package Details

			// packageCounter counts non-null packages only and becomes the package number in that
			// package's 02, 04 and 05 records.
			var packageCounter = 0;
			foreach(Package pkg in shipment.Packages)
			{
				if(pkg != null)
				{
					packageCounter++;
					Record02 = new Record_02();
					Record02.UpdateByFieldName("TRANSMISSION",traidingpartner );
					Record02.UpdateByFieldName("SENDER_ACC",isBlockGuid?"000000000":senderAccount );
					Record02.UpdateByFieldName("CON_ID",shipment.ConsignmentNumber  );
					Record02.UpdateByFieldName("PACK_ID_C",packageCounter.ToString() );
					// The 02 identifier field is addressed by its full name "REC_ID.Record
					// Identifier", as declared in Record_02.
					Record02.UpdateByFieldName("REC_ID.Record Identifier","02" );

					// CONDIM_VL takes the package's TotalVolume and CONDIM_WT its Weight, each
					// with null counted as zero.
					Record02.UpdateByFieldName("CONDIM_VL", ((pkg.TotalVolume??0)).ToString() );
					Record02.UpdateByFieldName("CONDIM_WT", ((pkg.Weight??0)).ToString() );
					// Dimensions are written only when Volume has a value: each present dimension
					// is multiplied by 10, so 25 becomes 250, and a missing one gives "0". Without
					// a Volume all three are "0"; with a Volume but no Dimensions object they are
					// not set.
					if (pkg.Volume.HasValue)
					{
						if(pkg.Dimensions != null)
						{
							Record02.UpdateByFieldName("CONDIM_LN",(pkg.Dimensions.Length.HasValue && pkg.Dimensions.Length.HasValue)?(pkg.Dimensions.Length.Value*10).ToString():"0" );
							Record02.UpdateByFieldName("CONDIM_HT",(pkg.Dimensions.Height.HasValue && pkg.Dimensions.Height.HasValue)?(pkg.Dimensions.Height.Value * 10).ToString() : "0");
							Record02.UpdateByFieldName("CONDIM_WD",(pkg.Dimensions.Width.HasValue && pkg.Dimensions.Width.HasValue)?(pkg.Dimensions.Width.Value * 10).ToString() : "0");
						}
					}					
					else
					{
						Record02.UpdateByFieldName("CONDIM_LN","0");
						Record02.UpdateByFieldName("CONDIM_HT","0");
						Record02.UpdateByFieldName("CONDIM_WD","0");
					}
					// Each 02 record stands for a single piece, so CONDIM_QT is always "00001".
					Record02.UpdateByFieldName("CONDIM_QT","00001" );
				}

				_logger.LogItem("Record02--\r\n" + Helpers.PropInfo(Record02.RecordList) + "\r\n End Record02", Priority.High, TraceEventType.Information, WriteOptions.Log);
				if (InDebug.ToolboxInDevelopment)
				{
					Debug.WriteLine("------------------------Record02 ------------\r\n" + Helpers.PropInfo(Record02.RecordList) + "\r\n--------------------Record02 End------------");
				}
				// Record02List keeps each package's 02 record in output order.
				Record02List.Add(Record02);
				var lineB = Helpers.MakeLine(Record02.RecordList);
				sb.AppendLine(lineB);

				#region Rec04 Articles & 05 Article Desc

				// Article records are written only for commodity shipments on accounts other than
				// UK_National; document shipments get no 04 or 05 lines.
				if(shipment.DocumentCommodityType == CommodityDocuments.Commodities&& !isBlockGuid)
				{
					// ArtCounter restarts for each package and counts non-null articles only, so
					// the first article of every package has ART_ID "1".
					var ArtCounter = 0;
					foreach(PELVAVIOArticle art in pkg.Articles)
					{
						if(art == null) continue;
						var Record04 = new Record_04();
						ArtCounter++;
						Record04.UpdateByFieldName("TRANSMISSION",traidingpartner );
						Record04.UpdateByFieldName("SENDER_ACC",isBlockGuid?"000000000":senderAccount );
						Record04.UpdateByFieldName("CON_ID",shipment.ConsignmentNumber  );
						Record04.UpdateByFieldName("PACK_ID",packageCounter.ToString()  );
						Record04.UpdateByFieldName("ART_ID",ArtCounter.ToString()  );
						Record04.UpdateByFieldName("REC_ID","04"  );

						Record04.UpdateByFieldName("TF_ID",art.HarmonizedCode );
						Record04.UpdateByFieldName("ITEM_QT",art.Quantity.ToString() );
						// The weight is multiplied by 1000 and written to both NET_WT and GROSS_WT
						// only when it is above zero; otherwise neither field is set.
						if (art.TotalWeight > 0)
						{
							Record04.UpdateByFieldName("NET_WT",(art.TotalWeight* 1000 ).ToString());
							Record04.UpdateByFieldName("GROSS_WT",(art.TotalWeight * 1000).ToString());
						}
						// ART_AM is the article's customs value with two decimals.
						var artamtfmt = String.Format("{0:F2}", art.CustomsValue.Amount);
						Record04.UpdateByFieldName("ART_AM", artamtfmt);
						// this must be 3 char ISO 
						Record04.UpdateByFieldName("CUY_ID_AM", shipment.Currency.CurrencyAbbrev);
						Record04.UpdateByFieldName("CUY_ID_CUST", shipment.Currency.CurrencyAbbrev);
						Record04.UpdateByFieldName("PACK_DS", art.PackingGroup );
						Record04.UpdateByFieldName("ORIG_COU_ID",(art.OriginCountryCode) );
						Record04.UpdateByFieldName("ORIG_CUST_CO",(art.OriginCountryCode) );
						if(art.ExportLicense != null)
						    Record04.UpdateByFieldName("LIC_ID",art.ExportLicense.LicenseNumber );
						// The TMRN and export declaration date fields reuse the ship date parts
						// rather than a date of their own.
						if (art.TMRN != null && art.TMRN.Enabled)
						{
							Record04.UpdateByFieldName("CUSTDOC_CITY",art.TMRN.CityName );
							Record04.UpdateByFieldName("CUSTDOC_DT_C",year );
							Record04.UpdateByFieldName("CUSTDOC_DT_Y",yearShort );
							Record04.UpdateByFieldName("CUSTDOC_DT_M",month );
							Record04.UpdateByFieldName("CUSTDOC_DT_D",day );
							Record04.UpdateByFieldName("CUSTDOC_NR",art.TMRN.Number);
							Record04.UpdateByFieldName("CUSTDOC_TYPE",art.TMRN.TRN_MRN.ToString() );
						}
						if(art.ExportDeclaration != null && art.ExportDeclaration.Enabled)
						{
						    Record04.UpdateByFieldName("EXPDOC_CITY",art.ExportDeclaration.CityName );
						    Record04.UpdateByFieldName("EXPDOC_DT_CC",year  );
						    Record04.UpdateByFieldName("EXPDOC_DT_YY",yearShort );
						    Record04.UpdateByFieldName("EXPDOC_DT_MM",month );
						    Record04.UpdateByFieldName("EXPDOC_DT_DD",day);
						    Record04.UpdateByFieldName("EXPDOC_NR",art.ExportDeclaration.Number );
						    Record04.UpdateByFieldName("EXPDOC_TYPE",art.ExportDeclaration.DeclarationType.ToString());
						}

						Record04.UpdateByFieldName("SELFCL_IN",art.SelfClearance ?"Y" :"N" );
						if(art.CertificateOfOrigin != null && art.CertificateOfOrigin.Enabled)
						{
							Record04.UpdateByFieldName("CERT_ORIG_CD",art.CertificateOfOrigin.CertificateOfOrigin.ToString() );
							Record04.UpdateByFieldName("CERT_ORIG_NM",art.CertificateOfOrigin.Number );
						}
						// For ex-warehouse shipments the article's EMRN goes to ART-T-MRN-NR and,
						// when a TMRN is enabled, its number is repeated in FILLER_53.
						if(shipment.ExWarehouse)Record04.UpdateByFieldName("ART-T-MRN-NR",art.EMRN );
						if(shipment.ExWarehouse && (art.TMRN != null && art.TMRN.Enabled)) Record04.UpdateByFieldName("FILLER_53",art.TMRN.Number);
						
						
						
						_logger.LogItem("Record04--\r\n" + Helpers.PropInfo(Record04.RecordList) + "\r\nEnd Record04", Priority.High, TraceEventType.Information, WriteOptions.Log);
						if (InDebug.ToolboxInDevelopment)
						{
							Debug.WriteLine("------------------------Record04 ------------\r\n" + Helpers.PropInfo(Record04.RecordList) + "\r\n--------------------Record04 End------------");
						}
						Record04List.Add(Record04);
						var lineC = Helpers.MakeLine(Record04.RecordList);
						sb.AppendLine(lineC);
						// Each 04 line is followed at once by a 05 line with the same package and
						// article numbers, carrying the article description.
						var Record05 = new Record_05();
						Record05.UpdateByFieldName("TRANSMISSION", traidingpartner);
						Record05.UpdateByFieldName("SENDER_ACC",isBlockGuid?"000000000":senderAccount );
						Record05.UpdateByFieldName("CON_ID",shipment.ConsignmentNumber );
						Record05.UpdateByFieldName("PACK_ID_C",packageCounter.ToString()  );
						Record05.UpdateByFieldName("ART_ID",ArtCounter.ToString() );
						Record05.UpdateByFieldName("REC_ID.Record Identifier- c2","05" );
						Record05.UpdateByFieldName("ARTDES_DS",art.Description );
						
						_logger.LogItem("Record05--\r\n" + Helpers.PropInfo(Record05.RecordList) + "\r\nEnd Record05", Priority.High, TraceEventType.Information, WriteOptions.Log);
						if (InDebug.ToolboxInDevelopment)
						{
							Debug.WriteLine("------------------------Record05 ------------\r\n" + Helpers.PropInfo(Record05.RecordList) + "\r\n--------------------Record05 End------------");
						}
						
						Record05List.Add(Record05);
						var lineD = Helpers.MakeLine(Record05.RecordList);
						sb.AppendLine(lineD);
					}
				}
                #endregion
            }
			#endregion

			#region Rec06 POD

			// 06 records are numbered from 1 over all package references in package order and are
			// skipped entirely on UK_National accounts.
			var pkgRefCount = 0;
			if(!isBlockGuid)
			{
				foreach(string pkgRef in pkgRefs)
				{
					pkgRefCount++;
					var rec06 = new Record_06();
					rec06.UpdateByFieldName("TRANSMISSION",traidingpartner );
					rec06.UpdateByFieldName("SENDER_ACC",isBlockGuid?"000000000":senderAccount );
					rec06.UpdateByFieldName("CON_ID",shipment.ConsignmentNumber  );
					rec06.UpdateByFieldName("PACK_ID_C",pkgRefCount.ToString()  );
					rec06.UpdateByFieldName("REC_ID","06"  );
					rec06.UpdateByFieldName("PCE_CUST_SEQ",pkgRefCount.ToString()  );
					rec06.UpdateByFieldName("PCE_REF_ID",pkgRef  );

					_logger.LogItem("Record06\r\n" + Helpers.PropInfo(rec06.RecordList) + "\r\nRecord06 End", Priority.High, TraceEventType.Information, WriteOptions.Log);
					if (InDebug.ToolboxInDevelopment)
					{
						Debug.WriteLine("------------------------Record06 ------------\r\n" + Helpers.PropInfo(rec06.RecordList) + "\r\n--------------------Record06 End------------");
					}
					Record06List.Add(rec06);
					var line16 = Helpers.MakeLine(rec06.RecordList);
					sb.AppendLine(line16);
					line16 = "";
				}
			}			
			#endregion

			var pureEDIsb = sb.ToString();

			#region Create ASN


			// The after hook gets the finished text under "EDI_LINE_ITEM" in the same dictionary
			// as "Object"; whatever it leaves there is what gets published and returned.
			param.Add("EDI_LINE_ITEM", pureEDIsb);
			_LinkIntegration.FireAfterEvent(param, "PELVAVIO_AFTER_CREATE_EDI_LINE");
			pureEDIsb = (string)param["EDI_LINE_ITEM"];

			// An ASN row is attempted when any of recipient, delivery or sender alerts is on;
			// CreateASN still returns early when every selected address is empty.
			if (shipment.SpecialServices.EmailAlerts.Recipient || shipment.SpecialServices.EmailAlerts.Delivery || shipment.SpecialServices.EmailAlerts.Sender)
				CreateASN(shipment);

			#endregion
			// The EDI viewer (052) lists each record made here.
			_container.Resolve<IEventAggregator>().GetEvent<EDICreatedEvent>().Publish(new EDICreatedPayload { EDIRecord = pureEDIsb, Shipment = shipment });
			// The published event carries the text before ConvertToANSI1251 is applied; only the
			// returned string is converted.
			return pureEDIsb.ConvertToANSI1251();

		}

		/// <summary>
		/// Encodes the string into code page 1251 and decodes it back, so characters that code page
		/// cannot hold are replaced or approximated by the encoding's fallback and the rest come
		/// back unchanged.
		/// </summary>
		private string ConvertToANSI1251(string unicodeString)
		{
			var srcEnc = Encoding.GetEncoding(1251);
			//first translate the unicode into bytes
			Encoding unicode = Encoding.Unicode;
			// The round trip goes from UTF-16 bytes to code page 1251 bytes with Encoding.Convert
			// and then back to chars, so the result is still a .NET string, limited to what the
			// code page can represent.
			byte[] unicodeBytes = unicode.GetBytes(unicodeString);

			//Second convert the string into the source code page
			byte[] srcBytes = Encoding.Convert(unicode, srcEnc, unicodeBytes);

			//Last convert this into a string as the response
			char[] srcChars = new char[srcEnc.GetCharCount(srcBytes, 0, srcBytes.Length)];
			srcEnc.GetChars(srcBytes, 0, srcBytes.Length, srcChars, 0);
			string ret = new string(srcChars);
			return ret;
		}

		/// <summary>
		/// Appends one CSV row for the shipment's e-mail alerts to ASNText, writing the header
		/// first when ASNText is empty.
		/// </summary>
		private void CreateASN(Shipment shipment)
		{
			if (string.IsNullOrEmpty(ASNText))
			{
				ASNText = this.Header + System.Environment.NewLine;
			}

			var asn = new ASN();

			// Each address counts only when its alert flag is on, and the delivery one also needs
			// a delivery party; when all three are empty no row is written, although the header
			// may already have been added.
			var eAddress = shipment.SpecialServices.EmailAlerts.Recipient ? shipment.Receiver.EmailAddress.Trim() : "";
			var eAddressDelivery = shipment.SpecialServices.EmailAlerts.Delivery && shipment.Delivery != null ? shipment.Delivery.EmailAddress.Trim() : "";
			var eAddressSender = shipment.SpecialServices.EmailAlerts.Sender ? shipment.Sender.EmailAddress.Trim() : "";
			if (string.IsNullOrEmpty(eAddress + eAddressDelivery + eAddressSender)) return;

			// configItem is resolved again here, so the language and locale defaults are read
			// through the container on every call.
			configItem = _container != null ? _container.Resolve<ITNTConfigurationItems>() : null;

			//this is going to be overwritten when we write the mailing list because each email will get their own but we need enough space to do them all.
			var subkey = $"TBX_{shipment.Sender.AccountNumber}_{DateTime.Now.ToString("MMddHHmmssfff")}_[999REPLACEME]";

			// The key combines the sender account with the current month, day, hour, minute,
			// second and millisecond and a placeholder token.
			asn.SubscriberKey = subkey;
			// EmailAddress takes the first non-empty of the receiver, delivery and sender
			// addresses, in that order; TO_EMAIL copies it.
			asn.EmailAddress = string.IsNullOrEmpty(eAddress) ? string.IsNullOrEmpty(eAddressDelivery) ? eAddressSender : eAddressDelivery : eAddress;
			// The receiver contact name is split on single spaces: the first part is FNAME and the
			// rest, rejoined with spaces, is LNAME. "A B C" gives FNAME "A" and LNAME "B C"; a
			// one-word name gives an empty LNAME.
			var rContact = shipment.Receiver.ContactName.Split(' ').ToList();
			asn.FNAME = rContact[0];
			rContact.RemoveAt(0);
			asn.LNAME = String.Join(" ", rContact);
			asn.FROM_COMPANY = shipment.Sender.CompanyName;
			// The sender street joins the three address lines with single spaces, so empty lines
			// leave extra spaces behind.
			asn.FROM_STREET = shipment.Sender.Address1 + " " + shipment.Sender.Address2 + " " + shipment.Sender.Address3;
			asn.FROM_CITY = shipment.Sender.City;
			asn.FROM_COUNTRY = shipment.Sender.Country;
			asn.FROM_POSTCODE = shipment.Sender.PostalCode;
			
			asn.TO_COMPANY = shipment.Receiver.CompanyName;
			asn.TO_STREET = shipment.Receiver.Address1 + " " + shipment.Receiver.Address2
					+ shipment.Receiver.Address3;
			asn.TO_CITY = shipment.Receiver.City;
			asn.TO_COUNTRY = shipment.Receiver.Country;
			asn.TO_POSTCODE = shipment.Receiver.PostalCode;

			asn.TO_EMAIL = asn.EmailAddress;
			asn.TO_TEL = shipment.Receiver.Telephone;
			// COLLECTION_DATE is the ship date as yyyy-MM-dd; SEND_DATE below is today's date in
			// the same form.
			asn.COLLECTION_DATE = shipment.ShipDate.ToString("yyyy-MM-dd");

			// COUNTRY_LANG starts from the configured language, or "en-gb" when that is empty, and
			// is replaced by the first Language enum name containing "_" plus the receiver's
			// lower-cased country code; a receiver country "DE" looks for a name containing "_de".
			var defLang = configItem.GetValue("PELVAVIO_20200526_ASN_DefaultLanguage").ToString();
			var langVal = string.IsNullOrEmpty(defLang) ? "en-gb" : defLang;
			var langList = Enum.GetNames(typeof(PELVAVIO.Shipping.EDI.Models.Language)).ToList();
			var countryVal = shipment.Receiver.Country.ToLower();
			var theLangVal = langList.Find(l => l.Contains("_" + countryVal));
			langVal = string.IsNullOrEmpty(theLangVal) ? langVal : theLangVal;
			asn.COUNTRY_LANG = langVal;
			asn.SHIPMENT_REFERENCE = shipment.Reference;
			asn.DESCRIPTION = shipment.DeliveryInstructions;//if we get more def instr then we will need to do a join
			asn.DYNAMIC_LINK = "";

			// LOCALE is chosen the same way from the Locale enum, but looks at the delivery
			// country when a delivery party is enabled and at the receiver country otherwise;
			// langVal is reused for this second value.
			var defLocale = configItem.GetValue("PELVAVIO_20200526_ASN_DefaultLocale").ToString();
			langVal = string.IsNullOrEmpty(defLocale) ? "en-gb" : defLocale;
			string defLocaleLookup = (shipment.Delivery != null && shipment.Delivery.Enabled) ? shipment.Delivery.Country.ToLower() : shipment.Receiver.Country.ToLower();
			var localeList = Enum.GetNames(typeof(PELVAVIO.Shipping.EDI.Models.Locale)).ToList();
			var defLocaleRes = localeList.Find(l => l.Contains("_" + defLocaleLookup.ToLower()));
			langVal = string.IsNullOrEmpty(defLocaleRes) ? langVal : defLocaleRes;
			asn.LOCALE = langVal;
			asn.DELIVERY_DATE = "";
			asn.GOODS_TYPE = shipment.GoodDescription;
			// WEIGHT is the shipment's TotalWeight, not the package sum used in the 01 record.
			asn.WEIGHT = shipment.TotalWeight.ToString();
			asn.CONS_NO = shipment.ConsignmentNumber;
			asn.PRICE_EX = "";
			asn.PRICE_INC = "";
			asn.INTERNATIONAL = "";
			asn.FROM_EMAIL = "";
			asn.FROM_TEL = shipment.Sender.Telephone;
			asn.BOOKING_NO = "";
			// CONS_KEY is a tracking link built around the consignment number.
			asn.CONS_KEY = "https://tracking.example/express/en_my/site/shipping-tools/tracking.html?cons=" + shipment.ConsignmentNumber + "&searchType=CON&source=share";
			asn.CONTACT_NAME = shipment.Sender.ContactName;
			asn.WINDOW = "";
			asn.CCAddress = "";
			asn.BCCAddress = "";
			asn.SEND_DATE = DateTime.Now.ToString("yyyy-MM-dd");

			if (string.IsNullOrEmpty(ASNText)) 
				ASNText = "";
			
			ASNText += asn.ToString();

		}

		/// <summary>
		/// Name of the upload file for a sender account: FD6CNFF_, the account padded to 9 digits,
		/// the sender's country, TB, the time stamp and the trading partner, with extension .001
		/// (the same scheme as the shipping provider's file names).
		/// </summary>
		public string GetEDIFileName(string PELVAVIOAccount, string SenderCountryCode, string TradingPartnerId)
		{
			// Null arguments become empty strings; the account is trimmed and left-padded with
			// zeros to nine characters, so "12345" gives "000012345", and the time stamp runs from
			// a two-digit year down to milliseconds.
			return "FD6CNFF_" + (PELVAVIOAccount ?? "").Trim().PadLeft(9, '0')
				+ "_" + (SenderCountryCode ?? "").ToUpper().Trim()
				+ "_TB_" + DateTime.Now.ToString("yyMMddHHmmssfff")
				+ "_" + (TradingPartnerId ?? "").Trim() + ".001";
		}
	}
}
