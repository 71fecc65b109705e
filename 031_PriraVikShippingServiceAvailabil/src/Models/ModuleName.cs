/*
 * Holds this module's display name as a compile-time constant string.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Models
{
  public class ModuleName
  {
    public const string Name = "Service Availability Configuration";

  }
}
