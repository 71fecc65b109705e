using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Concatenation View
  /// </summary>
  public interface IConcatenationPopupView : IView
  {
    /// <summary>
    /// Get and set only; the interface states no default or range.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
