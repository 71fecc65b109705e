/*
 * Defines a Prism module, loaded under the name in its Module attribute, and built with the Unity
 * container, which it keeps in a field. It reports fixed identity values: a GUID string, a display
 * name and a settings path read from the shared Paths class.
 */
using System.Resources;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System.Reflection;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using System.Windows.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Markup;
using PriraVik.Client.Infrastructure;
using PriraVik.Rating.BusinessObjects.Profiles;
 using PriraVik.BusinessObjects.UserProfile;
namespace PriraVik.Rating.BusinessObjects
{
    #region ModuleBootstrapper

    /// <summary>
    /// The name given to Prism here is the same text that ModuleDisplayName returns.
    /// </summary>
    [
        Module(
            ModuleName = "Rating Business Objects"
        )]
    public class ModuleBootstrapper : IBaseModuleNonGraphic 
    {
        IUnityContainer _container;

        #region Module Construction
        /// <summary>
        /// Prism resolves this module through Unity, which supplies the container by constructor
        /// injection.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }
        #endregion

        #region IBaseModule Members
        public void RegisterModuleSecurity()
        {
        }
        #endregion

        #region IModule Members
        public void Initialize()
        {
        }
        #endregion

        #region IPackageModule Members
        /// <summary>
        /// A string literal, so every instance reports the same identifier.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "d2e31462-03d4-4ba8-9131-110695899b43"; }
        }

        #region SettingPath
        /// <summary>
        /// Read from Paths.SettingsPath on each access rather than stored by this module.
        /// </summary>
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }
        #endregion

        #region ModuleDisplayName
        public string ModuleDisplayName
        {
            get
            {
                return "Rating Business Objects";
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
