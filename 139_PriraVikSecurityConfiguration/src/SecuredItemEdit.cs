/*
 * Prism aggregator event whose subscribers receive a SecuredItem payload.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Security.Configuration
{
    public class SecuredItemEdit : CompositePresentationEvent<SecuredItem>
    {
    }
}
