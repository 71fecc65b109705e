/*
 * Prism event carrying a FontEvent payload, shared with FontChangeCompleted.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class FontChangeRequested : CompositePresentationEvent<FontEvent>
        {
        public FontChangeRequested() {}
        }
    }
