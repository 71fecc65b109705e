/*
 * View contract for the mapping-execution popup, adding a settable display index to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.File.Translator.Views
{
    /// <summary>
    /// Executing Mapping 
    /// </summary>
    public interface ITranslateFileActionPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
