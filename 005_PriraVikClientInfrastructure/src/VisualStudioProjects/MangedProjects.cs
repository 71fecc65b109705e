// The Visual Studio projects the module manager keeps track of; used by
// 064's ManagedProjectsPopupViewModel and AddIntegrationPopupViewModel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.VisualStudioProjects
{
    /// <summary>
    /// The managed project list, kept as ManagedProjects.XML in the settings folder. UpdateShellPath
    /// points each project's assembly references (HintPath) at the running shell's folder, where a
    /// file of that name lies.
    /// </summary>
    public static class MangedProjects
    {
        private static string ListPath { get { return Paths.SettingsPath + "ManagedProjects.XML"; } }

        public static List<VisualStudioProjectFile> GetProjects()
        {
            if (!File.Exists(ListPath)) return new List<VisualStudioProjectFile>();
            var serializer = new XmlSerializer(typeof(List<VisualStudioProjectFile>));
            using (var reader = new StreamReader(ListPath))
            {
                return (List<VisualStudioProjectFile>)serializer.Deserialize(reader);
            }
        }

        public static void Add(string projectFilePath, ProjectType type)
        {
            var projects = GetProjects();
            projects.RemoveAll(k => string.Equals(k.ProjectFilePath, projectFilePath, StringComparison.OrdinalIgnoreCase));
            projects.Add(new VisualStudioProjectFile { ProjectFilePath = projectFilePath, FileName = Path.GetFileName(projectFilePath), ModuleType = type });
            Save(projects);
        }

        public static void DeleteFile(string projectFilePath)
        {
            var projects = GetProjects();
            projects.RemoveAll(k => string.Equals(k.ProjectFilePath, projectFilePath, StringComparison.OrdinalIgnoreCase));
            Save(projects);
        }

        public static void UpdateShellPath()
        {
            string shellFolder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (VisualStudioProjectFile project in GetProjects().Where(k => File.Exists(k.ProjectFilePath)))
            {
                XDocument doc = XDocument.Load(project.ProjectFilePath);
                bool changed = false;
                foreach (XElement hint in doc.Descendants().Where(k => k.Name.LocalName == "HintPath"))
                {
                    string candidate = Path.Combine(shellFolder, Path.GetFileName(hint.Value.Replace('\\', Path.DirectorySeparatorChar)));
                    if (File.Exists(candidate) && hint.Value != candidate)
                    {
                        hint.Value = candidate;
                        changed = true;
                    }
                }
                if (changed) doc.Save(project.ProjectFilePath);
            }
        }

        private static void Save(List<VisualStudioProjectFile> projects)
        {
            var serializer = new XmlSerializer(typeof(List<VisualStudioProjectFile>));
            using (var writer = new StreamWriter(ListPath, false))
            {
                serializer.Serialize(writer, projects);
            }
            FileIOSecurity.AdjustReadWriteFile(ListPath);
        }
    }
}
