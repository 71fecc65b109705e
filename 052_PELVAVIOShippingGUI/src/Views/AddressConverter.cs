/*
 * Formats an Address as display text. For sender and receiver addresses the company name goes on
 * the first line. The street lines come next, then city, postal code and country joined by commas.
 * Any value that is not an Address converts to null, and converting back always throws, so
 * bindings must be one-way.
 */
using System;
using System.Windows.Data;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;


namespace PELVAVIO.Shipping.GUI.Views
{
    public class AddressConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value is Address)
            {
                Address address = value as Address;
                string returnAddress = "";

                // Only Sender or Receiver addresses get a company line; other address types start
                // at the street line.
                if (address.AddressType == PELVAVIOAddressTypes.Sender || address.AddressType == PELVAVIOAddressTypes.Receiver)
                    if (!string.IsNullOrEmpty(address.CompanyName))
                        returnAddress += address.CompanyName.Trim() + Environment.NewLine;
                if (!string.IsNullOrEmpty(address.Address1))
                    returnAddress += address.Address1.Trim();
                // Address2 shares the Address1 line after two spaces; the line break is appended
                // either way, so the city part always starts a new line.
                if (!string.IsNullOrEmpty(address.Address2))
                    returnAddress += "  " + address.Address2.Trim() + Environment.NewLine;
                else
                    returnAddress += Environment.NewLine;
                if (!string.IsNullOrEmpty(address.City))
                    returnAddress += address.City.Trim() + ",";
                if (!string.IsNullOrEmpty(address.PostalCode))
                    returnAddress += address.PostalCode.Trim() + ",";
                if (!string.IsNullOrEmpty(address.Country) && !string.IsNullOrEmpty(returnAddress))
                    returnAddress += address.Country.Trim() + ",";
                
                // Trim drops the leading line break left when no company or street was written,
                // then one trailing comma is cut. Example: City "Oslo", PostalCode "0150", no
                // Country gives "Oslo,0150," and then "Oslo,0150".
                returnAddress = returnAddress.Trim();
                if (returnAddress.EndsWith(","))
                    returnAddress = returnAddress.Substring(0, returnAddress.Length - 1);
                return returnAddress;
            }
            else
                return null;

        }
        void append(string s)
        {
            
        }

        public object ConvertBack(object value, Type targetType, object parameter,
           System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException("IsNullConverter can only be used OneWay.");
        }
    }
}
