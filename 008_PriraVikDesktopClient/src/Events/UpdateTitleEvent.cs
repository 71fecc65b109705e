using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.Events
{
  /// <summary>
  /// Prism event carrying a meter number and an auto-update flag.
  /// </summary>
  public class UpdateTitleEvent : CompositePresentationEvent<UpdateTitlePayload>
  {
  }
  public class UpdateTitlePayload
  {
    public string MeterNumber { get; set; }
    public bool AutoUpdateEnabled { get; set; }

    /// <summary>
    /// MeterNumber starts empty and AutoUpdateEnabled starts true.
    /// </summary>
    public UpdateTitlePayload()
    {
      MeterNumber = "";
      AutoUpdateEnabled = true;
    }
  }
}
