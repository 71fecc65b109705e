using System.Collections.Generic;
using PriraVik.DataHelper.Translation;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// The saved C# scripts and data translations, loaded once and reloaded on request, that
    /// Link and the import and export screens apply.
    /// </summary>
    public interface ISavedScriptsAndTranslationService
    {
        List<CustomTranslation> ScriptedTranslations { get; }
        List<SavedTranslation> SavedTranslations { get; }
    }
}
