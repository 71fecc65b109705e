/*
 * Holds a constant GUID string and a static Menu property. Menu returns a new
 * SecuredKeyDescription on every read, with a fixed key and a name for this module.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Models
{
  public class Security
  {
    public const string GUID = "27ec205e-db46-4d8e-913c-eb047a8480df";

    public static SecuredKeyDescription Menu
    {
      get
      {
        return new SecuredKeyDescription() { Key = "PriraVik.Shipping.ServiceAvailability.Configuration_c27912c6-ff41-43e0-8c0f-f3dba520bb7d", Name = "PriraVik.Shipping.ServiceAvailability.Configuration" };
      }
    }
  }
}
