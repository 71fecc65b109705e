/*
 * Wraps a PriraVik.BusinessObjects.Sender and fills it with defaults when constructed. A new model
 * has empty strings, false flags and fresh nested address, email, phone and credentials objects,
 * while its ID and server references stay null.
 */
using PriraVik.BusinessObjects;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    public class Sender : BaseModel
    {
        /// <summary>
        /// The global:: prefix names the wrapped type, since the unqualified Sender here resolves
        /// to this class.
        /// </summary>
        private global::PriraVik.BusinessObjects.Sender _sender;

        public Sender()
        {
            sender = new global::PriraVik.BusinessObjects.Sender();
            sender.AccountNumber = string.Empty;
            sender.Address1 = string.Empty;
            sender.Address2 = string.Empty;
            sender.AlternateMailingAddress = new global::PriraVik.BusinessObjects.AlternateMailingAddress();
            sender.BrazilianResident = false;
            sender.City = string.Empty;
            sender.Company = string.Empty;
            sender.Contact = string.Empty;
            sender.Country = string.Empty;
            // DatabaseID and both server references are left null; code reading them must handle
            // the null case.
            sender.DatabaseID = null;
            sender.DefaultFSMServer = null;
            sender.DefaultSecondaryFSMServer = null;
            sender.Email = new global::PriraVik.BusinessObjects.EmailAddress { Address = string.Empty };
            sender.LTLAccountNumber = string.Empty;
            sender.Name = string.Empty;
            sender.PhoneNumber = new global::PriraVik.BusinessObjects.Telephone();
            sender.PostalCode = string.Empty;
            sender.Residential = false;
            sender.ReturnAddressOnly = false;
            sender.SPODGroupNumber = string.Empty;
            sender.State = string.Empty;
            sender.TaxID = string.Empty;
            sender.TaxIDType = global::PriraVik.BusinessObjects.Enums.TaxIDTypes.None;
            sender.USPSMailerID = string.Empty;
            sender.SenderAdditionalInformation = new object();
            // The meter credentials get only a null DatabaseID; their other members keep whatever
            // the WebServicesUserCredentials constructor gives them.
            sender.WebServicesMeter = new global::PriraVik.BusinessObjects.WebServicesUserCredentials
            {
                DatabaseID = null
            };
        }

        public global::PriraVik.BusinessObjects.Sender sender
        {
            get
            {
                return _sender;
            }
            set
            {
                _sender = value;
            }
        }
    }
}
