/*
 * Compiles user C# text into an in-memory assembly and returns the generated type. CreateScript
 * picks a unique class name, deletes week-old output files, gathers references from loaded
 * assemblies and from this assembly's own references, and collects namespaces. BuildOutClass then
 * keeps only the namespaces that ValidNameSpace finds types for, and wraps the script as the body
 * of ModifyObject in a class implementing IModifyScript. Compile failures come back as one
 * exception holding the error text and the script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp;
using System.Reflection;
using System.CodeDom.Compiler;
using System.IO;

namespace PriraVik.DataHelper.ImportTemplate
{
    public class CSharpScripting
    {
        /// <summary>
        /// Prefix for output DLL names; the cleanup in CreateScript deletes only files that start
        /// with it.
        /// </summary>
        public const string ASSEMBLY_NAME = "PriraVikCustomTranslation_";
        /// <summary>
        /// Returned by CreateScript; its setters are internal, so only this assembly fills it.
        /// </summary>
        public class CompileResults
        {
            public Assembly assembly { get; internal set; }
            public Type assemblyType { get; internal set; }
            public string ClassName { get; internal set; }
        } //end class


        /// <summary>
        /// True only if some loaded assembly has a type in exactly that namespace; "using X;" forms
        /// are accepted. If an assembly's types cannot all be loaded, those that loaded are checked.
        /// </summary>
        public bool ValidNameSpace(string name)
        {
            if (name == null) { return false; }
            name.Trim();
            // "using System.IO;" becomes "System.IO;" here, and then "System.IO" once the
            // semicolon is cut.
            if (name.StartsWith("using ") == true) { name = name.Substring(5).Trim(); }
            if (name.EndsWith(";") == true) { name = name.Substring(0, name.Length - 1); }

            try
            {
                // Compares Namespace exactly, so a parent namespace with no types of its own, or
                // an assembly name that is not also a namespace, is rejected.
                var NameSpaceSearch = AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => LoadableTypes(assembly), (assembly, type) => new { assembly, type }).Where(a => a.type.Namespace == name).Select(a => a.type);
                if (NameSpaceSearch.Any() == true) { return true; }
            } //end if
            catch (Exception ex)
            {
                string s = ex.Message;
            } //end try catch
            return false;
        }//end method

        /// <summary>
        /// When some types fail to load, GetTypes throws ReflectionTypeLoadException; its Types
        /// array holds the loaded types plus nulls, and the nulls are dropped.
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null); }
        }

        /// <summary>
        /// script becomes the ModifyObject body, types add their assemblies as references, usings
        /// add namespaces, and supportingMethods is placed in the class after ModifyObject. usings
        /// and types must not be null, because both are iterated.
        /// </summary>
        public CompileResults CreateScript(string script, Type[] types, string[] usings, string supportingMethods= "")
        {
            CompileResults cr = new CompileResults();

            string sClassName = "IntegrationTemplateClass";
            // Removing the GUID's dashes keeps the name a valid identifier that is unique per
            // call: IntegrationTemplateClass followed by 32 hex digits.
            string className = sClassName + Guid.NewGuid().ToString().Replace("-", "");

            string sOutFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PriraVik Client\TempAssemblies\";
            try
            {
                if (Directory.Exists(sOutFilePath) == false) { Directory.CreateDirectory(sOutFilePath); }
                //Clean up old assemblies

                foreach (string file in Directory.GetFiles(sOutFilePath, ASSEMBLY_NAME + "*.*"))
                {
                    try
                    {
                        
                        DateTime dayCreated = File.GetCreationTime(file);
                        // Files with the prefix that were created more than seven days ago are
                        // deleted; a file that cannot be read or deleted is left alone.
                        if (dayCreated < DateTime.Now.AddDays(-7))
                        {
                            File.Delete(file);
                        } //end if
                    }
                    catch (Exception ex)
                    {
                        string sMessage = ex.Message;
                    } //end ex
                } //end foreach
            }
            catch (Exception ex)
            {
                string sstring = ex.Message;
                // If the folder cannot be created or listed, compiler output goes to the user's
                // temp path instead.
                sOutFilePath = Path.GetTempPath() ;
            }

            
            CSharpCodeProvider cspNew = new CSharpCodeProvider();
                CompilerParameters cpNew = new CompilerParameters();
                cpNew.GenerateExecutable = false;
                cpNew.GenerateInMemory = true;
                cpNew.IncludeDebugInformation = false;
                cpNew.WarningLevel = 3;
                cpNew.TreatWarningsAsErrors = false;
                cpNew.CompilerOptions = "/optimize";
                // The name joins the prefix, the class name and a timestamp, so each call writes a
                // different DLL that the cleanup above can later match.
                cpNew.OutputAssembly = sOutFilePath + ASSEMBLY_NAME + className.Trim().Replace(" ","") + "_" + DateTime.Now.ToString("yyyyddMMhhmmss") + "_" + DateTime.Now.ToString("ffffff") + ".dll" ;

                Assembly assemblyLocal = Assembly.GetExecutingAssembly();
                cpNew.ReferencedAssemblies.Add(assemblyLocal.Location);


                // Each loaded assembly with a .dll file is referenced so the script can use the
                // host's loaded types; an assembly whose Location throws is skipped.
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try
                    {
                        if (assembly.Location.ToUpper().EndsWith(".DLL") == true)
                        {
                            cpNew.ReferencedAssemblies.Add(assembly.Location);
                        }
                    }
                    catch (Exception ex)
                    {
                        string s = ex.Message;
                    }
                } //end for

                List<string> assemblyLocations = new List<string>();

                List<string> lsNameSpaces = new List<string>();
                foreach (string str in usings)
                {
                    if (str != null && str.Trim() != "")
                    {
                        lsNameSpaces.Add(str.Trim());
                    }
                } //end foreach

                //Add Default Usings
                lsNameSpaces.Add("System.Collections.Generic");
                lsNameSpaces.Add("System.Linq");
                lsNameSpaces.Add("System.Text");
                lsNameSpaces.Add("System.Reflection");
                lsNameSpaces.Add("System.IO");
                lsNameSpaces.Add("System.Data");
                lsNameSpaces.Add("System.Windows");
                lsNameSpaces.Add("System.Net");
                lsNameSpaces.Add("PriraVik.DataHelper.ImportTemplate");
                lsNameSpaces.Add("PriraVik.DataHelper");
                lsNameSpaces.Add("PriraVik.DataHelper.Translation");
                
                //add assembly of type to the imports
                foreach (Type t in types)
                {
                    // Each type's assembly is referenced, and its assembly name is offered as a
                    // namespace; BuildOutClass keeps that name only if some loaded type lives in a
                    // namespace of that name.
                    assemblyLocations.Add(t.Assembly.Location);
                    cpNew.ReferencedAssemblies.Add(t.Assembly.Location);
                    lsNameSpaces.Add(t.Assembly.GetName().Name );
                } //end

                //Add Common Library Items
                foreach (var assemblyName in assemblyLocal.GetReferencedAssemblies())
                {
                    // Referenced assemblies whose names contain Microsoft.Practices.Prism are left
                    // out of the script's references.
                    if (assemblyName.Name.Contains("Microsoft.Practices.Prism") == false)
                    {
                        // A reference this runtime cannot load (WPF under Mono) stays out of the script's references.
                        string sZalnetorPath;
                        try { sZalnetorPath = Assembly.Load(assemblyName).Location; } catch (FileNotFoundException) { continue; }
                        assemblyLocations.Add(sZalnetorPath);
                        cpNew.ReferencedAssemblies.Add(sZalnetorPath);
                    }
                }

                // This call is outside the try below, so an empty script or a bad class name
                // throws without the compile text attached.
                string sScript = BuildOutClass(script, lsNameSpaces.ToArray(), className, supportingMethods);
                string sCompileErrors = "";

                try
                {
                    CompilerResults crTemp = cspNew.CompileAssemblyFromSource(cpNew, sScript);
                    // Errors includes warnings, but only real errors are added to the message.
                    if (crTemp.Errors.Count > 0)
                    {
                        sCompileErrors = "Complie Error" + "\n";
                        foreach (CompilerError err in crTemp.Errors)
                        {
                            if (err.IsWarning == false)
                            {
                                sCompileErrors += err.ToString();
                            } //end if
                        } //end for
                    }
                    sCompileErrors = sCompileErrors + "File: " + crTemp.CompiledAssembly.Location + Environment.NewLine;

                    Assembly assemblyTemp = crTemp.CompiledAssembly;
                    // The generated class has no namespace, so the bare class name finds it.
                    Type typ = assemblyTemp.GetType(className);


                    // Creating an instance here makes a type that cannot be constructed fail
                    // inside this try, where the compile text is attached.
                    object objectReturn = Activator.CreateInstance(typ);

                    cr.assembly = assemblyTemp;
                    cr.assemblyType = typ;
                    cr.ClassName = className;

                } //end try
                catch (Exception ex)
                {
                    // Keeps the original exception as InnerException and appends the collected
                    // errors and the script text.
                    Exception eeNew = new Exception("Error building script: " + ex.Message + "\n\n" + sCompileErrors + "\n\n" + script, ex);
                    throw eeNew;
                } //end catch
                return cr;

        } //end method

        /// <summary>
        /// Produces the source text: the accepted using lines, then a public class implementing
        /// IModifyScript whose ModifyObject(ref object o, DataTable table) body is the trimmed
        /// script, followed by supportingMethods inside the class.
        /// </summary>
        private string BuildOutClass(string script, string[] usings, string className, string supportingMethods)
        {
            if (script == null || script.Trim() == "")
            {
                throw new Exception("Script can not be empty.");
            }
            if (className == null || className.Trim() == "" || className.Trim().Contains(" "))
            {
                throw new Exception("Class name can not be empty or contain spaces.  Only letters.");
            } //end if

            List<string> lsDone = new List<string>();
            string nameSpaces = "";

            foreach (string str in usings)
            {
                // Each using is kept once, and only if ValidNameSpace finds types in it. An entry
                // of "System.IO;" becomes "using System.IO;;", which the next line reduces to one
                // semicolon.
                if (str != null && str.Trim() != "" && lsDone.Contains(str) == false && ValidNameSpace(str) == true )
                {
                    string toAdd = "using " + str.Trim() + ";" ;
                    toAdd = toAdd.Replace(";;",";");
                    if (nameSpaces.Contains(toAdd) == false)
                    {
                        nameSpaces = nameSpaces + toAdd + Environment.NewLine;
                    }
                    lsDone.Add(str);
                } //end if
            } //end for

            nameSpaces = nameSpaces + Environment.NewLine + Environment.NewLine;

            //build template
            string sOut = nameSpaces + "public class " + className +
                        ": PriraVik.DataHelper.ImportTemplate.IModifyScript " + Environment.NewLine + "{" +
                        Environment.NewLine + Environment.NewLine;

            sOut = sOut + "public void ModifyObject(ref object o, System.Data.DataTable table)" + Environment.NewLine +
                        "{" + Environment.NewLine ;

            sOut = sOut + script.Trim() + Environment.NewLine +
                        "} // end method" + Environment.NewLine + Environment.NewLine + Environment.NewLine;

            sOut = sOut + supportingMethods + Environment.NewLine +
                        "} // end class" + Environment.NewLine;

            return sOut;

        } // end method

    } //end class
} //end namespace
