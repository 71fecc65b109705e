using PriraVik.Client.Infrastructure;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
    // The view model contracts that the module registers with the container; the views reach their
    // view models through IView.ViewModel and bind to the classes themselves.
    public interface IConfigurationPopupViewModel : IViewModel
    {
    }

    public interface IEditCountryServicesPopupViewModel : IViewModel
    {
    }

    public interface IEditServiceMappingPopupViewModel : IViewModel
    {
    }

    public interface IEditPackageOptionsPopupViewModel : IViewModel
    {
    }

    public interface IEditAllowedPackageTypesPopupViewModel : IViewModel
    {
    }

    public interface IEditAllowedPaymentTypesPopupViewModel : IViewModel
    {
    }

    public interface IEditSpecialServicesPopupViewModel : IViewModel
    {
    }

    public interface IEditSpecialServiceConstraintsPopupViewModel : IViewModel
    {
    }

    public interface IBlockedTypePopupViewModel : IViewModel
    {
    }
}
