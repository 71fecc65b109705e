/*
 * Holds two string constants: an identifier for the Data Translations help entry and a message for
 * when its help file is not downloaded.
 */
namespace PriraVik.Desktop.TranslationEditor.GUI.Models
{
  public static class Help
  {
    public const string DataTranslationGUID = "A82E0E84-F42F-4268-A66E-CF1864C172B9";
    public const string MissngHelpString = "The help file for Data Translations is currently not downloaded.  Please try again later.";
  }
}
