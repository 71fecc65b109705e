/*
 * Serializes the activity part of an ExpressConnect request as an XML element with up to five
 * optional child elements: CREATE, SHIP, RATE, BOOK and PRINT. Each setter stores its value and
 * then calls OnPropertyChanged with the property's own name.
 */
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
	[System.Serializable]
	public class Activity : BaseModel
	{
		#region Member Variables
		/// <summary>
		/// XmlSerializer omits a null element property, so an activity left unset stays out of the
		/// request. CREATE, SHIP, RATE and BOOK share ActivityRequest, while PRINT uses
		/// ActivityPrint.
		/// </summary>
		private ActivityRequest _Create;
		private ActivityRequest _Ship;
		private ActivityRequest _Rate;
		private ActivityRequest _Book;
		private ActivityPrint _Print;
		#endregion

		#region Constructors
		public Activity()
		{
		}

		#endregion

		#region Properties
		[XmlElement("CREATE")]
		public ActivityRequest Create { get { return _Create; } set { _Create = value; OnPropertyChanged("Create"); } }

		[XmlElement("SHIP")]
		public ActivityRequest Ship { get { return _Ship; } set { _Ship = value; OnPropertyChanged("Ship"); } }

		[XmlElement("RATE")]
		public ActivityRequest Rate { get { return _Rate; } set { _Rate = value; OnPropertyChanged("Rate"); } }

		[XmlElement("BOOK")]
		public ActivityRequest Book { get { return _Book; } set { _Book = value; OnPropertyChanged("Book"); } }

		[XmlElement("PRINT")]
		public ActivityPrint Print { get { return _Print; } set { _Print = value; OnPropertyChanged("Print"); } }

		#endregion
	}
}
