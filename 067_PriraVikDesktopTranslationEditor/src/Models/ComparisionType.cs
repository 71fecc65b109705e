/*
 * Lists two comparison kinds, Text as 0 and Column as 1.
 */
namespace PriraVik.Desktop.TranslationEditor.GUI.Models
{
  public enum ComparisionType
  {
    Text = 0,
    Column = 1
  }
}
