/*
 * Names seven producers, numbered 0 to 6; PRIRAVIK_FXRS is 3 here but 4 in
 * UploadDocumentProducerType.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum UploadDocumentIdProducer
    {
        CUSTOMER,
        PRIRAVIK_CAFE,
        PRIRAVIK_CSHP,
        PRIRAVIK_FXRS,
        PRIRAVIK_GSMW,
        PRIRAVIK_GTM,
        PRIRAVIK_INET
    }
}
