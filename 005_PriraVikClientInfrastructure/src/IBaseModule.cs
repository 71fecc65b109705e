using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Modularity;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// A module with screens: the catalog loads it, it registers its menu items, its secured
    /// items and its settings path.
    /// </summary>
    public interface IBaseModule : IModule
    {
        string ModuleUniqueGUID { get; }
        string SettingPath { get; }
        string ModuleDisplayName { get; }
        BitmapFrame MenuDisplayImage { get; }
        void RegisterModuleSecurity();
    }

    /// <summary>
    /// A module without screens (providers, web services, business objects).
    /// </summary>
    public interface IBaseModuleNonGraphic : IModule
    {
        string ModuleUniqueGUID { get; }
        string SettingPath { get; }
        string ModuleDisplayName { get; }
        void RegisterModuleSecurity();
    }

    /// <summary>
    /// A module that plugs into the Link integration; the catalog and the installer accept it as
    /// a loadable module.
    /// </summary>
    public interface IBaseIntegrationModule : IModule
    {
    }
}
