/*
 * Holds string constants for two feature settings, each given as a display name, a key and a
 * localized-name key.
 */
namespace PELVAVIO.Print.Configuration
{
    public static class Constants
    {
        /// <summary>
        /// Using New Template feature
        /// </summary>
        public const string USENEWTEMPLATE_NAME = "Use New Template";
        /// <summary>
        /// The name, key and localized-name key are separate strings, so changing the display name
        /// leaves the key untouched.
        /// </summary>
        public const string USENEWTEMPLATE_KEY = "PELVAVIO_20210216_UseNewTemplateOption";
        public const string TUSENEWTEMPLATE_LOCALIZEDNAMEKEY = "PELVAVIO_Setting_Use_New_Template_Option";

        /// <summary>
        /// Save Template File feature
        /// </summary>
        public const string PELVAVIOSaveTemplateFileOption_NAME = "Save Template File";
        public const string PELVAVIOSaveTemplateFileOption_KEY = "PELVAVIO_20200305_SaveTemplateFileOption";
        public const string PELVAVIOSaveTemplateFileOption_LOCALIZEDNAMEKEY = "PELVAVIO_Setting_Save_Template_File_Option";
    }
}
