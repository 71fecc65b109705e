using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// An e-mail address with the format and language its notifications are sent in.
    /// </summary>
    [Serializable]
    public class EmailAddress : ICloneable
    {
        [Description("Email Address")]
        public string Address { get; set; }

        [Description("Message Format")]
        public EmailFormat Format { get; set; }

        [Description("Language")]
        public EmailLanguage Language { get; set; }

        public EmailAddress()
        {
            Address = "";
            Format = EmailFormat.HTML;
            Language = EmailLanguage.English;
        }

        public object Clone()
        {
            EmailAddress e = new EmailAddress();
            e.Address = Address;
            e.Format = Format;
            e.Language = Language;
            return e;
        }
    }
}
