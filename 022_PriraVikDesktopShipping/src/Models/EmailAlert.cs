/*
 * Holds the email settings for a shipment: a free-text message plus six per-party alert slots
 * (sender, recipient, broker and three others), each a ShipmentAlert. The constructor fills every
 * slot through Clear, so the deep copy and both conversions call into each slot without checking
 * for null. Convert builds the business-layer EmailAlerts and stamps each party's role, and the
 * Convert overload copies a business object back into the existing slots.
 */
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models {
	public class EmailAlert : BaseModel {
		string _Message;
		[Description("Message")]
		public string Message
		{
			get { return this._Message; }
			set
			{
				this._Message = value;
				// Every setter here passes its own property name to OnPropertyChanged, so that
				// string must stay equal to the property name for listeners to match it.
				this.OnPropertyChanged("Message");
			}
		}

		ShipmentAlert _Sender;
		[Description("Sender")]
		public ShipmentAlert Sender
		{
			get { return this._Sender; }
			set
			{
				this._Sender = value;
				this.OnPropertyChanged("Sender");
			}
		}

		ShipmentAlert _Recipient;
		[Description("Recipient")]
		public ShipmentAlert Recipient
		{
			get { return this._Recipient; }
			set
			{
				this._Recipient = value;
				this.OnPropertyChanged("Recipient");
			}
		}

		ShipmentAlert _Broker;
		[Description("Broker")]
		public ShipmentAlert Broker
		{
			get { return this._Broker; }
			set
			{
				this._Broker = value;
				this.OnPropertyChanged("Broker");
			}
		}

		ShipmentAlert _Other1;
		[Description("Other 1")]
		public ShipmentAlert Other1
		{
			get { return this._Other1; }
			set
			{
				this._Other1 = value;
				this.OnPropertyChanged("Other1");
			}
		}

		ShipmentAlert _Other3;
		[Description("Other 2")]
		public ShipmentAlert Other2
		{
			get { return this._Other2; }
			set
			{
				this._Other2 = value;
				this.OnPropertyChanged("Other2");
			}
		}

		ShipmentAlert _Other2;
		[Description("Other 3")]
		public ShipmentAlert Other3
		{
			get { return this._Other3; }
			set
			{
				this._Other3 = value;
				this.OnPropertyChanged("Other3");
			}
		}

		public EmailAlert()
		{
			// Clear also serves as the initialiser, so a new instance has a fresh ShipmentAlert in
			// each slot rather than null.
			this.Clear();
		}

		public void Clear()
		{
			this.Message = "";
			// Slots are replaced with new instances rather than reset in place, so any object
			// still holding an old slot keeps its old values.
			this.Sender = new ShipmentAlert();
			this.Recipient = new ShipmentAlert();
			this.Broker = new ShipmentAlert();
			this.Other1 = new ShipmentAlert();
			this.Other2 = new ShipmentAlert();
			this.Other3 = new ShipmentAlert();
		}
		public EmailAlert CloneObject()
		{
			// The new instance already has default slots from its constructor, and each is
			// replaced below by a ShipmentAlert copy, so edits to the clone never reach this
			// object; a slot set to null on this object makes this throw.
			EmailAlert ea = new EmailAlert();
			ea.Message = this.Message;
			ea.Sender = this.Sender.CloneObject();
			ea.Recipient = this.Recipient.CloneObject();
			ea.Broker = this.Broker.CloneObject();
			ea.Other1 = this.Other1.CloneObject();
			ea.Other2 = this.Other2.CloneObject();
			ea.Other3 = this.Other3.CloneObject();
			return ea;
		}

		public EmailAlerts Convert()
		{
			EmailAlerts e = new EmailAlerts();
			e.Message = this.Message;
			e.Sender = Sender.ConvertAlert();
			// ConvertAlert marks every converted alert as Other, so the three named parties are
			// re-stamped after conversion; Other1 to Other3 are set to Other again, which leaves
			// their value unchanged.
			e.Sender.PersonType = NotificationRecipientType.Sender;
			e.Recipient = Recipient.ConvertAlert();
			e.Recipient.PersonType = NotificationRecipientType.Recipient;
			e.Broker = Broker.ConvertAlert();
			e.Broker.PersonType = NotificationRecipientType.Broker;
			e.Other1 = Other1.ConvertAlert();
			e.Other1.PersonType = NotificationRecipientType.Other;
			e.Other2 = Other2.ConvertAlert();
			e.Other2.PersonType = NotificationRecipientType.Other;
			e.Other3 = Other3.ConvertAlert();
			e.Other3.PersonType = NotificationRecipientType.Other;
			return e;
		}

		public void Convert(PriraVik.BusinessObjects.Shipping.EmailAlerts e)
		{
			this.Message = e.Message;
			// Copies into the existing slot objects instead of replacing them, so references
			// already held to Sender and the rest stay valid; PersonType from e is not read back,
			// and a null e or a null party in e throws.
			Sender.ConvertAlert(e.Sender);
			Recipient.ConvertAlert(e.Recipient);
			Broker.ConvertAlert(e.Broker);
			Other1.ConvertAlert(e.Other1);
			Other2.ConvertAlert(e.Other2);
			Other3.ConvertAlert(e.Other3);
		}
		public object Clone()
		{
			// Returns the same deep copy as CloneObject, typed as object.
			return this.CloneObject();
		}
	}
}
