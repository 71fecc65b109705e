using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.Events
{
  /// <summary>
  /// Prism event whose payload carries a job GUID and an optional ID.
  /// </summary>
  public class LoadNewProviderEvent : CompositePresentationEvent<LoadNewProviderPayload>
  {
  }
  public class LoadNewProviderPayload
  {
    public string JobGUID { get; set; }
    public int? ID { get; set; }
    /// <summary>
    /// A new payload has an empty GUID and a null ID.
    /// </summary>
    public LoadNewProviderPayload()
    {
      JobGUID = "";
      ID = null;
    }
  }
}
