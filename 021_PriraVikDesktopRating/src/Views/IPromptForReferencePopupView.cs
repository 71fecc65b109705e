/*
 * Adds a single read-write integer property, DisplayIndex, to the IView contract.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IPromptForReferencePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
