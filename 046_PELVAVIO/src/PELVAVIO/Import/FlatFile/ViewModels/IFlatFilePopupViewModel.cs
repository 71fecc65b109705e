using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Import.FlatFile.ViewModels
{
    /// <summary>
    /// The setup popup of the "PELVAVIO Flat File Import" data source, as the module registers it.
    /// </summary>
    public interface IFlatFilePopupViewModel : IViewModel
    {
    }
}
