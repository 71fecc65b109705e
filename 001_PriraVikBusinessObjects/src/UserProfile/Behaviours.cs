namespace PriraVik.BusinessObjects.UserProfile
{
    /// <summary>
    /// None is 0 and Default is 1, so an unset behaviour is None, not Default.
    /// </summary>
    public enum Behaviours
    {
        None = 0,
        Default = 1,
        Carry = 2,
        Enabled = 3,
        Disabled = 4,
        Hidden = 5
    }
}
