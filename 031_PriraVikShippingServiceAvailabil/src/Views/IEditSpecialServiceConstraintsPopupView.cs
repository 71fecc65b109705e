/*
 * Contract for the special service constraints popup view, which adds a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
  public interface IEditSpecialServiceConstraintsPopupView : IView
  {
    int DisplayIndex { get; set; }
  }
}
