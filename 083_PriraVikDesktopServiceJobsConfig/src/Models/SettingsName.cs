/*
 * Holds a constant name string for this module's settings.
 */
namespace PriraVik.Desktop.ServiceJobs.Configuration.Models
{
  public static class SettingsName
  {
    public const string Name = "PriraVik.Desktop.ServiceJobs.Configuration Settings";
  }
}
