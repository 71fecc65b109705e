/*
 * Declares two Prism events for module downloads. One carries a single package group with a title
 * and description; the other carries a list of module group names.
 */
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Events
{
    public class DownloadModuleEvent : CompositePresentationEvent<DownloadModulePayload>
    {
    }

    public class DownloadModulesEvent : CompositePresentationEvent<DownloadModulesPayload>
    {
    }

    public class DownloadModulePayload
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string PackageGroupID { get; set; }
        public DownloadModulePayload()
        {
            Title = "";
            Description = "";
            PackageGroupID = "";
        }
    }

    public class DownloadModulesPayload
    {
        public List<string> ModuleGroups { get; set; }
        /// <summary>
        /// ModuleGroups starts as an empty list, so publishers can add to it at once and
        /// subscribers can enumerate it without a null check.
        /// </summary>
        public DownloadModulesPayload()
        {
            ModuleGroups = new List<string>();
        }
    }
}
