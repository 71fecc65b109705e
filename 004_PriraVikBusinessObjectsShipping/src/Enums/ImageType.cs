namespace PriraVik.BusinessObjects.Shipping.Enums
{
    /// <summary>
    /// Image Type Options
    /// </summary>
    public enum ImageType
    {
        /// <summary>
        /// The letterhead
        /// </summary>
        Letterhead = 0,
        /// <summary>
        /// The signature
        /// </summary>
        Signature = 1
    }
}
