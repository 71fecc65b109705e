/*
 * Flags for email handling, such as suppressing access emails.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum EmailOptionType
    {
        PRODUCE_PAPERLESS_SHIPPING_FORMAT,
        SUPPRESS_ACCESS_EMAILS,
        SUPPRESS_ADDITIONAL_LANGUAGES,
    }
}
