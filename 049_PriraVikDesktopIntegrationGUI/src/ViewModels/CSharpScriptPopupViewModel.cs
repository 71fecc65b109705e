/*
 * Backs a popup in which the user edits a C# snippet that changes an object of a chosen type,
 * along with its using lines and helper methods. Script is where data comes in and goes out.
 * Assigning it resets the editor through Clear and then loads the stored parts, and reading it
 * packs the current text into a new ScriptItem. CompileCommand hands the same parts to
 * CSharpScripting to check that they build. ExampleScriptCommand asks a resolved
 * IGenerateCSharpScript for sample code built around SampleData, and ObjectTreeCommand lists the
 * field paths of ObjecType. Results and errors go out as event-aggregator messages, and
 * SaveCommand publishes the script before closing the window.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Threading;
    using System.Windows.Input;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;

    using Desktop.Integration.GUI.Models;
    using Desktop.Integration.GUI.Events;
    using PriraVik.DataHelper.ImportTemplate;
    using PriraVik.Desktop.Integration.GUI.Views;

    public class CSharpScriptPopupViewModel : PopupViewModelBase, ICSharpScriptPopupViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public CSharpScriptPopupViewModel(ICSharpPopupView view, IEventAggregator eventaggregator
            , IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
            base( view, container, "Link - Custom C# Script", "Link User Interface", "CustomCSharpScript", PopupWindowState.Close)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Publishes on every construction, so each new instance of this popup sends
            // QuickLinksClosed with "Integration Wizard".
            this._EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration Wizard");
            // Subscribes to its own change notifications so that the moment WindowState becomes
            // Open can be caught; Dispose removes this handler.
            this.PropertyChanged += CSharpScriptPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Only undoes the PropertyChanged subscription made in the constructor; any exception from
        /// the removal is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.PropertyChanged -= CSharpScriptPopupViewModel_PropertyChanged;
            }
            catch (Exception)
            {
            
            }
          
        }

        void CSharpScriptPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the change to Open matters; closing the window or changing any other property
            // leaves focus alone.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Open)
            {
                // FocusStart is dropped now and raised again once the short background delay
                // finishes, so it goes from false to true after the window has opened rather than
                // inside the same change notification.
                this.FocusStart = false;

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                // The worker only waits about 50 ms; RunWorkerCompleted is raised on the starting
                // thread when that thread has a synchronization context, as the UI thread does, so
                // FocusStart is set back there.
                worker.DoWork += (s, args) => { Thread.Sleep(50); };
                worker.RunWorkerCompleted += (s, args) => { this.FocusStart = true; };
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Reading builds a fresh ScriptItem each time from the current editor state, so later
        /// edits do not change an item already handed out.
        /// </summary>
        public ScriptItem Script
        {
            get
            {
                ScriptItem i = new ScriptItem();
                i.DataType = (Type)this.ObjecType;
                i.Helper = this.HelperMethods;
                i.Method = this.ModifyObjectScript;
                i.Usings = new List<string>();
                if (this._UsingStatements != null)
                {
                    // Using text is split on both CR and LF with empty pieces dropped, so
                    // "System;\r\nSystem.IO;\r\n" yields two entries, "System;" and "System.IO;".
                    string[] lines = this._UsingStatements.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string item in lines)
                    {
                        i.Usings.Add(item);
                    }
                }
                return i;
            }
            set
            {
                // Clear runs first, so the editor starts from the default skeleton and the three
                // default using lines; a null value leaves just those defaults.
                this.Clear();
                if (value != null)
                {
                    this.ObjecType = value.DataType;
                    this.HelperMethods = value.Helper;
                    this.ModifyObjectScript = value.Method;

                    // An empty or whitespace-only stored method is replaced with the BuildScript
                    // skeleton, which now uses the type assigned just above.
                    if (this.ModifyObjectScript == null || this.ModifyObjectScript.Trim() == "")
                        this.ModifyObjectScript = this.BuildScript();

                    if (value.Usings != null)
                    {
                        foreach (string item in value.Usings)
                        {
                            // Contains is a substring test on the whole text, so an item already
                            // present inside another line is skipped; "System" is not added again
                            // because the default "System;" contains it. Each new item is appended
                            // followed by Environment.NewLine.
                            if (!this.UsingStatements.Contains(item))
                                this.UsingStatements = this.UsingStatements + item + Environment.NewLine;
                        }
                    }
                }
            }
        }

        #region ObjectTreeCommand
        private RelayCommand _ObjectTreeCommand;
        public ICommand ObjectTreeCommand
        {
            get
            {
                // Created on first read and then reused; its CanExecute returns true, as for every
                // command in this class.
                if (this._ObjectTreeCommand == null)
                    this._ObjectTreeCommand = new RelayCommand((param) => this.ViewObject(),
                                                            (param) => { return true; });
                return this._ObjectTreeCommand;
            }
        }
        #endregion ObjectTreeCommand

        #region SampleData
        /// <summary>
        /// SampleData becomes the value of the "table" input handed to the example-script
        /// generator.
        /// </summary>
        private DataTable _SampleData;
        public DataTable SampleData
        {
            get
            {
                return this._SampleData;
            }
            set
            {
                this._SampleData = value;
                this.OnPropertyChanged("SampleData");
            }
        }
        #endregion SampleData

        #region ExampleScriptCommand
        private RelayCommand _ExampleScriptCommand;
        public ICommand ExampleScriptCommand
        {
            get
            {
                if (this._ExampleScriptCommand == null)
                    this._ExampleScriptCommand = new RelayCommand((param) => {
                        try
                        {
                            // Resolution happens inside the try, so a missing registration
                            // produces the same "Error loading" message as a failure inside
                            // GetScript.
                            IGenerateCSharpScript returns = this._Container.Resolve<IGenerateCSharpScript>();
                            List<ScriptOutputItem> scriptoutput = new List<ScriptOutputItem>();

                            // Two descriptors tell the generator which inputs exist: the DataTable
                            // named "table", exposed as "myTable" with SampleData as its value,
                            // and the edited object named "o", exposed as "obj" with ObjecType as
                            // its type and no value.
                            ScriptOutputItem table = new ScriptOutputItem();
                            table.InputObjectName = "table";
                            table.OutputObjectName = "myTable";
                            table.type = typeof(DataTable);
                            table.Value = this.SampleData;
                            scriptoutput.Add(table);

                            ScriptOutputItem objectitem = new ScriptOutputItem();
                            objectitem.InputObjectName = "o";
                            objectitem.OutputObjectName = "obj";
                            objectitem.type = this.ObjecType;
                            objectitem.Value = null;
                            scriptoutput.Add(objectitem);

                            string s = "";
                            // The generated body is wrapped in a ModifyObject(ref object o,
                            // DataTable table) signature, so the sample shows where "o" and
                            // "table" come from.
                            s += " public void ModifyObject(ref object o, System.Data.DataTable table)" + Environment.NewLine;
                            s += "{" + Environment.NewLine + Environment.NewLine;

                            s += returns.GetScript(scriptoutput);

                            s += Environment.NewLine + Environment.NewLine;
                            s += "}" + Environment.NewLine;

                            ViewTextItem vt = new ViewTextItem();
                            vt.Text = s;
                            vt.TitleName = "Sample Script";

                            // The sample is only shown, through a DisplayTextString event titled
                            // "Sample Script"; it is not copied into ModifyObjectScript.
                            this._EventAggregator.GetEvent<DisplayTextString>().Publish(vt);
                        }
                        catch (Exception)
                        {
                            Message m = new Message();
                            m.Title = "Error";
                            m.MessageContents = "Error loading c# script generation service.";
                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }

                            
                    }, (param) => { return true; });
                return this._ExampleScriptCommand;
            }
        }
        #endregion ExampleScriptCommand

        /// <summary>
        /// Does nothing when no object type is set. Otherwise GetFields flattens ObjecType into a
        /// field list, and each field becomes one row of path, type name and valid values,
        /// published as the "Object Tree" table.
        /// </summary>
        private void ViewObject()
        {
            if (this.ObjecType != null)
            {
                List<PriraVik.DataHelper.ImportTemplate.Field> result = new List<PriraVik.DataHelper.ImportTemplate.Field>();
                PriraVik.DataHelper.ImportTemplate.ObjectsToFields.GetFields(this.ObjecType, "", ref result, "", true);

                DataTable table = new DataTable();
                table.Columns.Add("Path");
                table.Columns.Add("DataType");
                table.Columns.Add("Valid Values");

                foreach (PriraVik.DataHelper.ImportTemplate.Field f in result)
                {
                    string values = "";
                    // Paths are rewritten as member access on the "obj" variable that BuildScript
                    // declares; a field path of "->Address->City" would become "obj.Address.City".
                    string path = "obj" + f.FieldPath.Replace("->", ".");
                    
                    if (f.FieldType.IsEnum)
                    {
                        // Each enum member is listed on its own line as type name, dot and member
                        // name; booleans get "true/false" and other types leave the column empty.
                        foreach (object item in Enum.GetValues(f.FieldType))
                        {
                            values += f.FieldType.ToString() + "." + item.ToString() + Environment.NewLine;
                        }
                        if (values.EndsWith(","))
                            values = values.Substring(0, values.Length - 1);
                    }
                    else if (f.FieldType == typeof(bool))
                        values = "true/false";

                    if (values.StartsWith(","))
                        values = values.Substring(1).Trim();

                    // Type.Name carries no namespace, so the DataType column shows short names
                    // such as "String" or "Int32".
                    table.Rows.Add(new object[] { path, f.FieldType.Name.ToString().Replace("System.", ""), values });
                }

                DisplayDataTablePayload payload = new DisplayDataTablePayload();
                payload.Table = table;
                payload.TableName = "Object Tree";

                this._EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(payload);
            }
        }

        #region ModifyObjectScript
        private string _ModifyObjectScript;
        public string ModifyObjectScript
        {
            get
            {
                return this._ModifyObjectScript;
            }
            set
            {
                this._ModifyObjectScript = value;
                this.OnPropertyChanged("ModifyObjectScript");
            }
        }
        #endregion ModifyObjectScript

        #region UsingStatements
        private string _UsingStatements;
        public string UsingStatements
        {
            get
            {
                return this._UsingStatements;
            }
            set
            {
                this._UsingStatements = value;
                this.OnPropertyChanged("UsingStatements");
            }
        }
        #endregion UsingStatements

        #region HelperMethods
        private string _HelperMethods;
        public string HelperMethods
        {
            get
            {
                return this._HelperMethods;
            }
            set
            {
                this._HelperMethods = value;
                this.OnPropertyChanged("HelperMethods");
            }
        }
        #endregion HelperMethods

        #region ObjectType
        private Type _ObjecType;
        /// <summary>
        /// Serves both as the cast target in BuildScript and as the single type passed to the
        /// compiler.
        /// </summary>
        public Type ObjecType
        {
            get
            {
                return this._ObjecType;
            }
            set
            {
                this._ObjecType = value;
                this.OnPropertyChanged("ObjecType");
            }
        }
        #endregion ObjectType

        #region CompileCommand
        private RelayCommand _ComplieCommand;
        public ICommand CompileCommand
        {
            get
            {
                if (this._ComplieCommand == null)
                    this._ComplieCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            CSharpScripting tryscript = new CSharpScripting();

                            // CR and LF are both mapped to "|" before splitting, with empty pieces
                            // dropped, so Windows and Unix line endings give the same list.
                            string[] libs = this.UsingStatements.Replace("\n", "|").Replace("\r", "|").Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                            // Without an object type the compiler receives an empty type array
                            // rather than null.
                            Type[] t = new Type[0];
                            if (this._ObjecType != null)
                                t = new Type[] { this._ObjecType };
                            // Only the outcome is used: success reports the generated class name,
                            // and the compiled result is neither kept nor saved.
                            CSharpScripting.CompileResults results = tryscript.CreateScript(this.ModifyObjectScript, t, libs, this.HelperMethods);

                            Message m = new Message();
                            m.Title = "Success";
                            m.MessageContents = "Building of modification class `" + results.ClassName + "` successful";
                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }

                        catch (Exception ex)
                        {
                            string message = "Error building script:\n";
                            // The whole inner-exception chain is appended, so errors wrapped
                            // inside outer exceptions still reach the user.
                            this.getExc(ex, ref message);

                            Message m = new Message()
                            {
                                Title = "Build Error",
                                MessageContents = message
                            };
                            m.MessageContents = m.MessageContents + "\n\nPlease ensure the syntax of your script is valid.\n";
                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    }, (param) =>
                    { return true; });
                return this._ComplieCommand;
            }
        }

        /// <summary>
        /// Appends the exception's message and then recurses into InnerException, outermost first,
        /// one per line; an outer "A" wrapping an inner "B" turns "Error building script:\n" into
        /// "Error building script:\nA\nB\n".
        /// </summary>
        private void getExc(Exception ex, ref string s)
        {
            if (ex != null)
                s = s + ex.Message + "\n";

            if (ex.InnerException != null)
                this.getExc(ex.InnerException, ref s);
        }
        #endregion CompileCommand

        #region ClearCommand
        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                    this._ClearCommand = new RelayCommand((param) => this.Clear(), (param) => { return true; });
                return this._ClearCommand;
            }
        }

        /// <summary>
        /// Builds the default method body: a null check on o and, when ObjecType is set, a cast to
        /// its full name into a variable obj. For DataTable the cast line reads "var obj =
        /// (System.Data.DataTable)o;"; without a type only the empty if block remains.
        /// </summary>
        private string BuildScript()
        {
            string s = "";
            s = s + "if (o != null)" + Environment.NewLine;
            s = s + "{" + Environment.NewLine;

            if (this.ObjecType != null)
            {
                s = s + "   // Cast to useable data type:  " + this.ObjecType.FullName + Environment.NewLine;
                s = s + "   var obj = (" + this.ObjecType.FullName + ")o;" + Environment.NewLine;
            }

            s = s + "}// end of null if" + Environment.NewLine;
            return s;
        }

        private void Clear()
        {
            // FocusStart is lowered before and raised after the reset, the same false-then-true
            // sequence used when the window opens.
            this.FocusStart = false;
            this.ModifyObjectScript = this.BuildScript();
            // Three default lines separated by "\n"; both the Script getter and CompileCommand
            // split on LF, so these become three entries.
            this.UsingStatements = "System;\nSystem.Text;\nSystem.IO;\n";
            this.HelperMethods = "";
            this.FocusStart = true;
        }
        #endregion ClearCommand

        #region SaveCommand
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                    this._SaveCommand = new RelayCommand((param) =>
                    {
                        SaveScriptPayload payload = new SaveScriptPayload();
                        // The Script getter snapshots the current editor contents into a new item
                        // before the window closes.
                        payload.Script = this.Script;

                        this._EventAggregator.GetEvent<SaveScriptEvent>().Publish(payload);

                        this.WindowState = PopupWindowState.Close;
                    }, (param) => { return true; });
                return this._SaveCommand;
            }
        }
        #endregion SaveCommand

        #region CancelCommand
        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                    this._CancelCommand = new RelayCommand((param) => { this.WindowState = PopupWindowState.Close; }, (param) => { return true; });
                return this._CancelCommand;
            }
        }
        #endregion CancelCommand
    }
}
