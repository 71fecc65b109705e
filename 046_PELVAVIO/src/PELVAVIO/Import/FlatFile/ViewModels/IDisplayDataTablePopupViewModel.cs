using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Import.FlatFile.ViewModels
{
    /// <summary>
    /// The popup that shows the loaded flat file tables, as the module registers it.
    /// </summary>
    public interface IDisplayDataTablePopupViewModel : IViewModel
    {
    }
}
