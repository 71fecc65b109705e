/*
 * Declares a module closing event and its payload, which holds only a module name. The event type
 * is internal, so only code in this assembly can name it, while the payload class is public.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    internal class ModuleClosingEvent : CompositePresentationEvent<ModuleClosingPaylod>
    {
        public ModuleClosingEvent() {}
    }

    public class ModuleClosingPaylod
    {
        #region Properties
        #region ModuleName
        /// <summary>
        /// Property ModuleName
        /// </summary>
        public String ModuleName { get; set; }
        #endregion
        #endregion

        /// <summary>
        /// Assigns nothing, so ModuleName is null until the publisher sets it.
        /// </summary>
        public ModuleClosingPaylod()
        {

        }
    }
}
