/*
 * Describes a third-party account with name, number, contact details and user, group and database
 * IDs whose Description is NOTIMPORTABLE. Validate runs checks on the name and account number and
 * returns the collected message text.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public class ThirdPartyAccount
    {
        [Description("NOTIMPORTABLE")]
        public int? UserID { get; set; }
        
        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }
        
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }
        
        [Description("Account Name")]
        [RequiredField()]
        public string Name { get; set; }

        [Description("Account Number")]
        [RequiredField()]
        public string AccountNumber { get; set; }

        [Description("Used Only For Tracking")]
        public bool TrackingOnly { get; set; }

        [Description("Telephone")]
        public Telephone PhoneNumber { get; set; }

        [Description("Email")]
        public EmailAddress Email { get; set; }

        [Description("Address")]
        public Address Address { get; set; }

        public ThirdPartyAccount()
        {
            this.UserID = null;
            this.GroupID = null;
            this.DatabaseID = null;
            this.Name = "";
            this.AccountNumber = "";
            this.TrackingOnly = false;
            this.Address = new Address();
            // Address and PhoneNumber start as new objects but Email stays null, so code reading
            // Email must allow for that.
            this.PhoneNumber = new Telephone();
        }

        public string Validate()
        {
            // Passed by ref to both ValidateString calls so both checks write into one result; the
            // name is checked under the label ID.
            string ErrorOccured = "";

            Strings.ValidateString(Name, 1, 25, ref ErrorOccured, "ID");
            Strings.ValidateString(AccountNumber, 6, 12, ref ErrorOccured, "Account Number");

            return ErrorOccured;
        }
    }
}
