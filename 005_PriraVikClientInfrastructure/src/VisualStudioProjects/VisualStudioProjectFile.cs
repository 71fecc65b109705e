/*
 * Holds a file name, project path, project type and a generated string identifier for one project
 * file entry.
 */
using System;

namespace PriraVik.Client.Infrastructure.VisualStudioProjects
{
    /// <summary>
    /// Being marked serializable lets the private backing fields below travel with instances under
    /// .NET serialization.
    /// </summary>
    [Serializable()]
    public class VisualStudioProjectFile
    {
        private String _UniqueID;
        private String _FileName;
        private String _ProjectFilePath;
        private ProjectType _ModuleType;

        public ProjectType ModuleType
        {
            get { return _ModuleType; }
            set { _ModuleType = value; }
        }

        public String ProjectFilePath
        {
            get { return _ProjectFilePath; }
            set { _ProjectFilePath = value; }
        }

        public String FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public String UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; }
        }

        public VisualStudioProjectFile()
        {
            // Each new instance gets a fresh GUID string, so two default-constructed entries do
            // not share an identifier.
            this.UniqueID = Guid.NewGuid().ToString();
            // Names start empty rather than null; ModuleType keeps its enum default of zero.
            this.FileName = "";
            this.ProjectFilePath = "";
        }
    }
}
