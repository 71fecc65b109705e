/*
 * Holds one party's email alert choices: the address, four on/off notification kinds (shipment,
 * delivery, exception, tender), the message format and the language. Each setter stores the value
 * and raises OnPropertyChanged with the property's name. The class converts both ways with the
 * business-layer ShipmentAlert of the same name, which C# name lookup resolves to this class
 * unless written fully qualified, as it is here. It also gives a copy for editing.
 */
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models {
	public class ShipmentAlert : BaseModel {
		string _Email;
		[Description("Email Address")]
		public string Email
		{
			get { return this._Email; }
			set
			{
				this._Email = value;
				this.OnPropertyChanged("Email");
			}
		}

		bool _ExceptionNotification;
		[Description("Shipment Notification")]
		public bool ShipmentNotification
		{
			get { return this._ShipmentNotification; }
			set
			{
				this._ShipmentNotification = value;
				this.OnPropertyChanged("ShipmentNotification");
			}
		}

		bool _DeliveryNotification;
		[Description("Delivery Notification")]
		public bool DeliveryNotification
		{
			get { return this._DeliveryNotification; }
			set
			{
				this._DeliveryNotification = value;
				this.OnPropertyChanged("DeliveryNotification");
			}
		}


		bool _ShipmentNotification;
		[Description("Exception Notification")]
		public bool ExceptionNotification
		{
			get { return this._ExceptionNotification; }
			set
			{
				this._ExceptionNotification = value;
				this.OnPropertyChanged("ExceptionNotification");
			}
		}

		bool _TenderNotification;
		[Description("Tender Notification")]
		public bool TenderNotification
		{
			get { return this._TenderNotification; }
			set
			{
				this._TenderNotification = value;
				this.OnPropertyChanged("TenderNotification");
			}
		}


		EmailFormat _Format;
		[Description("Format")]
		public EmailFormat Format
		{
			get { return this._Format; }
			set
			{
				this._Format = value;
				this.OnPropertyChanged("Format");
			}
		}

		EmailLanguage _Language;
		[Description("Language")]
		public EmailLanguage Language
		{
			get { return this._Language; }
			set
			{
				this._Language = value;
				this.OnPropertyChanged("Language");
			}
		}

		public ShipmentAlert()
		{
			// Defaults are an empty address, all four notifications off, plain text and English,
			// and EmailAlert.Clear relies on them when it creates a new slot.
			Email = "";
			ShipmentNotification = false;
			DeliveryNotification = false;
			ExceptionNotification = false;
			TenderNotification = false;
			Format = EmailFormat.Text;
			Language = EmailLanguage.English;
		}
		public ShipmentAlert CloneObject()
		{
			// Every member is a string, bool or enum, so copying the values gives a fully
			// independent copy; a member added later must also be copied here, or clones will hold
			// its constructor default.
			ShipmentAlert sa = new ShipmentAlert();
			sa.Email = this.Email;
			sa.ShipmentNotification = this.ShipmentNotification;
			sa.TenderNotification = this.TenderNotification;
			sa.DeliveryNotification = this.DeliveryNotification;
			sa.ExceptionNotification = this.ExceptionNotification;
			sa.Format = this.Format;
			sa.Language = this.Language;
			return sa;
		}

		public PriraVik.BusinessObjects.Shipping.ShipmentAlert ConvertAlert()
		{
			PriraVik.BusinessObjects.Shipping.ShipmentAlert sa = new PriraVik.BusinessObjects.Shipping.ShipmentAlert();
			sa.DeliveryNotification = this.DeliveryNotification;
			sa.Email = this.Email;
			sa.ExceptionNotification = this.ExceptionNotification;
			sa.Format = this.Format;
			sa.Language = this.Language;
			// A ShipmentAlert has no field for its role, so Other is set here and
			// EmailAlert.Convert overwrites it for sender, recipient and broker.
			sa.PersonType = NotificationRecipientType.Other;
			sa.ShipmentNotification = this.ShipmentNotification;
			sa.TenderNotification = this.TenderNotification;
			return sa;
		}
		public void ConvertAlert(PriraVik.BusinessObjects.Shipping.ShipmentAlert sa)
		{
			// The reverse mapping writes into this instance so existing references stay valid;
			// sa.PersonType is ignored, and a null sa throws.
			this.DeliveryNotification = sa.DeliveryNotification;
			this.Email = sa.Email;
			this.ExceptionNotification = sa.ExceptionNotification;
			this.Format = sa.Format;
			this.Language = sa.Language;
			this.ShipmentNotification = sa.ShipmentNotification;
			this.TenderNotification = sa.TenderNotification;
		}
		public object Clone()
		{
			// Same copy as CloneObject, returned as object.
			return this.CloneObject();
		}
	}
}
