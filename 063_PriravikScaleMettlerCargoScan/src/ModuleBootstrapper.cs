using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Scale.BusinessObjects.Services;
using Priravik.Scale.Mettler.CargoScan.Models;
using Priravik.Scale.Mettler.CargoScan.Services;
using Priravik.Scale.Mettler.CargoScan.ViewModels;
using Priravik.Scale.Mettler.CargoScan.Views;
using Unity;
using Unity.Lifetime;

namespace Priravik.Scale.Mettler.CargoScan
{
    /// <summary>
    /// Registers the CargoScan driver by name beside the other scale drivers, so the scale
    /// settings screen offers it and the master scale can start it.
    /// </summary>
    [Module(ModuleName = "Scale Mettler CargoScan")]
    public class ModuleBootstrapper : IModule
    {
        private readonly IUnityContainer _container;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterType<IScale, ScaleImplemenation>("Mettler CargoScan 810");
            _container.RegisterType<ISettingsCollection, MyScaleSettings>(SettingsName.Name);
            _container.RegisterType<ISettingsPopupViewModel, SettingsPopupViewModel>();
            _container.RegisterType<ISettingsPopupView, SettingsPopupView>();
            // One instance, so the pause after a hard network error holds across reads.
            _container.RegisterType<IHardErrorContainer, HardErrorContainer>(new ContainerControlledLifetimeManager());
        }
    }
}
