/*
 * Registry of integration service items: Add stores one, IntegrationItems lists them, and Get and
 * GetBatchGrouping look them up by GUID, the latter returning an array.
 */
namespace PriraVik.Client.Infrastructure.Integration
{
    #region namespaces

    using System.Windows.Controls;

    using Integration;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using Services;
    using Adapters.Logging;

    #endregion



    public interface IIntegrationService
    {
        void Add(IntegrationServiceItem b);

        IntegrationServiceItem[] IntegrationItems { get; }
         

        IntegrationServiceItem Get(string GUID);

        IntegrationServiceItem[] GetBatchGrouping(string GUID);
    }



}
