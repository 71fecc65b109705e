/*
 * Shows a DialogBox and returns the answer as a DialogBoxStatus.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IDialogBoxService
    {
        DialogBoxStatus Show(DialogBox boxValues);
    }
}
