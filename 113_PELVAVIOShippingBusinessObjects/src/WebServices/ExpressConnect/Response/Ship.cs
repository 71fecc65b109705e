/*
 * Wraps the single CONSIGNMENT child of a SHIP element. This gives one more nesting level than the
 * CREATE result, which uses ConsignmentCreateShipBook directly.
 */
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]
	public class Ship : BaseModel
	{
		#region Member Variables
		private ConsignmentCreateShipBook _Consignment;

		#endregion

		#region Constructors
		public Ship()
		{
		}
		#endregion


		#region Properties

		[XmlElement("CONSIGNMENT")]
		public ConsignmentCreateShipBook Consignment { get { return _Consignment; } set { _Consignment = value; OnPropertyChanged("Consignment"); } }

		#endregion
	}
}
