/*
 * Holds a module's settings: folder, version, a list of action strings, and a notification flag
 * with its message. AutoUpdate defaults to on. Notification defaults to off with an empty message.
 */
using System;
using System.Collections.Generic;
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public class ModuleSettingsFile
    {
        public ModuleSettingsFile()
        {
            Folder = "";
            Version = new ModuleVersion();
            AutoUpdate = true;
            ExecutionActions = new List<string>();
            NotifyActionExecution = false;
            NotifyActionMessage = "";
        }
        public List<string> ExecutionActions { get; set; }
        public string Folder { get; set; }
        public ModuleVersion Version { get; set; }
        public bool AutoUpdate { get; set; }
        public bool NotifyActionExecution { get; set; }
        public string NotifyActionMessage { get; set; }
    }
}
