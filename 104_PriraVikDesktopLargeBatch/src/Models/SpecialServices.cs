/*
 * Holds the COD, Saturday and customs-value options and serializes them as "⊄⊅"-separated fields.
 */
using System;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class SpecialServices
    {
        public bool COD { get; set; }
        public bool Saturday { get; set; }
        public decimal TotalCustomsValue { get; set; }

        public SpecialServices()
        {
            COD = false;
            Saturday = false;
            TotalCustomsValue = 0;
        }

        /// <summary>
        /// Flags are written as "1" or "0", and the value always has two decimals. For example, COD
        /// on, Saturday off and 12.5 give "1⊄⊅0⊄⊅12.50⊄⊅".
        /// </summary>
        public string Parse()
        {
            string final = "";
            final += (COD ? "1" : "0") + "⊄⊅";
            final += (Saturday ? "1" : "0") + "⊄⊅";
            final += TotalCustomsValue.ToString("0.00") + "⊄⊅";
            return final;
        }

        /// <summary>
        /// Flags are only switched on, never off. A customs value that fails to parse sets
        /// TotalCustomsValue to 0, because TryParse zeroes its out argument.
        /// </summary>
        public void Parse(string s)
        {
            string[] bits = s.Split(new string[] { "⊄⊅" }, StringSplitOptions.None);
            if (bits.Length > 0 && bits[0] == "1")
                COD = true;

            if (bits.Length > 1 && bits[1] == "1")
                Saturday = true;

            if (bits.Length > 2)
            {
                decimal tcv = 0;
                decimal.TryParse(bits[2], out tcv);
                TotalCustomsValue = tcv;
            }
        }
    }
}
