/*
 * Prism aggregator event whose subscribers receive a plain string payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Security.Configuration
{
    public class SecuredItemCancel : CompositePresentationEvent<string>
    {
    }
}
