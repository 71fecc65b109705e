/*
 * Contract for the special services popup view that EditSpecialServicesPopupViewModel receives,
 * adding a DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
  public interface IEditSpecialServicesPopupView : IView
  {
    int DisplayIndex { get; set; }
  }
}
