using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{

  /// <summary>
  /// Interface for Text Split View
  /// </summary>
  public interface ITextSplitPopupView : IView
  {
    /// <summary>
    /// The implementing view keeps this in an auto-property that starts at zero.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
