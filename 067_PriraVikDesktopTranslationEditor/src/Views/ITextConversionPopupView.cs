using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views {
  /// <summary>
  /// Interface for Text Replace
  /// </summary>
  public interface ITextConversionPopupView : IView
  {
    /// <summary>
    /// Implemented as a bare auto-property, so any int is stored unchanged.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
