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
        // The link events' own moments of a dialog (091 offers every value but these three).
        AnyAction,
        Closed,
        Opened,
        // The names the callers wait for stand for the answer they mean; the states a caller sets
        // before the dialog answers (None, NotSet, Pending, Loading and the like) are NONE.
        OK = Ok,
        Close = Ok,
        YES = Yes,
        YesButton = Yes,
        Affirmative = Yes,
        Negative = No,
        CANCELED = Cancel,
        Canceled = Cancel,
        None = NONE,
        Non = NONE,
        NotSet = NONE,
        UnSet = NONE,
        Undefined = NONE,
        Unknown = NONE,
        idle = NONE,
        NoResponse = NONE,
        NotAnswered = NONE,
        NA = NONE,
        NotApplicable = NONE,
        NoSelection = NONE,
        Pending = NONE,
        Loading = NONE,
        Processing = NONE,
        Status = NONE,
        Modified = NONE,
        Error = NONE,
        Open = NONE,
        Continue = NONE,
    }
}
