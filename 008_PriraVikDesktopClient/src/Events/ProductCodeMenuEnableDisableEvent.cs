using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.Events
{
  /// <summary>
  /// Prism aggregator event whose payload is a single boolean value.
  /// </summary>
  public class ProductCodeMenuEnableDisableEvent : CompositePresentationEvent<bool>
  {
  }
}
