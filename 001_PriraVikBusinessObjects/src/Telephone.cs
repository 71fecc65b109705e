using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A phone number and extension as typed; the Clean values keep only the digits that the
    /// providers store.
    /// </summary>
    [Serializable]
    public class Telephone : ICloneable
    {
        [Description("Phone Number")]
        public string PhoneNumber { get; set; }

        [Description("Extension")]
        public string Extension { get; set; }

        public Telephone()
        {
            PhoneNumber = "";
            Extension = "";
        }

        public Telephone(string phoneNumber)
        {
            PhoneNumber = phoneNumber ?? "";
            Extension = "";
        }

        /// <summary>
        /// Takes a number as typed (149's migration and 022's home delivery read one from text).
        /// </summary>
        public void Parse(string phoneNumber)
        {
            PhoneNumber = phoneNumber ?? "";
        }

        /// <summary>
        /// Digits of PhoneNumber only, e.g. "(555) 123-4567" gives "5551234567".
        /// </summary>
        public string CleanPhoneNumber
        {
            get { return CleanValue.CleanNumber(PhoneNumber); }
        }

        /// <summary>
        /// Digits of Extension only.
        /// </summary>
        public string CleanExtension
        {
            get { return CleanValue.CleanNumber(Extension); }
        }

        /// <summary>
        /// Ten digits are shown as "(555) 123-4567"; any other number is returned as typed.
        /// </summary>
        public string FormattedPhone
        {
            get
            {
                string s = CleanPhoneNumber;
                if (s.Length == 10)
                    return "(" + s.Substring(0, 3) + ") " + s.Substring(3, 3) + "-" + s.Substring(6, 4);
                return PhoneNumber ?? "";
            }
        }

        public object Clone()
        {
            Telephone t = new Telephone();
            t.PhoneNumber = PhoneNumber;
            t.Extension = Extension;
            return t;
        }
    }
}
