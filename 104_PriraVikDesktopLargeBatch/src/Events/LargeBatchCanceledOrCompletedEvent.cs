/*
 * Declares a Prism event whose payload carries a database path as a string; the payload's
 * constructor sets that path to empty rather than null.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.LargeBatch.Events
{
    public class LargeBatchCanceledOrCompletedEvent  : CompositePresentationEvent<LargeBatchCanceledPayload>
    {
    }

    public class LargeBatchCanceledPayload
    {
        public string DatabasePath { get; set; }

        public LargeBatchCanceledPayload()
        {
            DatabasePath = "";
        }
    }
}
