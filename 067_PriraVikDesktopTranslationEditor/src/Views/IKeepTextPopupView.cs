using PriraVik.Client.Infrastructure;


namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Keep Text View
  /// </summary>
  public interface IKeepTextPopupView : IView
  {
    /// <summary>
    /// This contract permits any int value, negatives included.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
