namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// This interface defines the methods the infrastructure will use to access the locale service
    /// 
    /// It is an abstraction to allow for multiple local providers (registry/file/static)
    /// 
    /// </summary>
    public interface ILocaleService
    {
        string LanguageCode { get; }
        string LocaleCode { get; }
        string DateFormat { get; }
        string CountryCode { get; }

        void Reload();

        /// <summary>
        /// Reloads the values without resolving anything from the Unity container.
        /// </summary>
        void ReloadWithoutContainer();
        
        /// <summary>
        /// Sets the in-memory variables for the service to the new values (local only, not persisted)
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="languageCode"></param>
        /// <param name="localeCode"></param>
        /// <param name="dateFormat"></param>
        void Set(string countryCode, string languageCode, string localeCode, string dateFormat);

        /// <summary>
        /// Run to set the current culture
        /// </summary>
        void SetCulture();
    }
}
