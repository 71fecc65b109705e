namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// The enum name is spelled ImportSecuirtyLevel; it picks whether imported settings are global,
    /// user or group scoped.
    /// </summary>
    public enum ImportSecuirtyLevel
    {
        /// <summary>
        /// Import Global Settings
        /// </summary>
        Global,
        /// <summary>
        /// Import User Settings
        /// </summary>
        User,
        /// <summary>
        /// Import Group
        /// </summary>
        Group,
        // Further names the modules use.
        GLOBAL = Global,
        GlobalAccess = Global,
        global = Global,
        Core = Global,
        None = Global,
        USER = User,
        UserAccess = User,
        GROUP = Group,
        GroupAccess = Group,
    }
}
