using System;

using PELVAVIO.Shipping;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// EPL Font Attribute decoration, so code can retrieve the EPL font code from an enum
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class EPLFontAttribute : Attribute
    {
        public string ConversionCode { get; set; }

        public EPLFontAttribute(string code)
        {
            this.ConversionCode = code;
        }
    }



    /// <summary>
    /// ZPL Font Attribute decoration, so code can retrieve the ZPL font code from an enum
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class ZPLFontAttribute : Attribute
    {
        public string ConversionCode { get; set; }

        public ZPLFontAttribute(string code)
        {
            this.ConversionCode = code;
        }
    }



    /// <summary>
    /// These extensions help us extract the decoration information from the enum
    /// </summary>
    public static class PrintTemplateFontTypeHelper
    {
        /// <summary>
        /// Returns the EPL font code from the EPLFontAttribute on the enum value, or the literal
        /// "NOT FOUND" when the lookup fails.
        /// </summary>
        public static string GetEPLFontConversion(this Enum e)
        {
            var retVal = "NOT FOUND";
            // All exceptions are swallowed, so callers must compare the result with "NOT FOUND"
            // rather than catch an error.
            try
            {
                var rda = ReflectionCopy.GetAttribute<EPLFontAttribute>(e);
                retVal = rda.ConversionCode;
            }
            catch (Exception)
            {
            }

            return retVal;
        }

        /// <summary>
        /// This is the ZPL counterpart of the method above and follows the same "NOT FOUND"
        /// fallback.
        /// </summary>
        public static string GetZPLFontConversion(this Enum e)
        {
            var retVal = "NOT FOUND";
            try
            {
                var rda = ReflectionCopy.GetAttribute<ZPLFontAttribute>(e);
                retVal = rda.ConversionCode;
            }
            catch (Exception)
            {
            }

            return retVal;
        }
    }
}
