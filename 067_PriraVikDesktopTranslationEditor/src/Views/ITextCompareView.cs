/*
 * Declares the text compare view contract: an IView with a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views {

  public interface ITextCompareView : IView
  {
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
