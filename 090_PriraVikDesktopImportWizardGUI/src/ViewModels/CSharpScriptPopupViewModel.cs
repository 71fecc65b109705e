/*
 * Backs the popup where users write a C# modification script for imported objects: a using list,
 * helper methods and a method body aimed at the type in ObjecType. The Script property converts
 * between these separate editable strings and a ScriptItem, and its setter resets the editor
 * before loading one. Commands compile the script through CSharpScripting, show a generated
 * sample, list the target type's fields, reset or close the popup. Save publishes the assembled
 * ScriptItem through SaveScriptEvent. Results and errors reach the user through events published
 * on the aggregator rather than through return values.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using PriraVik.Desktop.ImportWizard.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Input;

namespace PriraVik.Desktop.ImportWizard.GUI.ViewModels
{
    public class CSharpScriptPopupViewModel : PopupViewModelBase, ICSharpScriptPopupViewModel
    {
        #region Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private RelayCommand _ObjectTreeCommand;
        private DataTable _SampleData;
        private RelayCommand _ExampleScriptCommand;
        private string _ModifyObjectScript;
        private string _UsingStatements;
        private string _HelperMethods;
        /// <summary>
        /// Target type of the script. It drives the cast in BuildScript, the obj entry of the
        /// sample, the object tree and the compile reference list; null leaves all four without a
        /// type.
        /// </summary>
        private Type _ObjecType;
        /// <summary>
        /// Backing field for CompileCommand.
        /// </summary>
        private RelayCommand _ComplieCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        #endregion

        #region Constructors

        /// <summary>
        /// Starts in the Closed state through the base class. Construction itself publishes
        /// QuickLinksClosed, so quick links close as soon as the container builds this popup.
        /// </summary>
        public CSharpScriptPopupViewModel(ICSharpScriptPopupView view
                                     , IEventAggregator eventaggregator
                                     , IUnityContainer container
                                     , ILogger logger
                                     , IUserSecurityPermissions securityRegistry)
            :base(view, container, "Custom C# Script", "Import Wizard GUI", "CustomCSharpScript", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            //close quick links
            this._EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration Wizard");
            this.PropertyChanged += CSharpScriptPopupViewModel_PropertyChanged;
        }


        #endregion Constructors

        #region Public Members

        /// <summary>
        /// Each time WindowState changes to Open, FocusStart is driven false and then back to true
        /// about 50 ms later, so a false-to-true change occurs even if the flag was already true.
        /// </summary>
        void CSharpScriptPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if(this.WindowState == PopupWindowState.Open)
                {
                    FocusStart = false;
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = false;
                    bw.DoWork += delegate(object s, DoWorkEventArgs args) { Thread.Sleep(50); };
                    // BackgroundWorker raises RunWorkerCompleted through the synchronization
                    // context captured when RunWorkerAsync was called, so FocusStart is set back
                    // on that thread.
                    bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args) { FocusStart = true; };
                    bw.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// The getter builds a fresh ScriptItem on each read, so changes made to the returned
        /// object do not flow back into the editor.
        /// </summary>
        public ScriptItem Script
        {
            get
            {
                ScriptItem s = new ScriptItem();
                s.DataType = ObjecType;
                s.Helper = HelperMethods;
                s.Method = ModifyObjectScript;
                s.Usings = new List<string>();
                if (this._UsingStatements != null)
                { 
                    // Splitting on CR and LF separately, with empty entries removed, turns each
                    // typed line into one entry. The default text from Clear yields "System;",
                    // "System.Text;" and "System.IO;", semicolons included.
                    foreach (string u in this._UsingStatements.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        s.Usings.Add(u);
                    }
                }
                return s;
            }
            set
            {
                // Clear runs first, so any part the value leaves unset falls back to the defaults,
                // and a null value leaves only the reset editor.
                Clear();
                if (value != null)
                {
                    this.ObjecType = value.DataType;
                    this.HelperMethods = value.Helper;
                    this.ModifyObjectScript = value.Method;
                    // ObjecType is assigned above before this check, so a blank method body is
                    // replaced by a skeleton that casts to the incoming type.
                    if (this.ModifyObjectScript == null || this.ModifyObjectScript.Trim() == "")
                    {
                        this.ModifyObjectScript = this.BuildScript();
                    }
                    if (value.Usings != null)
                    {
                        foreach (string s in value.Usings)
                        {
                            // Contains is a substring test on the whole using text, so an entry
                            // such as "System" counts as present because the default text already
                            // holds "System;". Other entries are appended one per line.
                            if (!this.UsingStatements.Contains(s)) { this.UsingStatements += s + Environment.NewLine; }
                        }
                    }
                }
            }
        }


        #region Commands

        public ICommand ObjectTreeCommand
        {
            get
            {
                if (_ObjectTreeCommand == null)
                {
                    _ObjectTreeCommand = new RelayCommand(param =>
                    {
                        ViewObject();
                    }
                        , param => true);
                }

                return _ObjectTreeCommand;
            }
        }


        /// <summary>
        /// Passed as the value of the table input when the example script is generated.
        /// </summary>
        public DataTable SampleData
        {
            get { return _SampleData; }
            set
            {
                _SampleData = value;
                OnPropertyChanged("SampleData");
            }
        }

        public ICommand ExampleScriptCommand
        {
            get
            {
                if (_ExampleScriptCommand == null)
                {
                    _ExampleScriptCommand = new RelayCommand(param =>
                    {
                        // The whole build, including resolving IGenerateCSharpScript, sits inside
                        // the try, so any failure shows the same generic message.
                        try
                        {
                        IGenerateCSharpScript ScriptService = _Container.Resolve<IGenerateCSharpScript>();
                        List<ScriptOutputItem> outputItems = new List<ScriptOutputItem>();
                        // Two inputs go to the generator. The table argument is exposed as myTable
                        // with SampleData as its value, and the o argument is exposed as obj,
                        // typed to ObjecType, with no value.
                        outputItems.Add(new ScriptOutputItem { InputObjectName = "table", OutputObjectName = "myTable", type = typeof(DataTable), Value = SampleData});
                        outputItems.Add(new ScriptOutputItem { InputObjectName = "o", OutputObjectName = "obj", type = _ObjecType, Value = null });
                        String script = "";
                        // Wraps the generated body in a ModifyObject method whose parameter names
                        // match the input names above. The result is only displayed and is not
                        // placed in the editor.
                        script += " public void ModifyObject(ref object o, System.Data.DataTable table)" + Environment.NewLine;
                        script += "{"+ Environment.NewLine + Environment.NewLine;

                        script += ScriptService.GetScript(outputItems);

                        script += Environment.NewLine + Environment.NewLine;
                        script += "}" + Environment.NewLine;

                        _EventAggregator.GetEvent<DisplayTextString>().Publish(new ViewTextItem { Text = script, TitleName = "Sample Script" });
                        }
                        catch(Exception )
                        {
                            Message msg = new Message { Title = "Error", MessageContents=  "Error loading c# script generation service."};
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            
                        }
                    }, param => true);
                }
                return _ExampleScriptCommand;
            }
        }

        /// <summary>
        /// Does nothing when no target type is set. Otherwise it flattens the type's fields through
        /// ObjectsToFields.GetFields into a three-column table and publishes it for display.
        /// </summary>
        private void ViewObject()
        {
            if(this._ObjecType != null)
            {
                List<PriraVik.DataHelper.ImportTemplate.Field> fields = new List<PriraVik.DataHelper.ImportTemplate.Field>();
                PriraVik.DataHelper.ImportTemplate.ObjectsToFields.GetFields(this._ObjecType, "", ref fields, "", true);
                DataTable tbl = new DataTable();
                tbl.Columns.Add("Path");
                tbl.Columns.Add("DataType");
                tbl.Columns.Add("Valid Values");

                foreach (PriraVik.DataHelper.ImportTemplate.Field f in fields)
                {
                    string values = "";
                    // Paths are shown in script form: a FieldPath of "->Name" becomes "obj.Name",
                    // matching the obj variable declared by BuildScript.
                    string path = "obj" + f.FieldPath.Replace("->", ".");
                    //check for enum
                    if (f.FieldType.IsEnum)
                    {
                        // Each enum member is listed as its fully qualified enum type name plus
                        // the member, one per line, ready to paste into a script.
                        foreach(var v in Enum.GetValues(f.FieldType))
                        {
                            values += f.FieldType.ToString() + "." + v.ToString() + Environment.NewLine;
                        }
                        if(values.EndsWith(","))
                        {
                            values = values.Substring(0, values.Length - 1);
                        }
                    }
                    else if(f.FieldType == typeof(Boolean))
                    {
                        values = "true/false";
                    }
                    if(values.StartsWith(","))
                    {
                        values = values.Substring(1).Trim();
                    }
                    tbl.Rows.Add(new String[] {path, f.FieldType.Name.ToString().Replace("System.","") , values });
                }
                DisplayDataTablePayload args =  new DisplayDataTablePayload();
                args.Table = tbl;
                args.TableName = "Object Tree";
                _EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(args);
            }
        }

        public string ModifyObjectScript
        {
            get { return _ModifyObjectScript; }
            set
            {
                _ModifyObjectScript = value;
                OnPropertyChanged("ModifyObjectScript");
            }
        }

        public string UsingStatements
        {
            get { return _UsingStatements; }
            set
            {
                _UsingStatements = value;
                OnPropertyChanged("UsingStatements");
            }
        }

        public string HelperMethods
        {
            get { return _HelperMethods; }
            set
            {
                _HelperMethods = value;
                OnPropertyChanged("HelperMethods");
            }
        }

        public Type ObjecType
        {
            get { return _ObjecType; }
            set
            {
                _ObjecType = value;
                OnPropertyChanged("ObjecType");
            }
        }

        public ICommand CompileCommand
        {
            get
            {
                if (_ComplieCommand == null)
                {
                    _ComplieCommand = new RelayCommand(param =>
                    {
                        try
                        { 
                            CSharpScripting s = new CSharpScripting();
                            // CR and LF both become the separator and empty pieces are dropped, so
                            // Windows and Unix line endings give the same list;
                            // "System;\r\nSystem.Text;" yields two entries.
                            string us = this.UsingStatements.Replace("\n", "|").Replace("\r", "|");
                            string[] usings = us.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                            // Only ObjecType is passed as an extra reference, and none is passed
                            // when it is unset.
                            Type[] references = new Type[]{};
                            if (this._ObjecType != null)
                            {
                                references = new Type[] { this._ObjecType };
                            }
                            // Compiles only to check the script; the result is used just for its
                            // class name in the success message.
                            CSharpScripting.CompileResults results = s.CreateScript(this.ModifyObjectScript, references, usings, this.HelperMethods);
                            Message msg = new Message();
                            msg.Title = "Success";
                            msg.MessageContents = "Building of modification class `" + results.ClassName + "` successful";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                        catch(Exception ex)
                        {
                            // Send message to the user.
                            string e = "Error building script:\n";
                            getExc(ex, ref e);
                            Message msg = new Message();
                            msg.Title = "Build Error";
                            msg.MessageContents = e;
                            msg.MessageContents += "\n\nPlease ensure the syntax of your script is valid.\n";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    }, param => true);
                }
                return _ComplieCommand;
            }
        }

        /// <summary>
        /// Appends the message of the exception and of each inner exception, one per line. An outer
        /// "A" wrapping an inner "B" turns the prefix into "Error building script:\nA\nB\n".
        /// </summary>
        private void getExc(Exception ex, ref string s)
        {
            if (ex != null)
            {
                s += ex.Message + "\n";
            }
            if (ex.InnerException != null)
            {
                getExc(ex.InnerException, ref s);
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Clear();
                    }
                        , param => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Produces the default method body: an empty null check on o, plus a cast of o to the full
        /// name of ObjecType into obj when a type is set.
        /// </summary>
        private string BuildScript()
        {
            string script = "";
            script += "if (o != null)" + Environment.NewLine;
            script += "{" + Environment.NewLine;
            if (_ObjecType != null)
            {
                script += "   // Cast to useable data type:  " + _ObjecType.FullName + Environment.NewLine;
                script += "   var obj = (" + _ObjecType.FullName + ")o;" + Environment.NewLine;
            }
            script += "}// end of null if" + Environment.NewLine;
                
            return script;
        }

        /// <summary>
        /// FocusStart is lowered before the reset and raised after it, so there is a false-to-true
        /// change once the three texts are restored.
        /// </summary>
        private void Clear()
        {

            this.FocusStart = false;

            // BuildScript reads the current ObjecType, which Clear leaves untouched.
            ModifyObjectScript = BuildScript();
            UsingStatements = "System;\nSystem.Text;\nSystem.IO;\n";
            HelperMethods = "";

            this.FocusStart = true;
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        SaveScriptPayload payload = new SaveScriptPayload();
                        // Snapshots the editor through the Script getter before closing, so
                        // subscribers get the text as it stood at Save.
                        payload.Script = this.Script;
                        this._EventAggregator.GetEvent<SaveScriptEvent>().Publish(payload);

                        this.WindowState = PopupWindowState.Closed;

                    }
                        , param => true);
                }

                return _SaveCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Closes without publishing anything. The edited text stays in this view
                        // model until the next Script assignment or Clear.
                        this.WindowState = PopupWindowState.Closed;
                    }
                        , param => true);
                }
                return _CancelCommand;
            }
        }

        #endregion Commands

        #endregion

        #region Public Methods

        #endregion

        #region Private Methods

        #endregion
    }
}
