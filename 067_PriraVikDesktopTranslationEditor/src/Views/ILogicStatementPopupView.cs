using PriraVik.Client.Infrastructure;


namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Logic Statement View
  /// </summary>
  public interface ILogicStatementPopupView : IView
  {
    /// <summary>
    /// Both accessors are required; the contract attaches no rule to values.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
