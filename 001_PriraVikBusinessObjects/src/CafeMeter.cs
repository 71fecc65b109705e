/*
 * Holds a meter number, an account number, a shipping address and a phone. Validate checks the
 * meter and account lengths when asked and always appends the address's own messages. Clone makes
 * a copy with a cloned Address and PhoneNumber.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public class CafeMeter:ICloneable
    {
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID;
        [Description("NOTIMPORTABLE")]
        public int? UserID;
        [Description("NOTIMPORTABLE")]
        public int? GroupID;
        [Description("Meter Number")]
        [RequiredField]
        public string Meter { get; set; }
        [Description("Account Number")]
        [RequiredField]
        public string Account { get; set; }
        [Description("Shipping Address")]
        [RequiredField]
        public Address Address { get; set; }
        [Description("Phone Number")]
        public Telephone PhoneNumber { get; set; }

        public CafeMeter()
        {
            Meter = "";
            Account = "";
            Address = new Address();
            PhoneNumber = new Telephone();
        }

        /// <summary>
        /// Pass meter false to validate only the address; otherwise Meter must fit bounds 1 to 12
        /// and Account bounds 9 to 12. Address messages carry the "Shipping Address" prefix, e.g.
        /// "Shipping Address City".
        /// </summary>
        public string Validate(bool meter=true)
        {
            string error = "";

            if (meter)
            {
                Strings.ValidateString(Meter, 1, 12, ref error, "Meter Number");
                Strings.ValidateString(Account, 9, 12, ref error, "Account Number");
            }

            error += Address.Validate("Shipping Address");
            return error;
        }


        /// <summary>
        /// Sets the meter and account as given, with no validation, and creates an empty address
        /// and phone.
        /// </summary>
        public CafeMeter(string Meter, string Account)
        {
            this.Meter = Meter;
            this.Account = Account;
            Address= new Address();
            PhoneNumber = new Telephone();
        }

        public override string ToString()
        {
            string s = "";
            s += "Meter: " + Meter + "\n";
            s += "Account: " + Account + "\n";
            return s;
        }

        public object Clone()
        {
            CafeMeter c = new CafeMeter();
            c.Meter = this.Meter;
            c.Account = this.Account;
            c.Address = (Address)this.Address.Clone();
            c.PhoneNumber = (Telephone)this.PhoneNumber.Clone();
            return c;
        }
    }
}
