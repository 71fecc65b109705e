// Stand-in for the dimensioning systems' file parsers' module (see DimensionFileParser.cs for the layout
// they read): registers both parsers as named IBeaconFileParser, which 041's Beacon configuration lists.
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Beacon.BusinessObjects;
using Unity;

namespace PriraVik.Beacon.Parsers.File
{
    [Module(ModuleName = "Beacon File Parsers")]
    public class ModuleBootstrapper : IModule
    {
        private readonly IUnityContainer _container;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterType<IBeaconFileParser, DMSParser>("DMS");
            _container.RegisterType<IBeaconFileParser, SPKParser>("SPK");
        }
    }
}
