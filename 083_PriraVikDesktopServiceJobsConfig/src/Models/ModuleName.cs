/*
 * Holds the display name constant for the service configuration module.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Models
{
  public class ModuleName
  {

    public ModuleName() { }

    #region Constants
    public const string Name = "Service Configuration";
    #endregion
  }
}
