// The view model interfaces that this module's view models
// implement and that ModuleBootstrapper registers them under. No caller uses a member through
// them beyond IViewModel.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public interface IMainViewModel : IViewModel { }
    public interface IEditShipmentPopupViewModel : IViewModel { }
    public interface IProductIndexDatabasePopupViewModel : IViewModel { }
    public interface IBeaconConfigurationPopupViewModel : IViewModel { }
    public interface ICharagableCodeDatabasePopupViewModel : IViewModel { }
    public interface IAirBillTypeDatabasePopupViewModel : IViewModel { }
    public interface IModifyImportRecordsPopupViewModel : IViewModel { }
    public interface IAdditionalDataPopupViewModel : IViewModel { }
    public interface IEmployeeSelectionScreenPopupViewModel : IViewModel { }
}

namespace PriraVik.Beacon.GUI.FakeScale.ViewModels
{
    public interface IFakeScaleSettingsPopupViewModel : IViewModel { }
}
