/*
 * Generates a Visual Studio test solution for C# link script actions inside a minute-stamped
 * folder under FolderPath, then optionally opens it. CreateScriptCommand runs CreateScript on a
 * BackgroundWorker while a status dialog is shown; the dialog is opened and closed through the
 * event aggregator using one job GUID. CreateScript writes a field-ID constants class, two source
 * files for each resolved script action item, shared helper, dispatcher and constants files, a
 * solution file and copies of loaded assemblies. It finishes with a project file that lists the
 * generated sources and references. Most sources come from embedded text templates whose [USINGS]
 * and [MethodSignature] markers are replaced by plain string replacement, and the project file is
 * written last because its include list grows through the whole run.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Encryption;
using PriraVik.Client.Infrastructure.Data;
using PriraVik.Client.Infrastructure.Db;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Dto;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Link.CSharpActions.Models;
using PriraVik.Desktop.Link.CSharpActions.Views;
using System.IO;
using PriraVik.Client.Infrastructure.Integration;
using System.Reflection;
using System.ComponentModel;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Link.CSharpActions.ViewModels
{
    /// <summary>
    /// The Unity container is used at run time to resolve the folder dialog service on each browse
    /// and to enumerate every registered ICSharpScriptActionItem when generating.
    /// </summary>
    public class CreateLinkSolutionPopupViewModel : PopupViewModelBase, ICreateLinkSolutionPopupViewModel
	{
		#region Fields

		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;

		private bool _LaunchVisualStudio;
		private string _Message;
		private string _FolderPath;

		private RelayCommand _BrowseCommand;
        private RelayCommand _CreateScriptCommand;


        /// <summary>
        /// These markers must match the template text exactly; Replace is a plain string replace,
        /// so a template without a marker is written unchanged.
        /// </summary>
        private string methodSignature = "[MethodSignature]";
        private string usingSignature = "[USINGS]";
        /// <summary>
        /// Fourteen spaces, used to indent lines in the generated dispatcher and method stubs.
        /// </summary>
        private string indent1 = "              ";


        /// <summary>
        /// Used both as the name of the written file and, unchanged, as its Compile entry, which is
        /// relative to the project folder.
        /// </summary>
        private string _FieldIdFile = "FIELD_IDS.CS";

		#endregion

		#region Constructors

		/// <summary>
		/// The constructor only sets defaults: the output root, the warning text shown in the
		/// popup, and launching the solution once it is built.
		/// </summary>
		public CreateLinkSolutionPopupViewModel(ICreateLinkSolutionPopupView view, IEventAggregator eventaggregator, 
												IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Create Link C# Solution", "Link Script Actions", "CreateLinkToolboxSolution")
		{
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
			FolderPath = @"C:\ToolboxIntegrations\";
			Message = "The project created is intended for testing and debug purposes only.  Placing the generated project in a production environment will not be supported by the SPEED Team or TIS.";
            LaunchVisualStudio = true;
		}

		#endregion

		#region Properties

        public bool LaunchVisualStudio
        {
            get
            {
                return _LaunchVisualStudio;
            }
            set
            {
                _LaunchVisualStudio = value;

                // Inside the setter the current method is named "set_LaunchVisualStudio", so
                // Substring(4) removes "set_" and the change is raised for "LaunchVisualStudio".
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;

                // The same "set_" stripping, giving "Message".
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string FolderPath
        {
            get
            {
                return _FolderPath;
            }
            set
            {
                _FolderPath = value;

                // The same "set_" stripping, giving "FolderPath".
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }


		#region Commands

        public ICommand BrowseCommand
        {
            get
            {
                // Created on first get and cached; its can-execute always returns true.
                if (_BrowseCommand == null)
                {
                    _BrowseCommand = new RelayCommand(
                        param =>
                        {
                            string path = FolderPath;

                            var title = "Select Folder";

                            OpenFolder of = new OpenFolder
                            {
                                Title = title,
                                CreateFolderAllowed = true,
                                RootFolder = Environment.SpecialFolder.MyComputer
                            };

                            IOpenFolderDialogService dlgService = _Container.Resolve<IOpenFolderDialogService>();

                            // The folder options are passed by ref so the service can fill in
                            // FolderSelected and SelectedFolder.
                            dlgService.GetSelectedFolder(ref of);

                            // A cancelled dialog leaves FolderPath as it was.
                            if (of.FolderSelected)
                            {
                                path = of.SelectedFolder;
                                FolderPath = path;
                            }
                        },
                        param => true
                    );
                }
                return _BrowseCommand;
            }
        }

        public ICommand CreateScriptCommand
        {
            get
            {
                if (_CreateScriptCommand == null)
                {
                    _CreateScriptCommand = new RelayCommand(
                        param =>
                        {
                            // The two handlers share this captured local: DoWork assigns it on the
                            // worker thread, and RunWorkerCompleted reads it after DoWork has
                            // finished.
                            string solutionPath = "";
                            BackgroundWorker bw = new BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = true;

                            // A new GUID for each run ties this open event to the
                            // StatusDialogCanceled publish in the completion handler.
                            string processID = Guid.NewGuid().ToString();
                            OpenStatusEvent evt = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Creating Script", Title = "Building Visual Studio Project" };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(evt);


                            bw.DoWork += (s, args) =>
                            {
                                // An exception thrown by CreateScript is not lost;
                                // BackgroundWorker passes it to the completion handler as
                                // args.Error.
                                solutionPath = CreateScript();
                            };


                            bw.RunWorkerCompleted += (s, args) =>
                            {
                                 // The status dialog is closed before any launch. If CreateScript
                                 // threw, its error is shown in Message and nothing is launched.
                                 _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                                 if (args.Error != null)
                                     Message = args.Error.Message;
                                 else if (LaunchVisualStudio)
                                     System.Diagnostics.Process.Start(solutionPath);
                                 

                            };
                            bw.RunWorkerAsync();


                        },
                        param => true
                    );
                }
                return _CreateScriptCommand;
            }
        }


		#endregion

		#endregion


        /// <summary>
        /// Reads ClassTemplate.txt from the embedded resources on every access. Each generated
        /// class file, and the two helper files, start from this text.
        /// </summary>
        string CoreScript
        {
            get
            {
                return GetResource("ClassTemplate.txt");
            }
        }

        /// <summary>
        /// Resources are looked up under the HELPER namespace prefix, so "ClassTemplate.txt"
        /// resolves to "PriraVik.Desktop.Link.CSharpActions.HELPER.ClassTemplate.txt". A newline is
        /// always appended to the text. A missing resource yields a null stream, and the
        /// StreamReader constructor throws on that.
        /// </summary>
        string GetResource(string resourceName)
        {
            string returnVal = "";

            string Address = "PriraVik.Desktop.Link.CSharpActions.HELPER.";
            resourceName = Address + resourceName;

            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    returnVal += reader.ReadToEnd() + Environment.NewLine;
                }
            }
            return returnVal;
        }

        string HelperMethods
        {
            get
            {
                return GetResource("HelperMethods.txt");
            }
        }





      

        /// <summary>
        /// Writes FIELD_IDS.CS into folder as a static class of string constants built from
        /// IntgWizFlds.txt in the core library path. If that file is missing, the class is still
        /// written with no constants.
        /// </summary>
        void CreateFieldIDConstant(string folder)
        {
            // see if we have the proper input field file
            string filePath = PriraVik.Client.Infrastructure.Paths.CoreLibraryPath + "IntgWizFlds.txt";
           



            StringBuilder sb = new StringBuilder();
            sb.Append("using System;").Append(Environment.NewLine);
            sb.Append("using System.Text;").Append(Environment.NewLine);
            sb.Append("namespace PriraVik.Toolbox.Integration").Append(Environment.NewLine);
            sb.Append("{").Append(Environment.NewLine);
            sb.Append("  public static class FIELD_IDS").Append(Environment.NewLine);
            sb.Append("  {").Append(Environment.NewLine);
            sb.Append("  // this comes from file: ").Append(filePath).Append(Environment.NewLine);
            // The literal holds one tab character, which indents each constant line.
            String tab = "	";  // using tabs 

            Regex rgx = new Regex("[^A-Za-z0-9 _]");
            List<string> duplicates = new List<string>();
            if (File.Exists(filePath))
            {
               string[] ids = File.ReadAllLines(filePath);    
               // Starts at 1, so the first line of the file, treated as a header, is never turned
               // into a constant.
               for(int i=1; i < ids.Count();i++)
               {
                   var line = ids[i];
                   var idLine = line.Split(new char[] { ',' });
                   // Lines with fewer than four comma-separated columns are skipped. Column 0 is
                   // the constant's value, column 1 becomes its name, and columns 2 and 3 become a
                   // trailing comment.
                   if (idLine.Length > 3)
                   {
                       // Example: " Order No. " becomes "ORDER NO.", then the regex removes the
                       // period to give "ORDER NO", and the space turns into an underscore, giving
                       // ORDER_NO.
                       var value = idLine[1].Trim().ToUpper();
                       value = rgx.Replace(value, "");
                       value = value.Replace(" ", "_");

                       // A name that is already used is emitted as a commented-out line marked
                       // "duplicate", so the generated class never declares the same constant
                       // twice.
                       if (!duplicates.Contains(value))
                       {
                           duplicates.Add(value);
                           sb.Append(tab).Append("public const string ").Append(value).Append("=").Append("\"").Append(idLine[0].Trim()).Append("\";")
                             .Append(" //").Append(idLine[2]).Append("   ").Append(idLine[3]).Append(Environment.NewLine);
                       }
                       else
                       {
                           sb.Append(tab).Append("// duplicate -- public const string ").Append(value).Append("=").Append("\"").Append(idLine[0].Trim()).Append("\";")
                             .Append(" //").Append(idLine[2]).Append("   ").Append(idLine[3]).Append(Environment.NewLine);
                       }
                   }
               }
            }
    


            sb.Append("  } // END CLASS").Append(Environment.NewLine);
            sb.Append("} // END NAMESPACE").Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
           

            string file = folder + _FieldIdFile;
            File.WriteAllText(file, sb.ToString());
        }
       

        /// <summary>
        /// Returns the path of the written TestAction.sln. The order matters: folders first, then
        /// per-item files, then shared files, and the project file last, because its include list
        /// is collected along the way.
        /// </summary>
        string CreateScript()
        {
           
            string slnPath = "";

            if (!Directory.Exists(FolderPath))
                Directory.CreateDirectory(FolderPath);

            // Timestamped to the minute. Two runs in the same minute share a folder, and WriteFile
            // replaces files already there. With the default root, the join gives
            // "C:\ToolboxIntegrations\\VS_<stamp>\".
            string folderPath = FolderPath + @"\VS_" + DateTime.Now.ToString("yyyyMMdd_HHmm") + @"\";

            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            string entireOutputPath = folderPath + @"ToolboxTestAction\";
            // Collapses the doubled backslash from that join, e.g. to
            // "C:\ToolboxIntegrations\VS_<stamp>\ToolboxTestAction\". folderPath itself is not
            // collapsed.
            entireOutputPath = entireOutputPath.Replace(@"\\", @"\");

            // entireOutputPath already ends in a backslash, so this path and the other
            // "\"-prefixed subfolders have "\\" after the project folder. The Compile entries
            // strip exactly entireOutputPath + "\" to get relative paths such as
            // "FullMethodSignatures\RunAction.CS".
            string fullsig = entireOutputPath + @"\FullMethodSignatures\";

            var ConstantFields = "if (";
            foreach (var constantKey in FieldEventIDs.AllIDS)
            {
                ConstantFields = ConstantFields + "(eventID==\"" + constantKey + "\")" + "  || ";
            }
           
            // Example with IDs A and B: the loop builds "if ((eventID=="A")  || (eventID=="B")  ||
            // ". The Substring drops the final "|| ", Trim removes the trailing spaces, and ")"
            // closes the condition to give "if ((eventID=="A")  || (eventID=="B"))".
            ConstantFields = ConstantFields.Substring(0,ConstantFields.Length-3).Trim()+")";

            // Sorting by Name fixes the order of files and of the calls in the generated
            // dispatcher across runs.
            var items = this._Container.ResolveAll<ICSharpScriptActionItem>();
            List<ICSharpScriptActionItem> sortedItems = items.OrderBy(k => k.Name).ToList();

            // includedMethods collects the dispatcher body for RunAction.CS. includedClasses
            // collects the Compile entries for the project file, starting with FIELD_IDS.CS.
            string includedMethods = "";
            string includedClasses = "";
            includedClasses = includedClasses + "\t    <Compile Include =\"" + _FieldIdFile + "\"/>" + Environment.NewLine;
           

            // The project folder must exist before FIELD_IDS.CS is written into it.
            CreateFolder(entireOutputPath);
            CreateFieldIDConstant(entireOutputPath);



          


            // One using line per required namespace. This is used for the shared helper and
            // dispatcher files; per-item files get theirs from CreateUsings below.
            string commonUsings = "";
            foreach (string useg in CreateClassMethod.RequiredUsings)
                commonUsings += "using " + useg + ";" + Environment.NewLine;

            foreach (var item in sortedItems)
            {

                if (item.MethodName == "GenericScript") // ignore this
                {
                    continue;
                }


                var methodName = item.MethodName;
                var realName = item.MethodName;

                // need to add a suffix to the file name or they'll overwrite each other
                if (item.Name.Contains("Screen: Field Event"))
                {
                    methodName = "AfterScreenFieldEvent";
                    realName = methodName;
                }

                // For each item the dispatcher gets a comment line, an event-ID test and a call.
                // For MethodName M and ID X the result is "if (eventID=="X"){" followed by "M(ref
                // Values);}".
                includedMethods = includedMethods + indent1 + "// " + item.Name + "       (Event ID: " + item.EventListeningID + ")  " + Environment.NewLine;
                // For the item with this ID, the combined ConstantFields test is used, so its
                // method is called for any ID in FieldEventIDs.AllIDS.
                if (item.EventListeningID == "FldEvt-8B4C4FD29A963EE8B8C91845") // this is the new global variable field
                {
                    includedMethods = includedMethods + indent1 + ConstantFields + "{" + Environment.NewLine;
                }
                else if (item.MethodName == "BeforeObjTranslation") // These just use the same IDs for all countries.. add country specific ids
                {
                    // Items named BeforeObjTranslation are dispatched on this one fixed event ID
                    // instead of their EventListeningID.
                    includedMethods = includedMethods + indent1 + "if (eventID==\"BFRE_OBJ_PUB_20160805_NZ\"){" + Environment.NewLine; 
                }
                else
                   includedMethods = includedMethods + indent1 + "if (eventID==\"" + item.EventListeningID + "\"){" + Environment.NewLine;
                // realName is used so the call matches the renamed method for screen field events.
                includedMethods = includedMethods + indent1 + realName + "(ref Values);}" + Environment.NewLine;
                includedMethods += Environment.NewLine;


                List<string> compileUsings = new List<string>();
                compileUsings.AddRange(CreateClassMethod.RequiredUsings);
                var usings = CreateClassMethod.CreateUsings(compileUsings.ToArray());

                string outputScript = "";
                string method = CreateClassMethod.MethodSignature(item, false);

           


                if (methodName == "AfterScreenFieldEvent")
                {
                    // Any AfterAddLANNEVELPackage in the signature is renamed so the method
                    // matches the AfterScreenFieldEvent name used for the file and the dispatcher
                    // call.
                    method = method.Replace("AfterAddLANNEVELPackage", "AfterScreenFieldEvent");
                }

                // The stub body displays the action name and leaves a marked region between the
                // copy markers for the implementation.
                method = method + Environment.NewLine + "      {" + Environment.NewLine
                                + indent1 + "this.DisplayMessage(\"Action: " + item.Name + "\");"
                          + Environment.NewLine + indent1 + " // remember using WinForms or custom forms is a bad idea!" + Environment.NewLine
                          + Environment.NewLine + indent1 + "//******************** START COPY HERE **********************" + Environment.NewLine
                          + Environment.NewLine + indent1 + "// place your implementation here" + Environment.NewLine
                          + Environment.NewLine + indent1 + "//******************** END COPY HERE **********************" + Environment.NewLine
                          + Environment.NewLine + "      } // end method" + Environment.NewLine;


                outputScript = CoreScript;
                outputScript = outputScript.Replace(usingSignature, usings);
                outputScript = outputScript.Replace(methodSignature, method);
				

                // for development
                string classOutput = entireOutputPath + @"\CICImplementationMethods\" + methodName + ".CS";
                // The folder is only created on the first item; after that the call has nothing to
                // do.
                CreateFolder(entireOutputPath + @"\CICImplementationMethods\");
                WriteFile(classOutput, outputScript);
               
                // Example entry: "CICImplementationMethods\AfterScreenFieldEvent.CS", relative to
                // the project folder.
                includedClasses = includedClasses + "\t    <Compile Include =\"" + classOutput.Replace(entireOutputPath + @"\","") + "\"/>" + Environment.NewLine;



                // The second file for the item has the same file name but sits in
                // FullMethodSignatures.
                classOutput = fullsig + methodName + ".CS";
                CreateFolder(fullsig);
                // Only ActionType carries data here. Method stays empty, so it adds nothing to the
                // wrapper below except a line break.
                CreateScriptOptions current = new CreateScriptOptions();
                current.ClassName = "MyTempClass";
                current.Usings = new List<string>();
                current.HelperMethods = "";
                current.Method = "";
                current.ActionType = item;


                string cMethod = "";


                cMethod = cMethod + Environment.NewLine;
                cMethod = cMethod + "// -------------------------------------------------------------------" + Environment.NewLine;
                cMethod = cMethod + "//    Action Method " + Environment.NewLine;
                cMethod = cMethod + "// -------------------------------------------------------------------" + Environment.NewLine;
                // The wrapper takes the whole Values dictionary by ref, which matches the call the
                // dispatcher generates.
                cMethod = cMethod + " public void " + realName + "(ref System.Collections.Generic.Dictionary<string, object> Values)" + Environment.NewLine;
                cMethod = cMethod + "{" + Environment.NewLine;

                // For before-events, proceedProcessing is declared, passed by ref to the called
                // method, and copied afterwards into holder.Proceed.
                if (current.ActionType.BeforeEvent)
                {
                    cMethod = cMethod + "// used to cancel processing if necessary " + Environment.NewLine;
                    cMethod = cMethod + "bool proceedProcessing = true;" + Environment.NewLine;
                }



                cMethod = cMethod + "// Method properties are pulled from the dictionary" + Environment.NewLine;
                // Each property becomes a typed local read from Values by GetObject, using its
                // constant ID, sub-path and full type name. A null ID or path becomes an empty
                // quoted string.
                if (current.ActionType.Properties != null)
                foreach (CSharpScriptProperty property in current.ActionType.Properties)
                {
                    string constantID = property.ObjectConstantID;
                    string path = property.SubPath;

                    if (constantID == null) constantID = "";
                    if (path == null) path = "";
                    constantID = @"""" + constantID + @"""";
                    path = @"""" + path + @"""";


                    cMethod = cMethod + "var " + property.ObjectCastName + @" =(" + property.ObjectTypeFullName + ")GetObject(ref Values," + constantID + "," + path + ",\"" + property.ObjectTypeFullName.ToString() + "\");" + Environment.NewLine;
                }
                // If the text so far never mentions eventID, for example through a property with
                // that cast name, eventID is read from the "EventID" entry so the guard below has
                // a variable to test.
                if (!cMethod.Contains("eventID"))
                    cMethod = cMethod + "string eventID =(string)GetObject(ref Values,\"EventID\", \"\", \"System.String\");" + Environment.NewLine;

                cMethod = cMethod + "// end method properties pulled from dictionary" + Environment.NewLine;
                cMethod += Environment.NewLine;

                cMethod = cMethod + "//*****************************************************" + Environment.NewLine;
                cMethod = cMethod + "//         RETURN IF EVENT ID DOES NOT MATCH           " + Environment.NewLine;
                cMethod = cMethod + "//*****************************************************" + Environment.NewLine;

                if (item.EventListeningID == "FldEvt-8B4C4FD29A963EE8B8C91845") // this is the new global variable field
                {
                    var temp = ConstantFields;
                    // Swapping || for && and == for != negates the combined test. With IDs A and B
                    // it becomes "if ((eventID!="A")  && (eventID!="B"))", which returns when the
                    // ID matches none of them.
                    temp = temp.Replace("||", "&&");
                    temp = temp.Replace("==", "!=");
                    cMethod = cMethod + indent1 + temp + "{ return; }" + Environment.NewLine + Environment.NewLine+ Environment.NewLine;

                }
                else if (item.MethodName == "BeforeObjTranslation") // These just use the same IDs for all countries.. add country specific ids
                {
                    cMethod = cMethod + "if (eventID != \"BFRE_OBJ_PUB_20160805_NZ\") {return;}" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                }
                else
                    cMethod = cMethod + "if (eventID != \"" + item.EventListeningID + "\") {return;}" + Environment.NewLine + Environment.NewLine + Environment.NewLine;

                cMethod = cMethod + "//*****************************************************" + Environment.NewLine;
                cMethod = cMethod + "// CALL METHOD SIGNATURE THAT CIC WILL EDIT         " + Environment.NewLine;
                cMethod = cMethod + "//*****************************************************" + Environment.NewLine;
                // Calls the editable method with the argument list built by MethodSignature; the
                // ref arguments are the locals declared above.
                cMethod = cMethod + "        " + MethodSignature(item) + ";" + Environment.NewLine;

                if (methodName == "AfterScreenFieldEvent")
                {
                    cMethod = cMethod.Replace("AfterAddLANNEVELPackage", "AfterScreenFieldEvent");
                }

                cMethod = cMethod + current.Method.Replace("\n", Environment.NewLine) + Environment.NewLine;


                if (current.ActionType.BeforeEvent)
                {
                    // The holder is resolved from the container inside the generated code, and its
                    // Proceed value carries the before-event's decision back.
                    cMethod = cMethod + @"var holder = Container.Resolve<PriraVik.Desktop.Integration.Wizard.ShippingInteraction.IIntegrationWizardBeforeObjectService>();" + Environment.NewLine;
                    cMethod = cMethod + "holder.Proceed = proceedProcessing;" + Environment.NewLine;
                }

                cMethod = cMethod + "// Set the method properties that are pulled from the dictionary" + Environment.NewLine;
                // Every local that is not null is stored back into Values with SetObject, so
                // changes the called method made through ref reach the caller's dictionary.
                if (current.ActionType.Properties != null)
                foreach (CSharpScriptProperty property in current.ActionType.Properties)
                {
                    string constantID = property.ObjectConstantID;
                    string path = property.SubPath;

                    if (constantID == null) constantID = "";
                    if (path == null) path = "";
                    constantID = @"""" + constantID + @"""";
                    path = @"""" + path + @"""";

                    cMethod = cMethod + "if (" + property.ObjectCastName + " != null)" + Environment.NewLine;
                    cMethod = cMethod + "  {" + Environment.NewLine;
                    cMethod = cMethod + "      SetObject(ref Values," + constantID + "," + path + ",\"" + property.ObjectTypeFullName.ToString() + "\"," + property.ObjectCastName + ");" + Environment.NewLine;
                    cMethod = cMethod + "  }" + Environment.NewLine;
                }
                cMethod = cMethod + "} // end of action method" + Environment.NewLine+ Environment.NewLine;

                // Both per-item files use the same usings and differ only in the text put in at
                // the method marker.
                outputScript = CoreScript;
                outputScript = outputScript.Replace(usingSignature, usings);
                outputScript = outputScript.Replace(methodSignature, cMethod);
                WriteFile(classOutput, outputScript);
                
				
				
				
                includedClasses = includedClasses + "\t    <Compile Include =\"" + classOutput.Replace(entireOutputPath + @"\", "") + "\"/>" + Environment.NewLine;
               
            }



            // After the loop, the shared files are written. ConstantHelperMethods.CS in
            // FullMethodSignatures holds the text of HelperMethods.txt.
            string helperMethods = GetResource("HelperMethods.txt");
            var script = CoreScript;
            script = CoreScript.Replace(usingSignature, commonUsings);
            script = script.Replace(methodSignature, helperMethods);
            string helper_path = fullsig+ @"ConstantHelperMethods.CS"; ;
            WriteFile(helper_path, script);
            includedClasses = includedClasses + "\t    <Compile Include =\"" + helper_path.Replace(entireOutputPath + @"\", "") + "\"/>" + Environment.NewLine;


            var script2 = CoreScript;
            script2 = CoreScript.Replace(usingSignature, commonUsings);
            // CIC_HELPER_METHODS.CS at the project root holds only a placeholder comment inside
            // the class template.
            script2 = script2.Replace(methodSignature, "// Place Helper Methods here from link");
            helper_path = entireOutputPath + @"CIC_HELPER_METHODS.CS"; ;
            WriteFile(helper_path, script2);
            includedClasses = includedClasses + "\t    <Compile Include =\"" + "CIC_HELPER_METHODS.CS" + "\"/>" + Environment.NewLine;





            // RunAction.CS wraps the collected dispatcher body in the Integration.txt template.
            string integrationScript = GetResource("Integration.txt");
            integrationScript = integrationScript.Replace(usingSignature, commonUsings);
            integrationScript = integrationScript.Replace(methodSignature, includedMethods);
            string fullIP = fullsig + @"RunAction.CS";
            WriteFile(fullIP, integrationScript);
            includedClasses = includedClasses + "\t    <Compile Include =\"" + fullIP.Replace(entireOutputPath + @"\", "") + "\"/>" + Environment.NewLine;


            // CONSTANTS.txt is written unchanged; no markers are replaced in it.
            string constants = GetResource("CONSTANTS.txt");
            string constOut = entireOutputPath + @"CONSTANTS.CS";
            WriteFile(constOut, constants);
            includedClasses = includedClasses + "\t    <Compile Include =\"" + "CONSTANTS.CS" + "\"/>" + Environment.NewLine;



			// Create solution
            string solution = GetResource("SOLUTION_FILE.txt");
            // The solution goes in the timestamped folder, one level above the project folder. Its
            // template is written without any substitution.
            string solutionPath = folderPath + @"TestAction.sln";
            slnPath = solutionPath;
            WriteFile(solutionPath, solution);

            // CREATE XML PROJECT FILE TO INCLUDE EVERYTHING
            // get output path
            var proj_ref = CopyReferences(entireOutputPath);



            // The project file is written last, once every Compile entry and every copied
            // reference is known.
            string ss = GetResource("csproj.txt");
            ss = ss.Replace("[ClassToInclude]", includedClasses);
            ss = ss.Replace("[MYREFERENCES]", proj_ref);


            string fullpath = entireOutputPath + "ToolboxActionTestProject.csproj";
            WriteFile(fullpath, ss);
           


            return slnPath;
        }


        /// <summary>
        /// Copies each loaded assembly that passes the name filters into ToolboxReferences and
        /// returns Reference elements for the project file. Matching is by substring, so any
        /// FullName containing "System" or "Microsoft", and any code base containing ".exe", is
        /// left out.
        /// </summary>
        string CopyReferences(string outputFolder)
        {
            string path = outputFolder + @"\ToolboxReferences\";
            CreateFolder(path);

            string returnVal = "";
            Assembly[] a = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in a)
            {

                // The try block means an assembly is simply left out if reading its CodeBase
                // throws (dynamic assemblies do) or its file cannot be copied, instead of stopping
                // the whole run.
                try
                {
                    //check if the path contians microsoft.

                    if (!assembly.FullName.Contains("Microsoft") &&
                        !assembly.FullName.Contains("System") &&
                        !assembly.FullName.Contains("mscor") &&
                        !assembly.CodeBase.Contains(".exe") &&
                        !assembly.CodeBase.Contains(@"SMDiagnostics.dll") &&
                        !assembly.CodeBase.Contains(@"System.dll") &&
                        !assembly.CodeBase.Contains(@"PresentationCore.dll") &&
                   
                        !assembly.CodeBase.Contains(@"PresentationFramework.Aero.dll") &&
                        !assembly.CodeBase.Contains(@"PresentationFramework.Aero2.dll") &&
                        !assembly.CodeBase.Contains(@"UIAutomationProvider.dll") &&
                        !assembly.CodeBase.Contains(@"UIAutomationTypes.dll") &&
                        !assembly.CodeBase.Contains(@"WindowsBase.dll") &&
                        !assembly.CodeBase.Contains(@"Xceed") &&
                        !assembly.CodeBase.Contains(@"Entity") &&
                        !assembly.CodeBase.Contains(@"Accessibility.dll")
                       )
                    {
                        string codebase = assembly.CodeBase.Replace("file:///", "").Replace("/", @"\");
                        string new_file = path + Path.GetFileName(codebase);
                      

                        // A copy from an earlier run is deleted first, because File.Copy without
                        // overwrite throws when the target exists.
                        if (File.Exists(new_file))
                            File.Delete(new_file);
                        File.Copy(codebase, new_file);

                       
                        // The reference uses the assembly's full display name, and the HintPath is
                        // the absolute path of the copy.
                        string data = "\t    <Reference Include = \"" + assembly.FullName + "\">" + Environment.NewLine;

                        data = data + "            <HintPath>" + new_file + "</HintPath>" + Environment.NewLine;
                       
                        data = data + "	    </Reference>" + Environment.NewLine;

                        returnVal += data;

                    }
                }
                catch (Exception)
                {

                    // skip this one.
                }
            }

            return returnVal;
        }


        /// <summary>
        /// Builds the call written into each wrapper. A null item gives a commented placeholder.
        /// With no properties the result is "M(ref Values)" plus a newline, and BeforeEvent is
        /// ignored in that case.
        /// </summary>
        public string MethodSignature(ICSharpScriptActionItem item)
        {
            if (item == null)
                return "//ErrorNotSelected()";

            if (item.Properties == null || item.Properties.Length < 1)
            {
                return item.MethodName + "(ref Values)" + Environment.NewLine;
            }


            // Example with properties a and b and BeforeEvent: "M(ref a, ref b, ref
            // proceedProcessing, " is trimmed, the trailing comma is removed and ")" is added,
            // giving "M(ref a, ref b, ref proceedProcessing)".
            string signature = item.MethodName + "(";
            // pass all properties by reference
            foreach (var property in item.Properties)
            {
                signature = signature + "ref " + property.ObjectCastName + ", ";
            }

            if (item.BeforeEvent)
            {
                signature = signature + "ref proceedProcessing, ";
            }

            // Trim first removes the trailing space, so the last character is the comma that is
            // cut off next.
            signature = signature.Trim();
            if (signature.EndsWith(","))
                signature = signature.Substring(0, signature.Length - 1).Trim();

           signature = signature + ")";
           return signature;
        }

        void CreateFolder(string file)
        {
            // Existing folders are left as they are, so repeated calls for the same path are
            // harmless.
            if (!Directory.Exists(file))
            {
                Directory.CreateDirectory(file);
            }
        }




        void WriteFile(string file, string outputScript)
        {
            // An existing file at the path is replaced rather than added to.
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            File.WriteAllText(file, outputScript);
        }
    }
}
