using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.Events
{
  /// <summary>
  /// Prism event whose payload is typed as object, so any value passes.
  /// </summary>
  public class OpenLegacySubScreen : CompositePresentationEvent<object>
  {
  }
}
