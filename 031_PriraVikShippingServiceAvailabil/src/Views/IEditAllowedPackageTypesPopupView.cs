/*
 * Contract for the allowed package types popup view, which adds a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
  public interface IEditAllowedPackageTypesPopupView : IView
  {
    int DisplayIndex { get; set; }
  }
}
