/*
 * Searches addresses by postal code with the given provider settings, returning either a DataTable
 * or a UKAddressReply.
 */
using System.Data;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IUKAddressLookup
    {        
        DataTable Search(string postalCode, UKAddressLookupProviderSetting settings);
        UKAddressReply SearchAddresses(string postalCode, UKAddressLookupProviderSetting settings);
    }
}
