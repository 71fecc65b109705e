/*
 * Defines a Prism event whose payload carries a list of DownloadFile entries. The payload
 * constructor fills Files with an empty list, so a new payload's Files is never null.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;

namespace PriraVik.Desktop.RepositoryBuilder.Events
{
    public class AutoRegisterModules : CompositePresentationEvent<ModulesToInstallPayload> { }

    /// <summary>
    /// Payload for auto registering modules.
    /// </summary>
    public class ModulesToInstallPayload
    {
        public List<DownloadFile> Files { get; set; }

        public ModulesToInstallPayload()
        {
            Files = new List<DownloadFile>();
        }
    }
}
