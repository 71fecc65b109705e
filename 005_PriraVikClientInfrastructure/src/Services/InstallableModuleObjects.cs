/*
 * Plain data holders for modules offered for installation: IGetAvailableModuleList wraps a list of
 * AvailableModule entries, and each entry describes one module by product code, description, image
 * path and package group id.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Client.Infrastructure.Services
{
    public class IGetAvailableModuleList
    {

        /// <summary>
        /// The constructor does not set this list, so it is null until assigned.
        /// </summary>
        public List<AvailableModule> GetInstallableModules { get; set; }

        public IGetAvailableModuleList()
        {
        }


        
    }

    public class AvailableModule
    {
      
        public string ProductCode { get; set; }
        
        public string Description { get; set; }

 
        public string ImagePath { get; set; }

        public string PackageGroupID { get; set; }

        /// <summary>
        /// All four strings start empty rather than null.
        /// </summary>
        public AvailableModule()
        {
            ProductCode = "";
            Description = "";
            ImagePath = "";
            PackageGroupID = "";
        }

    }
}
