/*
 * Models the HEADER block of a consignment: a last attribute, the shipment date, the sender and
 * collection contacts, and a carriage-forward value, all as read by XmlSerializer.
 */
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]

	public class Header : BaseModel
	{

		#region Member Variables
		private string _Last;
		/// <summary>
		/// Kept as the raw text of SHIPMENTDATE. No date parsing happens here, so the format is
		/// whatever the response contains.
		/// </summary>
		private string _ShipmentDate;
		private Contact _Sender;
		private Contact _Collection;
		private string _CarriageForward;

		#endregion

		#region Constructors
		public Header() { }
		#endregion

		#region Properties
		/// <summary>
		/// Mapped to an attribute named last on HEADER, not to a child element.
		/// </summary>
		[XmlAttribute("last")]
		public string Last { get { return _Last; } set { _Last = value; OnPropertyChanged("Last"); } }

		[XmlElement("SHIPMENTDATE")]
		public string ShipmentDate { get { return _ShipmentDate; } set { _ShipmentDate = value; OnPropertyChanged("ShipmentDate"); } }

		[XmlElement(("SENDER"))]
		public Contact Sender { get { return _Sender; } set { _Sender = value; OnPropertyChanged("Sender"); } }

		[XmlElement("COLLECTION")]
		public Contact Collection { get { return _Collection; } set { _Collection = value; OnPropertyChanged("Collection"); } }

		[XmlElement("CARRIAGEFORWARD")]
		public string CarriageForward { get { return _CarriageForward; } set { _CarriageForward = value; OnPropertyChanged("CarriageForward"); } }
		#endregion
	}
}
