/*
 * Pairs an Error with an AccessID string. Neither property has an XmlElement attribute, so
 * XmlSerializer would use the property names Error and AccessID as element names.
 */
namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]
	public class InitialConsignmentResponse : BaseModel
	{

		#region Member Variables
		private Error _Error;
		private string _AccessID;
		#endregion

		#region Constructors
		public InitialConsignmentResponse()
		{
		}

		#endregion

		#region Properties
		public Error Error { get { return _Error; } set { _Error = value; OnPropertyChanged("Error"); } }

		public string AccessID { get { return _AccessID; } set { _AccessID = value; OnPropertyChanged("AccessID"); } }
		#endregion
	}
}
