/*
 * Writes default post-install flag files that mark every listed installer step as done, enable
 * every listed feature, store the product codes supplied by the registered product code provider,
 * and leave a plain-text mass-install marker. Each flag is written only when its file is missing
 * from the new-install settings folder, so a flag that is already present is kept as it is.
 */
namespace PriraVik.Desktop.MassInstaller.NewInstallFlags
{
    using BusinessObjects;
    using Client.Infrastructure;
    using Client.Infrastructure.DataProviders;
    using Desktop.NewInstallWizard.Models;
    using System.Collections.Generic;
    using System.IO;
    using Unity;
    /// <summary>
    /// Used to write all post install configuration setup flags.  The install process will
    /// read these flags and configure the users installation for them.
    /// </summary>
    public static class WriteNewInstaller
    {
        /// <summary>
        /// These names are joined onto the settings folder path by plain concatenation, so that
        /// folder path must end with a separator.
        /// </summary>
        private const string EULA_File = "EULAAcceptance.cfg";
        private const string INSTALLED_FEATURES = "InstalledFeatures.cfg";
        private const string INSTALL_STATE = "InstallState.cfg";
        private const string PRODUCT_CODES = "ProductCodes.cfg";
        private const string MASS_INSTALLED = "MassInstalledToolbox.cfg";

        /// <summary>
        /// writes the setup flags needed to configure the mass installed toolbox.
        /// </summary>
        public static void Write(IUnityContainer _Container)
        {

            string TmpFolder = PriraVik.Desktop.NewInstallWizard.Models.Path.NewInstallSettingsFolder;

            //InstalledFeatures
            if (!File.Exists(TmpFolder + INSTALLED_FEATURES))
            {
                InstallFeaturesModel featuresModel = new InstallFeaturesModel();
                featuresModel.AddressChecker = true;
                featuresModel.DatabaseVisible = true;
                featuresModel.PriraVikLocator = true;
                featuresModel.HistoryManager = true;
                featuresModel.PickTicketDesigner = true;
                featuresModel.Pickups = true;
                featuresModel.RatesAndTransitTimes = true;
                featuresModel.Shipping = true;
                featuresModel.Tracking = true;
                featuresModel.Save();
            }
            //InstallState
            if (!File.Exists(TmpFolder + INSTALL_STATE))
            {
                // Sets every step flag to true and fixes the shipping engine to the offline server
                // option.
                InstallerStatus idxList = new InstallerStatus();
                idxList.Accounts = true;
                idxList.Databases = true;
                idxList.EULA = true;
                idxList.Printers = true;
                idxList.ProductCodes = true;
                idxList.ShippingEngine = "Offline -  PriraVik Ship Manager Server";
                idxList.Updates = true;
                idxList.Welcome = true;
                idxList.Save();
            }
            //ProductCodes
            if (!File.Exists(TmpFolder + PRODUCT_CODES))
            {
                // The product codes come from the provider resolved from the container, so that
                // provider must resolve before Write runs.
                IProductCodeProvider provider = _Container.Resolve<IProductCodeProvider>();
                List<ProductCodes> productCodesLst = provider.Get();
                SavedProductCodes savedCodes = new SavedProductCodes();
                savedCodes.ProductCodes = productCodesLst;
                savedCodes.Save();
            }
            //Mass.
            if (!File.Exists(TmpFolder + MASS_INSTALLED))
            {
                // The marker's text is fixed; the check above looks only at whether the file
                // exists.
                File.WriteAllText(TmpFolder + MASS_INSTALLED, "MASS INSTALLED MIGRATION NEEDED.");
            }
        }
    }
}
