/*
 * Holds string constants for event group and before/after subgroup names, and pack URIs for image
 * resources in the PriraVik.Desktop.Integration.GUI assembly.
 */
namespace PriraVik.Desktop.Integration.GUI.Events
{
    public static class Constants
    {
        public const string EventGroupTransaction = "Transaction";
        public const string EventGroupScreen = "Screen";
        public const string EventGroupIntegration = "Integration";
        public const string EventGroupSecuirty = "Security";
        public const string EventGroup = "";

        /// <summary>
        /// Subgroup names pair with the groups above to split events into before and after stages.
        /// </summary>
        public const string EventSubGroupBefore = "Before";
        public const string EventSubGroupAfter = "After";

        /// <summary>
        /// Each pack path names its assembly through ";component", so it resolves only while that
        /// assembly is loaded.
        /// </summary>
        public const string TransactionImagePackPath = @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/Transedit.png";
        public const string WindowImagePackPath = @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/WindowIcon20.png";
        public const string ObjectSetImagePackPath = @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/ObjectSet20.png";
        public const string SecurityImagePackPath = @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/SecurityIcon20.png";
        public const string KeyImagePackPath = @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/HotKey40.png";
        public const string TimerImagePackPath = @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/Timer40.png";
}

}
