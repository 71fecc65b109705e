using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Implemented by the toolbox shell
    /// </summary>
    public interface ICoreScreenModuleService
    {
        /// <summary>
        /// Opens the module.
        /// </summary>
        /// <param name="fullViewTypeName">Full name of the view type.</param>
        void OpenModule(string fullViewTypeName);

        /// <summary>
        /// Closes the module.
        /// </summary>
        /// <param name="fullViewTypeName">Full name of the view type.</param>
        void CloseModuleByViewTypeName(string fullViewTypeName);

        /// <summary>
        /// Closes all modules.
        /// </summary>
        void CloseAllModules();

        /// <summary>
        /// Gets the open modules.
        /// </summary>
        /// <value>The open modules.</value>
        List<String> OpenModules { get; }

        /// <summary>
        /// determine if the module is currently open
        /// </summary>
        /// <param name="fullViewTypeName"></param>
        bool ModuleIsOpen(string fullViewTypeName);

        /// <summary>
        /// Brings an already open module to the front, chosen by its view type.
        /// </summary>
        void ActivateModuleByViewType(Type ViewType);

        /// <summary>
        /// Takes the full type name, matching the names used by OpenModule.
        /// </summary>
        void ActivateModuleByViewTypeName(string ViewFullTypeName);
    }
}
