namespace PriraVik.Desktop.TranslationEditor.GUI.Models
{
  /// <summary>
  /// Static Strings for Setting Types
  /// </summary>
  public static class SettingTypes
  {
    /// <summary>
    /// A literal copy of a type name; renaming that class will not update it.
    /// </summary>
    public const string SettingType = "PriraVik.DataHelper.Translation.SavedTranslation";
  }

}
