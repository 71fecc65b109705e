namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Status to filter by in the IPD Dashboard 
    /// </summary>
    public enum IPDShipmentStatus
    {
        /// <summary>
        /// All is 0, so a default value means no status filter.
        /// </summary>
        All = 0,
        Open = 1,
        Closed = 2,
        Deleted=3
    }
}
