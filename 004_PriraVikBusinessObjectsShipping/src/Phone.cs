using System;
using System.Linq;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A telephone, fax or pager number with its extension. Both parts start empty, never null.
    /// </summary>
    [Serializable]
    public class Phone : ICloneable
    {
        public string Number { get; set; }
        public string Extension { get; set; }

        public Phone()
        {
            Number = "";
            Extension = "";
        }

        /// <summary>
        /// A phone read from typed text; see Parse.
        /// </summary>
        public Phone(string telephone)
        {
            Parse(telephone);
        }

        public Phone(string number, string extension)
        {
            Number = number ?? "";
            Extension = extension ?? "";
        }

        /// <summary>
        /// The number with everything but its digits removed, e.g. "(901) 555-1234" gives
        /// "9015551234".
        /// </summary>
        public string CleanString()
        {
            return Digits(Number);
        }

        /// <summary>
        /// The digits of the number followed by the digits of the extension, as one value for the
        /// tags that carry both in one field.
        /// </summary>
        public string CleanNumberExtenstion()
        {
            return Digits(Number) + Digits(Extension);
        }

        /// <summary>
        /// Splits a typed telephone such as "901-555-1234 x 12" or "9015551234 ext. 12" into
        /// Number and Extension. Text without an extension marker becomes the number alone.
        /// </summary>
        public void Parse(string telephone)
        {
            Number = "";
            Extension = "";
            if (string.IsNullOrWhiteSpace(telephone))
                return;

            string text = telephone.Trim();
            int mark = text.IndexOfAny(new[] { 'x', 'X' });
            if (mark >= 0)
            {
                Number = text.Substring(0, mark).Trim();
                Extension = Digits(text.Substring(mark));
            }
            else
            {
                Number = text;
            }
        }

        private static string Digits(string value)
        {
            if (value == null)
                return "";
            return new string(value.Where(char.IsDigit).ToArray());
        }

        public Phone CloneObject()
        {
            return new Phone { Number = Number, Extension = Extension };
        }

        public object Clone()
        {
            return CloneObject();
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Extension))
                return Number;
            return Number + " x" + Extension;
        }
    }
}
