using System;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Modules
{
    /// <summary>
    /// The developer's module catalog (Paths.DevelopmentModuleCatalogPath): modules built on this
    /// machine that the shell loads beside, or instead of, the installed ones while Enabled.
    /// </summary>
    [Serializable]
    public class DevelopmentModuleCatalog : ModuleCatalog
    {
        public bool Enabled { get; set; }

        public DevelopmentModuleCatalog() : base(Paths.DevelopmentModuleCatalogPath)
        {
            Enabled = true;
        }

        public new void Load()
        {
            if (!File.Exists(Paths.DevelopmentModuleCatalogPath)) return;
            base.Load();
            using (var reader = new StreamReader(Paths.DevelopmentModuleCatalogPath))
                Enabled = ((DevelopmentModuleCatalog)new XmlSerializer(GetType()).Deserialize(reader)).Enabled;
        }
    }
}
