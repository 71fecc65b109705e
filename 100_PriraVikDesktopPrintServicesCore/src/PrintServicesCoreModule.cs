using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.PrintServicesCore.Models;
using PriraVik.Desktop.PrintServicesCore.Services;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace PriraVik.Desktop.PrintServicesCore
{
    /// <summary>
    /// The print services' module: registers each print service under its own name, so 005's
    /// PrintDocumentService finds them with ResolveAll and hands each document to the one whose
    /// format matches.
    /// </summary>
    [Module(ModuleName = ModuleName.Name)]
    public class PrintServicesCoreModule : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;

        public PrintServicesCoreModule(IUnityContainer container)
        {
            _container = container;
        }

        public string ModuleUniqueGUID
        {
            get { return "9E4E7126-F616-4895-B6AC-9A398C17CF99"; }
        }

        public string SettingPath
        {
            get { return PriraVik.Client.Infrastructure.Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return ModuleName.Name; }
        }

        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
            _container.RegisterType<IIndividualDocumentPrintService, PrintXPS>("PrintXPS");
            _container.RegisterType<IIndividualDocumentPrintService, PrintOXPS>("PrintOXPS");
            _container.RegisterType<IIndividualDocumentPrintService, PrintRTF>("PrintRTF");
            _container.RegisterType<IIndividualDocumentPrintService, PrintZPL>("PrintZPL");
        }
    }
}
