using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Save File Name View
  /// </summary>
  public interface ISaveFileNamePopupView : IView
  {
    /// <summary>
    /// The shown implementer uses a plain auto-property, so it starts at zero.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
