/*
 * Maps a parse_error root element. It carries everything RunTimeError has (error_reason and
 * error_srcText) plus its own error_line and error_linepos, and both position values stay strings.
 */
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]
	[XmlRootAttribute("parse_error")]
	public class ParseError : RunTimeError
	{
		#region Member Variables

		private string _ErrorLine;
		private string _ErrorLinePosition;

		#endregion

		#region Constructors
		public ParseError()
		{
		}

		#endregion

		#region Properties
		[XmlElement("error_line")]
		public string ErrorLine { get { return _ErrorLine; } set { _ErrorLine = value; OnPropertyChanged("ErrorLine"); } }

		[XmlElement("error_linepos")]
		public string ErrorLinePosition { get { return _ErrorLinePosition; } set { _ErrorLinePosition = value; OnPropertyChanged("ErrorLinePosition"); } }
		#endregion
	}
}
