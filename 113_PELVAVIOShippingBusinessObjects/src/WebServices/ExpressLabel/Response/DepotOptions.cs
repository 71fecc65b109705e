/*
 * The member names spell the transitDepot, sortDepot and actionDepot strings in ExpressLabel
 * ResponseConstants exactly.
 */
namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response
{
	public enum DepotOptions
	{
		transitDepot,
		sortDepot,
		actionDepot
	}
}
