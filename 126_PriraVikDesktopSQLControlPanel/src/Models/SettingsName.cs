/*
 * Holds a single string constant naming this control panel's settings.
 */
namespace PriraVik.Desktop.SQLControlPanel.Models
{
  public static class SettingsName
  {
    public  const string Name = "PriraVik.Desktop.SQLControlPanel Settings";
  }
}
