/*
 * Numbered 0 to 5 in order, so an unset value is Same (0), while NONE is 5.
 */
namespace PriraVik.BusinessObjects.Enums
{
    public enum NAFTAProducer
    {
        Same = 0,
        Unknown,
        AvailableToCustomsOnRequest,
        AttachedProducersList,
        Other,
        NONE
    }
}
