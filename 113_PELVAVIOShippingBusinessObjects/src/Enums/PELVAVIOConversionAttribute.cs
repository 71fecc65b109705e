using System;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// Holds the carrier's code for the member it decorates; ReflectionCopy.GetPELVAVIOConversion
    /// reads it. AllowMultiple is false, so a member can carry only one.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class PELVAVIOConversionAttribute : Attribute
    {
        public string ConversionCode { get; set; }
        public PELVAVIOConversionAttribute(string code)
        {
            ConversionCode = code;
        }
    }
}
