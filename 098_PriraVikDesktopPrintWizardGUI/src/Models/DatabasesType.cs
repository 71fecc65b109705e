namespace PriraVik.Desktop.PrintWizard.GUI.Models
{
    /// <summary>
    /// This module's copy of the save-level scopes the other screen
    /// modules hold (008, 041, 049, 134).
    /// </summary>
    public enum DatabasesType
    {
        Global,
        User,
        Group,
        GlobalUserGroup
    }
}
