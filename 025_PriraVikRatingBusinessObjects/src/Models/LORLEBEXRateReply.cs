/*
 * Carries the result of a rate lookup: identifiers, an optional validity window, priced services,
 * tariff details and a list of Message objects. The constructor fills every field, so no list or
 * tariff starts null. The read-only Message property flattens Messages into one bulleted text
 * block. None of the setters raise change notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    public class LORLEBEXRateReply : BaseModel
    {
        private string _TransationID;
        private string _QuoteID;
        /// <summary>
        /// Null means no date was supplied. The constructor starts both dates as null.
        /// </summary>
        private DateTime? _EffectiveDate;
        private DateTime? _ExpireDate;
        private List<ServiceResponseItem> _Services;
        private List<Message> _Messages;
        private TariffInfo _Tariff;

        public LORLEBEXRateReply()
        {
            TransationID = string.Empty;
            QuoteID = string.Empty;
            EffectiveDate = null;
            ExpireDate = null;
            Services = new List<ServiceResponseItem>();
            Messages = new List<Message>();
            Tariff = new TariffInfo();
        }

        [Description("Transaction Reply")]
        public string TransationID
        {
            get { return this._TransationID; }
            set { this._TransationID = value; }
        }

        [Description("Quote ID")]
        public string QuoteID
        {
            get { return this._QuoteID; }
            set { this._QuoteID = value; }
        }

        [Description("Effective Date")]
        public DateTime? EffectiveDate
        {
            get { return this._EffectiveDate; }
            set { this._EffectiveDate = value; }
        }

        [Description("Expire Date")]
        public DateTime? ExpireDate
        {
            get { return this._ExpireDate; }
            set { this._ExpireDate = value; }
        }

        [Description("Services")]
        public List<ServiceResponseItem> Services
        {
            get { return this._Services; }
            set { this._Services = value; }
        }

        [Description("Messages")]
        public List<Message> Messages
        {
            get { return this._Messages; }
            set { this._Messages = value; }
        }

        [Description("Message")]
        public string Message
        {
            get
            {
                var message = string.Empty;
                // Walks Messages in order. A null list throws here, and an empty list yields an
                // empty string. Example: two messages with codes 0 and 12, the second with
                // severity "ERROR" and text "Bad zip", produce only "* (ERROR) Bad zip" plus a
                // newline, because code 0 entries are skipped when there is more than one message.
                foreach (var msgObj in Messages)
                {
                    if (Messages.Count > 1)
                    {
                        if (msgObj.Code != 0)
                            message = message + "* (" + msgObj.Severity + ") " + msgObj.Descripton + Environment.NewLine;
                    }
                    else
                    {
                        // With exactly one message, a code 0 entry is kept. Its "(CODE 0)" text is
                        // removed and it is shown without a severity. Any other code is shown with
                        // its severity in parentheses.
                        if (msgObj.Code == 0)
                        {
                            var msg = msgObj.Descripton.Replace("(CODE 0)", "");
                            message = message + "* " + msg + Environment.NewLine;
                        }
                        else
                            message = message + "* (" + msgObj.Severity + ") " + msgObj.Descripton + Environment.NewLine;
                    }
                }
                return message;
            }
        }

        [Description("Tariff")]
        public TariffInfo Tariff
        {
            get { return this._Tariff; }
            set { this._Tariff = value; }
        }
    }
}
