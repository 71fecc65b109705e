using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using PriraVik.Encryption;

namespace PriraVik.Client.Infrastructure.Installer
{
    /// <summary>
    /// How far the new install wizard got, as it saves it in the NewInstallSettings folder of the
    /// settings folder. Accounts is set once the wizard has set up the accounts, which is when the
    /// shell counts the install as complete.
    /// </summary>
    public class InstallerStatus
    {
        public bool Accounts { get; set; }

        protected virtual string FileName
        {
            get { return "InstallState.cfg"; }
        }

        /// <summary>
        /// Reads the saved state; a missing or unreadable file leaves the values as they are.
        /// </summary>
        public void Load()
        {
            string path = Path.Combine(Paths.SettingsPath, "NewInstallSettings", FileName);
            var saved = InstallerFile.Read(path, GetType());
            if (saved != null)
            {
                Accounts = ((InstallerStatus)saved).Accounts;
            }
        }
    }

    /// <summary>
    /// Reads the files the install wizards write: the XML of the object, encrypted with a salt,
    /// and the salt itself encrypted ahead of it.
    /// </summary>
    internal static class InstallerFile
    {
        private const string Separator = "^😅^";
        private const string CompanyName = "PriraVik Customer Technologies";

        public static object Read(string path, Type type)
        {
            if (!File.Exists(path)) return null;
            string[] parts = File.ReadAllText(path).Split(new[] { Separator }, StringSplitOptions.None);
            if (parts.Length < 2 || parts[1].Length == 0) return null;
            try
            {
                string salt = new EncryptionManager().DecryptTextRijndael(CompanyName, parts[0]);
                string xml = new Services.EncryptionHelper().Decrypt(parts[1], salt);
                var serializer = new XmlSerializer(type, new XmlRootAttribute(type.Name));
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (var reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

namespace PriraVik.Client.Infrastructure.Installer.PELVAVIO
{
    /// <summary>
    /// How far the PELVAVIO new install wizard got (PELVAVIOInstallState.cfg).
    /// </summary>
    public class InstallerStatus : PriraVik.Client.Infrastructure.Installer.InstallerStatus
    {
        protected override string FileName
        {
            get { return "PELVAVIOInstallState.cfg"; }
        }
    }
}
