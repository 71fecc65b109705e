using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Clean Text View
  /// </summary>
  public interface ICleanTextPopupView : IView
  {
    /// <summary>
    /// An int with no declared bounds; implementers choose what values mean.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
