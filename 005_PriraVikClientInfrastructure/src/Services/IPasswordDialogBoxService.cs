/*
 * Shows a password dialog for the given values and returns a bool result.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IPasswordDialogBoxService
    {
        bool Show(PasswordDialogBox passwordValues);
    }
}
