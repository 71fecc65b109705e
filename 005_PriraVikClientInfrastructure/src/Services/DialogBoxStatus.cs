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
        // Further names the modules use.
        Affirmative,
        AnyAction,
        CANCELED,
        Canceled,
        Close,
        Closed,
        Continue,
        Error,
        Loading,
        Modified,
        NA,
        Negative,
        NoResponse,
        NoSelection,
        Non,
        None,
        NotAnswered,
        NotApplicable,
        NotSet,
        OK,
        Open,
        Opened,
        Pending,
        Processing,
        Status,
        UnSet,
        Undefined,
        Unknown,
        YES,
        YesButton,
        idle,
    }
}
