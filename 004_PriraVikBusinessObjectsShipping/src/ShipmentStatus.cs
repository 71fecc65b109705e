namespace PriraVik.BusinessObjects.Shipping
{
  /// <summary>
  /// ***** IF USING SmartPost ROUTING as source for status, need to add 12 + 40 to all of these value to cover total possible ROUTING status range.
  /// </summary>
  public enum ShipmentStatus
  {
    /// <summary>
    /// All is 0, so a zero or unset status means every status rather than none; Unknown sits
    /// between Closed and Open, so the order here is not a lifecycle.
    /// </summary>
    All = 0, Shipped = 1, Deleted = 2, Closed = 3, Unknown = 4, Open = 5,
        // Names that the shipping SQL provider (027) uses: a confirmed shipment is Shipped, one
        // pending confirmation Open.
        Confirmed = Shipped,
        Consolidated = 7,
        Created = 8,
        Pending = Open,
        Processing = 10,
    }
}
