/*
 * Returns the stored translations as one list of SavedTranslation items.
 */
using PriraVik.DataHelper.Translation;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface ISavedTranslations
    {
        List<SavedTranslation> LoadTranslations();
    }
}
