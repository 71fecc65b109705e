/*
 * Wraps one AddressBookItem in a model that can raise change notifications, and fills every part
 * of that item with defaults when it is built. The constructor creates the item and its nested
 * Address, Telephone and EmailAddress objects before it sets their members. As a result, code that
 * reads a new AddressBook finds empty strings, NONE or UnSpecified enum values and false flags
 * rather than null members. The exceptions are UserID, GroupID and DatabaseID, which it sets to
 * null.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    public class AddressBook : BaseModel
    {
        /// <summary>
        /// Backing field for AddressBookItem; it holds whatever the setter last received, null
        /// included.
        /// </summary>
        private AddressBookItem _AddressBookItem;

        /// <summary>
        /// Primary constructor
        /// </summary>
        public AddressBook()
        {
            // The item must exist before any of the assignments below. Each nested object is
            // created just before its own members are set, and reversing that order would throw
            // NullReferenceException.
            AddressBookItem = new AddressBookItem();
            AddressBookItem.UserID = null;
            AddressBookItem.GroupID = null;
            AddressBookItem.DatabaseID = null;
            AddressBookItem.ID = string.Empty;
            AddressBookItem.AccountNumber = string.Empty;
            AddressBookItem.AddressType = AddressType.Other;
            AddressBookItem.Address = new Address();
            AddressBookItem.Address.Address1 = string.Empty;
            AddressBookItem.Address.Address2 = string.Empty;
            AddressBookItem.Address.City = string.Empty;
            AddressBookItem.Address.Company = string.Empty;
            AddressBookItem.Address.Contact = string.Empty;
            // Country is the only address text field given a non-empty default; every other
            // address text field starts as an empty string.
            AddressBookItem.Address.Country = "US";
            AddressBookItem.Address.LocationNumber = string.Empty;
            AddressBookItem.Address.PostalCode = string.Empty;
            AddressBookItem.Address.Residential = false;
            AddressBookItem.Address.State = string.Empty;
            AddressBookItem.PhoneNumber = new Telephone();
            AddressBookItem.PhoneNumber.PhoneNumber = string.Empty;
            AddressBookItem.TaxIDType = TaxIDTypes.NONE;
            AddressBookItem.TaxID = string.Empty;
            AddressBookItem.AddressVerified = false;

            // ETD Broker Client section
            AddressBookItem.BrokerID = string.Empty;
            AddressBookItem.DutiesAndTaxesAccountNumber = string.Empty;
            AddressBookItem.Email = new EmailAddress();
            AddressBookItem.Email.Address = string.Empty;
            AddressBookItem.Email.Format = EmailFormat.NONE;
            AddressBookItem.Email.Language = EmailLanguage.UnSpecified;

            // Starts as an empty list so callers can add key/value pairs without checking for null
            // first.
            AddressBookItem.AddressBookExtendedInformation = new List<KeyValuePair<string, string>>();

            AddressBookItem.FaxNumber = new Telephone();
            AddressBookItem.FaxNumber.PhoneNumber = string.Empty;
            AddressBookItem.OtherEmail1 = new EmailAddress();
            AddressBookItem.OtherEmail1.Address = string.Empty;
            AddressBookItem.OtherEmail1.Format = EmailFormat.NONE;
            AddressBookItem.OtherEmail1.Language = EmailLanguage.UnSpecified;
            AddressBookItem.OtherEmail2 = new EmailAddress();
            AddressBookItem.OtherEmail2.Address = string.Empty;
            AddressBookItem.OtherEmail2.Format = EmailFormat.NONE;
            AddressBookItem.OtherEmail2.Language = EmailLanguage.UnSpecified;
            AddressBookItem.ShipperRecipientRelated = false;

            // End ETD Broker Client section
        }

        /// <summary>
        /// Property for AddressBookItem
        /// </summary>
        public AddressBookItem AddressBookItem
        {
            get { return this._AddressBookItem; }
            // The setter stores the new item without calling OnPropertyChanged, so replacing the
            // whole item raises no PropertyChanged event.
            set { this._AddressBookItem = value; }
        }
    }
}
