/*
 * Serializable description of an installable package: module name, version, initialization mode,
 * dependency, assembly and the file to extract. Strings default to empty and the mode to
 * WhenAvailable, while NAME and SETTING_NAME hold fixed file names.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Modularity;

namespace PriraVik.Client.Infrastructure.Modules
{
    [Serializable]
    public class InstallPackage
    {
        public const string NAME = "package.config";
        public const string SETTING_NAME = "settingFile.XML";
        public string ExtractFileName { get; set; }
        public string ModuleName { get; set; }
        public string VersionNumber { get; set; }
        public InitializationMode InitMode { get; set; }
        public string Dependency { get; set; }
        public string AssemblyName { get; set; }

        public InstallPackage()
        {
            ModuleName = "";
            VersionNumber = "";
            InitMode = InitializationMode.WhenAvailable;
            Dependency = "";
            AssemblyName = "";
            ExtractFileName = "";
        }

    }
}
