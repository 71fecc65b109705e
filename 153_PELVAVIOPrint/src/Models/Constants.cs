/*
 * Holds fixed strings for template file locations and the module's display name.
 */
namespace PELVAVIO.Print.Models
{
    public static class Constants
    {
        public const string PELVAVIO_TEMPLATE_DIRECTORY = "PELVAVIOTemplates";
        public const string EXTENDEDTEMPLATESAMPLE_FILENAME = "SampleExtended_LABELS.xml";

        /// <summary>
        /// Culture tag in standard language-region form.
        /// </summary>
        public const string LOCALIZATION_USENGLISH = "en-US";
    }

    public static class ModuleName
    {
        public const string Name = "PELVAVIO Print DLL";
    }
}
