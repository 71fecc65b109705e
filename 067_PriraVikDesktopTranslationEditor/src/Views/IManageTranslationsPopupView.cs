using PriraVik.Client.Infrastructure;


namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Manage Translations View
  /// </summary>
  public interface IManageTranslationsPopupView : IView
  {
    /// <summary>
    /// A read-write int with no bounds or change event in the contract.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
