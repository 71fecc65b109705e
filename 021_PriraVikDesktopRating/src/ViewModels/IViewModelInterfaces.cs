using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.ViewModels
{
    // The view-model contracts that ModuleBootstrapper registers; each screen reaches its view
    // model through IView.ViewModel, so each adds nothing to IViewModel.
    public interface IRatingViewModel : IViewModel { }
    public interface IRateAllPopupViewModel : IViewModel { }
    public interface IPrintRateViewModel : IViewModel { }
    public interface IPrintFSQPopupViewModel : IViewModel { }
    public interface IShipmentChargesPopupViewModel : IViewModel { }
    public interface IHandlingChargePopupViewModel : IViewModel { }
    public interface IBrokerPopupViewModel : IViewModel { }
    public interface IPromptForReferencePopupViewModel : IViewModel { }
    public interface IRateDisclaimerPopupViewModel : IViewModel { }
    public interface ISmartPostDetailPopupViewModel : IViewModel { }
    public interface ISmartPostRateLimitPopupViewModel : IViewModel { }
    public interface IFreightCapacityMessagePopupViewModel : IViewModel { }
    public interface IAcceptEULAPopupViewModel : IViewModel { }
    public interface IFXFSpotQuotePopupViewModel : IViewModel { }
}
