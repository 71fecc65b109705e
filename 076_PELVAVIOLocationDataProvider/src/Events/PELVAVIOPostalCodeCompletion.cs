/*
 * Postal code selection tagged with an identifier that matches it to one lookup.
 */
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Location.DataProvider.Events
{
    public class PELVAVIOPostalCodeCompletion : PostalCodeSelected
    {
        public string UniqueID { get; set; }
    }
}
