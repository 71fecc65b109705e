/*
 * Prism event whose subscribers receive a PublishObjectPayload as the only data.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class PublishObjectEvent : CompositePresentationEvent<PublishObjectPayload>
    {
        #region Constructors
        public PublishObjectEvent() {}
        #endregion
    }
}
