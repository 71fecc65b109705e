/*
 * Defines an attribute, allowed on any target, that stores one translation string passed to its
 * constructor.
 */
using System;

namespace PriraVik.BusinessObjects.Shipping
{
    [AttributeUsage(AttributeTargets.All)]
    public class WebServicesTranslationAttribute : Attribute
    {
        public string TranslationValue { get; set; }

        public WebServicesTranslationAttribute(string value)
        {
            this.TranslationValue = value;
        }
    }
}
