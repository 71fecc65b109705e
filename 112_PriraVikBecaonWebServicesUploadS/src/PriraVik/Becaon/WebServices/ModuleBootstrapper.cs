/*
 * Registers this assembly's two web-service transactions when the module loads. Initialize adds
 * named Unity registrations for the upload-scan and decode-barcode implementations. It also
 * appends a mapping for each to the transaction store resolved from the container, so
 * ITransactionStore must already be registered when it runs. The other members return fixed
 * identification values, and RegisterModuleSecurity does nothing.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace PriraVik.Becaon.WebServices
{
    [Module(ModuleName = "Beacon Web Services Provider")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        /// <summary>
        /// reference to the unity contianer
        /// </summary>
        private IUnityContainer _container;

        /// <summary>
        /// Contructor that is injected with the unity container
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Called when all modules are finished loading
        /// </summary>
        public void RegisterModuleSecurity()
        { }


        /// <summary>
        /// Called when the module is loaded be the module manager.
        /// </summary>
        public void Initialize()
        {
            // Transaction types are registered here
            _container.RegisterType<IUploadScan, ProcessScanItems>("Web Services Upload Scan");
            // Each interface is registered under a name, so resolving it requires that name. The
            // upload-scan registration name differs from the name given to its store mapping
            // below.
            _container.RegisterType<IDecodeBarcodeRequest, DecodeBarcode>("Web Services Decode Barcode");

            var TransationStore = _container.Resolve<ITransactionStore>();
            // Entries are appended without any duplicate check, so each Initialize call adds both
            // mappings again.
            TransationStore.TransactionMappedTypes.Add(
                                     new TransactionStoreMapping(typeof(IUploadScan),
                                    typeof(ProcessScanItems), "Web Services Process Scan"));

            TransationStore.TransactionMappedTypes.Add(
                                     new TransactionStoreMapping(typeof(IDecodeBarcodeRequest),
                                    typeof(DecodeBarcode), "Web Services Decode Barcode"));

            

        }

        public string ModuleUniqueGUID
        {
            get
            {
                // A fixed identifier returned on every read.
                return "0f8051e7-08a8-4ffa-b35b-431026644241";
            }
        }

        public string SettingPath
        {
            get
            {
                // Returns the shared Paths.SettingsPath rather than a module-specific folder.
                return Paths.SettingsPath;
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return "Beacon Web Services Provider";
            }
        }




    }
}
