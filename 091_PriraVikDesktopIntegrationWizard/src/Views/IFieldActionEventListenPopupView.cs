/*
 * Listen popup view contract that adds a settable DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public interface IFieldActionEventListenPopupView : IView
    {
        int DisplayIndex { get; set; }        
    }
}
