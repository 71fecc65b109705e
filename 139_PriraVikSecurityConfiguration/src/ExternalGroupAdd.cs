/*
 * Prism aggregator event whose subscribers receive an ExternalGroupMapping payload.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Security.Configuration
{
    public class ExternalGroupAdd : CompositePresentationEvent<ExternalGroupMapping>
    {
    }
}
