using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Default Value View
  /// </summary>
  public interface IDefaultValuePopupView : IView
  {
    /// <summary>
    /// No range is fixed here; any checks belong to implementers.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
