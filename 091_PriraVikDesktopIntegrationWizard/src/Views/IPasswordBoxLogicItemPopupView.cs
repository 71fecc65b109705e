/*
 * Password box logic popup contract that adds a settable DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public interface IPasswordBoxLogicItemPopupView : IView
    {
        int DisplayIndex { get; set; }        
    }
}
