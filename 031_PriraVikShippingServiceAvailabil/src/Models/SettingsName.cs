/*
 * Holds this module's settings name as one constant string.
 */
namespace PriraVik.Shipping.ServiceAvailability.Configuration.Models
{
  public static class SettingsName
  {

    public const string Name = "PriraVik.Shipping.ServiceAvailability.Configuration Settings";
  }

}
