/*
 * Root of a response document: XmlSerializer expects the root element to be named document and
 * maps its GROUPCODE, CREATE, PRINT, SHIP and ERROR children onto the properties. Only the
 * elements present in a response are filled, and the rest stay null. Callers should check Error
 * and the property for their activity before reading results.
 */
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]
	[XmlRootAttribute("document")]
	public class ExpressConnectResponse : BaseModel
	{
		#region Member Variables

		private string _GroupCode;
		private ConsignmentCreateShipBook _Create;
		private ConsignmentPrint _Print;
		/// <summary>
		/// SHIP wraps its consignment one level deeper, in Ship.Consignment, while CREATE maps
		/// straight to a ConsignmentCreateShipBook.
		/// </summary>
		private Ship _Ship;
		private Error _Error;

		#endregion

		#region Constructors
		public ExpressConnectResponse()
		{
		}
		#endregion

		#region Properties
		[XmlElement("GROUPCODE")]
		public string GroupCode { get { return _GroupCode; } set { _GroupCode = value; OnPropertyChanged("GroupCode"); } }
		[XmlElement("CREATE")]
		public ConsignmentCreateShipBook Create { get { return _Create; } set { _Create = value; OnPropertyChanged("Create"); } }

		[XmlElement("PRINT")]
		public ConsignmentPrint Print { get { return _Print; } set { _Print = value; OnPropertyChanged("Print"); } }

		[XmlElement("SHIP")]
		public Ship Ship { get { return _Ship; } set { _Ship = value; OnPropertyChanged("Ship"); } }

		[XmlElement("ERROR")]
		public Error Error { get { return _Error; } set { _Error = value; OnPropertyChanged("Error"); } }
		#endregion
	}
}
