/*
 * Defines a Prism composite event whose payload carries one ServiceOption. The payload constructor
 * creates a new ServiceOption, so a payload starts with a non-null option until a publisher
 * replaces it.
 */
using PriraVik.BusinessObjects.Shipping;

using Microsoft.Practices.Prism.Events;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Events
{
  public class SaveServiceOptionEvent : CompositePresentationEvent<SaveServiceOptionPayload> { }

  public class SaveServiceOptionPayload
  {
    public ServiceOption ServiceOption { get; set; }

    public SaveServiceOptionPayload()
    {
      ServiceOption = new ServiceOption();
    }
  }
}
