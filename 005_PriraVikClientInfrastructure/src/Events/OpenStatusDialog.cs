/*
 * Plain payload classes linked by a JobGUID string: one opens a status display, one updates its
 * message and one cancels it. Only the first sets defaults; the other two start with null strings.
 */
namespace PriraVik.Client.Infrastructure.Events
{
    public class OpenStatusEvent
    {
        public string JobGUID { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public bool AllowCancel { get; set; }
        public OpenStatusEvent()
        {
            JobGUID = "";
            Title = "";
            Message = "";
            AllowCancel = false;
        }
    }

    public class StatusUpdateMessage
    {
        public string JobGUID { get; set; }
        public string Message { get; set; }
    }

    public class StatusCancel
    {
        public string JobGUID { get; set; }
    }
}
