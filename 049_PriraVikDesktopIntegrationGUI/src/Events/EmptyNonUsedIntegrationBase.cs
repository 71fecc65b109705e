/*
 * Gives IntegrationBase a concrete subclass that adds no members. Its constructor hands all four
 * dependencies straight to the base constructor, so every behaviour comes from IntegrationBase.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects.Interfaces;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class EmptyNonUsedIntegrationBase : IntegrationBase
    {
        public EmptyNonUsedIntegrationBase(IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry)
        {

        }
    }
}
