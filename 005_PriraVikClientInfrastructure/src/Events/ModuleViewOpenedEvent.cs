/*
 * Declares an event announcing an opened module view. Its payload carries the module name, the
 * view model object and a Popup flag. A new payload starts with an empty name, no view model and
 * Popup false.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class ModuleViewOpenedEvent : CompositePresentationEvent<ModuleViewOpenedPayload>
    {
        public ModuleViewOpenedEvent() {}
    }

    public class ModuleViewOpenedPayload
    {
        #region Properties
        #region ModuleName
        /// <summary>
        /// Property ModuleName
        /// </summary>
        public String ModuleName { get; set; }
        #endregion
        #region View
        /// <summary>
        /// Property ViewModel
        /// </summary>
        public object ViewModel { get; set; }
        #endregion

        public bool Popup { get; set; }
        #endregion

        public ModuleViewOpenedPayload()
        {
			// ModuleName starts empty rather than null; ViewModel is null until the publisher
			// supplies one.
			ModuleName = "";
            ViewModel = null;
            Popup = false;
        }
    }
}
