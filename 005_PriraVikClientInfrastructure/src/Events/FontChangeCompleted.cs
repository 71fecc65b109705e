/*
 * Prism event whose subscribers receive a FontEvent payload, the same type FontChangeRequested
 * carries.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class FontChangeCompleted : CompositePresentationEvent<FontEvent>
        {
        public FontChangeCompleted() {}
        }
    }
