// The view-model contract that PrintedLabelModule registers.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public interface IExportProfilePopupViewModel : IViewModel
    {
    }
}
