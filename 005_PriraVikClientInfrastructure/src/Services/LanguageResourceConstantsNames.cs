/*
 * Holds the resource file names, mostly ending in .resx, that callers pass as names for different
 * parts of the client. LINK is the only value without that ending. Because these are const fields,
 * their values are compiled into every calling assembly, so a changed value takes effect there
 * only after those assemblies are rebuilt.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public class LanguageResourceConstantsNames
    {
        public const string DATABASES = "DBCore.resx";

        public const string TRACKING = "Tracking.resx";

        public const string ADDRESS_VERIFICATION = "AddressVerification.resx";

        public const string SHIPPING_PRIRAVIK = "PriraVikShipping.resx";

        /// <summary>
        /// The PELVAVIO shipping entry points at the generic name "Resources.resx", not at a name
        /// specific to that area.
        /// </summary>
        public const string SHIPPING_PELVAVIO = "Resources.resx";

        /// <summary>
        /// Holds the same value as PRIRAVIK_LOCATOR, so both names resolve to the same resource.
        /// </summary>
        public const string LOCATION_SERVICE = "PriraVikLocator.resx";

        public const string SHELL = "ToolboxShell.resx";

        public const string RATING = "Rating.resx";



        public const string DATABASES_PELVAVIO = "PELVAVIODatabaseProvider.resx";

        public const string EDI_PELVAVIO = "TNTEDIProviders.resx";

        public const string IMPORT_PELVAVIO = "PELVAVIOImport.resx";

        public const string LOCATION_PROVIDER_PELVAVIO = "PELVAVIOLocationProvider.resx";

        public const string NEW_INSTALL_PELVAVIO = "PELVAVIONewInstall.resx";

        public const string NEW_INSTALL_PRIRAVIK = "PriraVikNewInstall.resx";

        public const string PELVAVIO_SHIPPING_PROVIDER = "PELVAVIOShippingProvider.resx";

        public const string PELVAVIO_SHIPPING_VALIDATION = "PELVAVIOValidation.resx";

        public const string PELVAVIO_SHIPPING_WEB_SERVICES = "PELVAVIOWebServices.resx";



        public const string PICKUPS = "PICKUPS.resx";

        public const string PRIRAVIK_LOCATOR = "PriraVikLocator.resx";

        /// <summary>
        /// Unlike its neighbours, this value carries no file extension.
        /// </summary>
        public const string LINK = "LINK";

        public const string MODULE_MANAGER = "ModuleManager.resx";


        public const string MISSING_KEY = "";
    }
}
