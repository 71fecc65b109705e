namespace PriraVik.Client.Infrastructure.Constants
{
    /// <summary>
    /// Module names that a module's attribute and its display name share.
    /// </summary>
    public static class ConstantsCore
    {
        public const string TrackingWebServicesProvider = "Tracking Web Services Provider";
    }

    /// <summary>
    /// Names under which transaction providers are registered in the container and mapped in the
    /// transaction store; the saved store mappings use the same descriptive names.
    /// </summary>
    public static class ConstantsTransaction
    {
        public const string WebServicesTracking = "Web Services Tracking";
        public const string WebServicesSpodDownload = "Web Services SPOD Download";
        public const string EmailNotification = "Web Services Email Notification";
        public const string WebServicesFreightDownload = "Web Services Freight Download";
    }
}
