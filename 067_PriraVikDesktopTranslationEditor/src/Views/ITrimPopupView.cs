using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Trim View
  /// </summary>
  public interface ITrimPopupView : IView
  {
    /// <summary>
    /// Implemented as a plain auto-property; changing it runs no other code.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
