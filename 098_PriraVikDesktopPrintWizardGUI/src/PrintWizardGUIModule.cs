using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.PrintWizard.GUI.Services;
using PriraVik.Desktop.PrintWizard.GUI.Views;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace PriraVik.Desktop.PrintWizard.GUI
{
    /// <summary>
    /// The shell resolves IPrintService when a screen asks to print
    /// (PrintRequested), and PrintService opens this module's wizard, whose views are registered
    /// here for the view models the container builds.
    /// </summary>
    [Module(ModuleName = "Print Wizard GUI")]
    public class PrintWizardGUIModule : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;

        public PrintWizardGUIModule(IUnityContainer container)
        {
            _container = container;
        }

        public string ModuleUniqueGUID
        {
            get { return "0c5e0056-b4c7-4dfb-bdfd-1ba5dbe50853"; }
        }

        public string SettingPath
        {
            get { return PriraVik.Client.Infrastructure.Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "Print Wizard GUI"; }
        }

        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
            _container.RegisterType<IPrintService, PrintService>();
            _container.RegisterType<IExportWizardPopupView, ExportWizardPopupView>();
            _container.RegisterType<IEditMappingPopupViewPopupView, EditMappingPopupView>();
            _container.RegisterType<IBarcodePopupView, BarcodePopupView>();
        }
    }
}
