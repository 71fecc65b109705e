/*
 * Prism event carrying a single string, identified to subscribers by its type.
 */
using Microsoft.Practices.Prism.Events;
using System.Windows;

namespace PriraVik.Client.Infrastructure.Events
{
    public class TalkEvent : CompositePresentationEvent<string>
    {
        public TalkEvent()
            : base()
        { }
    }

}
