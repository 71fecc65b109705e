namespace PriraVik.Desktop.Import.TextFile.Models
{
    public class Security
    {
        /// <summary>
        ///  GUID must be unique to plugin per security object and validated within system by plugin loader
        /// </summary>
        public const string GUID = "5da33ff6-73b5-4b38-80a2-de81fb924c01";

        /// <summary>
        /// Security object must be unique in application as right-click menu options.
        /// </summary>
        public static PriraVik.Client.Infrastructure.Security.SecuredKeyDescription Menu
        {
            // Builds a new SecuredKeyDescription on each read, always with the same Key and Name.
            get
            {
                var keyDescription = new PriraVik.Client.Infrastructure.Security.SecuredKeyDescription();
                keyDescription.Key = "TemplateExample_38b2ed0e-6c0d-4847-adbf-a63beee8472d";
                keyDescription.Name = "TemplateExample";
                return keyDescription;
            }
        }
    }
}
