/*
 * Prism events for the update cycle. Download and completion each carry a string, and installation
 * carries a list of ModuleItem entries naming an assembly and its version string.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;


namespace PriraVik.Client.Infrastructure.Events
{
    public class DownloadUpdates : CompositePresentationEvent<string>
    {
        public DownloadUpdates() : base()
        { }
    }

    public class UpdatesCompletedEvent : CompositePresentationEvent<string>
    {
        public UpdatesCompletedEvent() : base()
        { }
    }


    public class UpdatesInstalledEvent:CompositePresentationEvent<UpdatesInstalledPayload>
    {

    }

    public class UpdatesInstalledPayload
    {
        public List<ModuleItem> Modules { get; set; }

        public UpdatesInstalledPayload()
        {
            Modules = new List<ModuleItem>();
        }
    }

    public class ModuleItem
    {
        public string AssemblyName { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// The empty constructor leaves both strings null.
        /// </summary>
        public ModuleItem()
        {
            
        }
    }
}
