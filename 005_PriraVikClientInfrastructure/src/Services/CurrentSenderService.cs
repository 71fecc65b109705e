/*
 * Holds one Sender that callers read through CurrentSender and replace with SetSender, starting
 * from a new default Sender instead of null.
 */
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public class CurrentSenderService : ICurrentSender
    {
        private Sender _sender;

        public CurrentSenderService()
        {
            _sender = new Sender();
        }

        public Sender CurrentSender
        {
            get { return _sender; }
        }

        public void SetSender(Sender s)
        {
            // Passing null here makes CurrentSender return null afterward.
            _sender = s;
        }
    }
}
