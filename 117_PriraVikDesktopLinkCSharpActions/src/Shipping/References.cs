using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
	/// <summary>
	/// Label references. Every value defaults to empty, so an unset reference is an empty string
	/// rather than null.
	/// </summary>
	public class References
	{
		/// <summary>
		/// 6.4.1 Customer Reference 1 - Value printed on label as Reference 1.
		/// </summary>
		public string CustomerReference { get; set; }
		/// <summary>
		/// 6.4.2 Customer Reference 2 - Value printed on label as Reference 2.
		/// </summary>
		public string PONumber { get; set; }
		/// <summary>
		/// 6.4.3 Customer Reference 3 - Value printed on label as Reference 3.
		/// </summary>
		public string InvoiceNumber { get; set; }
		/// <summary>
		/// 6.4.4 Customer Reference 5 - Value printed on label as Reference 4.
		/// </summary>
		public string RMANumber { get; set; }

		public References()
		{
			CustomerReference = "";
			PONumber = "";
			InvoiceNumber = "";
			RMANumber = "";
		}

	}
}
