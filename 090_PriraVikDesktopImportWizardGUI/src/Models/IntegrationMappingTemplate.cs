/*
 * Holds a serializable mapping template: a name, a list of import mappings, the target data type's
 * name, assembly and code-base path, and the source of an optional modification script.
 * LoadCompileModificationScript compiles that script with CSharpScripting and creates an instance
 * of the compiled type. If that instance implements IModifyScript, it is exposed through
 * ScriptedModificationObject and ModificationScriptEnabled is set. The load state, class name and
 * compiled object are NonSerialized, so after deserialization they hold default values (false and
 * null) and the script must be loaded again.
 */
using System;
using System.Collections.Generic;

using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    [Serializable()]
    public class IntegrationMappingTemplate
    {
        /// <summary>
        /// The method body, helper code and usings are the inputs passed to
        /// CSharpScripting.CreateScript.
        /// </summary>
        public string Script_ModifyMethod { get; set; }
        public string Script_HelperMethods { get; set; }
        public string[] Script_Usings { get; set; }
        public ScriptLanguage Script_Language { get; set; }

        public string Name { get; set; }
        public List<ImportMapping> ImportMappings { get; set; }
        /// <summary>
        /// This is the only one of the three type-description strings that the constructor leaves
        /// null.
        /// </summary>
        public string MappingDataTypeString { get; set; }
        public string MappingDataTypeAssembly { get; set; }
        public string MappingDataTypeCodeBasePath { get; set; }

        [NonSerialized]
        private bool _ModificationScriptLoaded;
        public bool ModificationScriptLoaded
        {
            get
            {
                return _ModificationScriptLoaded;
            }
        }
            
        [NonSerialized]
        private bool _ModificationScriptEnabled;
        public bool ModificationScriptEnabled
        {
            get { return _ModificationScriptEnabled; }
        }
        
        [NonSerialized]
        private string _ModificationScriptClassName;
        public string ModificationScriptClassName
        {
            get { return _ModificationScriptClassName; }
        }
        
        [NonSerialized]
        private IModifyScript _ScriptedModificationObject;
        public IModifyScript ScriptedModificationObject
        {
            get
            {
                return _ScriptedModificationObject;
            }
            
        }

        // Compiled script
        public void LoadCompileModificationScript(Type[] types)
        {
            try
            {
                // Set before anything else, so it becomes true even when the script is blank or
                // compilation throws; it records that a load was attempted, not that it succeeded.
                _ModificationScriptLoaded = true;
                // A null or whitespace-only script skips compilation, leaving the enabled flag
                // false and the object null.
                if (Script_ModifyMethod != null && Script_ModifyMethod.Trim() != "")
                {
                    CSharpScripting script = new CSharpScripting();
                    CSharpScripting.CompileResults compileResult = script.CreateScript(this.Script_ModifyMethod, types, this.Script_Usings, this.Script_HelperMethods);
                    _ModificationScriptClassName = compileResult.ClassName;
                    // Activator.CreateInstance needs the compiled type to have a public
                    // parameterless constructor.
                    object implementingObject = Activator.CreateInstance(compileResult.assemblyType);
                    // If the instance does not implement IModifyScript it is discarded and the
                    // enabled flag stays false, although the class name has already been recorded.
                    if (implementingObject is IModifyScript)
                    {
                        _ScriptedModificationObject = (IModifyScript)implementingObject;
                        _ModificationScriptEnabled = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any compile or construction failure is rethrown as a new Exception that carries
                // only the inner exception's message text.
                throw new Exception("Error loading custom modification script.  Modification script will be disabled." + "\n" + e.Message.ToString());
            }

        }
            
            
        public IntegrationMappingTemplate()
        {
            this.Script_HelperMethods = "";
            this.Script_ModifyMethod = "";
            this.Script_Language = ScriptLanguage.CSharp;
            this.Script_Usings = new string[] { };
            _ModificationScriptLoaded = false;
            _ModificationScriptEnabled = false;
            _ModificationScriptClassName = "";
            _ScriptedModificationObject = null;

            this.Name = "";
            this.ImportMappings = new List<PriraVik.DataHelper.ImportTemplate.ImportMapping>();
            this.MappingDataTypeAssembly = "";
            this.MappingDataTypeCodeBasePath = "";
            
        }
    }


}
