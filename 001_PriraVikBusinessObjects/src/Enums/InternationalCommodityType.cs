/*
 * Tells a document shipment (0, the default) from one carrying commodities (1, by implicit
 * numbering).
 */
namespace PriraVik.BusinessObjects.Enums
{
    public enum InternationalCommodityType
    {
        Document = 0,
        Commodities
    }
}
