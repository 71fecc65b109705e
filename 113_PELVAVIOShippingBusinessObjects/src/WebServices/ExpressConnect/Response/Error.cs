/*
 * Models an ERROR element of a response, with CODE, DESCRIPTION and SOURCE children read as
 * strings.
 */
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]
	public class Error : BaseModel
	{

		#region Member Variables
		private string _Code;
		private string _Description;
		private string _Source;
		#endregion

		#region Constructors
		public Error()
		{
		}

		#endregion

		#region Properties
		[XmlElement("CODE")]
		public string Code { get { return _Code; } set { _Code = value; OnPropertyChanged("Code"); } }

		[XmlElement("DESCRIPTION")]
		public string Description { get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); } }

		[XmlElement("SOURCE")]
		public string Source { get { return _Source; } set { _Source = value; OnPropertyChanged("Source"); } }

		public override string ToString()
		{
			// Concatenation turns a null part into an empty string, so Description "Bad date" with
			// Source null gives "Bad date - ". Code is not included in the text.
			return Description + " - " + Source;
		}

		#endregion
	}
}
