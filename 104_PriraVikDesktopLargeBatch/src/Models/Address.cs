/*
 * Holds a shipping address and converts it to and from one string. The fields are joined by the
 * "⊄⊅" separator in this order: postal code, country, state, city, residential flag.
 */
using System;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class Address
    {
        [System.ComponentModel.Description("Postal Code")]
        public string PostalCode { get; set; }
        [System.ComponentModel.Description("Country Code")]
        public string Country { get; set; }
        [System.ComponentModel.Description("State Code")]
        public string State { get; set; }
        [System.ComponentModel.Description("City Code")]
        public string City { get; set; }
        [System.ComponentModel.Description("Residential")]
        public bool Residential { get; set; }

        public Address()
        {
            PostalCode = "";
            Country = "US";
            State = "";
            City = "";
            Residential = false;
        }

        /// <summary>
        /// Each text field loses its apostrophes and surrounding whitespace before joining. For
        /// example, city "X'Y " with Residential false ends as "…⊄⊅XY⊄⊅False".
        /// </summary>
        public string Parse()
        {
            return Clean(PostalCode) + "⊄⊅" + Clean(Country) + "⊄⊅" + Clean(State) + "⊄⊅" + Clean(City) + "⊄⊅" + Residential.ToString();
        }

        /// <summary>
        /// Fields are filled by position, and any missing trailing fields keep their current
        /// values. Text is taken as is, without Clean. The fifth field must be text that
        /// Convert.ToBoolean accepts, such as "True" or "False".
        /// </summary>
        public void Parse(string s)
        {
            string[] bits = s.Split(new string[] { "⊄⊅" }, StringSplitOptions.None);

            if (bits.Length> 0)
                PostalCode=bits[0];
            if (bits.Length > 1)
                Country = bits[1];
            if (bits.Length > 2)
                State = bits[2];
            if (bits.Length > 3)
                City = bits[3];
            if (bits.Length > 4)
                Residential = Convert.ToBoolean(bits[4]);
        }

        private string Clean(string s)
        {
            s = s.Replace("'", "").Trim();
            return s;
        }
    }
}
