using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Adjust Case View
  /// </summary>
  public interface IAdjustCasePopupView : IView
  {
    /// <summary>
    /// The interface puts no limit on the value, so negatives are allowed.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
