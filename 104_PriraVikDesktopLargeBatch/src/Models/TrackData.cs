/*
 * Holds the tracking result for one shipment, filled either from a live TrackReply through
 * ParseReply or from a stored row through either ParseRow overload. Both overloads read the same
 * column names. Raw dates and flags sit on members described as NOTIMPORTABLE, while string views
 * with display descriptions render them as text and discard any assigned value. The date 1 January
 * 1900 means "no date": constructors and ParseReply set it, and the string views show it as empty.
 * OriginalData keeps the source row's cells joined by "⊄⊅".
 */
using PriraVik.BusinessObjects.Tracking;
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;

namespace PriraVik.Desktop.LargeBatch.Models
{
    [Serializable]
    public class TrackData
    {
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public int ID { get; set; }

        [System.ComponentModel.Description("Account Number")]
        public string AccountNumber { get; set; }


        [System.ComponentModel.Description("Tracking Number")]
        public string TrackingNumber { get; set; }

        [System.ComponentModel.Description("Master Tracking Number")]
        public string MasterTrackingNumber { get; set; }

        /// <summary>
        /// The getter is derived from Delivered. The setter discards its value, so this label can
        /// only change through Delivered.
        /// </summary>
        [System.ComponentModel.Description("Delivered")]
        public string DeliveredStatus
        {
            get
            {
                return (this.Delivered ? "Yes" : "No");
            }
            set
            {

            }
        }

        [System.ComponentModel.Description("Last Scan")]
        public string LastScan { get; set; }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public bool Tracked { get; set; }

        /// <summary>
        /// Mirrors Tracked as "Yes" or "No". Assigning to it has no effect.
        /// </summary>
        [System.ComponentModel.Description("Tracked")]
        public string TrackedStatus
        {
            get
            {
                return (this.Tracked ? "Yes" : "No");
            }
            set
            {

            }
        }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public DateTime ShipDate { get; set; }

        /// <summary>
        /// The sentinel is detected by comparing formatted text. The default ShipDate of 1 January
        /// 1900 formats as "01.01.1900" and shows as empty. Because only the date is formatted, any
        /// time on that day also shows as empty.
        /// </summary>
        [System.ComponentModel.Description("Ship Date")]
        public string ShipDateStr
        {
            get
            {
                var str = this.ShipDate.ToString("MM.dd.yyyy");
                if (str=="01.01.1900")
                    return "";
                return str;
            }
            set
            {

            }
        }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public DateTime PickupDate { get; set; }

        /// <summary>
        /// Hours and minutes are included, so only midnight on 1 January 1900 is hidden. A value of
        /// 08:00 on that day would show as "01.01.1900 08:00".
        /// </summary>
        [System.ComponentModel.Description("Pickup Date")]
        public string PickupDateStr
        {
            get
            {
                var str = this.PickupDate.ToString("MM.dd.yyyy HH:mm");
                if (str=="01.01.1900 00:00")
                    return "";
                return str;
            }
            set
            {

            }
        }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public DateTime DeliveryDate { get; set; }

        /// <summary>
        /// Uses the same sentinel rule as PickupDateStr: only midnight on 1 January 1900 shows as
        /// empty.
        /// </summary>
        [System.ComponentModel.Description("Delivery Date")]
        public string DeliveryDateStr
        {
            get
            {
                var str = this.DeliveryDate.ToString("MM.dd.yyyy HH:mm");
                if (str=="01.01.1900 00:00")
                    return "";
                return str;
            }
            set
            {

            }
        }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public DateTime TrackDate { get; set; }

        /// <summary>
        /// Date-only format, so any time on 1 January 1900 shows as empty.
        /// </summary>
        [System.ComponentModel.Description("Track Date")]
        public string TrackDateStr
        {
            get
            {
                var str = this.TrackDate.ToString("MM.dd.yyyy");
                if (str=="01.01.1900")
                    return "";
                return str;
            }
            set
            {

            }
        }

        [System.ComponentModel.Description("Customer Reference")]
        public string Reference { get; set; }

        [System.ComponentModel.Description("PO Number")]
        public string PONumber { get; set; }

        [System.ComponentModel.Description("Invoice Number")]
        public string InvoiceNumber { get; set; }

        [System.ComponentModel.Description("Department")]
        public string Department { get; set; }

        [System.ComponentModel.Description("All Identifiers")]
        public string References { get; set; }

        [System.ComponentModel.Description("Weight")]
        public string Weight { get; set; }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string Dimensions { get; set; }

        /// <summary>
        /// Returns empty for a null or empty value and for any value containing "0x0x0" anywhere. A
        /// value such as "10x0x0" also contains that text and is hidden.
        /// </summary>
        [System.ComponentModel.Description("Dimensions")]
        public string DIMS
        {
            get
            {
                if (string.IsNullOrEmpty(Dimensions))
                    return "";

                if (Dimensions.Contains("0x0x0"))
                    return "";

                return Dimensions;
            }
            set
            {

            }
        }

        [System.ComponentModel.Description("Pickup Scan")]
        public string PickupScan { get; set; }

        [System.ComponentModel.Description("Delivery Scan")]
        public string DeliveryScan { get; set; }

        [System.ComponentModel.Description("Exception Scan 1")]
        public string Exception1 { get; set; }

        [System.ComponentModel.Description("Exception Scan 2")]
        public string Exception2 { get; set; }

        [System.ComponentModel.Description("Exception Scan 3")]
        public string Exception3 { get; set; }

        [System.ComponentModel.Description("Exception Scan 4")]
        public string Exception4 { get; set; }

        [System.ComponentModel.Description("Exception Scan 5")]
        public string Exception5 { get; set; }

        [System.ComponentModel.Description("Tracking Error")]
        public string Error { get; set; }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public bool Delivered { get; set; }

        [System.ComponentModel.Description("Service Type")]
        public string ServiceType { get; set; }

        [System.ComponentModel.Description("Signature Type")]
        public string Signature { get; set; }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public bool SPODAvailable { get; set; }

        [System.ComponentModel.Description("SPOD Available")]
        public string SPODStatus
        {
            get
            {
                // Shows "Yes" or an empty string, not "No" as DeliveredStatus and TrackedStatus
                // do.
                return (this.SPODAvailable ? "Yes" : "");
            }
            set
            {

            }
        }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public bool DuplicateShipment { get; set; }

        [System.ComponentModel.Description("Duplicate Shipment")]
        public string DupShipment
        {
            get
            {
                // Like SPODStatus, shows "Yes" or an empty string.
                return (this.DuplicateShipment ? "Yes" : "");
            }
            set
            {

            }
        }

        [System.ComponentModel.Description("Shipment Unique ID")]
        public string UniqueId { get; set; }

        [System.ComponentModel.Description("Delivery Location")]
        public string Location { get; set; }

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        private string CellDevider = "⊄⊅";

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string OriginalData { get; set; }

        /// <summary>
        /// Splits OriginalData on every read and returns a new array each time.
        /// </summary>
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string[] OriginalDataArray
        {
            get
            {
                return this.OriginalData.Split(new string[] { CellDevider }, StringSplitOptions.None);
            }
        }

        /// <summary>
        /// Position of the source row in the import. -1 means unknown; the default constructor sets
        /// it, and so does the other constructor when no index is passed.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// Sets the 1900 sentinel dates and an empty AccountNumber and OriginalData. Other string
        /// members stay null until a parse method fills them.
        /// </summary>
        public TrackData()
        {
            ShipDate = new DateTime(1900, 1, 1);
            PickupDate = new DateTime(1900, 1, 1);
            DeliveryDate = new DateTime(1900, 1, 1);
            TrackDate = new DateTime(1900, 1, 1);
            Tracked = false;
            OriginalData = "";
            this.Index = -1;
            this.AccountNumber = "";
        }

        /// <summary>
        /// Builds a not-yet-tracked record for one input row, keeping its raw cells and tracking
        /// number so results can be matched back to the row.
        /// </summary>
        public TrackData(string originalData, string trackingNumber, int index = -1)
        {
            ShipDate = new DateTime(1900, 1, 1);
            PickupDate = new DateTime(1900, 1, 1);
            DeliveryDate = new DateTime(1900, 1, 1);
            TrackDate = new DateTime(1900, 1, 1);
            Tracked = false;

            OriginalData = "";
            Index = index;
            TrackingNumber = trackingNumber;
            this.OriginalData = originalData;
            this.AccountNumber = "";
        }

        /// <summary>
        /// Reads one stored row by column name. Two column names differ from the property names:
        /// "MasterTrackingNo" and "UniqueIdentifier". The date and flag columns must hold text that
        /// Convert.ToDateTime and Convert.ToBoolean accept, such as "True" or "False".
        /// </summary>
        public void ParseRow(DataRow row)
        {
            // Dates are stored as text and parsed back with Convert.ToDateTime. A stored sentinel
            // therefore returns as 1 January 1900, and the string views hide it again.
            this.ShipDate = Convert.ToDateTime(row["ShipDate"].ToString().Trim());
            this.PickupDate = Convert.ToDateTime(row["PickupDate"].ToString().Trim());
            this.DeliveryDate = Convert.ToDateTime(row["DeliveryDate"].ToString().Trim());
            this.TrackDate = Convert.ToDateTime(row["TrackDate"].ToString().Trim());
            this.Tracked = Convert.ToBoolean(row["Tracked"].ToString().Trim());

            this.TrackingNumber = row["TrackingNumber"].ToString().Trim();
            this.MasterTrackingNumber = row["MasterTrackingNo"].ToString().Trim();
            this.Reference = row["Reference"].ToString().Trim();
            this.PONumber = row["PONumber"].ToString().Trim();
            this.InvoiceNumber = row["InvoiceNumber"].ToString().Trim();
            this.Department = row["Department"].ToString().Trim();
            this.References = row["References"].ToString().Trim();
            this.Weight = row["Weight"].ToString().Trim();
            this.Dimensions = row["Dimensions"].ToString().Trim();
            this.LastScan = row["LastScan"].ToString().Trim();
            this.PickupScan = row["PickupScan"].ToString().Trim();
            this.DeliveryScan = row["DeliveryScan"].ToString().Trim();
            this.Exception1 = row["Exception1"].ToString().Trim();
            this.Exception2 = row["Exception2"].ToString().Trim();
            this.Exception3 = row["Exception3"].ToString().Trim();
            this.Exception4 = row["Exception4"].ToString().Trim();
            this.Exception5 = row["Exception5"].ToString().Trim();
            this.Error = row["Error"].ToString().Trim();
            this.Delivered = Convert.ToBoolean(row["Delivered"].ToString().Trim());
            this.ServiceType = row["ServiceType"].ToString().Trim();
            this.Signature = row["Signature"].ToString().Trim();
            this.SPODAvailable = Convert.ToBoolean(row["SPODAvailable"].ToString().Trim());
            this.DuplicateShipment = Convert.ToBoolean(row["DuplicateShipment"].ToString().Trim());
            this.UniqueId = row["UniqueIdentifier"].ToString().Trim();
            this.Location = row["Location"].ToString().Trim();
            this.OriginalData = row["OriginalData"].ToString().Trim().Trim();
            this.AccountNumber = row["AccountNumber"].ToString().Trim().Trim();
            // ImportIndex and Id are read inside try blocks. Text that does not convert is
            // ignored, leaving Index and ID at their earlier values, for example -1 and 0 after
            // the default constructor.
            try
            {
                this.Index = Convert.ToInt32(row["ImportIndex"].ToString().Trim());
            }
            catch (Exception ex)
            {

            }

            try
            {
                this.ID = Convert.ToInt32(row["Id"].ToString().Trim());
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same mapping as the DataRow overload, read from the reader's current record. The caller
        /// must have advanced the reader to a row before calling.
        /// </summary>
        public void ParseRow(SqlCeDataReader row)
        {
            this.ShipDate = Convert.ToDateTime(row["ShipDate"].ToString().Trim());
            this.PickupDate = Convert.ToDateTime(row["PickupDate"].ToString().Trim());
            this.DeliveryDate = Convert.ToDateTime(row["DeliveryDate"].ToString().Trim());
            this.TrackDate = Convert.ToDateTime(row["TrackDate"].ToString().Trim());
            this.Tracked = Convert.ToBoolean(row["Tracked"].ToString().Trim());

            this.TrackingNumber = row["TrackingNumber"].ToString().Trim();
            this.MasterTrackingNumber = row["MasterTrackingNo"].ToString().Trim();
            this.Reference = row["Reference"].ToString().Trim();
            this.PONumber = row["PONumber"].ToString().Trim();
            this.InvoiceNumber = row["InvoiceNumber"].ToString().Trim();
            this.Department = row["Department"].ToString().Trim();
            this.References = row["References"].ToString().Trim();
            this.Weight = row["Weight"].ToString().Trim();
            this.Dimensions = row["Dimensions"].ToString().Trim();
            this.LastScan = row["LastScan"].ToString().Trim();
            this.PickupScan = row["PickupScan"].ToString().Trim();
            this.DeliveryScan = row["DeliveryScan"].ToString().Trim();
            this.Exception1 = row["Exception1"].ToString().Trim();
            this.Exception2 = row["Exception2"].ToString().Trim();
            this.Exception3 = row["Exception3"].ToString().Trim();
            this.Exception4 = row["Exception4"].ToString().Trim();
            this.Exception5 = row["Exception5"].ToString().Trim();
            this.Error = row["Error"].ToString().Trim();
            this.Delivered = Convert.ToBoolean(row["Delivered"].ToString().Trim());
            this.ServiceType = row["ServiceType"].ToString().Trim();
            this.Signature = row["Signature"].ToString().Trim();
            this.SPODAvailable = Convert.ToBoolean(row["SPODAvailable"].ToString().Trim());
            this.DuplicateShipment = Convert.ToBoolean(row["DuplicateShipment"].ToString().Trim());
            this.UniqueId = row["UniqueIdentifier"].ToString().Trim();
            this.Location = row["Location"].ToString().Trim();
            this.OriginalData = row["OriginalData"].ToString().Trim().Trim();
            this.AccountNumber = row["AccountNumber"].ToString().Trim().Trim();
             // As in the DataRow overload, a failed conversion leaves Index and ID unchanged.
             try
            {
                this.Index = Convert.ToInt32(row["ImportIndex"].ToString().Trim());
            }
            catch (Exception ex)
            {

            }
            try
            {
                this.ID = Convert.ToInt32(row["Id"].ToString().Trim());
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Copies a tracking reply into this record. Dates are first reset to the sentinel, so a
        /// date missing from the reply shows as empty rather than keeping an older value. Text
        /// fields pass through Clean with limits of 40, 100 or 250 characters.
        /// </summary>
        public void ParseReply(TrackReply reply)
        {
            ShipDate = new DateTime(1900, 1, 1);
            PickupDate = new DateTime(1900, 1, 1);
            DeliveryDate = new DateTime(1900, 1, 1);
            TrackDate = new DateTime(1900, 1, 1);

            if (reply.ShipDate.HasValue) ShipDate = reply.ShipDate.Value;
            if (reply.PickupDate.HasValue) PickupDate = reply.PickupDate.Value;
            if (reply.ActualDeliveryDate.HasValue) DeliveryDate = reply.ActualDeliveryDate.Value;
            // TrackDate records when this reply was processed, in local time, and Tracked marks
            // the record as filled from a reply.
            TrackDate = DateTime.Now;
            this.Tracked = true;

            this.TrackingNumber = Clean(reply.TrackingNumber, 40);
            this.MasterTrackingNumber = Clean(reply.MasterTrackingNumber, 40);
            this.Reference = Clean(reply.References.CUSTOMER_REFERENCE, 40);
            this.PONumber = Clean(reply.References.PURCHASE_ORDER, 40);
            this.InvoiceNumber = Clean(reply.References.INVOICE, 40);
            this.Department = Clean(reply.References.DEPARTMENT, 40);
            this.References = Clean(reply.References.Identifiers, 250);
            // Weight and Dimensions are the reply objects' own text and are not cleaned or
            // shortened.
            this.Weight = reply.Weight.ToString();
            this.Dimensions = reply.Dimensions.ToString();
            this.LastScan = Clean(reply.Status.FormattedScan, 250);
            this.PickupScan = Clean(reply.Scans.PickupScan.FormattedScan, 250);
            this.DeliveryScan = Clean(reply.Scans.DeliveryScan.FormattedScan, 250);
            this.Exception1 = Clean(reply.Scans.Exception1.FormattedScan, 250);
            this.Exception2 = Clean(reply.Scans.Exception2.FormattedScan, 250);
            this.Exception3 = Clean(reply.Scans.Exception3.FormattedScan, 250);
            this.Exception4 = Clean(reply.Scans.Exception4.FormattedScan, 250);
            this.Exception5 = Clean(reply.Scans.Exception5.FormattedScan, 250);
            this.Error = "";
            // Error is cleared on every reply and set only when the reply flags an error. It then
            // holds "Error: " followed by the reply status text, cut to 250 characters.
            if (reply.Error)
                this.Error = Clean("Error: " + reply.Status?.ToString(), 250);
            this.Delivered = reply.Delivered;
            this.ServiceType = Clean(reply.ServiceType, 100);
            this.Signature = Clean(reply.SignBy, 100);
            this.SPODAvailable = reply.SignatureProofOfDelivery.Available;
            this.DuplicateShipment = reply.DuplicateTrackingNumber;
            this.UniqueId = Clean(reply.UniqueIdentifier, 100);
            this.Location = Clean(reply.DeliveryLocation, 40);
            // Shortens common labels in the identifiers text, then appends the uncleaned tracking
            // number. For example, "Department: Sales" becomes "Dept: Sales Trk#: ABC123", and
            // "Customer Reference: X" becomes "Ref:X". The suffix is added after the 250-character
            // cut, so the result can be longer than 250.
            this.References = this.References.Replace("Multi-Piece Shipment Number", "M Trk#").Replace("Outbound Link To Return Number:", "Return Trk#:").Replace("Department:", "Dept:").Replace("PO Number:", "PO:").Replace("Customer Reference: ", "Ref:").Trim() + " Trk#: " + reply.TrackingNumber;
        }

        /// <summary>
        /// Returns "" for null. Otherwise it removes asterisks, replaces single and double quotes
        /// with backticks, trims, and cuts to size when size is positive. For example, "AB*C'" with
        /// size 3 becomes "ABC`" and then "ABC".
        /// </summary>
        private string Clean(string input, int size = -1)
        {
            if (input == null)
                return "";
            input = input.Replace("*", "").Replace("'", "`").Replace("\"", "`").Trim();

            if (size > 0)
            {
                if (input.Length > size)
                {
                    input = input.Substring(0, size);
                }
            }
            return input;
        }

        /// <summary>
        /// Formats a present date as "MM/dd/yyyy HH:mm". A missing date becomes the sentinel text
        /// "01/01/1900", with no time part.
        /// </summary>
        private string FormatDate(DateTime? d)
        {
            if (d.HasValue)
                return d.Value.ToString("MM/dd/yyyy HH:mm");

            return "01/01/1900";
        }

        /// <summary>
        /// Replaces any earlier Error text, including one set by ParseReply.
        /// </summary>
        public void SetError(string error)
        {
            Error = error;
        }
    }
}
