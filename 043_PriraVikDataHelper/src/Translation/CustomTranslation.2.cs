/*
 * Stores a user-written translation (the Manipulate body, helper members and using names) as XML
 * files, and turns it into a live ICustomTranslation instance. LoadCompileModificationScript first
 * looks among the assemblies already loaded in the AppDomain for a class named after Name plus
 * UniqueID. It reuses the highest version found and compiles through CSharpTranslationScripting
 * only when none exists. Only the five public text properties travel through XML, because the
 * runtime fields are private and their properties have no setters. GetXML, SaveFile, LoadFile,
 * LoadByName and LoadAll all read or write that same form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class CustomTranslation
    {
        /// <summary>
        /// ENDING of the translation file.
        /// </summary>
        public const string FileEnding = "_CustomCodeBasedTranslation.XML";

        /// <summary>
        /// Name of the script.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// GUID of the script.
        /// </summary>
        public string UniqueID { get; set; }

        /// <summary>
        /// Supporting methods for the manipulation functions.
        /// </summary>
        public string HelperMethods { get; set; }

        /// <summary>
        /// Any name spaces required for the script.
        /// </summary>
        public string NameSpaces { get; set; }

        /// <summary>
        /// The manipulate method of the script.
        /// </summary>
        public string ManipulateMethod { get; set; }

        /// <summary>
        /// an instance
        /// </summary>
        public CustomTranslation()
        {
            // A new instance gets a GUID without hyphens as its ID. Deserialized copies get one
            // too, and keep it only when the XML has no UniqueID element.
            this.Name = "";
            this.UniqueID = Guid.NewGuid().ToString().Replace("-", "");
            this.HelperMethods = "";
            // NameSpaces holds one namespace per line, without the using keyword or semicolons;
            // LoadCompileModificationScript splits it on line breaks.
            this.NameSpaces = "System\nSystem.IO\nSystem.Text\nSystem.Data\nSystem.Reflection\nSystem.Linq\nSystem.Xml\n";
            this.ManipulateMethod = "";
        }

        /// <summary>
        /// These fields hold the compiled-script state and are excluded from binary serialization;
        /// XmlSerializer skips them as well because they are private.
        /// </summary>
        [NonSerialized]
        private bool _ModificationScriptLoaded = false;

        [NonSerialized]
        private bool _ModificationScriptEnabled = false;

        [NonSerialized]
        private string _ModificationScriptClassName = null;

        [NonSerialized]
        private ICustomTranslation _ScriptedModificationObject = null;

        /// <summary>
        /// Has the compiled script been loaded.
        /// </summary>
        public bool ModificationScriptLoaded
        {
            get
            {
                return _ModificationScriptLoaded;
            }
        }

        /// <summary>
        /// Has the compiled script been enabled.
        /// </summary>
        public bool ModificationScriptEnabled
        {
            get
            {
                return _ModificationScriptEnabled;
            }
        }

        /// <summary>
        /// The class name of the script.
        /// </summary>
        public string ModificationScriptClassName
        {
            get
            {
                return _ModificationScriptClassName;
            }
        }

        /// <summary>
        /// Get's the scripted modification object.
        /// </summary>
        public ICustomTranslation ScriptedModificationObject
        {
            get
            {
                return _ScriptedModificationObject;
            }
        }

        /// <summary>
        /// gets the current latest version for this translation, versions are
        /// stored in new assemblies for the same translation.
        /// </summary>
        /// <returns></returns>
        public Version GetLatestVersion()
        {
            Version v = new Version(0, 0, 0, 0);

            // The class name is Name without spaces or hyphens, followed by UniqueID without
            // hyphens. For example, "Trim Zip-Code" with ID "ab12" gives "TrimZipCodeab12";
            // LoadCompileModificationScript builds the same name.
            string UniqueClassID = (Name.Replace(" ", "").Replace("-", "") + UniqueID.Replace("-", ""));

            foreach (var assm in AppDomain.CurrentDomain.GetAssemblies().Where(k => k.GetName().Name.Contains(CSharpTranslationScripting.ASSEMBLY_NAME)))
            {
                foreach (var c in assm.GetTypes())
                {
                    if (c.Name == UniqueClassID)
                    {
                        Version v2 = assm.GetName().Version;

                        if (v2 > v)
                        {
                            v = v2;
                        }
                        // One matching type per assembly is enough, since each assembly has a
                        // single version.
                        break;
                    }
                }
            }

            return v;
        }

        /// <summary>
        /// Gets the next version for a translation.
        /// </summary>
        /// <returns></returns>
        public Version GetNextVersion()
        {
            // Runs the same scan as GetLatestVersion, then increases the result by one step.
            Version v = new Version(0, 0, 0, 0);

            string UniqueClassID = (Name.Replace(" ", "").Replace("-", "") +  UniqueID.Replace("-", ""));

            foreach (var assm in AppDomain.CurrentDomain.GetAssemblies().Where(k => k.GetName().Name.Contains(CSharpTranslationScripting.ASSEMBLY_NAME)))
            {
                foreach (var c in assm.GetTypes())
                {
                    if (c.Name == UniqueClassID)
                    {
                        Version v2 = assm.GetName().Version;

                        if (v2 > v)
                        {
                            v = v2;
                        }
                        break;
                    }
                }
            }

            int mj = v.Major;
            int mi = v.Minor;
            int b = v.Build;
            int r = v.Revision;

            r++;
            if (r > 9)
            {
                b++;
                r = 0;
            }

            if (b > 9)
            {
                mi++;
                b = 0;
            }

            if (mi > 9)
            {
                mj++;
                mi = 0;
            }

            return new Version(mj, mi, b, r);
        }

        /// <summary>
        /// Loads the compiled version of the script.
        /// </summary>
        public void LoadCompileModificationScript(Type[] types)
        {
            try
            {
                // Loaded is set first, so it stays true even when the script is empty or loading
                // fails; only Enabled shows that a usable instance exists.
                _ModificationScriptLoaded = true;

                // An empty ManipulateMethod leaves no script instance and leaves Enabled
                // unchanged.
                if (this.ManipulateMethod != null && this.ManipulateMethod.Trim() != "")
                {
                    CSharpTranslationScripting cs = new CSharpTranslationScripting();

                    Type foundType = null;

                    List<TranslationLoaded> foundAssemblies = new List<TranslationLoaded>();

                    //check to see if it has been loaded. it will be the highest version loaded
                    string UniqueClassID = (Name.Replace(" ", "").Replace("-", "") + UniqueID.Replace("-", ""));

                    // Collects every loaded copy of this translation's class so the newest can be
                    // reused instead of compiling again.
                    foreach (var assm in AppDomain.CurrentDomain.GetAssemblies().Where(k => k.GetName().Name.Contains(CSharpTranslationScripting.ASSEMBLY_NAME)))
                    {
                        foreach (var c in assm.GetTypes())
                        {
                            if (c.Name == UniqueClassID)
                            {
                                TranslationLoaded tl = new TranslationLoaded();
                                tl.type = c;
                                tl.version = assm.GetName().Version;
                                foundAssemblies.Add(tl);

                                break;
                            }
                        }                        
                    }
                    // Sorting by assembly version, highest first, puts the newest copy at index 0.
                    foundAssemblies = foundAssemblies.OrderByDescending(k => k.version).ToList();
                    if (foundAssemblies.Count > 0)
                    {
                        foundType = foundAssemblies[0].type;
                    }

                    if (foundType == null)
                    {
                        // Splitting on both \n and \r with empty entries removed treats \n and
                        // \r\n line endings alike.
                        string[] s = this.NameSpaces.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);

                        // The class is named UniqueClassID, while UniqueID and Name become the
                        // generated UniqueTranslationID and TranslationName values. No version is
                        // passed, so the assembly gets CreateScript's default.
                        CSharpTranslationScripting.CompileResults cr = cs.CreateScript(UniqueClassID, this.UniqueID, this.Name, this.ManipulateMethod, types, s, this.HelperMethods);
                        _ModificationScriptClassName = cr.ClassName;

                        object obj = Activator.CreateInstance(cr.assemblyType);

                        // The instance is kept, and Enabled set, only if it implements
                        // ICustomTranslation, which the generated class declares.
                        if (obj is ICustomTranslation)
                        {
                            _ScriptedModificationObject = (ICustomTranslation)obj;
                            _ModificationScriptEnabled = true;
                        }
                    }
                    else
                    {
                        _ModificationScriptClassName = UniqueClassID;

                        object obj = Activator.CreateInstance(foundType);

                        if (obj is ICustomTranslation)
                        {
                            _ScriptedModificationObject = (ICustomTranslation)obj;
                            _ModificationScriptEnabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including compile errors reported by CreateScript, is rethrown with
                // only the inner message.
                throw new Exception("Error loading custom modification script.  Modification script will be disabled.\n" + ex.Message.ToString()); 
            }
        }

        /// <summary>
        /// Save the XML for a custom translation.
        /// </summary>
        /// <param name="path"></param>
        public void SaveFile(string path)
        {
            // The path gets a trailing backslash, and the file name is Name plus FileEnding, the
            // same name that LoadByName and LoadAll look for.
            if (!path.EndsWith("\\"))
            {
                path += "\\";
            }

            string fileName = path + this.Name + FileEnding;

            // An existing file of the same name is replaced.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            File.WriteAllText(fileName, GetXML());

            FileSecurity.AdjustReadWriteFile(fileName);
        }

        /// <summary>
        /// Loads all the custom translations in a directory.
        /// </summary>
        /// <param name="path"></param>
        public List<CustomTranslation> LoadAll(string path)
        {
            // Uses no state of this instance; every file ending in FileEnding is read into its own
            // new object.
            if (!path.EndsWith("\\"))
            {
                path += "\\";
            }

            List<CustomTranslation> translations = new List<CustomTranslation>();

            foreach (var file in Directory.GetFiles(path, "*" + FileEnding))
            {
                // A file that cannot be read or parsed is skipped without notice, so the list
                // holds only the translations that loaded.
                try
                {
                    CustomTranslation ct = new CustomTranslation();
                    ct.LoadFile(file);
                    translations.Add(ct);
                }
                catch (Exception)
                {
                    //no errors right now, just don't load the translation.
                }
            }

            return translations;
        }

        /// <summary>
        /// Calls into XML translation and does all the work.
        /// </summary>
        /// <param name="fileName"></param>
        public void LoadFile(string fileName)
        {
            string xml = System.IO.File.ReadAllText(fileName);

            LoadXML(xml);
        }

        /// <summary>
        /// Load by a custom translation NAME.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="path"></param>
        public void LoadByName(string name, string path)
        {
            if (!path.EndsWith("\\"))
            {
                path += "\\";
            }

            // Matches SaveFile's naming, so a name saved there can be reloaded here; a missing
            // file throws from ReadAllText.
            string xml = System.IO.File.ReadAllText(path + name + FileEnding);

            LoadXML(xml);
        }

        /// <summary>
        /// Gets the XML that would be saved to file, for this object.
        /// </summary>
        /// <returns></returns>
        public string GetXML()
        {
            string returnValue = "";
            Type t = typeof(CustomTranslation);

            XmlSerializer Serializer = new XmlSerializer(t);
            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.Serialize(ms, this);

                // The stream is rewound after writing; reading from its end would give an empty
                // string.
                ms.Position = 0;

                using (StreamReader sr = new StreamReader(ms))
                {
                    returnValue = sr.ReadToEnd();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Loads XML from a string.
        /// </summary>
        /// <param name="xml"></param>
        public void LoadXML(string xml)
        {
            Type t = typeof(CustomTranslation);
            XmlSerializer Serializer = new XmlSerializer(t);

            // DTD processing is prohibited and no resolver is set, so a document with a DTD is
            // rejected and no external entities are loaded.
            using (StringReader sr = new StringReader(xml))
            using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                CustomTranslation d = (CustomTranslation)Serializer.Deserialize(xr);

                // Only the five saved text properties are copied onto this instance. The
                // compiled-script state is left as it was and does not follow the new script until
                // LoadCompileModificationScript runs again.
                this.HelperMethods = d.HelperMethods;
                this.ManipulateMethod = d.ManipulateMethod;
                this.Name = d.Name;
                this.NameSpaces = d.NameSpaces;
                this.UniqueID = d.UniqueID;
            }
        }

        #region internal structs

        /// <summary>
        /// Pairs a found class with its assembly version so the candidates can be sorted.
        /// </summary>
        private struct TranslationLoaded
        {
            public Type type { get; set; }
            public Version version { get; set; }
        }

        #endregion
    }
}
