using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.Events
{
  /// <summary>
  /// Prism event whose payload pairs a unique ID with an activation flag.
  /// </summary>
  public class IndividualProductCodeIsValidEvent : CompositePresentationEvent<ProductCodePayload>
  {
  }

  public class ProductCodePayload
  {
    public string UniqueID { get; set; }
    public bool Activated { get; set; }
    /// <summary>
    /// A new payload has an empty ID and is not activated.
    /// </summary>
    public ProductCodePayload()
    {
      UniqueID = "";
      Activated = false;
    }
  }
}
