/*
 * Turns a C# method body and optional helper members into source for a class implementing
 * ICustomTranslation, compiles it with the CodeDOM C# provider, and returns the loaded assembly
 * and class type. CreateScript prepares an output folder, gathers references and using names, and
 * then calls BuildOutClass to build the source text before compiling it. Every output file name
 * starts with ASSEMBLY_NAME, and the source carries an AssemblyVersion attribute.
 * CustomTranslation uses these two facts to find loaded translation assemblies by name and to rank
 * them by version.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// This class is used to provide scripting capabilities on the fly.  You can compile C# scripts to an application during
    /// runtime.
    /// </summary>
    public class CSharpTranslationScripting
    {
        /// <summary>
        /// Builds out the class that will be manipulated.
        /// </summary>
        /// <param name="script"></param>
        /// <param name="usings"></param>
        /// <returns></returns>
        private string BuildOutClass(string script, string[] usings, string className, string translationName,string uniqueID, string supportingMethods, string versions)
        {
            // Builds the whole source text in order: sorted using lines, the version attribute,
            // then a class whose Manipulate(string s) body is the trimmed script followed by
            // "return s;", then two string properties and any helper members. A null script
            // becomes an empty body, so Manipulate then just returns its input.
            if(script == null)
            {
                script = "";
            }
            
            // The class name is written straight into the source and is later looked up by that
            // exact text, so blank names or names with spaces are rejected. When called from
            // CreateScript, this exception is wrapped by that method's catch.
            if(className == null || className.Trim()=="" || className.Trim().Contains(" "))
            {
                throw new Exception("Class name must be populated and not contain spaces.");
            }          

            className = className.Trim();

            List<string> added = new List<string>();

            string generatedScript = ""; 
            
            // Usings are written in sorted order. A name is skipped when it is null, blank, the
            // same string as one already seen, or when its using line is already present; so
            // "System.IO" and " System.IO" give one line.
            foreach(var s in  usings.OrderBy(k=>k))
            {
                if (s != null && s.Trim() != "" && !added.Contains(s))
                {
                    string text = "using " + s.Trim() + ";";
                    // A name given with its own semicolon, such as "System.IO;", would otherwise
                    // produce "using System.IO;;".
                    text = text.Replace(";;", ";");
                    if (!generatedScript.Contains(text))
                    {
                        
                        generatedScript += text + Environment.NewLine;
                    }
                    added.Add(s);
                }
            }

            generatedScript += Environment.NewLine + Environment.NewLine;


            // A blank version falls back to 0.0.0.1. Any other value is written into the attribute
            // unchecked, so it has to be a valid version string for the compile to succeed.
            if (versions == null || versions.Trim() == "")
            {
                versions = "0.0.0.1";
            }
            // This attribute sets the compiled assembly's version, which CustomTranslation reads
            // back to pick the newest loaded copy of a translation.
            generatedScript += "[assembly: System.Reflection.AssemblyVersion(\""+ versions  +"\")]" + Environment.NewLine;

            // No namespace is written, so the class sits in the global namespace and
            // CreateScript's assembly.GetType(className) finds it by its bare name.
            generatedScript += "public class " + className + ": "  +  "PriraVik.DataHelper.Translation.ICustomTranslation "  + 
                Environment.NewLine;
            generatedScript += "{" + Environment.NewLine + Environment.NewLine;
            generatedScript += "public string Manipulate(string s)" + Environment.NewLine;
            generatedScript += "{" + Environment.NewLine;
            generatedScript += script.Trim() + Environment.NewLine;
            // The added "return s;" lets a script with no return still compile and hand back its
            // input unchanged. After a script that always returns, it is only unreachable code,
            // which gives a warning rather than an error.
            generatedScript += "// in case of error" + Environment.NewLine;
            generatedScript += "return s;"+Environment.NewLine;
            generatedScript += "}"+Environment.NewLine + Environment.NewLine + Environment.NewLine;

            generatedScript += "public string UniqueTranslationID" + Environment.NewLine;
            generatedScript += "{" + Environment.NewLine;
            // Backslashes are doubled before quotes are escaped, so the escape characters added
            // for quotes are not doubled again. An ID of a"b\c becomes the literal "a\"b\\c".
            generatedScript += " get{ return \""+ (uniqueID ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") +"\";}";
            generatedScript += "}" + Environment.NewLine + Environment.NewLine + Environment.NewLine;

            generatedScript += "public string TranslationName" + Environment.NewLine;
            generatedScript += "{" + Environment.NewLine;
            generatedScript += " get{ return \"" + (translationName ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\";}";
            generatedScript += "}" + Environment.NewLine + Environment.NewLine + Environment.NewLine;


            // Helper members are pasted inside the class body after the properties, so they must
            // be valid class members such as methods or fields.
            if (supportingMethods != null && supportingMethods.Trim() != "")
            {
                generatedScript += supportingMethods + Environment.NewLine;
            }


            generatedScript += "}" + Environment.NewLine;
         
            

            return generatedScript;
        }

        
        /// <summary>
        /// Prefix of every output file name, and therefore of every generated assembly name;
        /// CustomTranslation filters the loaded assemblies by this text.
        /// </summary>
        public const string ASSEMBLY_NAME = "PriraVikCustomTranslation_";

        /// <summary>
        /// Compiles a scripting block, returns a Assembly, and Type of the Class for use outside of the assembly.
        /// </summary>
        /// <param name="script">Minus any using statements</param>
        /// <param name="types">Types that will be used in the class, this makes sure that any external assemblies are also loaded.</param>
        /// <param name="usings">Any using statements for the script, don't include the "using" words, just the name(s).</param>
        /// <returns></returns>
        public CompileResults CreateScript(string className, string uniqueID, string translationName, string script, Type[] types, string[] usings, string supportingMethods = "", string version = "0.0.0.1")
        {
            // Both usings and types are iterated without null checks, so neither may be null.
            // Returns only after compiling, loading and instantiating the class; every failure
            // comes back as one wrapped exception.
            CompileResults returnValue = new CompileResults();

            //create a folder on the local drive so the application can access the files and remove the files when expired.
            string tempFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)   + "\\PriraVik Client\\TempAssemblies\\";
            try
            {
                // Output goes under the common application data folder. Prefixed files created
                // more than seven days ago are deleted on each call, and each failed delete is
                // ignored so one undeletable file does not stop the rest.
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }

                foreach(var f in Directory.GetFiles(tempFolder, ASSEMBLY_NAME + "*.*"))
                {
                    try
                    {
                        if (File.GetCreationTime(f) < DateTime.Now.AddDays(-7))
                        {
                            File.Delete(f);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch(Exception)
            {
                // If the folder cannot be created or listed, output goes to the user's temp path
                // instead, where no cleanup is done.
                tempFolder = Path.GetTempPath();
            }

            CodeDomProvider provider = new Microsoft.CSharp.CSharpCodeProvider();

            CompilerParameters compilerparams = new CompilerParameters();
            // Builds a class library that is loaded into the current process; warnings are
            // reported but never fail the build.
            compilerparams.GenerateExecutable = false;
            compilerparams.GenerateInMemory = true;
            compilerparams.IncludeDebugInformation = false;
            compilerparams.WarningLevel = 3;
            compilerparams.TreatWarningsAsErrors = false;
            compilerparams.CompilerOptions = "/optimize";

            //names are different each time
            compilerparams.OutputAssembly = tempFolder + ASSEMBLY_NAME + className.Trim().Replace(" ", "") + "_" + 
                DateTime.Now.ToString("yyyyddMMhhmmss") + "_" + DateTime.Now.ToString("ffffff") + ".dll";

            // The output name above combines the prefix, the class name without spaces and the
            // current time down to millionths of a second, so repeated compiles of one class get
            // distinct files and assembly names. This assembly's own location is referenced so the
            // generated code can use its types.
            var exectutingAssembly = Assembly.GetExecutingAssembly();
            compilerparams.ReferencedAssemblies.Add(exectutingAssembly.Location);

            //find assemblies to incude in the compile
            List<string> fileLocations = new List<string>();
            // The caller's usings come first, followed by a fixed set of framework and
            // PriraVik.DataHelper namespaces. BuildOutClass sorts and deduplicates them, so
            // overlaps cause no trouble.
            List<string> allUsings = new List<string>();
            allUsings.AddRange(usings);
            allUsings.Add("System.Collections.Generic");
            allUsings.Add("System.Linq");
            allUsings.Add("System.Text");
            allUsings.Add("System.Reflection");
            allUsings.Add("System.IO");
            allUsings.Add("System.Data");
            allUsings.Add("System.Windows");
            allUsings.Add("System.Net");
            allUsings.Add("PriraVik.DataHelper.ImportTemplate");
            allUsings.Add("PriraVik.DataHelper");
            allUsings.Add("PriraVik.DataHelper.Translation");
            // Each listed type adds its assembly as a reference and its namespace as a using. A
            // type in no namespace adds a null entry, which BuildOutClass skips.
            foreach(var type in types)
            {
                fileLocations.Add(type.Assembly.Location);
                compilerparams.ReferencedAssemblies.Add(type.Assembly.Location);
                allUsings.Add(type.Namespace);
            }

            //add needed references.
            foreach (var name in exectutingAssembly.GetReferencedAssemblies())
            {
                // Every assembly this one references is loaded and referenced too, except those
                // whose name contains Microsoft.Practices.Prism.
                if (!name.Name.Contains("Microsoft.Practices.Prism"))
                {
                    string loadLocation =  Assembly.Load(name).Location;
                    fileLocations.Add(loadLocation);
                    compilerparams.ReferencedAssemblies.Add(loadLocation);
                }
            }

            //lets try to build an assembly.
            string messages = "";
            string scriptM = "";
            try
            {
                scriptM = BuildOutClass(script, allUsings.ToArray(), className, translationName, uniqueID, supportingMethods, version);


                CompilerResults results =  provider.CompileAssemblyFromSource(compilerparams, scriptM);

                // Only errors, not warnings, are added to the message text.
                if (results.Errors.Count > 0)
                {
                    messages = "Complie Error\n";
                    foreach (CompilerError err in results.Errors)
                    {
                        if (!err.IsWarning)
                        {
                            messages += err.ToString();
                        }
                    }
                }

                messages = messages + "File: " + results.CompiledAssembly.Location + Environment.NewLine;

                //the assembly Type
                Assembly assembly = results.CompiledAssembly;
                // The lookup uses the bare class name because the generated class has no
                // namespace. The instance created next is not kept, but a constructor that throws
                // still ends in the catch below.
                Type type = assembly.GetType(className);

                //get the instance of the created assembly.
                object obj = System.Activator.CreateInstance(type);

                returnValue.assembly = assembly;
                returnValue.assemblyType = type;
                returnValue.ClassName = className;

                return returnValue;

            }
            catch(Exception ex)
            {
                // Any failure in building, compiling, loading or instantiating is rethrown with
                // the errors gathered so far and the full generated source, so the faulty script
                // line can be found.
                throw new Exception("Error building translation: " + ex.Message + "\n\n" + messages + "\n\n" + scriptM);
            }
        }

        /// <summary>
        /// The compiled results, holding the type and the class name.
        /// </summary>
        public class CompileResults
        {
            /// <summary>
            /// Setters are internal, so only code in this assembly fills a result.
            /// </summary>
            public Assembly assembly { get; internal set; }
            public Type assemblyType { get; internal set; }

            public string ClassName { get; internal set; }
        }
    }
}
