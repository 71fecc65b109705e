/*
 * Declares a Prism event that announces a localization change, with a payload of a date format and
 * language, locale and country codes.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class LocalizationChangeEvent : CompositePresentationEvent<LocalizationPayload>
    {
    }

    public class LocalizationPayload
    {
        public string DateFormat { get; set; }
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// All four values start empty rather than null.
        /// </summary>
        public LocalizationPayload()
        {
            this.DateFormat = "";
            this.LanguageCode = "";
            this.LocaleCode = "";
            this.CountryCode = "";
        }
    }
}
