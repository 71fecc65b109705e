/*
 * Holds the printable documents returned for a consignment: the CONNOTE, LABEL, MANIFEST and
 * INVOICE child elements, each read as a single string. Content is stored exactly as received and
 * nothing here decodes or renders it. An absent element leaves its property null.
 */
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]
	public class ConsignmentPrint : ConsignmentBase
	{
		#region Member Variables
		private string _ConNote;
		private string _Label;
		private string _Manifest;
		private string _Invoice;
		#endregion

		#region Constructors
		public ConsignmentPrint()
		{
		}

		#endregion

		#region Properties
		[XmlElement("CONNOTE")]
		public string ConNote { get { return _ConNote; } set { _ConNote = value; OnPropertyChanged("ConNote"); } }

		[XmlElement("LABEL")]
		public string Label { get { return _Label; } set { _Label = value; OnPropertyChanged("Label"); } }

		[XmlElement("MANIFEST")]
		public string Manifest { get { return _Manifest; } set { _Manifest = value; OnPropertyChanged("Manifest"); } }

		[XmlElement("INVOICE")]
		public string Invoice { get { return _Invoice; } set { _Invoice = value; OnPropertyChanged("Invoice"); } }

		#endregion
	}
}
