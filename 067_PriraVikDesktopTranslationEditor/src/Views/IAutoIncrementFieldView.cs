using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Auto Increment Field View
  /// </summary>
  public interface IAutoIncrementFieldView : IView
  {
    /// <summary>
    /// Required of every implementer, with no rule on its range.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
