/*
 * Font chooser view model contract: a settable Fontz selection, a FontProcessID string, and a
 * SaveCompleted event that listeners can subscribe to.
 */
namespace PriraVik.Desktop.Client.ViewModels
{
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure;
    using System;

    public interface IFontChooserViewModel : IViewModel
    {
        Fontz SelectedFont { get; set; }
        string FontProcessID { get; set; }
        event EventHandler<EventArgs> SaveCompleted;
    }
}
