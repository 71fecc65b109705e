/*
 * Holds constant display names for the image and document upload transactions.
 */
namespace PriraVik.Shipping.WebServices.Labels
{
	public class TRANSACTION_NAMES
	{
		public const string UPLOAD_IMAGES = "Upload Images";
		public const string UPLOAD_DOCUMENTS = "Upload Documents";


	}
}
