/*
 * Generates C# source for a user-written link action or logic script, compiles it at runtime
 * through CodeDom, and returns the resulting assembly and type. CreateScript wraps the custom
 * method body in a generated class that implements IRunAction or ILogicScript. Each declared
 * property is pulled out of the Values dictionary before the custom code runs, and each non-null
 * one is written back after it. Supplied helper methods and an embedded toolbox resource follow.
 * CompileScript builds that text, ages out old generated files, gathers references from several
 * sources, compiles, and writes a log; CompileScriptAsync runs the same work on a pool thread.
 * CreateScript must run before any file naming, because it assigns the compiled class name that
 * the file names reuse.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Link.CSharpActions.Actions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;

namespace PriraVik.Desktop.Link.CSharpActions.Models
{
    public static class CreateClassMethod
    {
        public const String NAMESPACE = "PriraVik.Link.CSharp";
        public const string D1 = " ▷ ";
        /// <summary>
        /// Prefix for the generated .cs, .dll and log file names, and the pattern used in the
        /// seven-day cleanup. Once uppercased it also starts with PRIRAVIK, so CleanCS and CleanDLL
        /// match these files too.
        /// </summary>
        public const string ASSEMBLY_NAME = "PriraVikLinkAction_";

        /// <summary>
        /// Builds a display signature. A null item gives a placeholder. With no properties it gives
        /// the dictionary form, with a trailing newline and BeforeEvent ignored. Otherwise it gives
        /// one ref parameter per property. Example: MethodName Go, one property of type X.Order
        /// cast as order, BeforeEvent true, LogicItem false, gives "void Go(ref X.Order order, ref
        /// bool proceedProcessing)".
        /// </summary>
        public static String MethodSignature(ICSharpScriptActionItem c, bool LogicItem)
        {
            if( c == null)  return "void ErrorNotSelected()";

            if (c.Properties == null || c.Properties.Length < 1)
            {
                if (LogicItem)
                {
                    return "bool Logic_" + c.MethodName + "(ref System.Collections.Generic.Dictionary<string, object> Values)" + Environment.NewLine;
                }
                else
                {
                    return "void " + c.MethodName + "(ref System.Collections.Generic.Dictionary<string, object> Values)" + Environment.NewLine;
                }
            }
            else
            {
                string sig = "void " + c.MethodName + "(";
                if(LogicItem) sig =     "bool Logic_" + c.MethodName + "(";

                foreach (CSharpScriptProperty p in c.Properties)
                {
                    sig += "ref " + p.ObjectTypeFullName + " " + p.ObjectCastName + ", ";
                }

                if (c.BeforeEvent && !LogicItem )
                {
                    sig += "ref bool proceedProcessing, ";
                }

                // Trim drops the trailing space so that the last character is the comma, which the
                // next line removes.
                sig = sig.Trim();
                if (sig.EndsWith(",")) sig = sig.Substring(0, sig.Length - 1).Trim(); // get rid of off last , and the space

                sig += ")";
                return sig;
            }
        }

        // These are the assemblies that are always required;
        public static string[] RequiredUsings {
            get {
                // Several namespaces are added twice; CreateUsings keeps only the first line for
                // each, so the repeats have no effect on the script.
                List<string> requiredUsings = new List<string>();
                requiredUsings.Add("System");
                requiredUsings.Add("System.Collections.Generic");
                requiredUsings.Add("PriraVik.BusinessObjects.Shipping");
                requiredUsings.Add("PriraVik.BusinessObjects.Shipping.Enums");
                requiredUsings.Add("PriraVik.BusinessObjects.Shipping.Events");
                requiredUsings.Add("PriraVik.Client.Infrastructure.Adapters.Logging");
                requiredUsings.Add("Unity");
                requiredUsings.Add("Microsoft.Practices.Prism.Events");
                requiredUsings.Add("PriraVik.Client.Infrastructure.Services");
                requiredUsings.Add("System");
                requiredUsings.Add("System.Collections.Generic");
                requiredUsings.Add("System.Linq");
                requiredUsings.Add("System.Text");
                requiredUsings.Add("System.Threading.Tasks");
                requiredUsings.Add("System.Windows");
                requiredUsings.Add("PriraVik.Client.Infrastructure");
                requiredUsings.Add("PriraVik.Client.Infrastructure.Events");
                requiredUsings.Add("Microsoft.Practices.Prism.Events");
                requiredUsings.Add("Unity");
                requiredUsings.Add("PriraVik.BusinessObjects.Enums");
                requiredUsings.Add("PriraVik.Client.Infrastructure.Services");
                requiredUsings.Add("PriraVik.Client.Infrastructure.Events");

                requiredUsings.Add("System.IO");
                requiredUsings.Add("System.Data");
                requiredUsings.Add("System.Collections.Generic");
                requiredUsings.Add("System.Linq");
                requiredUsings.Add("System.Text");
                requiredUsings.Add("System.Reflection");
                requiredUsings.Add("System.IO");
                requiredUsings.Add("System.Data");
                requiredUsings.Add("System.Windows");
                requiredUsings.Add("System.Net");
                requiredUsings.Add("PriraVik.DataHelper.ImportTemplate");
                requiredUsings.Add("PriraVik.DataHelper");
                requiredUsings.Add("PriraVik.DataHelper.Translation");
                requiredUsings.Add("System.Reflection");
                requiredUsings.Add("System.Xml");

                // The three shipping namespaces are added only when GetTypes.ReturnType returns a
                // type for the shipping view model name.
                Type t = GetTypes.ReturnType(ViewModelName_Shipping);
                if (t != null)
                {
                    requiredUsings.Add("PriraVik.Desktop.Shipping.Models");
                    requiredUsings.Add("PriraVik.Shipping.Integration");
                    requiredUsings.Add("PriraVik.Desktop.Integration.Wizard.ShippingInteraction");
                }
            
                return   requiredUsings.ToArray();
            }
        }
        /// <summary>
        /// Full type name that RequiredUsings looks up to decide whether the shipping namespaces
        /// belong in the script.
        /// </summary>
        public static string ViewModelName_Shipping
        {
            get
            {
                return "PriraVik.Desktop.Shipping.ViewModels.ShippingViewModel";
            }
        }
        /// <summary>
        /// Builds the whole source text in a fixed order: usings, the class header, the injected
        /// properties, the entry method with property extraction, custom code and write-back, then
        /// supplied helpers, then toolbox helpers, then the closing brace.
        /// </summary>
        public static string CreateScript(CreateScriptOptions o )
        {
            string script = "";

            script += "// -------------------------------------------------------------------" + Environment.NewLine;
            script += "//    Using Statements " + Environment.NewLine;
            script += "// -------------------------------------------------------------------" + Environment.NewLine;

            // Required usings go first and option usings after them, so a namespace found in both
            // lists is emitted from the required list.
            List<string> usings = new List<string>();
            usings.AddRange(RequiredUsings);
            usings.AddRange(o.Usings);
            script += CreateUsings(usings.ToArray());

            script += Environment.NewLine + Environment.NewLine;
            script += "// -------------------------------------------------------------------" + Environment.NewLine;
            script += "//    Auto generated Link Action" + Environment.NewLine;
            script += "// -------------------------------------------------------------------" + Environment.NewLine;

            // A new class name is assigned here on every call. CompileScript reads
            // o.CompliedClassName afterwards for the type lookup and the file names, so they match
            // this class.
            o.CreateNewCompliedName();
            if (o.LogicClass)
            {
                script += "public class " + o.CompliedClassName + ": PriraVik.Desktop.Link.CSharpActions.Actions.ILogicScript" + Environment.NewLine;
            } 
            else
            {
                script += "public class " + o.CompliedClassName + ": PriraVik.Desktop.Link.CSharpActions.Actions.IRunAction" + Environment.NewLine;
            }
            script += "{" + Environment.NewLine;

            script += "\tpublic Unity.IUnityContainer Container {get;set;}" + Environment.NewLine;
            script += "\tpublic PriraVik.Client.Infrastructure.Adapters.Logging.ILogger Logger  {get;set;}" + Environment.NewLine;
            script += "\tpublic PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions SecurityRegistry  {get;set;}" + Environment.NewLine;
            script += "\tpublic Microsoft.Practices.Prism.Events.IEventAggregator EventAggregator {get;set;}" + Environment.NewLine;
            script += "\tpublic PriraVik.Desktop.Link.CSharpActions.Shipping.ShippingScreen ShipScreen {get;set;}" + Environment.NewLine;
            script += "\tpublic PriraVik.Desktop.Link.CSharpActions.Shipping.LANNEVELShippingScreen LANNEVELShipScreen {get;set;}" + Environment.NewLine;
            script += "\tpublic PriraVik.Desktop.Link.CSharpActions.Shipping.ReturnsScreen ReturnScreen {get;set;}" + Environment.NewLine;
            script += "\tpublic PriraVik.Desktop.Link.CSharpActions.Shipping.HoldFile HoldFile {get;set;}" + Environment.NewLine;
            script += "" + Environment.NewLine;

            script += "// -------------------------------------------------------------------" + Environment.NewLine;
            script += "//    Action Method " + Environment.NewLine;
            script += "// -------------------------------------------------------------------" + Environment.NewLine;

            // A logic class gets ProcessLogic returning bool; an action class gets ProcessAction
            // returning void. Both take the Values dictionary by ref.
            if (o.LogicClass)
            {
                 script += " public bool ProcessLogic(ref System.Collections.Generic.Dictionary<string, object> Values, PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem actionType)" + Environment.NewLine;
                 script += "{" + Environment.NewLine;
             }
            else
            {            
                script += " public void ProcessAction(ref System.Collections.Generic.Dictionary<string, object> Values, PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem actionType)" + Environment.NewLine;
                script += "{" + Environment.NewLine;


                // For before-event actions, a local flag starts as true so that custom code can
                // set it to false. SetProceed later passes its final value on.
                if (o.ActionType.BeforeEvent && !o.LogicClass)
                {
                    script += "// used to cancel processing if necessary " + Environment.NewLine;
                    script += "bool proceedProcessing = true;" + Environment.NewLine;
                }
            }
        
            script += "// Method properties are pulled from the dictionary" + Environment.NewLine;
  
            // A null Properties array produces no extraction lines and no write-back lines.
            if (o.ActionType.Properties != null)
            foreach (CSharpScriptProperty p in o.ActionType.Properties )
            {
                string cid = p.ObjectConstantID;
                string sp = p.SubPath;

                // A null constant ID or subpath becomes an empty string literal. Neither value is
                // escaped, so neither may contain a double quote or a backslash.
                if (cid == null) cid = "";
                if (sp == null) sp = "";

                cid = "\"" + cid + "\"";
                sp = "\"" + sp + "\"";
                 
                // Example: cast name order, type X.Order, constant ID ORD and a null subpath
                // produce: var order =(X.Order)GetObject(ref Values,"ORD","","X.Order");
                script += "var " + p.ObjectCastName + 
                          " =(" + p.ObjectTypeFullName  + ")" + 
                          "GetObject(ref Values," + cid + "," + sp +  ",\"" + p.ObjectTypeFullName.ToString() + "\");" 
                          + Environment.NewLine;
            }

            script +=  "// end method properties pulled from dictionary" + Environment.NewLine;
            script +=  Environment.NewLine;

            script += "// CIC custom code " + Environment.NewLine;

            // The custom code is pasted as-is inside the entry method, with each \n turned into
            // the platform newline.
            script += o.Method.Replace("\n", Environment.NewLine) + Environment.NewLine;

            // Emitted after the custom code and before the write-back, so the flag reaches Values
            // whatever the custom code changed.
            if (o.ActionType.BeforeEvent && !o.LogicClass)
            {
                script += "SetProceed(Values, proceedProcessing); // set proceed flag in DICT and for Ship Integration" + Environment.NewLine;
            }             
                        
            script += "// Set the method properties that are pulled from the dictionary" + Environment.NewLine;
            // Write-back is wrapped in a null check, so a property the custom code left null never
            // overwrites its dictionary entry.
            if (o.ActionType.Properties != null)
            foreach (CSharpScriptProperty p in o.ActionType.Properties)
            {       
                string cid = p.ObjectConstantID;
                string sp = p.SubPath;

                if (cid == null) cid = "";
                if (sp == null) sp = "";

                cid = "\"" + cid + "\"";
                sp = "\"" + sp + "\"";

                script += "if (" + p.ObjectCastName + " != null)" + Environment.NewLine;
                script += "  {" + Environment.NewLine;
                script += "      SetObject(ref Values," + cid + "," + sp + ",\"" + p.ObjectTypeFullName.ToString() + "\"," + p.ObjectCastName + ");" + Environment.NewLine;
                script += "  }" + Environment.NewLine;
            }

            // Closes the entry method; the helpers that follow become members of the generated
            // class.
            script += "} // end of action method" + Environment.NewLine + Environment.NewLine;

            // Null or whitespace-only helper text gives a marker comment instead of a helper
            // section.
            if (o.HelperMethods == null || o.HelperMethods.Trim() == "")
            {
                script += "// **** No Helper methods supplied. ****" + Environment.NewLine + Environment.NewLine;
            }
            else
            {
                script += "// -------------------------------------------------------------------" + Environment.NewLine;
                script += "//    Helper methods " + Environment.NewLine;
                script += "// -------------------------------------------------------------------" + Environment.NewLine;

                script += o.HelperMethods.Replace("\n", Environment.NewLine) + Environment.NewLine;
            }

            script += Environment.NewLine;

            script += "// -------------------------------------------------------------------" + Environment.NewLine;
            script += "//    Toolbox Helper methods " + Environment.NewLine;
            script += "// -------------------------------------------------------------------" + Environment.NewLine;

            // The toolbox text is read from a resource embedded in this assembly. If the name is
            // not found, GetManifestResourceStream returns null and the StreamReader constructor
            // throws.
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceName = "PriraVik.Desktop.Link.CSharpActions.SharpScripts.HelperMethods.txt";

            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                script += reader.ReadToEnd() + Environment.NewLine;
            }

            script += "} // end of class" + Environment.NewLine;

            return script;
        }
        /// <summary>
        /// Deletes files whose names start with PRIRAVIK, plus LOG files ending in .cs, .log or .dll,
        /// once they are older than the given number of minutes. With the default of 0, every
        /// matching file created before now is removed.
        /// </summary>
        public static void CleanDLL(string path, int minutes = 0)
        {
            if (Directory.Exists(path))
            {
                foreach (string @file in Directory.GetFiles(path))
                {
                    string compare = Path.GetFileName(@file).ToUpper();

                    // ToUpper makes the prefix and extension checks case-insensitive. A PRIRAVIK
                    // file is removed whatever its extension.
                    if (compare.StartsWith("PRIRAVIK") || (compare.StartsWith("LOG") && (compare.EndsWith(".CS") || compare.EndsWith(".LOG") || compare.EndsWith(".DLL"))))
                    {
                        if (File.GetCreationTime(@file) < DateTime.Now.AddMinutes(-1 * minutes))
                        {
                            tryDelete(file);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches the same files as CleanDLL except that LOG files ending in .dll are kept, and
        /// its default age is 30 minutes. Example: called at 10:20, the cutoff is 9:50, so a file
        /// created at 10:00 stays. Because generated names start with PRIRAVIK, generated DLLs and
        /// .cs files match here too.
        /// </summary>
        public static void CleanCS(string path, int minutes = 30)
        {
            if (Directory.Exists(path))
            {
                foreach (string @file in Directory.GetFiles(path))
                {
                    string compare = Path.GetFileName(@file).ToUpper();

                    if (compare.StartsWith("PRIRAVIK") || (compare.StartsWith("LOG") && (compare.EndsWith(".CS") || compare.EndsWith(".LOG"))))
                    {
                        if (File.GetCreationTime(@file) < DateTime.Now.AddMinutes(-1 * minutes))
                        {
                            tryDelete(file);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// An age of zero removes every matching file in the output folder that was created before
        /// this moment.
        /// </summary>
        public static void CleanTempAssemblyDirectory()
        {
            CleanCS(Paths.AssemblyOutputFolder, 0);
        }
        /// <summary>
        /// Runs CompileScript on a pool thread. An exception it throws comes back through the
        /// await.
        /// </summary>
        public static async Task<CompileResults> CompileScriptAsync(CreateScriptOptions o)
        {
            CompileResults results = null;
            await Task.Run(() => { results = CompileScript(o); }); 
            return results;
        }
        public static CompileResults CompileScript(CreateScriptOptions o)
        {
            string csFile = "";
            string exceptionMessages = "";

            CompileResults results = new CompileResults();

            List<string> referencedAssemblies = new List<string>();
             
            // Must come first, because it assigns the class name used below for the type lookup
            // and the file names.
            String script = CreateScript(o);

            string path = Paths.AssemblyOutputFolder;
            // Uses the 30-minute default, so generated files from recent builds survive this call
            // and older ones are removed.
            CleanCS(path);

            if (ShippingIntegration != null && ShippingIntegration.Trim() != "" )
            {
                 try
                 {
                     string again = Path.GetFileName(ShippingIntegration);
                 }
                catch (Exception fail)
                {
                    exceptionMessages += "Error finding file Shipping Integraton" + Environment.NewLine + fail.Message + Environment.NewLine;
                }
            }


            // delete generated files that are more than 7 days old
            try
            { 
                // Any failure in this block, including failing to create the folder, sends all
                // outputs of this build to the system temp folder.
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                // Only files with the action prefix are aged out here, after 7 days. The CleanCS
                // call above handles the PRIRAVIK and LOG files.
                string[] files = Directory.GetFiles(path, ASSEMBLY_NAME + "*.*");
                foreach (string @file in files)
                {
                    try
                    {
                        if (File.GetCreationTime(@file) < DateTime.Now.AddDays(-7))
                        {
                            File.Delete(@file);
                        }
                    }
                    catch (Exception) // if delete fails no problem
                    {
                    }
                }
            }
            catch (Exception) // not a disaster if we cannot delete - just means we will produce temp files here
            {
                path = System.IO.Path.GetTempPath();
            }
            

            Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();

            System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters();

            cp.GenerateExecutable = false;
            // Compiles with optimization and no debug information. Warnings of level 3 and below
            // are reported but never fail the build.
            cp.GenerateInMemory = true;
            cp.IncludeDebugInformation = false;
            cp.WarningLevel = 3;
            cp.TreatWarningsAsErrors = false;
            cp.CompilerOptions = "/optimize";
            
            // The name is built from the prefix, the class name, a timestamp with the day before
            // the month and a 12-hour clock, an underscore, and six fractional-second digits. The
            // output folder is joined without a separator, so it must already end with one, as
            // GetTempPath does.
            cp.OutputAssembly = path + ASSEMBLY_NAME + o.CompliedClassName + DateTime.Now.ToString("yyyyddMMhhmmss") + "_" + DateTime.Now.ToString("ffffff") + ".dll";

            // The source copy on disk has a fixed name per class. It is cleared, then rewritten,
            // and then deleted again after both success and failure. The compiler is handed the
            // script string, not this file.
            csFile =  path + ASSEMBLY_NAME + o.CompliedClassName + ".cs";

            tryDelete(csFile);
         
            File.WriteAllText(csFile, script);

            // -------------------------------------------------------------------------------------------------
            //   Add the PriraVik dlls
            Assembly assembly = Assembly.GetExecutingAssembly();
            // This assembly is referenced so that the generated class can resolve IRunAction,
            // ILogicScript and the Shipping screen types it names.
            cp.ReferencedAssemblies.Add(assembly.Location);

            // Each referenced type adds its assembly file. The assembly name also goes into
            // o.Usings, but the script was already built, so it only reaches a later CreateScript
            // call on the same options.
            var types = o.ReferencedTypes;
            foreach( Type t in types)
            {
                referencedAssemblies.Add(t.Assembly.Location); // dont need but for code consistancy
                cp.ReferencedAssemblies.Add(t.Assembly.Location);
                o.Usings.Add(t.Assembly.GetName().Name);

            }
            
            // Core Lib
            foreach (String s in Directory.GetFiles(PriraVik.Client.Infrastructure.Paths.CoreLibraryPath))
            {
                try
                {
                    
                    // ToLower makes the extension check case-insensitive. Each file that fails to
                    // load is recorded and skipped, and the loop goes on.
                    if (s.ToLower().EndsWith(".dll"))
                    {
                        Assembly priraVik = Assembly.LoadFile(s);
                        string priraVikPath = priraVik.Location;
                        referencedAssemblies.Add(priraVikPath);
                        cp.ReferencedAssemblies.Add(priraVikPath);
                    }
                }
                catch (Exception fail)
                {
                    exceptionMessages += "Error adding dependency: " + s + "~" + fail.Message + Environment.NewLine;
                }
            }

            bool addedDotNetDlls = false;

            // Every loaded assembly whose location ends in .DLL is referenced, except the shipping
            // integration, which is added only from the newest module folder below. An empty or
            // throwing Location is skipped.
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    if (a.FullName.Contains("PriraVik.Shipping.Integration"))
                    {
                        addedDotNetDlls = true;
                    }
                    else 
                    {
                        if (a.Location.ToUpper().EndsWith(".DLL")) cp.ReferencedAssemblies.Add(a.Location);
                    }
                }
                catch (Exception) 
                { 
                }
            }


            // Unfortunately, not everything is compiled into runtime.  Ensure that we are loading the .dlls from that version of .net
            // -------------------------------------------------------------------------------------------------
            foreach (var name in assembly.GetReferencedAssemblies())
            {
                try
                {
                    if (name.FullName.Contains("PriraVik.Shipping.Integration"))
                    {
                        addedDotNetDlls = true;
                    }
                    else if (!name.Name.Contains("Microsoft.Practices.Prism"))
                    {
                        string path1 = System.Reflection.Assembly.Load(name).Location;
                        referencedAssemblies.Add(path1);
                        cp.ReferencedAssemblies.Add(path1);
                    }
                }
                catch (Exception fail)
                {
                    exceptionMessages += "Error adding dependency: " + name.FullName + "~" + fail.Message + Environment.NewLine;
                }
            }
            // -------------------------------------------------------------------------------------------------

            // Only reference the version of the shipping integration that is being used;
            if (ShippingIntegration != null && ShippingIntegration.Trim() != "")
            {
                Assembly fedExs = Assembly.LoadFrom(ShippingIntegration);
                referencedAssemblies.Add(fedExs.Location);
                cp.ReferencedAssemblies.Add(ShippingIntegration);
            }

            string outputResults = "";
            
            try
            {
                // The source is compiled from the in-memory string with every reference gathered
                // above.
                System.CodeDom.Compiler.CompilerResults cr = provider.CompileAssemblyFromSource(cp, new string[] { script });

                // The name starts with log_ and ends in .log, so CleanCS and CleanDLL both remove
                // it once it is old enough.
                string logErrors = path + "log_" + ASSEMBLY_NAME + o.CompliedClassName + ".log";
                bool havrError = false;
                // Only errors are collected; warnings are dropped. The Compile Error heading is
                // added only when at least one error was found.
                if (cr.Errors.Count > 0)
                {
                    foreach (System.CodeDom.Compiler.CompilerError err in cr.Errors)
                    {
                        if (!err.IsWarning)
                        {
                            outputResults += err.ToString();
                            havrError = true;
                        }
                    }
                }

                if (havrError) outputResults = "Compile Error\n" + outputResults;
                if(File.Exists(cp.OutputAssembly))
                {
                    outputResults += "File Path: " + cp.OutputAssembly + Environment.NewLine;
                }
               
                // The log is written before the assembly is used, so compiler errors are on disk
                // even when the next steps throw.
                File.WriteAllText(logErrors, outputResults);
                
                // Get a reference to the generated Assembly
                Assembly generatedAssembly = cr.CompiledAssembly;

                // ------------------------------------------------------------------------------------
                Type type = generatedAssembly.GetType(o.CompliedClassName);
                // An instance is created and thrown away only to prove that the type exists and
                // has a usable parameterless constructor. A missing type gives null from GetType,
                // which makes this call throw into the catch below.
                var ignoreMe = Activator.CreateInstance(type);

                // Results are filled only on this success path; a failed build throws instead of
                // returning.
                results.assembly = generatedAssembly;
                results.assemblyType = type;
                results.ClassName =  o.CompliedClassName;
                results.Path = cp.OutputAssembly;

                outputResults += "Assembly Type: " + type.FullName + Environment.NewLine;
                outputResults += "Class Name: " + o.CompliedClassName + Environment.NewLine;
                outputResults += "Activator Created: yes" + Environment.NewLine;
                // The log is rewritten with the type details appended to any earlier output.
                File.WriteAllText(logErrors, outputResults);
                tryDelete(csFile);
            }
            catch (Exception fail)
            {
                // The new exception carries the compiler output and the full generated script in
                // its message, and keeps the original exception as its inner exception.
                tryDelete(csFile);
                exceptionMessages += "Error building script: " + fail.Message + "\n\n" + outputResults + "\n\n" + script;

                var ex2 = new Exception("Error building script: " + fail.Message + "\n\n" + outputResults + "\n\n" + script, fail);
                throw ex2;
            }


            return results;
        }
        /// <summary>
        /// Resolves any requested name containing the shipping integration name. It returns an
        /// already loaded copy first, and otherwise loads the newest module file. Returning null
        /// leaves the name unresolved.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name.Contains("PriraVik.Shipping.Integration"))
            {
                Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
                foreach (var ass in loaded)
                {
                    if (ass.FullName.Contains("PriraVik.Shipping.Integration")) return ass;

                }

                if (ShippingIntegration != null && ShippingIntegration.Trim() != "" )
                {
                    return Assembly.LoadFrom(ShippingIntegration);
                }
            }

            return null;

        }
        /// <summary>
        /// Deletes only a file that exists and ignores any failure, so cleanup never stops a build.
        /// </summary>
        private static void tryDelete(string file)
        {
            try
            {
                if (File.Exists(file)) File.Delete(file);
            }
            catch (Exception) { }// doesnt matter if we cant delete temp files  
        }
        /// <summary>
        /// Picks the subfolder of ModulePath\Shipping with the latest creation time, even though
        /// the variable is named oldest. Example: folders created on days 1 and 3 give the day-3
        /// folder. It returns the integration DLL inside that folder, or an empty string if the
        /// folder or the file is missing.
        /// </summary>
        private static string ShippingIntegration
        {
            get
            {
                string basePath = Client.Infrastructure.Paths.ModulePath + "\\Shipping\\";

                if (Directory.Exists(basePath))
                {
                    DateTime oldest = new DateTime(1900, 01, 01);
                    string targetPath = basePath; // default shouldnt matter

                    foreach (string p in Directory.GetDirectories(basePath))
                    {
                        DateTime d = Directory.GetCreationTime(p);
                        if (d > oldest)
                        {
                            oldest = d;
                            targetPath = p;
                        }

                    }

                    string final = targetPath + "\\PriraVik.Shipping.Integration.dll";

                    if (File.Exists(final)) return final;
                    else return "";
                }
                else return "";
            }
        }
        
        /// <summary>
        /// Skips null and blank entries. Duplicates are removed twice: by exact raw entry, and by
        /// the generated line already being in the text. Example: "System.Linq" and " System.Linq "
        /// both yield "using System.Linq;", which is written once. An entry already ending in ";"
        /// is collapsed to a single semicolon.
        /// </summary>
        public static string CreateUsings(string[] usings)
        {
            string script = "";

            List<string> exclusions = new List<string>();

            foreach (string a in usings)
            {
                if (a != null && a.Trim() != "" && !exclusions.Contains(a))
                {
                    string working = "using " + a.Trim() + ";";
                    working = working.Replace(";;", ";");
                    if (!script.Contains(working))
                    {
                        script += working + Environment.NewLine;
                    }
                    exclusions.Add(a);
                }
            }
             
            return script;
        }
        /// <summary>
        /// Strips a leading "using " and a trailing semicolon, then reports whether any loaded type
        /// has exactly that namespace. A null name or any exception gives false.
        /// </summary>
        private static Boolean ValidNameSpace(string name)
        {
            

            if (name == null) return false;

            string orig = name.Trim();

            if (name.StartsWith("using ")) name = name.Substring(5).Trim();
            if (name.EndsWith(";")) name = name.Substring(0, name.Length - 1);


            try
            {
                if (AppDomain.CurrentDomain.GetAssemblies()
                          .SelectMany(assembly => LoadableTypes(assembly), (assembly, type) => new { assembly = assembly, type = type })
                          .Where(a => a.type.Namespace == name).Select(a => a.type).Any())
                {
                    return true;
                }
            }
            catch (Exception fail) { 
                string debug = "";
                debug = fail.Message; 
            }
            return false;
        }

        /// <summary>
        /// When only some types in an assembly can be loaded, the loaded ones are still returned,
        /// so a single broken assembly doesn't abort the namespace search.
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null); }
        }
    }
}
