namespace PriraVik.Desktop.Tracking.Models
{
    /// <summary>
    /// Whose account a reference search uses: the current sender's (None), a chosen third party
    /// account, or a destination country and postal code.
    /// </summary>
    public enum ReferenceTrackingType
    {
        None,
        ThirdParty,
        Country
    }
}
