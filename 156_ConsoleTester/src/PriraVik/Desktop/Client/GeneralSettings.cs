using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using PriraVik.BusinessObjects.UserProfile;
using System.Xml.Serialization;


namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// Add new settings to the Toolbox Settings panel.
    /// </summary>
    public class GeneralSettings : ModuleProfileItemsBase
    {
        /// <summary>
        /// Base constructor runs first, so ModuleName set here overrides any value the base
        /// assigns.
        /// </summary>
        public GeneralSettings() : base()
        {            
            this.ModuleName = "General Settings";          
        }
    }
}
