namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The shipping screen's profile reader: the program's profile settings service (113) under the
    /// interface that this module resolves.
    /// </summary>
    public class ProfileSettingsService : global::PELVAVIO.Shipping.BusinessObjects.ProfileSettingsService, IProfileSettingsService
    {
    }
}
