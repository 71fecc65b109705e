using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Default Null Value View
  /// </summary>
  public interface IDefaultNullValuePopupView : IView
  {
    /// <summary>
    /// Implementers must allow both reading and writing; no bounds are declared.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
