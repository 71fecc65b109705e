/*
 * Prism event announcing a shell update. Its payload holds a publish date, a file name and a
 * ModuleVersion; the nullable members start null and the name starts empty.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class ShellUpdatedEvent:CompositePresentationEvent<ShellUpdatedPayload> 
    {
    }

    public class ShellUpdatedPayload
    {
        /// <summary>
        /// Obsolete makes every use of Version a compiler warning.
        /// </summary>
        [Obsolete]
        public Int32? Version { get; set; }
        public DateTime? PublishDate { get; set; }
        public string FileName { get; set; }
        public ModuleVersion ShellVersion { get; set; }
        public ShellUpdatedPayload()
        {
            Version = null;
            PublishDate = null;
            FileName = "";
            ShellVersion = new ModuleVersion();
        }
    }
}
