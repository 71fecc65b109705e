/*
 * Attribute that attaches one conversion code string to a target; AllowMultiple false permits at
 * most one per target.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class EPLFontAttribute : System.Attribute
    {
        public string ConversionCode { get; set; }

        /// <summary>
        /// Epl Font Attribute
        /// </summary>
        public EPLFontAttribute(string code)
        {
            ConversionCode = code;
        }
    }
}
