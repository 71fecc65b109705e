/*
 * Collects up to six e-mail notification parties (sender, recipient, broker and three others) plus
 * one shared message, and renders them as a single tagged transaction string. Each slot is a
 * ShipmentAlert. The constructor fills all six slots with defaults, and CloneObject and
 * GetTransaction read them without null checks, so they rely on every slot staying non-null.
 * GetTransaction walks the slots in a fixed order and emits a block only for a slot that has an
 * address and at least one notification flag, then appends the message last. The Alerts property
 * is a separate view: a filtered list of copies of the slots that have an address.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable()]
    public class EmailAlerts : SpecialServicesBaseObject, ICloneable, ICustomTaggedTransactionImplementation
    {

        /// <summary>
        /// Held at no more than 120 characters by the Message setter. It starts empty, and
        /// GetTransaction omits the message tag while it stays empty.
        /// </summary>
        private string _Message;
        /// <summary>
        /// One slot per notification party. The slot, not ShipmentAlert.PersonType, decides which
        /// tag numbers GetTransaction writes for it.
        /// </summary>
        private ShipmentAlert _Sender;
        private ShipmentAlert _Recipient;
        private ShipmentAlert _Broker;
        private ShipmentAlert _Other1;
        private ShipmentAlert _Other2;
        private ShipmentAlert _Other3;



        #region Properties

        [Description("Message")]
        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                // Longer text is cut, not rejected: a 150-character message keeps characters 0 to
                // 119. A null value throws NullReferenceException here, because Length is read
                // before any check.
                if (value.Length > 120)
                {
                    _Message = value.Substring(0, 120);
                }
                else
                {
                    _Message = value;
                }
            }
        }


        public List<ShipmentAlert> Alerts
        {
            get
            {
                // A new list is built on every read and filled with clones, so adding to it or
                // editing its items leaves this object unchanged.
                List<ShipmentAlert> Alerts = new List<ShipmentAlert>();

                // Slots are tested in the fixed order Sender, Recipient, Broker, Other1, Other2,
                // Other3, and a null slot or one with an empty address is skipped. Unlike
                // GetTransaction, this does not check the notification flags, so an address with
                // every flag off still appears here.
                if ((_Sender != null) && (_Sender.Email.Length > 0)) Alerts.Add(_Sender.CloneObject());
                if ((_Recipient != null) && (_Recipient.Email.Length > 0)) Alerts.Add(_Recipient.CloneObject());
                if ((_Broker != null) && (_Broker.Email.Length > 0)) Alerts.Add(_Broker.CloneObject());
                if ((_Other1 != null) && (_Other1.Email.Length > 0)) Alerts.Add(_Other1.CloneObject());
                if ((_Other2 != null) && (_Other2.Email.Length > 0)) Alerts.Add(_Other2.CloneObject());
                if ((_Other3 != null) && (_Other3.Email.Length > 0)) Alerts.Add(_Other3.CloneObject());
                return Alerts;
            }
        }

        [Description("Sender")]
        public ShipmentAlert Sender
        {
            get
            {
                return _Sender;
            }
            set
            {
                _Sender = value;
            }
        }

        [Description("Recipient")]
        public ShipmentAlert Recipient
        {
            get
            {
                return _Recipient;
            }
            set
            {
                _Recipient = value;
            }
        }

        [Description("Broker")]
        public ShipmentAlert Broker
        {
            get
            {
                return _Broker;
            }
            set
            {
                _Broker = value;
            }
        }

        [Description("Other 1")]
        public ShipmentAlert Other1
        {
            get
            {
                return _Other1;
            }
            set
            {
                _Other1 = value;
            }
        }

        [Description("Other 2")]
        public ShipmentAlert Other2
        {
            get
            {
                return _Other2;
            }
            set
            {
                _Other2 = value;
            }
        }

        [Description("Other 3")]
        public ShipmentAlert Other3
        {
            get
            {
                return _Other3;
            }
            set
            {
                _Other3 = value;
            }
        }

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public EmailAlerts()
            : base("EmailAlerts")
        {
            _Message = "";

            // Every slot starts as a fresh default alert, with an empty address and all flags off.
            // Until a slot is filled, GetTransaction returns an empty string and Alerts returns an
            // empty list.
            this.Sender = new ShipmentAlert();
            this.Recipient = new ShipmentAlert();
            this.Broker = new ShipmentAlert();
            this.Other1 = new ShipmentAlert();
            this.Other2 = new ShipmentAlert();
            this.Other3 = new ShipmentAlert();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clone the object and return a copy in its current state
        /// </summary>
        public EmailAlerts CloneObject()
        {

            // Built through the constructor, whose six default slots are then replaced by copies
            // of this object's slots. A slot that has been set to null throws at its CloneObject
            // call below.
            EmailAlerts clone = new EmailAlerts();
            // Passes through the setter again. The source is already at most 120 characters, so
            // nothing is cut.
            clone.Message = this.Message;
            clone.Sender = this.Sender.CloneObject();
            clone.Recipient = this.Recipient.CloneObject();
            clone.Broker = this.Broker.CloneObject();
            clone.Other1 = this.Other1.CloneObject();
            clone.Other2 = this.Other2.CloneObject();
            clone.Other3 = this.Other3.CloneObject();
            clone.IsEnabled = IsEnabled;

            return clone;

        }

        public object Clone()
        {
            return CloneObject();
        }

        #endregion

        #region Transactions

        /// <summary>
        /// Concatenates tag,value pairs in slot order Sender, Recipient, Broker, Other1, Other2,
        /// Other3, then the message, with each value wrapped by Strings.AddDoubleQuotes. Returns an
        /// empty string when no slot qualifies and the message is empty.
        /// </summary>
        public string GetTransaction()
        {

            string s = "";

            // The test reduces to: the address is not empty and at least one of Shipment,
            // Delivery, Exception or Tender notification is set. For example, an address with only
            // TenderNotification true passes and writes its address, format and language tags plus
            // the tender tag. An address with all four flags false writes nothing, not even the
            // address.
            if ((this.Sender.Email != "") && (!((!this.Sender.ShipmentNotification)
                            && !(this.Sender.DeliveryNotification)
                            && !(this.Sender.ExceptionNotification)) || this.Sender.TenderNotification))
            {
                // Inside each block the address tag comes first, then format and language, then
                // the optional region tag, then one tag per set flag.
                s += "1201," + Strings.AddDoubleQuotes(this.Sender.Email);

                // Format is sent as the FSMSEnumValue name on the enum member, or as the member
                // name when it has no such attribute; see GetFSMSEnumValue.
                s += "1965," + Strings.AddDoubleQuotes(this.Sender.Format.GetFSMSEnumValue());

                // Language also goes through GetFSMSEnumValue. The ToString call returns that same
                // string.
                s += "1555," + Strings.AddDoubleQuotes(this.Sender.Language.GetFSMSEnumValue().ToString());

                // Only these five languages add a region tag after the language tag. Any other
                // language, English included, writes no region tag.
                switch (this.Sender.Language)
                {
                    case EmailLanguage.SpanishSpain:
                        s += "1969," + Strings.AddDoubleQuotes("ES");
                        break;
                    case EmailLanguage.FrenchCanada:
                        s += "1969," + Strings.AddDoubleQuotes("CA");
                        break;
                    case EmailLanguage.ChineseHongKong:
                        s += "1969," + Strings.AddDoubleQuotes("HK");
                        break;
                    case EmailLanguage.ChineseSimplified:
                        s += "1969," + Strings.AddDoubleQuotes("CN");
                        break;
                    case EmailLanguage.ChineseTaiwan:
                        s += "1969," + Strings.AddDoubleQuotes("TW");
                        break;
                }

                // Each set flag adds its own tag with the value Y. A cleared flag writes nothing
                // rather than N.
                if (this.Sender.ShipmentNotification)
                {
                    s += "1554," + Strings.AddDoubleQuotes("Y");
                }

                if (this.Sender.DeliveryNotification)
                {
                    s += "1553," + Strings.AddDoubleQuotes("Y");
                }

                if (this.Sender.ExceptionNotification)
                {
                    s += "1961," + Strings.AddDoubleQuotes("Y");
                }

                if (this.Sender.TenderNotification)
                {
                    // Tender is checked on its own, matching the OR in this block's entry test.
                    s += "5600," + Strings.AddDoubleQuotes("Y");
                }
            }
            // Same rule and layout as the sender block, using the recipient's own tag numbers. The
            // blocks are independent, so any mix of slots can appear in the result.
            if ((Recipient.Email != "") && (!((!Recipient.ShipmentNotification)
            && (!Recipient.DeliveryNotification)
            && (!Recipient.ExceptionNotification)) || Recipient.TenderNotification))
            {
                s += "1202," + Strings.AddDoubleQuotes(Recipient.Email);

                s += "1967," + Strings.AddDoubleQuotes(Recipient.Format.GetFSMSEnumValue());

                s += "1558," + Strings.AddDoubleQuotes(Recipient.Language.GetFSMSEnumValue().ToString());

                switch (Recipient.Language)
                {
                    case EmailLanguage.SpanishSpain:
                        s += "1970," + Strings.AddDoubleQuotes("ES");
                        break;
                    case EmailLanguage.FrenchCanada:
                        s += "1970," + Strings.AddDoubleQuotes("CA");
                        break;
                    case EmailLanguage.ChineseHongKong:
                        s += "1970," + Strings.AddDoubleQuotes("HK");
                        break;
                    case EmailLanguage.ChineseSimplified:
                        s += "1970," + Strings.AddDoubleQuotes("CN");
                        break;
                    case EmailLanguage.ChineseTaiwan:
                        s += "1970," + Strings.AddDoubleQuotes("TW");
                        break;
                }

                if (Recipient.ShipmentNotification)
                {
                    s += "1557," + Strings.AddDoubleQuotes("Y");
                }

                if (Recipient.DeliveryNotification)
                {
                    s += "1556," + Strings.AddDoubleQuotes("Y");
                }

                if (Recipient.ExceptionNotification)
                {
                    s += "1962," + Strings.AddDoubleQuotes("Y");
                }
                if (Recipient.TenderNotification)
                {
                    s += "5601," + Strings.AddDoubleQuotes("Y");
                }
            }
            // Broker block, built the same way under the broker's tag numbers.
            if ((Broker.Email != "") && (!((!Broker.ShipmentNotification)
            && (!Broker.DeliveryNotification)
            && (!Broker.ExceptionNotification)) || Broker.TenderNotification))
            {
                s += "1343," + Strings.AddDoubleQuotes(Broker.Email);

                s += "1966," + Strings.AddDoubleQuotes(Broker.Format.GetFSMSEnumValue());

                s += "1561," + Strings.AddDoubleQuotes(Broker.Language.GetFSMSEnumValue().ToString());

                switch (Broker.Language)
                {
                    case EmailLanguage.SpanishSpain:
                        s += "1971," + Strings.AddDoubleQuotes("ES");
                        break;
                    case EmailLanguage.FrenchCanada:
                        s += "1971," + Strings.AddDoubleQuotes("CA");
                        break;
                    case EmailLanguage.ChineseHongKong:
                        s += "1971," + Strings.AddDoubleQuotes("HK");
                        break;
                    case EmailLanguage.ChineseSimplified:
                        s += "1971," + Strings.AddDoubleQuotes("CN");
                        break;
                    case EmailLanguage.ChineseTaiwan:
                        s += "1971," + Strings.AddDoubleQuotes("TW");
                        break;
                }

                if (Broker.ShipmentNotification)
                {
                    s += "1560," + Strings.AddDoubleQuotes("Y");
                }

                if (Broker.DeliveryNotification)
                {
                    s += "1559," + Strings.AddDoubleQuotes("Y");
                }

                if (Broker.ExceptionNotification)
                {
                    s += "1963," + Strings.AddDoubleQuotes("Y");
                }
                if (Broker.TenderNotification)
                {
                    s += "5602," + Strings.AddDoubleQuotes("Y");
                }
            }
            // The three Other slots share base tag numbers and are told apart by the -1, -2 or -3
            // suffix. Other1's address goes out under 1204-1, and Other3's under 1204-3.
            if ((Other1.Email != "") && (!((!Other1.ShipmentNotification)
            && (!Other1.DeliveryNotification)
            && (!Other1.ExceptionNotification)) || Other1.TenderNotification))
            {
                s += "1204-1," + Strings.AddDoubleQuotes(Other1.Email);

                s += "1964-1," + Strings.AddDoubleQuotes(Other1.Format.GetFSMSEnumValue());

                s += "1552-1," + Strings.AddDoubleQuotes(Other1.Language.GetFSMSEnumValue().ToString());

                switch (Other1.Language)
                {
                    case EmailLanguage.SpanishSpain:
                        s += "1968-1," + Strings.AddDoubleQuotes("ES");
                        break;
                    case EmailLanguage.FrenchCanada:
                        s += "1968-1," + Strings.AddDoubleQuotes("CA");
                        break;
                    case EmailLanguage.ChineseHongKong:
                        s += "1968-1," + Strings.AddDoubleQuotes("HK");
                        break;
                    case EmailLanguage.ChineseSimplified:
                        s += "1968-1," + Strings.AddDoubleQuotes("CN");
                        break;
                    case EmailLanguage.ChineseTaiwan:
                        s += "1968-1," + Strings.AddDoubleQuotes("TW");
                        break;
                }

                if (Other1.ShipmentNotification)
                {
                    s += "1206-1," + Strings.AddDoubleQuotes("Y");
                }

                if (Other1.DeliveryNotification)
                {
                    s += "1551-1," + Strings.AddDoubleQuotes("Y");
                }

                if (Other1.ExceptionNotification)
                {
                    s += "1960-1," + Strings.AddDoubleQuotes("Y");
                }
                if (Other1.TenderNotification)
                {
                    s += "5603-1," + Strings.AddDoubleQuotes("Y");
                }
            }
            // Second Other slot, with the -2 suffix on every tag, including the region and flag
            // tags.
            if ((Other2.Email != "") && (!((!Other2.ShipmentNotification)
            && (!Other2.DeliveryNotification)
            && (!Other2.ExceptionNotification)) || Other2.TenderNotification))
            {
                s += "1204-2," + Strings.AddDoubleQuotes(Other2.Email);

                s += "1964-2," + Strings.AddDoubleQuotes(Other2.Format.GetFSMSEnumValue());

                s += "1552-2," + Strings.AddDoubleQuotes(Other2.Language.GetFSMSEnumValue().ToString());

                switch (Other2.Language)
                {
                    case EmailLanguage.SpanishSpain:
                        s += "1968-2," + Strings.AddDoubleQuotes("ES");
                        break;
                    case EmailLanguage.FrenchCanada:
                        s += "1968-2," + Strings.AddDoubleQuotes("CA");
                        break;
                    case EmailLanguage.ChineseHongKong:
                        s += "1968-2," + Strings.AddDoubleQuotes("HK");
                        break;
                    case EmailLanguage.ChineseSimplified:
                        s += "1968-2," + Strings.AddDoubleQuotes("CN");
                        break;
                    case EmailLanguage.ChineseTaiwan:
                        s += "1968-2," + Strings.AddDoubleQuotes("TW");
                        break;
                }

                if (Other2.ShipmentNotification)
                {
                    s += "1206-2," + Strings.AddDoubleQuotes("Y");
                }

                if (Other2.DeliveryNotification)
                {
                    s += "1551-2," + Strings.AddDoubleQuotes("Y");
                }

                if (Other2.ExceptionNotification)
                {
                    s += "1960-2," + Strings.AddDoubleQuotes("Y");
                }
                if (Other2.TenderNotification)
                {
                    s += "5603-2," + Strings.AddDoubleQuotes("Y");
                }
            }
            // Last slot. After it, only the message can follow.
            if ((Other3.Email != "") && (!((!Other3.ShipmentNotification) && (!Other3.DeliveryNotification) && (!Other3.ExceptionNotification)) || Other3.TenderNotification))
            {
                s += "1204-3," + Strings.AddDoubleQuotes(Other3.Email);

                s += "1964-3," + Strings.AddDoubleQuotes(Other3.Format.GetFSMSEnumValue());

                s += "1552-3," + Strings.AddDoubleQuotes(Other3.Language.GetFSMSEnumValue().ToString());

                switch (Other3.Language)
                {
                    case EmailLanguage.SpanishSpain:
                        s += "1968-3," + Strings.AddDoubleQuotes("ES");
                        break;
                    case EmailLanguage.FrenchCanada:
                        s += "1968-3," + Strings.AddDoubleQuotes("CA");
                        break;
                    case EmailLanguage.ChineseHongKong:
                        s += "1968-3," + Strings.AddDoubleQuotes("HK");
                        break;
                    case EmailLanguage.ChineseSimplified:
                        s += "1968-3," + Strings.AddDoubleQuotes("CN");
                        break;
                    case EmailLanguage.ChineseTaiwan:
                        s += "1968-3," + Strings.AddDoubleQuotes("TW");
                        break;
                }

                if (Other3.ShipmentNotification)
                {
                    s += "1206-3," + Strings.AddDoubleQuotes("Y");
                }

                if (Other3.DeliveryNotification)
                {
                    s += "1551-3," + Strings.AddDoubleQuotes("Y");
                }

                if (Other3.ExceptionNotification)
                {
                    s += "1960-3," + Strings.AddDoubleQuotes("Y");
                }
                if (Other3.TenderNotification)
                {
                    s += "5603-3," + Strings.AddDoubleQuotes("Y");
                }
            }
            // The message is written once, after all slots, and only when it is non-empty. It is
            // sent even when no slot produced a block.
            if (this.Message != "")
            {
                s += "1203," + Strings.AddDoubleQuotes(this.Message);
            }

            return s;
        }

        #endregion
    }
}
