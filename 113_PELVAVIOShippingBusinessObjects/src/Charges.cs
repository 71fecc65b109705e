/*
 * Serializable charge entry with a category, code, description and an optional amount.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class Charges
    {
        #region Properties

        public string Category { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public decimal? Amount { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// Amount stays null here, so an entry built without an amount is distinguishable from one
        /// whose amount is zero; the four-argument constructor always sets it.
        /// </summary>
        public Charges()
        {
            Category = string.Empty;
            Code = string.Empty;
            Description = string.Empty;
            Amount = null;
        }
        public Charges(string cat, string code, string desc, decimal amt)
        {
            Category = cat;
            Code = code;
            Description = desc;
            Amount = amt;
        }

        #endregion 

    }
}
