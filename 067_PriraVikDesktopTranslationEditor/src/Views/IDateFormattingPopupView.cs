using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Date Formatting View
  /// </summary>
  public interface IDateFormattingPopupView : IView
  {
    /// <summary>
    /// Any int is accepted at this level, including zero and negatives.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
