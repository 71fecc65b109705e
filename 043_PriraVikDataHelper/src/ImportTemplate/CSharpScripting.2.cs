using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;

namespace PriraVik.DataHelper.ImportTemplate
{
    /// <summary>
    /// Class for loading C# scripts.  The script body is wrapped in a generated class that implements IModifyScript
    /// and is compiled at run time.
    /// </summary>
    public class CSharpScripting
    {

        public const string ASSEMBLY_NAME = "PriraVikCustomTranslation_";

        /// <summary>
        /// This can be an expensive method to run as it iterates through all the .DLLs that 
        /// are currently loaded into the application and checks to see if the namespace is already there.
        /// Needed only to validate if a "using XYZ" string the user has entered is already there.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ValidNameSpace(string name)
        {
            if (name == null)
                return false;

            name = name.Trim();
            // Removes a leading "using " keyword and a trailing semicolon, so "using System.Data;"
            // and "System.Data" are checked the same way.
            if (name.StartsWith("using "))
                name = name.Substring(5).Trim();

            if (name.EndsWith(";"))
                name = name.Substring(0, name.Length - 1);

            try
            {
                // Scans every loadable type of every loaded assembly; types that fail to load are
                // skipped, and any other exception makes the method return false.
                if (AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly => LoadableTypes(assembly), (assembly, type) => new { assembly, type })
                .Where(a => a.type.Namespace == name)
                .Select(a => a.type).Any())
                    return true;

            }
            catch (Exception Ex)
            {
                string e = Ex.Message;
            }

            return false;
        }

        private static IEnumerable<Type> LoadableTypes(System.Reflection.Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// Provides results information after a complie event is done.
        /// </summary>
        public class CompileResults
        {
            /// <summary>
            /// The complied assembly bit.
            /// </summary>
            public System.Reflection.Assembly assembly { get; internal set; }

            /// <summary>
            /// The complied class type in the assembly
            /// </summary>
            public Type assemblyType { get; internal set; }

            /// <summary>
            /// The full name of the class in the assembly
            /// </summary>
            public string ClassName { get; internal set; }
        }

        /// <summary>
        /// New script compile method.   Handles loading in supporting assemblies and usings.  Constructs an entire class from the script and supporting arguments.
        /// Can throw exceptions if errors are found during complication.
        /// </summary>
        /// <param name="script">The entire body of an assigment method.  Must be named ModifyObject and take in 2 paraters (object ref, System.Data.DataTable rootImportData)</param>
        /// <param name="types">The load the enviroment and class should reference in the scirpt, list of types used to load assembiles and DLLs that coudl be referneced in a class</param>
        /// <param name="usings">A list of usings that should be referenced in the class.</param>
        /// <param name="supportingMethods">Backing methods to support the main script method.</param>
        /// <returns></returns>
        public CompileResults CreateScript(string script, Type[] types, string[] usings, string supportingMethods = "")
        {
            CompileResults ret = new CompileResults();

            // Generated class name is this prefix plus a GUID with dashes removed, so every
            // compile gets a distinct type name that is a valid C# identifier.
            string BaseClassName = "IntegrationTemplateClass";
            string ClassName = BaseClassName + (Guid.NewGuid()).ToString().Replace("-", "");
            string TempAssemblyPath = Paths.TempAssembliesPath;

            try
            {
                //This can cause a security exception 
                if (!Directory.Exists(TempAssemblyPath))
                    Directory.CreateDirectory(TempAssemblyPath);

                //Cleanup old files
                foreach (string f in Directory.GetFiles(TempAssemblyPath, ASSEMBLY_NAME + "*.*"))
                {
                    try
                    {
                        // Only files older than seven days are removed, so assemblies from recent
                        // compiles that may still be loaded are left alone; per-file failures are
                        // ignored so one locked file does not stop the sweep.
                        if (File.GetCreationTime(f) < DateTime.Now.AddDays(-7))
                            File.Delete(f);
                    }
                    catch (Exception E) { }
                }
            }
            catch (Exception E)
            {
                //if there is problem with the designated temp folder, use the system temp folder
                TempAssemblyPath = Path.GetTempPath();
            }


            //We could modify this method and support other languages.. but why...
            CSharpCodeProvider provider = new CSharpCodeProvider();

            var parameters = new CompilerParameters();
            parameters.GenerateExecutable = false;
            // The assembly is loaded in memory, but OutputAssembly still names a file, which is
            // why the temp folder and its cleanup are needed.
            parameters.GenerateInMemory = true;
            parameters.IncludeDebugInformation = false;
            parameters.WarningLevel = 3;
            parameters.TreatWarningsAsErrors = false;
            parameters.CompilerOptions = "/optimize";
            // The file name joins the class name with a timestamp down to microseconds, e.g.
            // PriraVikCustomTranslation_IntegrationTemplateClass<guid>_<yyyyddMMhhmmss>_<ffffff>.dll;
            // the "PriraVikCustomTranslation_" prefix is what the cleanup pattern matches.
            parameters.OutputAssembly = TempAssemblyPath + ASSEMBLY_NAME + (ClassName.Trim().Replace(" ", "")) + "_" + (DateTime.Now.ToString("yyyyddMMhhmmss")) + "_" + (DateTime.Now.ToString("ffffff")) + ".dll";


            //add in the Datahelper.  is likey needed for the assiogment command and main method reference for iteration
            System.Reflection.Assembly dataHelper = System.Reflection.Assembly.GetExecutingAssembly();
            parameters.ReferencedAssemblies.Add(dataHelper.Location);


            // References every loaded assembly that has a .dll location; dynamic assemblies throw
            // on Location and are skipped by the catch.
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    if (a.Location.ToUpper().EndsWith(".DLL"))
                        parameters.ReferencedAssemblies.Add(a.Location);
                }
                catch (Exception E)
                {
                    // no worries here;
                }
            }

            List<string> scriptAssemblyLoad = new List<string>();
            List<string> scriptUsingLoad = new List<string>();


            foreach (string asUsing in usings)
            {
                if (asUsing != null && asUsing.Trim() != "")
                {
                    scriptUsingLoad.Add(asUsing.Trim());
                }
            }

            // Default namespaces are added after the user's list; BuildOutClass drops duplicates
            // and any namespace not found in a loaded assembly.
            scriptUsingLoad.Add("System.Collections.Generic");
            scriptUsingLoad.Add("System.Linq");
            scriptUsingLoad.Add("System.Text");
            scriptUsingLoad.Add("System.Reflection");
            scriptUsingLoad.Add("System.IO");
            scriptUsingLoad.Add("System.Data");
            scriptUsingLoad.Add("System.Windows");
            scriptUsingLoad.Add("System.Net");
            scriptUsingLoad.Add("PriraVik.DataHelper.ImportTemplate");
            scriptUsingLoad.Add("PriraVik.DataHelper");
            scriptUsingLoad.Add("PriraVik.DataHelper.Translation");

            foreach (Type t in types)
            {
                scriptAssemblyLoad.Add(t.Assembly.Location);
                parameters.ReferencedAssemblies.Add(t.Assembly.Location);
                // The assembly's simple name is offered as a namespace; it is kept only if
                // ValidNameSpace finds a loaded type in a namespace with that exact name.
                scriptUsingLoad.Add(t.Assembly.GetName().Name);
            }

            foreach (var r in dataHelper.GetReferencedAssemblies())
            {
                // Every assembly referenced by this one is loaded and referenced, except Prism
                // ones; Assembly.Load throws if a reference cannot be resolved, and that exception
                // is not caught here.
                if (!r.Name.Contains("Microsoft.Practices.Prism"))
                {
                    string tempAssemblyLoc = System.Reflection.Assembly.Load(r).Location;
                    scriptAssemblyLoad.Add(tempAssemblyLoc);
                    parameters.ReferencedAssemblies.Add(tempAssemblyLoc);
                }
            }



            string Src = BuildOutClass(script, scriptUsingLoad.ToArray(), ClassName, supportingMethods);

            string cErrors = "";

            try
            {

                CompilerResults results = provider.CompileAssemblyFromSource(parameters, Src);

                // Warnings are counted but only non-warning errors are added to the message text.
                if (results.Errors.Count > 0)
                {
                    cErrors = "Complie Error\n";

                    foreach (var item in results.Errors)
                    {
                        if (!((CompilerError)item).IsWarning)
                            cErrors += (((CompilerError)item).ToString());
                    }


                }

                // When compilation failed, reading CompiledAssembly throws, and the catch below
                // then reports the collected compiler errors together with the script.
                cErrors += ("File: " + results.CompiledAssembly.Location) + Environment.NewLine;


                System.Reflection.Assembly CompiledScriptLocation = results.CompiledAssembly;
                Type loadedType = CompiledScriptLocation.GetType(ClassName);
                // Creates a throwaway instance to check the generated type can be constructed
                // before the results are returned.
                object oCustomFunctions = Activator.CreateInstance(loadedType);


                ret.assembly = CompiledScriptLocation;
                ret.assemblyType = loadedType;
                ret.ClassName = ClassName;

            }
            catch (Exception E)
            {
                throw new Exception("Error building script: " + E.Message + "\n\n" + cErrors + "\n\n" + script, E);
            }
            return ret;

        }


        /// <summary>
        /// Combings the script body and logic for the script
        /// </summary>
        /// <param name="script"></param>
        /// <param name="usings"></param>
        /// <param name="className"></param>
        /// <param name="supportingMethods"></param>
        /// <returns></returns>
        private string BuildOutClass(string script, string[] usings, string className, string supportingMethods)
        {
            if (script == null || script.Trim() == "")
                throw new Exception("Script can not be empty.");

            if (className == null || className.Trim() == "" || className.Trim().Contains(" "))
                throw new Exception("Class name can not be empty or contain spaces.  Only letters.");

            List<string> usingAlreadyAdded = new List<string>();
            string thisUsing = "";

            // A namespace is emitted only once, and only if it is non-blank and resolves against
            // loaded assemblies, so a misspelled using is silently dropped rather than failing the
            // compile.
            foreach (string su in usings)
            {
                if (su != null && su.Trim() != ""
                    && !(usingAlreadyAdded.Contains(su))
                    && ValidNameSpace(su))
                {
                    string usingFormatted = ("using " + su.Trim() + ";");
                    // Collapses the doubled semicolon produced when the entry already ended with
                    // ";".
                    usingFormatted = usingFormatted.Replace(";;", ";");
                    if (!thisUsing.Contains(usingFormatted))
                        thisUsing = thisUsing + usingFormatted + Environment.NewLine;

                    usingAlreadyAdded.Add(su);
                }
            }


            thisUsing = thisUsing + Environment.NewLine + Environment.NewLine;
            // The generated class must implement IModifyScript, since callers keep the instance
            // only if that cast succeeds.
            thisUsing = thisUsing + "public class " + className + ": PriraVik.DataHelper.ImportTemplate.IModifyScript " + Environment.NewLine;
            thisUsing = thisUsing + "{" + Environment.NewLine + Environment.NewLine;

            //main method
            thisUsing = thisUsing + "public void ModifyObject(ref object o, System.Data.DataTable table)" + Environment.NewLine;
            thisUsing = thisUsing + "{" + Environment.NewLine;
            thisUsing = thisUsing + script.Trim() + Environment.NewLine;
            thisUsing = thisUsing + "} // end method" + Environment.NewLine + Environment.NewLine + Environment.NewLine;

            //supporting methods
            thisUsing = thisUsing + supportingMethods + Environment.NewLine;

            thisUsing = thisUsing + "} // end class" + Environment.NewLine;

            return thisUsing;
        }





    }



}
