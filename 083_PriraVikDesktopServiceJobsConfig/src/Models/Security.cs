/*
 * Holds this module's security constants: a GUID string and a Menu description whose Key joins the
 * module name, an underscore and a second GUID. Each read of Menu builds a new instance.
 */
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Desktop.ServiceJobs.Configuration.Properties;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Models
{
  public class Security
  {

    #region Constants
    public const string GUID = "478b5d8c-af4a-4b5b-95bd-f12faf662743";
    public static SecuredKeyDescription Menu
    {
      get
      {
        return new SecuredKeyDescription()
        {
          Key = "PriraVik.Desktop.ServiceJobs.Configuration" + "_" + "4a6e0814-c499-4341-a459-559f77f71500",
          Name = "PriraVik.Desktop.ServiceJobs.Configuration",
        };
      }
    }
    #endregion
  }
}
