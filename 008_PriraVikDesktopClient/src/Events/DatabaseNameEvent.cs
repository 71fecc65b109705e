using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.Events
{
  public class DatabaseNameEvent : CompositePresentationEvent<DatabaseNameEventPayload>
  {
  }
  public class DatabaseNameEventPayload
  {
    public string GUID { get; set; }
    public string DatabaseName { get; set; }

    /// <summary>
    /// DatabaseName falls back to "PriraVikToolbox" when the publisher leaves it unset.
    /// </summary>
    public DatabaseNameEventPayload()
    {
      GUID = "";
      DatabaseName = "PriraVikToolbox";
    }
  }
}
