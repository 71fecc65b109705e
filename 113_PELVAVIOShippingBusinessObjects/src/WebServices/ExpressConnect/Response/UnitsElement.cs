/*
 * Splits an element such as <WEIGHT units="kg">2.5</WEIGHT> into Units "kg" and Text "2.5". The
 * number stays text and is never converted.
 */
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]

	public class UnitsElement : BaseModel
	{
		private string _Units;
		private string _Text;

		[XmlAttribute("units")]
		public string Units { get { return _Units; } set { _Units = value; OnPropertyChanged("Units"); } }

		[XmlText()]
		public string Text { get { return _Text; } set { _Text = value; OnPropertyChanged("Text"); } }


		public UnitsElement()
		{
		}
		
	}
}
