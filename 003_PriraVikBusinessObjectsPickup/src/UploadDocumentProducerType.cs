/*
 * Names eight producers, numbered 0 to 7; names it shares with UploadDocumentIdProducer have
 * different numbers from PRIRAVIK_FXRS onward.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum UploadDocumentProducerType
    {
        CUSTOMER,
        PRIRAVIK_CAFE,
        PRIRAVIK_CLS,
        PRIRAVIK_FIDT,
        PRIRAVIK_FXRS,
        PRIRAVIK_GSMW,
        PRIRAVIK_GTM,
        OTHER
    }
}
