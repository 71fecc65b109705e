// The view-model contracts the module registers.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Security.Configuration.ViewModels
{
    public interface IConfigurationModel : IViewModel
    {
    }

    public interface ICreateExternalGroupPopupViewModel : IViewModel
    {
    }

    public interface ICreateGroupPopupViewModel : IViewModel
    {
    }

    public interface ICreateRolePopupViewModel : IViewModel
    {
    }

    public interface ISecuredItemPopupViewModel : IViewModel
    {
    }

    public interface IResetPasswordPopupViewModel : IViewModel
    {
    }
}
