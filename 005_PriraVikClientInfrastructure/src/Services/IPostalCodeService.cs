/*
 * Looks up a postal code from a lookup request and returns the selection.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IPostalCodeService
    {
        PostalCodeSelected Lookup(PostalCodeLookup lookup);
    }
}
