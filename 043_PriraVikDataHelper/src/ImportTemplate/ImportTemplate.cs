using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using PriraVik.DataHelper.ImportSource;

namespace PriraVik.DataHelper.ImportTemplate
{
    /// <summary>
    /// Saved and loaded as XML by XmlSerializer. Private fields and get-only properties never reach
    /// the XML.
    /// </summary>
    [Serializable]
    public class ImportTemplate
    {
        /// <summary>
        /// Runtime state of the compiled script. It is rebuilt by LoadCompileModificationScript and
        /// never persisted.
        /// </summary>
        [NonSerialized]
        private bool _ModificationScriptLoaded;
        [NonSerialized]
        private bool _ModificationScriptEnabled; //create for performance reasons
        [NonSerialized]
        private string _ModificationScriptClassName;
        [NonSerialized]
        private IModifyScript _ScriptedModificationObject;

        public string Script_ModifyMethod { get; set; }
        public string Script_HelperMethods { get; set; }
        public string[] Script_Usings { get; set; }
        public ScriptLanguage Script_Language { get; set; }


        public string Name { get; set; }
        public List<ImportMapping> ImportMappings { get; set; }
        public string ExportDataTypeString { get; set; }
        public string ExportDataTypeAssembly { get; set; }
        public string ExportDataTypeCodeBasePath { get; set; }

        public ImportType ImportSourceType { get; set; }


        public DelimitedFileSettings DelimitedFileSettings { get; set; }
        public FixedLengthFileSettings FixedLengthFileSettings { get; set; }
        public DatabaseSettings DatabaseSettings { get; set; }
        public ExcelFileSettings ExcelSettings { get; set; }

        public string ImportFileName { get; set; }

        public bool ModificationScriptLoaded { get { return _ModificationScriptLoaded; } } //performance use
        public bool ModificationScriptEnabled { get { return _ModificationScriptEnabled; } }
        public string ModificationScriptClassName { get { return _ModificationScriptClassName; } }
        public IModifyScript ScriptedModificationObject { get { return _ScriptedModificationObject; } }

        /// <summary>
        /// Load and Compiles Custom Vendor Code
        /// </summary>
        public void LoadCompileModificationScript(Type[] types)
        {
            // Loaded is set before compiling, so it stays true even if compilation fails. Enabled
            // is set only when the compiled type implements IModifyScript. An empty script leaves
            // scripting disabled without any error.
            try
            {
                _ModificationScriptLoaded = true;
                if (Script_ModifyMethod != null && Script_ModifyMethod.Trim() != "")
                {
                    CSharpScripting cs = new CSharpScripting();
                    // The assemblies of the given types become references of the compiled script.
                    CSharpScripting.CompileResults cr = cs.CreateScript(Script_ModifyMethod, types, Script_Usings, Script_HelperMethods);
                    _ModificationScriptClassName = cr.ClassName;
                    object o = Activator.CreateInstance(cr.assemblyType);
                    if (o is IModifyScript)
                    {
                        _ScriptedModificationObject = (IModifyScript)o;
                        _ModificationScriptEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error loading custom modification script.  Modification script will be disabled.\n" + ex.Message.ToString());
            }
        }

        //constructor
        public ImportTemplate()
        {
            Script_HelperMethods = "";
            Script_ModifyMethod = "";
            Script_Language = ScriptLanguage.CSharp;
            Script_Usings = new string[] {};
            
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

        } //end constructor

        /// <summary>
        /// The naming methods below always use this value, even on derived templates, because they
        /// name ImportTemplate.FileEnding explicitly.
        /// </summary>
        public const string FileEnding = "_ImportTemplate.XML";
        /// <summary>
        /// Returns a properly formated import template file name that will save, and the get back the orginal name on the load
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public string GetFormattedFileName(string Name, Type objectType)
        {
            // A type MyApp.Order with the name " Weekly " gives
            // "MyApp.Order_Weekly_ImportTemplate.XML".
            string sReturn = objectType.ToString() + "_" + Name.Trim() + ImportTemplate.FileEnding;
            return sReturn;
        } //end method

        /// <summary>
        /// Takes an import template name and return the orginal name, before saving
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public string GetNameFromFormattedFileName(string fileName, Type objectType)
        {
            // Removes every occurrence of the suffix and of "type_", so a name that itself
            // contains either string loses that text too.
            string sNewName = fileName.Replace(ImportTemplate.FileEnding, "");
            sNewName = sNewName.Replace(objectType.ToString() + "_", ""); //remove object type from string
            return sNewName.Trim();
        } //end prop

        /// <summary>
        /// Saves an import template to a passed filepath
        /// </summary>
        /// <param name="fileName"></param>
        public void SaveFile(string fileName)
        {
            // Any existing file is deleted before the new XML is written.
            if (File.Exists(fileName) == true)
            {
                File.Delete(fileName);
            } //end if

            File.WriteAllText(fileName, GetXML());

            //set the permissions to all read levels
            FileSecurity.AdjustReadWriteFile(fileName);
        } //end method

        /// <summary>
        /// Returns an import template from a passed file path
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public void LoadFile(string fileName)
        {
            string sVal = File.ReadAllText(fileName);
            LoadXML(sVal);
        } //end method

        /// <summary>
        /// Creates an XML out of the current import template
        /// </summary>
        /// <returns></returns>
        public string GetXML()
        {
            string strXml = "";
            XmlSerializer xs = new XmlSerializer(typeof(ImportTemplate), new Type[] { GetType() });
            using (MemoryStream ms = new MemoryStream())
            {
                xs.Serialize(ms, this);
                ms.Position = 0;
                using (StreamReader sr = new StreamReader(ms))
                {
                    strXml = sr.ReadToEnd();
                }
            }

            return strXml;
        }//end method

        /// <summary>
        /// Loads an import template based upon an XML data
        /// </summary>
        /// <param name="xml"></param>
        public void LoadXML(string xml)
        {
            // DTDs are prohibited and no resolver is set, so the XML cannot pull in external
            // entities or files.
            XmlSerializer xs = new XmlSerializer(typeof(ImportTemplate), new Type[] { GetType() });
            using (StringReader sr = new StringReader(xml))
            using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                // Values are copied onto this instance rather than replacing it, so existing
                // references to the template see the loaded settings.
                ImportTemplate itTemp = (ImportTemplate)xs.Deserialize(xr);
                ImportFileName = itTemp.ImportFileName;
                Name = itTemp.Name;
                ImportMappings = itTemp.ImportMappings ;
                ExportDataTypeString = itTemp.ExportDataTypeString;

                ImportSourceType = itTemp.ImportSourceType;
                DelimitedFileSettings = itTemp.DelimitedFileSettings;
                FixedLengthFileSettings = itTemp.FixedLengthFileSettings;
                DatabaseSettings = itTemp.DatabaseSettings ;
                ExcelSettings = itTemp.ExcelSettings;
                ExportDataTypeAssembly = itTemp.ExportDataTypeAssembly;
                ExportDataTypeCodeBasePath = itTemp.ExportDataTypeCodeBasePath;
                Script_ModifyMethod = itTemp.Script_ModifyMethod;
                Script_HelperMethods = itTemp.Script_HelperMethods;
                Script_Usings = itTemp.Script_Usings;
                Script_Language = itTemp.Script_Language;
            } //end using
        } //end method
    } //end class

    /// <summary>
    /// This is used for Batch Migration, a standard import format, instead of a file
    /// </summary>
    [Serializable]
    public class BatchTemplate : ImportTemplate
    {
        public BatchTemplate()
        {
            BatchTypeGUID = "";
        } //end constructor
        public string BatchTypeGUID { get; set; }

        /// <summary>
        /// Hides the base constant only when named as BatchTemplate.FileEnding;
        /// GetFormattedFileName still appends the base suffix.
        /// </summary>
        public new const string FileEnding = "_BatchTemplate.XML";
    }//end class


    public class TextTemplate : ImportTemplate
    {
        public TextTemplate()
        {
            // A new GUID is assigned at every construction.
            ManipulationGUID = Guid.NewGuid().ToString();
        } //end constructor
        public string ManipulationGUID { get; set; }
        public new const string FileEnding = "_TextManipulationTemplate.XML";
    }//end class


    public class IntegrationTemplate : ImportTemplate
    {
        public IntegrationTemplate()
        {
            IntegrationTypeGUID = "";
            IntegrationGUID = "";
        } //end constructor 
        public string IntegrationTypeGUID { get; set; }
        public string IntegrationGUID { get; set; }

        public new const string FileEnding = "_IntegrationTemplate.XML";
    }//end class
}//end namespace
