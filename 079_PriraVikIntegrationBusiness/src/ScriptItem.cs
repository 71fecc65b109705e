/*
 * Stores a user-written modification script (method body, helper methods, usings, language) and
 * compiles it on demand into an IModifyScript instance. The runtime state is excluded from
 * serialization: the loaded and enabled flags, the generated class name and the script object. A
 * deserialized item therefore has no script object until LoadCompileModificationScript runs again.
 */
#region Using directives

using System;
using System.CodeDom.Compiler;
using System.Security;
using System.Security.Permissions;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Client.Infrastructure;

#endregion

using CSharpScripting = PriraVik.DataHelper.ImportTemplate.CSharpScripting;
namespace PriraVik.Integration.Business
{
    [Serializable]
    public class ScriptItem
    {
        public string ModifyMethod { get; set; }
        public string HelperMethods { get; set; }
        public string[] Usings { get; set; }
        public ScriptLanguage Language { get; set; }

        [NonSerialized]
        private bool _ModificationScriptLoaded;
        [NonSerialized]
        private bool _ModificationScriptEnabled;
        [NonSerialized]
        private string _ModificationScriptClassName;
        [NonSerialized]
        private IModifyScript _ScriptedModificationObject;

        public bool ModificationScriptLoaded
        {
            get { return _ModificationScriptLoaded; }
        }


        public bool ModificationScriptEnabled
        { 
            get { return _ModificationScriptEnabled; }
        }


        public string ModificationScriptClassName
        {
            get { return _ModificationScriptClassName; }
        }


        public IModifyScript ScriptedModificationObject
        {
            get { return _ScriptedModificationObject; }
        }


        /// <summary>
        /// Sets the loaded flag first, so it reads true even when the script is blank or
        /// compilation fails. A null or blank ModifyMethod leaves the script disabled without
        /// error. The given types go to the compiler together with Usings and HelperMethods.
        /// </summary>
        public void LoadCompileModificationScript(Type[] types)
        {
            try
            {
                _ModificationScriptLoaded = true;
                if (ModifyMethod != null && ModifyMethod.Trim() != "")
                {
                    CSharpScripting cs = new PriraVik.DataHelper.ImportTemplate.CSharpScripting();
                    CSharpScripting.CompileResults cr = cs.CreateScript(ModifyMethod, types, Usings, HelperMethods);
                    _ModificationScriptClassName = cr.ClassName;
                    // The generated type is created through its parameterless constructor. If it
                    // does not implement IModifyScript, the instance is dropped and the script
                    // stays disabled without an error.
                    object oo = Activator.CreateInstance(cr.assemblyType);
                    if (oo is IModifyScript)
                    {
                        _ScriptedModificationObject = (IModifyScript)oo;
                        _ModificationScriptEnabled = true;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure surfaces as a plain Exception whose message has the original message
                // appended after a newline.
                throw new Exception("Error loading custom modification script.  Modification script will be disabled." + "\n" + exc.Message.ToString());
            }
        }

        public ScriptItem()
        {
            HelperMethods = "";
            ModifyMethod = "";
            Language = ScriptLanguage.CSharp;
            Usings = new string[0];
            _ModificationScriptLoaded = false;
            _ModificationScriptEnabled = false;
            _ModificationScriptClassName = "";
            _ScriptedModificationObject = null;
        }
    }
}
