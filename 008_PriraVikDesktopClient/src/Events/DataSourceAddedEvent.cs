/*
 * Prism event announcing a data source by name and optional ID.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.Events
{
  public class DataSourceAddedEvent : CompositePresentationEvent<DataSourceAddedEventPayload>
  {
  }
  public class DataSourceAddedEventPayload
  {
    public string DataSourceName { get; set; }
    public int?  DataSourceID { get; set; }
    /// <summary>
    /// A new payload has an empty name and a null ID until the publisher fills them in.
    /// </summary>
    public DataSourceAddedEventPayload()
    {
      DataSourceName = "";
      DataSourceID = null;
    }
  }
}
