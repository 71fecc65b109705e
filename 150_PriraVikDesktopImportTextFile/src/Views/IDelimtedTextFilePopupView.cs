/*
 * Extends the IView contract with a settable integer DisplayIndex for implementing views.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.TextFile.Views
{
    public interface IDelimtedTextFilePopupView : IView
    {
        int DisplayIndex { get; set; }
       
    }

}
