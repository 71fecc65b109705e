namespace PriraVik.Beacon.BusinessObjects
{
	using System.Xml.Serialization;

	/// <summary>
	/// The base scan type.
	/// </summary>
	public partial class BaseScan
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BaseScan"/> class.
		/// </summary>
		public BaseScan()
		{
			// Runs on every construction, including when XmlSerializer creates the object through
			// this parameterless constructor.
			SetUpEligibility();
		}
	}
}
