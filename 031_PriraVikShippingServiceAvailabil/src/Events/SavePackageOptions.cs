/*
 * Declares an empty internal class with no members and no base type besides object.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Events
{
  class SavePackageOptions
  {
  }
}
