/*
 * Two constant GUID-format strings, UPDATE and AppSettings, shared from the Events namespace.
 */
namespace PriraVik.Desktop.Client.Events
{
    public static class EventIDs
    {
        public const string UPDATE = "1A0B6A31-7F9D-4289-BB39-A00292580BB5";
        public const string AppSettings = "70DC953C-7EFA-4E9D-AC49-CF2D8E87A627";
    }
}
