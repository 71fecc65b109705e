/*
 * Declares a view model contract that adds a settable GUID string to IViewModel.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
  /// <summary>
  /// Interface for ViewModel
  /// </summary>
  public interface IDefaultNullValuePopupViewModel : IViewModel
  {
    string GUID
    {
      get;
      set;
    }
  }
}
