/*
 * Attribute holding one conversion code string, settable on any kind of program element but only
 * once per element.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class TNTEDIConversionAttribute : Attribute
    {
        public string ConversionCode { get; set; }
        public TNTEDIConversionAttribute(string code)
        {
            ConversionCode = code;
        }
    }

}
