/*
 * Names the four shipping tabs; each Description supplies the tab's display text.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
  public enum ShippingTabs
  {
    [Description("Ship")]
    Ship,
    [Description("LTL")]
    LTL,
    [Description("Returns")]
    Returns,
    [Description("Batch")]
    Batch
  }
}
