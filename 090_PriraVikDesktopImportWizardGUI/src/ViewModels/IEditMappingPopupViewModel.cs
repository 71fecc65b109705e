/*
 * Extends IViewModel with a settable ImportEvent and a database ID that may be null when none is
 * set.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.ImportWizard.GUI.ViewModels
{
    public interface IEditMappingPopupViewModel : IViewModel
    {
        ImportEvent ImportEventData { get; set; }
        int? DatabaseID { get; set; }
    }
}
