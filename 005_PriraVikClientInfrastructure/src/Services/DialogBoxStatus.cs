namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// NotSetDoNotSetFromAFormThisIsUsedForEventing is reserved for events; a form must not return
    /// it.
    /// </summary>
    public enum DialogBoxStatus
    {
        Yes,
        No,
        Abort,
        Retry,
        Cancel,
        NONE,
        Save,
        NotSetDoNotSetFromAFormThisIsUsedForEventing,
        Ok,
    }
}
