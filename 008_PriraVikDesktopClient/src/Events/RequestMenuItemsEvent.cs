/*
 * Prism aggregator event with a string payload; its class body is empty.
 */
using PriraVik.Client.Infrastructure.Security;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.Events
{
  public class RequestMenuItemsEvent : CompositePresentationEvent<string>
  {
  }
}
