using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Implied Decimal View
  /// </summary>
  public interface IImpliedDecimalPopupView : IView
  {
    /// <summary>
    /// Read-write and unbounded; the interface sets no ordering rule.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
