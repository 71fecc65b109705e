using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.DataHelper.ImportSource;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using PriraVik.DataHelper;
using System.IO;

namespace PriraVik.DataHelper.ImportTemplate
{
    /// <summary>
    /// Class for tracking the settings for an import or conversion.  Also used in the modification scripts.
    /// </summary>
    [Serializable]
    public class ImportTemplate
    {
        /// <summary>
        /// This is the method being called.  Everything inside from "{" to end "}".
        /// The top part will have definition and supporting class like if you load a PLC from scripts.
        /// </summary>
        public string Script_ModifyMethod { get; set; }

        /// <summary>
        /// Supporting methods added to the script class beside the main method.
        /// </summary>
        public string Script_HelperMethods { get; set; }

        /// <summary>
        /// Storesa list of usings that tell the method which bits of the datahelper assembly are needed for creation
        /// </summary>
        public string[] Script_Usings { get; set; }

        /// <summary>
        /// Stores the script language being used.  Currently just C#
        /// </summary>
        public ScriptLanguage Script_Language { get; set; }


        /// <summary>
        /// Human readable name for the template.
        /// </summary>
        public string Name { get; set; }


        /// <summary>
        /// Set of rows with a DataTable and the settings, dataTable name setup
        /// </summary>
        public List<ImportMapping> ImportMappings { get; set; }


        /// <summary>
        /// datatype "name"  being operated on.   This should be the "AssemblyQualifiedName" of the thing you want to import into.
        /// </summary>
        public string ExportDataTypeString { get; set; }


        /// <summary>
        /// Optional.. lets the user define an assembly that the assembly can load
        /// </summary>
        public string ExportDataTypeAssembly { get; set; }

        /// <summary>
        /// Optional.. location to find codebase for assemblies
        /// </summary>
        public string ExportDataTypeCodeBasePath { get; set; }


        /// <summary>
        /// Type of import
        /// </summary>
        public ImportType ImportSourceType { get; set; }


        /// <summary>
        /// Delimited File settings
        /// </summary>
        public DelimitedFileSettings DelimitedFileSettings { get; set; }

        /// <summary>
        /// Fixed length file settings
        /// </summary>
        public FixedLengthFileSettings FixedLengthFileSettings { get; set; }

        /// <summary>
        /// Database settings
        /// </summary>
        public DatabaseSettings DatabaseSettings { get; set; }

        /// <summary>
        /// Excel Spreadsheet Settings
        /// </summary>
        public ExcelFileSettings ExcelSettings { get; set; }


        /// <summary>
        /// Filename of the import.  Database in this case
        /// </summary>
        public string ImportFileName { get; set; }


        /// <summary>
        /// Whether or not the script was loaded into the converter
        /// </summary>
        [NonSerialized]
        private bool _ModificationScriptLoaded = false;
        public bool ModificationScriptLoaded
        {
            get { return _ModificationScriptLoaded; }
        }

        /// <summary>
        /// Whether or not to enable the running of the modification script
        /// </summary>
        [NonSerialized]
        private bool _ModificationScriptEnabled = false;
        public bool ModificationScriptEnabled
        {
            get { return _ModificationScriptEnabled; }
        }

        /// <summary>
        /// Name of the class being loaded for scripting
        /// </summary>
        [NonSerialized]
        private string _ModificationScriptClassName = "";
        public string ModificationScriptClassName
        {
            get { return _ModificationScriptClassName; }
        }

        /// <summary>
        /// Script method that was loaded
        /// </summary>        
        [NonSerialized]
        private IModifyScript _ScriptedModificationObject = null;
        public IModifyScript ScriptedModificationObject
        {
            get { return _ScriptedModificationObject; }
        }

        /// <summary>
        /// Method to load in the script and get it compiled
        /// </summary>
        public void LoadCompileModificationScript(Type[] types)
        {
            try
            {
                // Marked as loaded before compiling, so it stays true even when the script is
                // empty or compiling fails.
                _ModificationScriptLoaded = true;
                if (Script_ModifyMethod != null && Script_ModifyMethod.Trim() != "")
                {
                    //load and verify script
                    CSharpScripting oScript = new CSharpScripting();
                    CSharpScripting.CompileResults ret = oScript.CreateScript(Script_ModifyMethod, types, Script_Usings, Script_HelperMethods);
                    _ModificationScriptClassName = ret.ClassName;
                    object newScriptedProcess = Activator.CreateInstance(ret.assemblyType);

                    // Enabled only when the compiled instance implements IModifyScript; otherwise
                    // the template stays loaded but disabled.
                    if (newScriptedProcess is IModifyScript)
                    {
                        _ScriptedModificationObject = (IModifyScript)newScriptedProcess;
                        _ModificationScriptEnabled = true;
                    }
                }
            }
            catch (Exception E)
            {
                // The inner exception is not attached; only its message is passed on.
                throw new Exception("Error loading custom modification script.  Modification script will be disabled.\n" + E.Message.ToString());
            }
        }


        public ImportTemplate()
        {
            Script_HelperMethods = "";
            Script_ModifyMethod = "";
            Script_Language = ScriptLanguage.CSharp;
            // An empty array, not null, because CreateScript iterates the usings without a null
            // check.
            Script_Usings = new string[0];

            _ModificationScriptLoaded = false;
            _ModificationScriptEnabled = false;
            _ModificationScriptClassName = "";
            _ScriptedModificationObject = null;

            Name = "";


            ImportMappings = new List<ImportMapping>();


            ImportSourceType = ImportType.UNKNOWN;

            DelimitedFileSettings = new DelimitedFileSettings();
            FixedLengthFileSettings = new FixedLengthFileSettings();
            DatabaseSettings = new DatabaseSettings();
            ExcelSettings = new ExcelFileSettings();

            ImportFileName = "";

            ExportDataTypeAssembly = "";
            ExportDataTypeCodeBasePath = "";

        }


        public const string FileEnding = "_ImportTemplate.XML";

        
        public string GetFormattedFileName(string Name, System.Type objectType)
        {
            // Example: Name " Orders " with type Foo.Bar gives
            // "Foo.Bar_Orders_ImportTemplate.XML"; GetNameFromFormattedFileName reverses this.
            return (objectType.ToString() + "_" + Name.Trim() + FileEnding);
        }

        public string GetNameFromFormattedFileName(string fileName, System.Type objectType)
        {
            // Uses plain string replacement, so the type name or ending appearing inside the
            // user's name would also be removed.
            return ((fileName.Replace(ImportTemplate.FileEnding, "")).Replace(objectType.ToString() + "_", "").Trim());
        }

        public void SaveFile(string fileName)
        {
            // Deleting first means any existing file is fully replaced; file permissions are then
            // adjusted on the new file.
            if (File.Exists(fileName))
                File.Delete(fileName);

            File.WriteAllText(fileName, GetXML());
            FileSecurity.AdjustReadWriteFile(fileName);
        }

        public void LoadFile(string fileName)
        {
            string sXML = File.ReadAllText(fileName);

            LoadXML(sXML);
        }

        public string GetXML()
        {
            string ret = "";
            // Serializes as the base ImportTemplate type; a batch, text or integration template is
            // written with its own type and members.
            XmlSerializer ser = new XmlSerializer(typeof(ImportTemplate), new Type[] { GetType() });
            using (MemoryStream memStr = new MemoryStream())
            {
                ser.Serialize(memStr, this);
                // Rewinds the stream so the reader starts at the beginning of the serialized text.
                memStr.Position = 0;

                using (StreamReader sreader = new StreamReader(memStr))
                {
                    ret = sreader.ReadToEnd();
                }
            }
            return ret;
        }

        public void LoadXML(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ImportTemplate), new Type[] { GetType() });
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are prohibited and no resolver is set, so a loaded file cannot pull in external
            // entities.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            using (StringReader reader = new StringReader(xml))
            using (XmlReader xmlReader = XmlReader.Create(reader, readerSettings))
            {
                ImportTemplate settings =
                (ImportTemplate)serializer.Deserialize(xmlReader);

                // Only the members listed here are copied from the file.
                this.ImportFileName = settings.ImportFileName;
                this.Name = settings.Name;

                this.ImportMappings = settings.ImportMappings;

                this.ExportDataTypeString = settings.ExportDataTypeString;

                this.ImportSourceType = settings.ImportSourceType;

                this.DelimitedFileSettings = settings.DelimitedFileSettings;
                this.FixedLengthFileSettings = settings.FixedLengthFileSettings;
                this.DatabaseSettings = settings.DatabaseSettings;
                this.ExcelSettings = settings.ExcelSettings;

                this.ExportDataTypeAssembly = settings.ExportDataTypeAssembly;
                this.ExportDataTypeCodeBasePath = settings.ExportDataTypeCodeBasePath;

                this.Script_ModifyMethod = settings.Script_ModifyMethod;
                this.Script_HelperMethods = settings.Script_HelperMethods;
                this.Script_Usings = settings.Script_Usings;
                this.Script_Language = settings.Script_Language;
            }
        }


    }
}
