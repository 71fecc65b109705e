/*
 * Declares the flat file popup view contract with a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Import.FlatFile.Views
{
    public interface IFlatFilePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
