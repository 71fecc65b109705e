/*
 * Search fields for an address lookup, each with display text in a Description attribute; values
 * are spaced unevenly.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Databases.Models
{
    public enum AddressSearchType
    {
        [Description("None")]None=0,
        [Description("Address ID")]AddressID=20,
        [Description("Company")]Company=40,
        [Description("Contact")]Contact=50,
        [Description("Address 1")] Address1=60,
        [Description("City")]City=70,
        [Description("State")]State=71,
        [Description("Postal Code")]PostalCode=80,
        [Description("Country/Territory")]Country=90,
        [Description("Phone")]Phone=200,
        /// <summary>
        /// Declared last, but its value 100 falls between Country and Phone.
        /// </summary>
        [Description("Account Number")]AccountNumber=100
    }
}
