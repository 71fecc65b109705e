/*
 * Compiles a user-supplied method body into an in-memory assembly that holds one global-namespace
 * class implementing ICustomTranslation, then returns that assembly, its type and the class name.
 * CreateScript first prunes week-old output files from a shared folder under
 * CommonApplicationData, and falls back to the temp folder if that fails. It then sets compiler
 * options and references, and has BuildOutClass wrap the script, helper members and namespace list
 * into a complete source file. Output file and assembly names start with ASSEMBLY_NAME, the same
 * pattern the cleanup deletes and the prefix that callers search loaded assemblies for. Any
 * failure is rethrown as one exception carrying the message, the collected compiler errors and the
 * generated source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Creates a Custom translation via C# dynamic compiling per the help file.  The translations are returned with a result of 
    /// the assembly, type and class name.  You can then use that in an object referenced in your script to invoke the original
    /// XML or other methods that are declared prior to compiling the script.
    /// </summary>
  public class CSharpTranslationScripting
    {
        /// <summary>
        /// The translation assembly name space to compare results to.
        /// </summary>
      public const string ASSEMBLY_NAME = "PriraVikCustomTranslation_";
       /// <summary>
       /// A result of a compiled custom translation.
       /// </summary>
        public class CompileResults
        {
            /// <summary>
            /// The assembly result of the compliled script.
            /// </summary>
            public System.Reflection.Assembly assembly { get; internal set; }
            /// <summary>
            /// The type of the class returned from the compiled custom script serialization, you can invoke this in an object and evoke
            /// the compiled code to be returned with the result.
            /// </summary>
            public Type assemblyType { get; internal set; }
            /// <summary>
            /// The name of the class in the named complied result.
            /// </summary>
            public string ClassName { get; internal set; }
        }
        /// <summary>
        /// Compiles the script, returns the result as an object that will be reusable in serialized in memory.
        /// </summary>
        /// <param name="className">ClassName to represent the compiled code.</param>
        /// <param name="uniqueID">Unique ID to represent the custom translation.</param>
        /// <param name="translationName">The display name of the translation.</param>
        /// <param name="script">Script used in the serialized script object.</param>
        /// <param name="types">The libraries refeenced in the modelling of the custom code.</param>
        /// <param name="usings">Name Spaces used to compile the code.</param>
        /// <param name="supportingMethods">Any additional methods referenced in the script that are compatible for the code to run.</param>
        /// <param name="version">The version of the custom translation script.</param>
        /// <returns></returns>
        public CompileResults CreateScript(string className,string uniqueID, string translationName,  string script,   Type[] types, string[ ] usings, string supportingMethods="",string version="0.0.0.1")
        {
            CompileResults res = new CompileResults();
            // All generated DLLs are written to this one folder, so the cleanup below can find
            // stale ones by their prefix.
            string assemblyname = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+ @"\PriraVik Client\TempAssemblies\";
            try
            {
                if (!Directory.Exists(assemblyname))
                {
                    Directory.CreateDirectory(assemblyname);
                }
                // Deletes only files with the ASSEMBLY_NAME prefix whose creation time is more
                // than seven days old. A file that can't be deleted is skipped by the empty catch,
                // so one failure doesn't stop the rest of the loop.
                foreach (string s in Directory.GetFiles(assemblyname, "PriraVikCustomTranslation_*.*"))
                {
                    try
                    {
                        if (File.GetCreationTime(s) < DateTime.Now.AddDays(-7))
                        {
                            File.Delete(s);
                        }
                    }
                    catch (System.Exception)
                    {

                    }
                }
            }
            catch(Exception)
            {
                // If the folder can't be created or listed, output goes to the temp folder
                // instead. The file name below is appended straight to this path, which
                // GetTempPath returns with a trailing separator.
                assemblyname = System.IO.Path.GetTempPath();
            }
            var codeProvider = new Microsoft.CSharp.CSharpCodeProvider();
            var param = new CompilerParameters();
            param.GenerateExecutable = false;
            // Even with GenerateInMemory set, OutputAssembly still gives the compiler a file name.
            // The assembly takes its name from that file, which is how it carries the
            // ASSEMBLY_NAME prefix.
            param.GenerateInMemory = true;
            param.IncludeDebugInformation = false;
            // Warning level 3 with warnings not treated as errors means a script that always
            // returns only draws an unreachable-code warning for the trailing 'return s;' that
            // BuildOutClass appends.
            param.WarningLevel = 3;
            param.TreatWarningsAsErrors = false;
            param.CompilerOptions = "/optimize";
            // Example: className ' My Trans ' is trimmed and loses its spaces to become 'MyTrans',
            // giving PriraVikCustomTranslation_MyTrans_ followed by a 14-digit timestamp, '_', six
            // fractional-second digits and '.dll'. The fractional part keeps two compiles within
            // the same second apart.
            param.OutputAssembly = assemblyname + ASSEMBLY_NAME + className.Trim().Replace(" ", "") + "_" + DateTime.Now.ToString("yyyyddMMhhmmss") + "_" + DateTime.Now.ToString("ffffff") + ".dll";
            // Add an assembly reference
            Assembly mainAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The executing assembly is referenced so the generated class can implement
            // ICustomTranslation and use this library's namespaces listed below.
            param.ReferencedAssemblies.Add(mainAssembly.Location);
     
            List<string> compiledList = new List<string>();
            List<string> usings2 = new List<string>();
            // The caller's namespaces come first, then a fixed set. Duplicates are harmless
            // because BuildOutClass sorts the list and writes each entry once.
            usings2.AddRange(usings);
            usings2.Add("System.Collections.Generic");
            usings2.Add("System.Linq");
            usings2.Add("System.Text");
            usings2.Add("System.Reflection");
            usings2.Add("System.IO");
            usings2.Add("System.Data");
            usings2.Add("System.Windows");
            usings2.Add("System.Net");
            usings2.Add("PriraVik.DataHelper.ImportTemplate");
            usings2.Add("PriraVik.DataHelper");
            usings2.Add("PriraVik.DataHelper.Translation");
            // Each supplied type adds its assembly as a reference and its namespace as a using, so
            // the script can name those types directly.
            foreach (Type t in types)
            {
                compiledList.Add(t.Assembly.Location);
                param.ReferencedAssemblies.Add(t.Assembly.Location);
                usings2.Add(t.Namespace);
            }
            // This library's own references are passed on too, so script code can use whatever the
            // library itself can. Any reference whose name contains Microsoft.Practices.Prism is
            // left out.
            foreach (AssemblyName n in mainAssembly.GetReferencedAssemblies())
            {
                if (!n.Name.Contains("Microsoft.Practices.Prism"))
                {
                    // A reference this runtime cannot load (WPF under Mono) stays out of the script's references.
                    string name;
                    try { name = Assembly.Load(n).Location; } catch (FileNotFoundException) { continue; }
                    compiledList.Add(name);
                    param.ReferencedAssemblies.Add(name);
                }
            }

            // Declared outside the try so the catch can report whatever was collected before the
            // failure.
            string errors = "";
            string code = "";
            try
            {
                code = BuildOutClass(script, usings2.ToArray(), className, translationName, uniqueID, supportingMethods, version);
                var comp = codeProvider.CompileAssemblyFromSource(param, code);
                // Only non-warning entries are copied. With warnings alone, the header is written
                // but nothing follows it. The text is not thrown here; it only reaches the caller
                // if a later step throws.
                if (comp.Errors.Count > 0)
                {
                    errors = "Complie Error\n";
                    foreach (CompilerError e in comp.Errors)
                    {
                        if (!e.IsWarning)
                        {
                            errors += e.ToString();
                        }
                    }
                }
                errors += "File: " + comp.CompiledAssembly.Location + Environment.NewLine;
                var asm = comp.CompiledAssembly;
                // The class is emitted in the global namespace, so its bare name finds it. A name
                // that doesn't match gives null, and CreateInstance then throws into the catch.
                var typeToReturn = asm.GetType(className);
                // Building an instance here makes a missing type, or one without a usable
                // parameterless constructor, fail inside this try, so the message includes the
                // generated code.
                var instance = Activator.CreateInstance(typeToReturn);
                res.assembly = asm;
                res.assemblyType = typeToReturn;
                res.ClassName = className;
                return res;
            }
            catch (Exception e)
            {
               // The wrapper holds the original message, the compiler errors, the output path and
               // the full generated source. Compiler error positions refer to that source, not to
               // the script alone.
               Exception ex= new System.Exception("Error building translation: " + e.Message + "\n\n" + errors + "\n\n" + code);
               throw ex;
            }
        }
        /// <summary>
        /// Constructs the actual code to compile based on the name spaces, custom script and supporting methods.  
        /// </summary>
        /// <param name="script">Script used in the serialized script object.</param>
        /// <param name="usings">Name Spaces used to compile the code.</param>
        /// <param name="className">ClassName to represent the compiled code.</param>
        /// <param name="translationName">The display name of the translation.</param>
        /// <param name="uniqueID">Unique ID to represent the custom translation.</param>
        /// <param name="supportingMethods">Any additional methods referenced in the script that are compatible for the code to run.</param>
        /// <param name="versions">The version of the custom translation script.</param>
        /// <returns></returns>
        private string BuildOutClass(string script, string[] usings, string className, string translationName, string uniqueID, string supportingMethods, string versions)
        {
            // A null script is treated as an empty body, which leaves a Manipulate that returns
            // its input unchanged.
            if (script == null)
            {
                script = "";
            }
            // Internal spaces are rejected because the name is written verbatim after 'public
            // class'. Leading and trailing spaces are trimmed off instead.
            if (className == null || className.Trim() == "" || (className.Trim().Contains(' ')))
            {
                throw new Exception("Class name must be populated and not contain spaces.");
            }
            className = className.Trim();
            List<string> usingsAdded = new List<string>();
            string usingsCode = "";
            // Namespaces are sorted, null or blank entries are skipped, and each is written once.
            // Example: 'System.Linq' from the caller and from the fixed list yields one line.
            // 'System.Text;' becomes 'using System.Text;;', and the Replace reduces it to 'using
            // System.Text;'. The Contains check on the generated text also catches entries that
            // differ only by surrounding spaces.
            foreach (string u in usings.OrderBy(k => k))
            {
                if (u != null && u.Trim() != "" && (!usingsAdded.Contains(u)))
                {
                    string str = "using " + u.Trim() + ";";
                    str = str.Replace(";;", ";");
                    if (!usingsCode.Contains(str))
                    {
                        usingsCode += str + Environment.NewLine;
                    }
                    usingsAdded.Add(u);
                }
            }
            usingsCode += Environment.NewLine + Environment.NewLine;

            // A missing version falls back to the same default that CreateScript uses. The value
            // is placed unescaped inside the attribute string, so it must already be a valid
            // version literal.
            if (versions == null || versions.Trim() == "")
            {
                versions = "0.0.0.1";
            }
            usingsCode += "[assembly: System.Reflection.AssemblyVersion(\"" + versions + "\")]" + Environment.NewLine;
           // The class sits in no namespace, which is what lets CreateScript find it by its bare
           // name.
           usingsCode += "public class " + className + ": PriraVik.DataHelper.Translation.ICustomTranslation " + Environment.NewLine;
            usingsCode += "{" + Environment.NewLine + Environment.NewLine;
            // The script becomes the body of Manipulate, whose parameter is s. The trailing
            // 'return s;' lets a script that doesn't return on every path still compile, handing
            // back the input unchanged.
            usingsCode += "public string Manipulate(string s)" + Environment.NewLine;
            usingsCode += "{" + Environment.NewLine;
            usingsCode += script.Trim() + Environment.NewLine;
            usingsCode += "// in case of error" + Environment.NewLine;
            usingsCode += "return s;" + Environment.NewLine;
            usingsCode += "}" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
   

            usingsCode+="public string UniqueTranslationID" + Environment.NewLine;
            usingsCode += "{" + Environment.NewLine;
            // Backslashes are doubled before quotes are escaped; reversing the order would double
            // the backslash added for each quote. Example: ab"c\d becomes ab\"c\\d inside the
            // literal.
            usingsCode += " get{ return \"" + (uniqueID ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\";}";
            usingsCode += "}" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
            usingsCode += "public string TranslationName" + Environment.NewLine;
            usingsCode += "{" + Environment.NewLine;
            usingsCode += " get{ return \"" + (translationName ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\";}";
            usingsCode += "}" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
       


            // Helper members are inserted inside the class body, so Manipulate can call them as
            // members of the same class. They must be complete member declarations.
            if (supportingMethods != null && supportingMethods.Trim() != "")
            {
                usingsCode += supportingMethods + Environment.NewLine;
            }

            usingsCode += "}" + Environment.NewLine;
            return usingsCode;
        }
    }
}
