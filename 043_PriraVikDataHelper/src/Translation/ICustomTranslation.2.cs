/*
 * Contract for a translation with a name and a unique ID that turns one string into another.
 */
namespace PriraVik.DataHelper.Translation
{
    public interface ICustomTranslation
    {
        string TranslationName { get; }
        string UniqueTranslationID { get; }

        string Manipulate(string s);
    }
}
