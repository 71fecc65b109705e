namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Interface to be used with script for validating a value coming into a column
    /// </summary>
    public interface ICustomTranslation
    {
        string TranslationName { get; }
        /// <summary>
        /// Identifies a script apart from its display name.
        /// </summary>
        string UniqueTranslationID { get; }
        string Manipulate(string s);
    }
}
