using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Databases.Events
{
    /// <summary>
    /// Occurs when Billing address is changed.
    /// </summary>
    public class BillingAddressEvent : CompositePresentationEvent<Address>
    {

    }


    /// <summary>
    /// Occurs when the Country is changed.
    /// </summary>
    public class CountrySelectedEvent : CompositePresentationEvent<CountrySelectedPayload>
    {
    }

    /// <summary>
    /// ID lets subscribers tell which screen raised the selection.
    /// </summary>
    public class CountrySelectedPayload
    {
        public string ID { get; set; }

        public Country Country { get; set; }

        public CountrySelectedPayload()
        {
            ID = "";
            // Country is never null on a new payload.
            Country = new Country();
        }
    }

    /// <summary>
    /// Occurs when postal search is completed.
    /// </summary>
    public class PostalSearchCompletedEvent : CompositePresentationEvent<PostalCodeCompletion>
    {
    }

    /// <summary>
    /// Contains the selected postal code and a unique id.
    /// </summary>
    public class PostalCodeCompletion : PostalCodeSelected
    {
        /// <summary>
        /// Lets a subscriber ignore completions raised for other screens.
        /// </summary>
        public string UniqueID { get; set; }
    }

}
