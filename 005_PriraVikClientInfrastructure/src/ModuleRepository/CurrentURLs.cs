/*
 * Fixed base addresses of the update repositories, public and internal, plus L1 to L6. Every value
 * ends in a slash, so a file name can be appended directly.
 */
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public static class CurrentURLs
    {
        /// <summary>
        /// Some constants share a value: BETA, L6 and TEST_HTTPS are one address, and PRODUCTION
        /// and PRODUCTION_HTTPS are another, so comparing a URL against them cannot tell which name
        /// was meant.
        /// </summary>
        public const string BETA = "https://test.vendor.example/updates/Toolbox/";
        public const string PRODUCTION = "https://www.vendor.example/updates/Toolbox/";
        public const string INTERNAL_PRODUCTION_TFS = @"https://deploy1.vendor.example/toolboxdeployment/Production Repository/";
        public const string INTERNAL_DEVELOPMENT_TFS = @"https://deploy1.vendor.example/toolboxdeployment/Development Repository/";
        public const string INTERNAL_PRODUCTION_NEW = @"https://deploy2.vendor.example/Production Repository/";
        public const string INTERNAL_DEVELOPMENT_NEW = @"https://deploy2.vendor.example/Development Repository/";
        public const string L1 = "https://base.dev.vendor.example/updates/Toolbox/";
        public const string L2 = "https://build.dev.vendor.example/updates/Toolbox/";
        public const string L3 = "https://drt.dev.vendor.example/updates/Toolbox/";
        public const string L4 = "https://stress.dev.vendor.example/updates/Toolbox/";
        public const string L5 = "https://bit.dev.vendor.example/updates/Toolbox/";
        public const string L6 = "https://test.vendor.example/updates/Toolbox/";
        public const string PRODUCTION_HTTPS = "https://www.vendor.example/updates/Toolbox/";
        public const string TEST_HTTPS = "https://test.vendor.example/updates/Toolbox/";
    }
}
