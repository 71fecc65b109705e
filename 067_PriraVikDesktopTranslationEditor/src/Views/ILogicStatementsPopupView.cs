using PriraVik.Client.Infrastructure;


namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Logic Statements View
  /// </summary>
  public interface ILogicStatementsPopupView : IView
  {
    /// <summary>
    /// The contract allows any int, so zero and negatives pass unchecked.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
