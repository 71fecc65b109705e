/*
 * Registers the tracking implementation with the Unity container and adds the same
 * interface-to-type mapping to the transaction store. The host can then resolve the tracker by its
 * registration name. The remaining members return fixed identity and settings values to the module
 * host.
 */
using System;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Tracking.WebServices.Models;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.BusinessObjects.Tracking;
using ModuleName = PELVAVIO.Tracking.WebServices.Models.ModuleName;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Tracking.WebServices
{
    [Module(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        IUnityContainer _container;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void RegisterModuleSecurity()
        {
        }


        public void Initialize()
        {
            try
            {
                // Both registrations use the same name string, so the container entry and the
                // store mapping describe one tracker.
                _container.RegisterType<IPelvavioTrack, PelvavioTrackShipment>("PELVAVIO Web Services Tracking");
                var transactionStore = _container.Resolve<ITransactionStore>();
                transactionStore.TransactionMappedTypes.Add(new PriraVik.Client.Infrastructure.Transaction.TransactionStoreMapping(typeof(IPelvavioTrack), typeof(PelvavioTrackShipment), "PELVAVIO Web Services Tracking"));


            }
            catch (Exception ex)
            {
                string smsg = ex.Message;
            }
        }

        public string ModuleUniqueGUID
        {
            get { return "50EF79A4-1620-4330-BA2B-C6CCE4F5C1E1"; }
        }

        public string SettingPath
        {
            // The settings path comes from the shared Paths helper, not from a location kept by
            // this module.
            get { return Paths.SettingsPath; }
        }


        public string ModuleDisplayName
        {
            get
            {
                return ModuleName.Name;

            }
        }
    }
}
