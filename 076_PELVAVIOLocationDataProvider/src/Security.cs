/*
 * Supplies the assembly's fixed identifier and, on each read of Menu, a new secured key
 * description whose key joins the assembly name to that identifier.
 */
using PriraVik.Client.Infrastructure.Security;


namespace PELVAVIO.Location.DataProvider {
  public class Security {
    public const string GUID = "FEF1262E-9528-408B-854E-B912A47264FD";

    public static SecuredKeyDescription Menu {
      get {
        return new SecuredKeyDescription {
          Key = "PELVAVIO.Location.DataProvider_FEF1262E-9528-408B-854E-B912A47264FD",
          Name = "PELVAVIO.Location.DataProvider",
        };
      }
    }
  }
}
