// Gives a string of a named resource set in a culture; used by 064's
// OfflinePackagePopupViewModel.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Reads localized strings from the installed language assembly (Paths.LanguageFilePath), whose
    /// resource sets are named PriraVik.Languages.Resources.&lt;set&gt;. As LanguageTranslationServiceBase
    /// does, a missing assembly, set or key gives Err_Missing_Key_ and the key.
    /// </summary>
    public static class ResourceHelper
    {
        public static string GetStringResource(string resourceSet, string cultureName, string key)
        {
            try
            {
                if (File.Exists(Paths.LanguageFilePath))
                {
                    Assembly languages = Assembly.LoadFrom(Paths.LanguageFilePath);
                    var manager = new ResourceManager("PriraVik.Languages.Resources." + resourceSet, languages);
                    string text = manager.GetString(key, new CultureInfo(cultureName ?? ""));
                    if (text != null) return text;
                }
            }
            catch (Exception)
            {
            }
            return "Err_Missing_Key_" + key;
        }
    }
}
