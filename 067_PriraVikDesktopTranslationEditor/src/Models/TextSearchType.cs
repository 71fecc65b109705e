/*
 * Lists four text search kinds, numbered from End as 0 to None as 3.
 */
namespace PriraVik.Desktop.TranslationEditor.GUI.Models
{
  public enum TextSearchType
  {
    End = 0,
    Start = 1,
    Contains = 2,
    None = 3
  }
}
