using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Append Text View
  /// </summary>
  public interface IAppendTextPopupView : IView
  {
    /// <summary>
    /// Only get and set are required; no change notification is declared.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
