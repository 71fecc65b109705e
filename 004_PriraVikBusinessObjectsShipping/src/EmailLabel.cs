/*
 * Holds the settings for an e-mail label special service: an item description, the address the
 * label is sent to, a return message, an expiry time and a merchant phone, with the enabled state
 * kept in SpecialServicesBaseObject. The constructor registers the service under "EmailLabels" and
 * sets defaults. CloneObject builds a new instance, then overwrites each field from this one,
 * copying the phone through Phone.CloneObject.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    //This class is handles the email label object
    /// <summary>
    /// Email Label
    /// </summary>
    [Serializable()]
    public class EmailLabel : SpecialServicesBaseObject, ICloneable
    {
        
        private string _ItemDescription;
        private string _EmailLabelTo;
        private string _EmailReturnMessage;

        /// <summary>
        /// A full local DateTime, not just a date; see the constructor default.
        /// </summary>
        private DateTime _ExpireDate;
        private Phone _MerchantPhone;

        #region Properties

        [Description("Item Description")]
        public string ItemDescription
        {
            get { return _ItemDescription; }
            set { _ItemDescription = value; }
        }

        [Description("Recipient Email")]
        public string EmailLabelTo
        {
            get { return _EmailLabelTo; }
            set { _EmailLabelTo = value; }
        }

        [Description("Return Message")]
        public string EmailReturnMessage
        {
            get { return _EmailReturnMessage; }
            set { _EmailReturnMessage = value; }
        }

        [Description("Expiration Date")]
        public DateTime ExpireDate
        {
            get { return _ExpireDate; }
            set { _ExpireDate = value; }
        }

        [Description("Merchant Phone Number")]
        public Phone MerchantPhone
        {
            get { return _MerchantPhone; }
            set { _MerchantPhone = value; }
        }

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public EmailLabel()
            : base("EmailLabels")
        {
            ItemDescription = "None";
            EmailLabelTo = "";
            EmailReturnMessage = "";

            // Taken from the clock at construction: a label created at 10:00 on the 1st expires at
            // 10:00 on the 16th. DateTime.Now is local time, so the expiry follows the machine's
            // time zone.
            ExpireDate = DateTime.Now.AddDays(15);
            MerchantPhone = new Phone();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clone the object and return a copy in its current state
        /// </summary>
        public EmailLabel CloneObject()
        {
            EmailLabel clone = new EmailLabel();
            clone.ItemDescription = ItemDescription;
            clone.EmailLabelTo = EmailLabelTo;
            clone.EmailReturnMessage = EmailReturnMessage;
            // Copied so the clone keeps the original expiry instead of the 15-day default its own
            // constructor has just computed.
            clone.ExpireDate = ExpireDate;
            clone.IsEnabled = IsEnabled;
            // This call has no null guard, unlike ToString, so CloneObject expects MerchantPhone
            // to be set.
            clone.MerchantPhone = MerchantPhone.CloneObject();

           return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }

        #endregion
        #region ToString()

        public override string ToString()
        {
            string s = "Email Label:\n";
            s += "Item Desc. " + ItemDescription + "\n";
            s += "Email Label To: " + EmailLabelTo + "\n";
            s += "Email Return Message: " + EmailReturnMessage + "\n";
            s += "Expire Date: " + ExpireDate.ToString() + "\n";
            // A null phone prints as an empty value instead of throwing.
            s += "Merchant Phone: " + (MerchantPhone == null ? "" : MerchantPhone.ToString()) + "\n";
            s += base.ToString() + "\n";

            return s;
        }

        #endregion
    }
}
