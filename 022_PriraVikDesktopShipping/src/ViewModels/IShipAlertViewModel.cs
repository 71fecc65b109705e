/*
 * View model contract that adds one settable EmailAlert property, Alerts, to IViewModel.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Shipping.Models;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public interface IShipAlertViewModel : IViewModel
    {
        EmailAlert Alerts { get; set; }
    }
}
