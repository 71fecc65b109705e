using System;

namespace ConsoleTester
{
    // The console service's settings (ToolboxServiceSettings.config): 156 reads them at start and
    // 083's configuration screen edits them, so the class stands here, where both reach it.
    [Serializable]
    public class ServiceConfig
    {
        public bool ShowAssemblyLog { get; set; }
        public bool OutputConsoleLogToFile { get; set; }
        public bool AlwaysPrintJobList { get; set; }
        /// <summary>
        /// Defaults used when the settings file is absent or cannot be read.
        /// </summary>
        public ServiceConfig()
        {
            ShowAssemblyLog = true;
            OutputConsoleLogToFile = false;
            AlwaysPrintJobList = true;
        }
    }
}
