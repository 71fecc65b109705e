/*
 * Maps a runtime_error root element with error_reason and error_srcText children, each read as one
 * string. ParseError derives from it, so any member added here also appears on parse errors.
 */
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]
	[XmlRootAttribute("runtime_error")]
	public class RunTimeError : BaseModel
	{
		#region Member Variables
		private string _ErrorReason;
		private string _ErrorSrcText;
		#endregion

		#region Constructors

		public RunTimeError()
		{
		}
		#endregion

		#region Properties
		[XmlElement("error_reason")]
		public string ErrorReason { get { return _ErrorReason; } set { _ErrorReason = value; OnPropertyChanged("ErrorReason"); } }

		[XmlElement("error_srcText")]
		public string ErrorSrcText { get { return _ErrorSrcText; } set { _ErrorSrcText = value; OnPropertyChanged("ErrorSrcText"); } }
		#endregion
	}
}
