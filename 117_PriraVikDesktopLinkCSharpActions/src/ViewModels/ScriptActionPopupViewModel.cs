/*
 * Backs a popup for editing a C# script action or logic item: the user picks an action type from
 * the items the Unity container resolves, edits the method body, using lines, helper methods and
 * class name, and can generate, compile, back up or restore the script. The Item property packs
 * these fields into a ScriptActionSettings and unpacks them back, which ties together backup,
 * restore and the database save. Saving first compiles on a background task, then saves at once or
 * after a Yes answer, writing a WizardEventSubItem through the sub-item provider and optionally
 * rebuilding all scripts. Status dialogs, messages and saved-item notices go out as event
 * aggregator events, posted to the UI dispatcher when raised from background work. DatabaseID and
 * EventParentID must be set before a save for it to update an existing row rather than insert one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Input;
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Link.CSharpActions.Actions;
using PriraVik.Desktop.Link.CSharpActions.Backup;
using PriraVik.Desktop.Link.CSharpActions.Models;
using PriraVik.Desktop.Link.CSharpActions.Views;
using PriraVik.Desktop.Link.CSharpActions.Shipping;
using System.Diagnostics;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using System.IO;

namespace PriraVik.Desktop.Link.CSharpActions.ViewModels
{
	/// <summary>
	/// Serves both as the popup's view model and as a sub-item control of its parent event, so the
	/// same instance is shown, edited and written to the database.
	/// </summary>
	public class ScriptActionPopupViewModel : PopupViewModelBase, IScriptActionPopupViewModel, ISubItemControl
	{
		private IEventAggregator _EventAggregator; // Sends messages
		private IUnityContainer _Container; // IoC Used to create objects in viewmodel
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;
		/// <summary>
		/// Derived text set only by the SelectedActionType setter; it is not recomputed when
		/// LogicItem changes.
		/// </summary>
		private string _ScriptSignature;
		private List<ICSharpScriptActionItem> _ScriptItems;
		private ICSharpScriptActionItem _SelectedActionType;
		/// <summary>
		/// Switches the display Name, the stored ItemType and the default "return true;" body
		/// between the logic and action variants.
		/// </summary>
		private bool _LogicItem;
		private bool _DisplayExceptions;
		private RelayCommand _CreateLinkScriptCommand;
		private RelayCommand _CreateItemCommand;
		private RelayCommand _RestoreCommand;
		private RelayCommand _BackupCommand;
		private RelayCommand _ClearCommand;
		private DataTable _SampleData;
		private RelayCommand _ObjectTreeCommand;
		private RelayCommand _ExampleScriptCommand;
		private RelayCommand _GetScriptCommand;
		private string _ClassName;
		/// <summary>
		/// Cache behind CompileCommand; like the other command fields it is created on first read
		/// of its property and then reused.
		/// </summary>
		private RelayCommand _ComplieCommand;
		/// <summary>
		/// Null until the first insert; SaveAndClose then stores the provider's returned id so
		/// later saves update that row.
		/// </summary>
		private int? _DatabaseID;
		private int? _EventParentID;
		private RelayCommand _CancelCommand;
		private bool _RebuildOnSave;
		private RelayCommand _SaveCommand;

		#region Const / Constructor

		/// <summary>
		/// Steps run in order: Clear resets the editor fields, the items are resolved and sorted by
		/// Name, the first one is selected, and the saved RebuildOnSave flag is loaded. The focus
		/// handler is attached last, so property changes raised during construction do not start
		/// it.
		/// </summary>
		public ScriptActionPopupViewModel(IScriptActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
			: base(view, container, "C# Script Action", "Link Script Actions", "CSharpCustomActionScript", PopupWindowState.Minimized)
		{
			_LogicItem = LogicItem;
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
			Clear();
			_EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration Wizard");
			try
			{
				// Any resolve failure is swallowed, which leaves ScriptItems null; no type is then
				// selected and ScriptSignature stays unset.
				var items = _Container.ResolveAll<ICSharpScriptActionItem>();
				// This should be alphabetised
				ScriptItems = items.OrderBy(k1 => k1.Name).ToList();
			}
			catch (Exception) { }
			if (ScriptItems != null && ScriptItems.Count > 0)
			{
				// Going through the property, not the field, runs the setter, which also computes
				// ScriptSignature for the current LogicItem value.
				SelectedActionType = ScriptItems[0];
			}

			// LoadSettings writes the backing field directly, so loading does not trigger the
			// setter's SaveSettings call.
			LoadSettings();
			this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(CSharpScriptPopupViewModel_PropertyChanged);
		}

		public ICommand CreateLinkScriptCommand
		{
			get
			{
				if (_CreateLinkScriptCommand == null)
				{
					_CreateLinkScriptCommand = new RelayCommand(
						param =>
						{
							// A new popup view model is resolved on each execution and handed to
							// whoever opens popups through OpenPopupWindow.
							var vm = _Container.Resolve<CreateLinkSolutionPopupViewModel>();
							_EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
						},
						param => true);
				}
				return _CreateLinkScriptCommand;
			}
		}

		

		public ICommand CreateItemCommand
		{
			get
			{
				if (_CreateItemCommand == null)
				{
					_CreateItemCommand = new RelayCommand(
						param =>
						{
							// The check compares exact runtime types, so instances of types
							// derived from CSharpScriptProperty are ignored as well as null.
							if (param == null || param.GetType() != typeof(CSharpScriptProperty))
								return;
							CSharpScriptProperty p1 = (CSharpScriptProperty)param;
							List<ScriptOutputItem> inputObjects = new List<ScriptOutputItem>();
							// One input item whose input and output names are both the property's
							// cast name, typed from its full type name, with no value, so the
							// generator writes code for that single object.
							inputObjects.Add(new ScriptOutputItem() { InputObjectName = p1.ObjectCastName, OutputObjectName = p1.ObjectCastName, type = GetTypes.ReturnType(p1.ObjectTypeFullName), Value = null });
							var h = _Container.Resolve<IGenerateCSharpScript>();
							string msg = h.GetScript(inputObjects);
							// The final path ends in .TXT, so Process.Start opens the generated
							// text with the shell's handler for text files.
							string fileName = Path.GetTempFileName() + ".CS.TXT";
							System.IO.File.WriteAllText(fileName, msg);
							System.Diagnostics.Process.Start(fileName);
						},
						param => true);
				}
				return _CreateItemCommand;
			}
		}

		

		// This is what allows the first item to get focus after popup is opened.
		void CSharpScriptPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Reacts only when the popup becomes Normal. FocusStart is dropped to false, and after
			// a 50 ms sleep on a worker thread the completion handler sets it back to true, so the
			// view sees a false-to-true change. When the worker is started from the UI thread, its
			// completion runs there too. A logic item with an empty body also gets "return true;"
			// as its starting script.
			if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Normal)
			{
				this.FocusStart = false;
				System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
				worker.WorkerReportsProgress = true;
				worker.WorkerSupportsCancellation = false;
				worker.DoWork += (s, args) =>
				{
					System.Threading.Thread.Sleep(50);
				};
				worker.RunWorkerCompleted += (s, args) =>
				{
					this.FocusStart = true;
					if (LogicItem && string.IsNullOrEmpty(this.ModifyObjectScript))
					{
						this.ModifyObjectScript = "return true;";
						// Raises a change for SelectedActionType without changing it, so bindings
						// that depend on it read it again.
						OnPropertyChanged("SelectedActionType");
					}
				};
				worker.RunWorkerAsync();
			}
		}

		#endregion
		#region Properties
		public List<ICSharpScriptActionItem> ScriptItems
		{
			get { return _ScriptItems; }
			set
			{
				_ScriptItems = value;
				OnPropertyChanged("ScriptItems");
			}
		}

		/// <summary>
		/// Null selection yields the signature text "ErrorNotSelected()"; otherwise the signature
		/// is built from the chosen item and the LogicItem value at the moment of selection.
		/// </summary>
		public ICSharpScriptActionItem SelectedActionType
		{
			get { return _SelectedActionType; }
			set
			{
				_SelectedActionType = value;
				OnPropertyChanged("SelectedActionType");
				if (value == null) ScriptSignature = "ErrorNotSelected()";
				else ScriptSignature = CreateClassMethod.MethodSignature(value, LogicItem);
			}
		}

		public string ScriptSignature
		{
			get { return _ScriptSignature; }
			set
			{
				_ScriptSignature = value;
				OnPropertyChanged("ScriptSignature");
			}
		}

		/// <summary>
		/// Changing this later does not rebuild ScriptSignature; only a new SelectedActionType
		/// does.
		/// </summary>
		public bool LogicItem
		{
			get { return _LogicItem; }
			set
			{
				_LogicItem = value;
				OnPropertyChanged("LogicItem");
			}
		}

		public bool DisplayExceptions
		{
			get { return _DisplayExceptions; }
			set
			{
				_DisplayExceptions = value;
				OnPropertyChanged("DisplayExceptions");
			}
		}



		/// <summary>
		/// These start as empty strings and are overwritten by Clear in the constructor and by the
		/// Item setter.
		/// </summary>
		private string _ModifyObjectScript = "";
		private string _HelperMethods = "";
		private string _UsingStatements = "";

		#endregion

		/// <summary>
		/// The settings type that Item returns and that its setter accepts.
		/// </summary>
		public Type ItemType
		{
			get { return typeof(Actions.ScriptActionSettings); }
		}

		#region ManualItemSelectedCommand

		/// <summary>
		/// Clear uses this result as the starting method body, so a cleared script is empty, which
		/// is what lets the focus handler insert "return true;" for logic items.
		/// </summary>
		private string BuildScript()
		{
			string s1 = "";
			return s1;
		}


		/// <summary>
		/// Rebuilt on every read: a fixed list of helper signatures available to scripts, followed
		/// by the reflected public methods of four screen types. The setter ignores its value and
		/// only raises a change, which makes the view read the text again.
		/// </summary>
		public string PredefinedMethods
		{
			get
			{
				System.Text.StringBuilder sb1 = new System.Text.StringBuilder();
				sb1.Append("// New line constant").Append(System.Environment.NewLine);
				sb1.Append("string NewLine;").Append(System.Environment.NewLine)
					.Append(System.Environment.NewLine);

				sb1.Append("// Used for troubleshooting.  Will display the Type of the object sent to the method.").Append(System.Environment.NewLine);
				sb1.Append("void DisplayType(object o);").Append(System.Environment.NewLine)
					.Append(System.Environment.NewLine);

				sb1.Append("// Log error into `Link Script Actions` Log.").Append(System.Environment.NewLine);
				sb1.Append("void LogError(string message);").Append(System.Environment.NewLine)
					.Append(System.Environment.NewLine);

				sb1.Append("// Log message into `Link Script Actions` Log.").Append(System.Environment.NewLine);
				sb1.Append("void LogMessage(string message);").Append(System.Environment.NewLine)
					.Append(System.Environment.NewLine);

				sb1.Append("// Set focus on screen.").Append(System.Environment.NewLine);
				sb1.Append("void SetFocus(string fieldID);").Append(System.Environment.NewLine)
					.Append(System.Environment.NewLine);

				sb1.Append("// Set value on screen.").Append(System.Environment.NewLine);
				sb1.Append("void SetFieldValue(string fieldID, string value);").Append(System.Environment.NewLine)
					.Append(System.Environment.NewLine);

			sb1.Append("// Publish an object to the screen.  Used to publish shipping and sub objects.").Append(System.Environment.NewLine);
				sb1.Append("void PublishObject(string moduleName, string screenName, object objectToPublish);").Append(System.Environment.NewLine)
					.Append(System.Environment.NewLine);

				sb1.Append("// Display Toolbox Message Box.").Append(System.Environment.NewLine);
				sb1.Append("void DisplayMessage(string msg);").Append(System.Environment.NewLine);
				sb1.Append("void DisplayMessage(string msg, string title);").Append(System.Environment.NewLine)
					.Append(System.Environment.NewLine);

				sb1.Append("// Updates the notification area with a message.").Append(System.Environment.NewLine);
				sb1.Append("void UpdateNotificationArea(string smallMessage, string fullMessage);").Append(System.Environment.NewLine);
				sb1.Append("void UpdateNotificationArea(string message);").Append(System.Environment.NewLine)
					.Append(System.Environment.NewLine);

				sb1.Append("// for getting objects in generic scripts by path and sub path.").Append(System.Environment.NewLine);
				sb1.Append("T GetObject<T>(ref Dictionary<string, object> Values, string path, string subPath);")
					.Append(System.Environment.NewLine);
				sb1.Append("object GetObject(ref Dictionary<string, object> Values, string path, string subPath, string TypeName);")
					.Append(System.Environment.NewLine).Append(System.Environment.NewLine);

				sb1.Append("// for setting objects in generic scripts by path and sub path.").Append(System.Environment.NewLine);
				sb1.Append(" void SetObject(ref Dictionary<string, object> Values, string path, string subPath, string TypeName, object o);")
					.Append(System.Environment.NewLine).Append(System.Environment.NewLine);


				// --- Get Objects Methods

				sb1.Append("// Property:  ").Append(@"ShipScreen" ).Append(System.Environment.NewLine);
				// Appends one formatted line per public method of the type, under the heading
				// written just above.
				ShowMethods(typeof(ShippingScreen), ref sb1);
				sb1.Append(System.Environment.NewLine);

				sb1.Append("// Property:  ").Append(@"LANNEVELShipScreen").Append(System.Environment.NewLine);
				ShowMethods(typeof(LANNEVELShippingScreen), ref sb1);
				sb1.Append(System.Environment.NewLine);

				sb1.Append("// Property:  ").Append(@"ReturnScreen").Append(System.Environment.NewLine);
				ShowMethods(typeof(ReturnsScreen), ref sb1);
				sb1.Append(System.Environment.NewLine);

				sb1.Append("// Property:  ").Append("HoldFile").Append(System.Environment.NewLine);
				ShowMethods(typeof(HoldFile), ref sb1);

				return sb1.ToString();
			}
			set { OnPropertyChanged("PredefinedMethods"); }
		}

		/// <summary>
		/// Each method from GetMethods, which also returns inherited object members and property
		/// accessors, is written as "ReturnType Name (Type name, ...);" and then shortened by text
		/// replacement. For example "System.Boolean IsOpen (System.String id);" becomes "bool
		/// IsOpen (string id);". The two full List`1 patterns must run before the general List`1
		/// replacement, or they would no longer match. Lines left empty after Trim are skipped, and
		/// a reflection error ends the listing silently with the lines already appended.
		/// </summary>
		private static void ShowMethods(Type type, ref System.Text.StringBuilder sb1)
		{
			try
			{
				var pis = type.GetMethods();
				foreach (var pi in pis)
				{
					var pis2 = pi.GetParameters();
					var s1 = string.Join(", ", pi.GetParameters().Select(x => x.ParameterType + " " + x.Name).ToArray());
					System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
					sb2.Append(pi.ReturnType).Append(" ").Append(pi.Name).Append(" (").Append(s1).Append(");");
					sb2.Replace("System.Boolean Equals System.Object obj", "");
					sb2.Replace("System.Collections.Generic.List`1[PriraVik.BusinessObjects.Shipping.HoldFileShipment]", "List<PriraVik.BusinessObjects.Shipping.HoldFileShipment>");
					sb2.Replace("System.Collections.Generic.List`1[PriraVik.BusinessObjects.Shipping.ShipmentSearchCriteria]", "List<PriraVik.BusinessObjects.Shipping.ShipmentSearchCriteria>");
					sb2.Replace("System.Collections.Generic.List`1", "List<");
					sb2.Replace("System.Void", "void");
					sb2.Replace("System.Int32", "int");
					sb2.Replace("System.String", "string");
					sb2.Replace("System.Double", "double");
					// This runs after System.String has become string, which is the only form in
					// which the ToString line matches.
					sb2.Replace("string ToString ();", "");
					// Runs before System.Boolean is shortened to bool, so the Equals line still
					// has its full name here.
					sb2.Replace("System.Boolean Equals (System.Object obj);", "");
					sb2.Replace("int GetHashCode (); ", "");
					sb2.Replace("System.Type GetType (); ", "");
					sb2.Replace("System.Boolean", "bool");

					string s2 = sb2.ToString().Trim();
					if (s2.Length > 0)
						sb1.Append(s2).Append(System.Environment.NewLine);
				}
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Resets only the editable text fields; the selected type, LogicItem, DisplayExceptions
		/// and the database ids are kept. The using text is separated by "\n" and each entry keeps
		/// its trailing semicolon, which is the form Item and Usings pass on.
		/// </summary>
		private void Clear()
		{
			FocusStart = false;
			ModifyObjectScript = BuildScript();
			UsingStatements = "System;\nSystem.Text;\nSystem.IO;\n";
			HelperMethods = "";
			ClassName = "MyCustomCSharpClass";

			// Reset the focus on the popup.
			FocusStart = true;
		}

		#endregion

		#region Restore Command
		/// <summary>
		/// Whatever Restore returns goes through the Item setter, which ignores anything that is
		/// not ScriptActionSettings; errors are shown as a "Restore Error" message instead of being
		/// thrown.
		/// </summary>
		public ICommand RestoreCommand
		{
			get
			{
				if (_RestoreCommand == null)
				{
					_RestoreCommand = new RelayCommand(
						param =>
						{
							try
							{
								var i1 = _Container.Resolve<ICSharpScriptBackup>();
								var o1 = i1.Restore();
								Item = o1;
							}
							catch (Exception e1)
							{
								var m1 = new Message { Title = "Restore Error", MessageContents = e1.Message };
								_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m1);
							}
						},
						param => true);
				}
				return _RestoreCommand;
			}
		}

		public ICommand BackupCommand
		{
			get
			{
				if (_BackupCommand == null)
				{
					_BackupCommand = new RelayCommand(
						param =>
						{
							try
							{
								var i1 = _Container.Resolve<ICSharpScriptBackup>();

								// The Item getter always builds a ScriptActionSettings, so this
								// cast holds.
								i1.Backup(( Actions.ScriptActionSettings ) Item);
							}
							catch (Exception e1)
							{
								var m1 = new Message { Title = "Backup Error", MessageContents = e1.Message };
								_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m1); 
							}
						},
						param => true);
				}
				return _BackupCommand;
			}
		}
		#endregion
		#region Item
		/// <summary>
		/// The getter builds a new snapshot on each read, so editing it does not change this view
		/// model. Spaces are removed from the class name, so "My Class " is stored as "MyClass".
		/// EventImplementationFullTypeName stays unset when no action type is selected.
		/// </summary>
		public object Item
		{
			get
			{
				Actions.ScriptActionSettings item = new Actions.ScriptActionSettings();
				item.HelperMethods = HelperMethods.Trim();
				item.ModifyObjectScript = ModifyObjectScript.Trim();
				item.UsingStatements = new List<string>();
				item.ClassName = ClassName.Replace(" ", "").Trim();
				item.DisplayExceptions = DisplayExceptions;
				item.LogicItem = LogicItem;
				if (SelectedActionType != null)
				{
					item.EventImplementationFullTypeName = SelectedActionType.GetType().FullName;
				}
				if (_UsingStatements != null)
				{
					// With the default text "System;\nSystem.Text;\nSystem.IO;\n" this yields
					// "System;", "System.Text;" and "System.IO;". Empty pieces are dropped, lines
					// are not trimmed, and repeats are skipped while the first-seen order is kept.
					foreach (string us1 in _UsingStatements.Split(new string[] { System.Environment.NewLine, "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries))
					{
						if (!item.UsingStatements.Contains(us1))
							item.UsingStatements.Add(us1);
					}
				}
				return item;
			}
			// The setter ignores null and other types. The selection moves to the item whose
			// runtime full type name matches the stored name: with no match the old selection
			// stays, and with several the last one wins. LogicItem is not read from the settings,
			// so it keeps its current value.
			set
			{
				if (value is Actions.ScriptActionSettings)
				{
					Actions.ScriptActionSettings item = (Actions.ScriptActionSettings)value;
					foreach (ICSharpScriptActionItem action in ScriptItems)
					{
						if (action.GetType().FullName == item.EventImplementationFullTypeName)
							SelectedActionType = action;
					}
					ModifyObjectScript = item.ModifyObjectScript;
					if (item.UsingStatements != null)
					{
						// Incoming usings are de-duplicated and sorted, then appended to the
						// current text. An entry is skipped when it already occurs anywhere in
						// that text as a substring, and existing lines are never removed.
						var usings = item.UsingStatements.Distinct().ToList();
						usings.Sort();
						foreach (string us1 in usings)
							if (!UsingStatements.Contains(us1))
								UsingStatements = UsingStatements + us1 + System.Environment.NewLine;
					}
					HelperMethods = item.HelperMethods;
					ClassName = item.ClassName;
					DisplayExceptions = item.DisplayExceptions;
				}
			}
		}

		/// <summary>
		/// The body text the user edits; ScriptOptions passes it as the method body and Item stores
		/// it trimmed.
		/// </summary>
		public string ModifyObjectScript
		{
			get
			{
				return _ModifyObjectScript;
			}
			set
			{
				_ModifyObjectScript = value;
				OnPropertyChanged("ModifyObjectScript");
			}
		}

		public string UsingStatements
		{
			get
			{
				return _UsingStatements;
			}
			set
			{
				_UsingStatements = value;
				OnPropertyChanged("UsingStatements");
			}
		}

		public string HelperMethods
		{
			get
			{
				return _HelperMethods;
			}
			set
			{
				_HelperMethods = value;
				OnPropertyChanged("HelperMethods");
			}
		}

		#endregion

		#region ClearCommand

		/// <summary>
		/// Runs the same reset as the constructor, so the selected type and the RebuildOnSave
		/// setting survive a clear.
		/// </summary>
		public ICommand ClearCommand
		{
			get
			{
				if (_ClearCommand == null)
				{
					_ClearCommand = new RelayCommand(
						param =>
						{
							Clear();
						},
						param => true);
				}
				return _ClearCommand;
			}
		}

		#endregion

		public DataTable SampleData
		{
			get { return _SampleData; }
			set
			{
				_SampleData = value;
				OnPropertyChanged("SampleData");
			}
		}

		public ICommand ObjectTreeCommand
		{
			get
			{
				if (_ObjectTreeCommand == null)
				{
					_ObjectTreeCommand = new RelayCommand(
						param =>
						{
							// Same exact-type check as CreateItemCommand; the resolved type is
							// then shown as a flattened field table.
							if (param == null || param.GetType() != typeof(CSharpScriptProperty))
								return;
							CSharpScriptProperty p1 = (CSharpScriptProperty)param;
							ViewObject(GetTypes.ReturnType(p1.ObjectTypeFullName));
						},
						param => true);
				}
				return _ObjectTreeCommand;
			}
		}

		/// <summary>
		/// Builds a complete example class for the selected action type: one input per declared
		/// property is fed to the generator, and the result is indented and wrapped with the
		/// current class name, usings and helper methods. Errors, including a missing selection,
		/// are reported as a message rather than thrown.
		/// </summary>
		public ICommand ExampleScriptCommand
		{
			get
			{
				if (_ExampleScriptCommand == null)
				{
					_ExampleScriptCommand = new RelayCommand(
						param =>
						{
							try
							{
								var h = _Container.Resolve<IGenerateCSharpScript>();
								List<ScriptOutputItem> inputObjects = new List<ScriptOutputItem>();
								var o = ScriptOptions;
								if (SelectedActionType.Properties != null)
								foreach (CSharpScriptProperty csscp1 in SelectedActionType.Properties)
								{
									inputObjects.Add(new ScriptOutputItem() { InputObjectName = csscp1.ObjectCastName, OutputObjectName = csscp1.ObjectCastName, type = GetTypes.ReturnType(csscp1.ObjectTypeFullName), Value = null });
								}
								o.Method = h.GetScript(inputObjects);
								// Add tabs
								string script1 = "";
								// Splitting on CR and LF with empty entries removed also drops
								// blank lines, so "a\r\n\r\nb" becomes two lines, each written as
								// two tabs, the text and NewLine.
								string[] lines = o.Method.Split(new string[] { "\r", "\n", Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
								foreach (string line in lines)
								{
									script1 = script1 + "\t\t" + line + Environment.NewLine;
								}
								o.Method = script1;

								string msg = CreateClassMethod.CreateScript(o);
								string fileName = Path.GetTempFileName() + ".CS.TXT";
								System.IO.File.WriteAllText(fileName, msg);
								System.Diagnostics.Process.Start(fileName);
							}
							catch (Exception e1)
							{
								var msg1 = new Message { Title = "Error", MessageContents = "Error loading c# script generation service." + Environment.NewLine + e1.Message };
								_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg1);
							}
						},
						param => true);
				}
				return _ExampleScriptCommand;
			}
		}

		/// <summary>
		/// Flattens the type's members into rows of path, short type name and valid values, and
		/// publishes them as a table named "Object Tree"; a null type publishes nothing. The path
		/// is "obj" plus the field path with "-&gt;" turned into ".", so "-&gt;Shipper-&gt;Name"
		/// would show as "obj.Shipper.Name". Enum fields list each value fully qualified on its own
		/// line, and bool fields show "true/false".
		/// </summary>
		private void ViewObject(Type ObjectType)
		{
			// get a flat list of all objects
			if (ObjectType != null)
			{
				List<Field> fields = new List<Field>();
				ObjectsToFields.GetFields(ObjectType, "", ref fields, "", true);
				DataTable table1 = new DataTable();
				table1.Columns.Add("Path");
				table1.Columns.Add("DataType");
				table1.Columns.Add("Valid Values");
				foreach (Field field in fields)
				{
					string s1 = "";
					string path = @"obj" + field.FieldPath.Replace("->", ".");
					if (field.FieldType.IsEnum)
					{
						foreach (var enumvalue in Enum.GetValues(field.FieldType))
							s1 = s1 + field.FieldType.ToString() + "." + enumvalue.ToString() + Environment.NewLine;
						if (s1.EndsWith(",")) s1 = s1.Substring(0, s1.Length - 1);
					}
					else if (field.FieldType == typeof(bool))
					{
						s1 = "true/false";
					}
					if (s1.StartsWith(",")) s1 = s1.Substring(1).Trim();
					table1.Rows.Add(path, field.FieldType.Name.ToString().Replace("System.", ""), s1);
				}
				var p = new DisplayDataTablePayload();
				p.Table = table1;
				p.TableName = "Object Tree";
				_EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(p);
			}
		}

		/// <summary>
		/// A fresh options object on each read, built from the current fields. ClassName is passed
		/// as typed, without the space removal Item applies, and Usings passes the parsed list with
		/// its semicolons.
		/// </summary>
		private CreateScriptOptions ScriptOptions
		{
			get
			{
				CreateScriptOptions options1 = new CreateScriptOptions();
				
				options1.ClassName = ClassName;
				options1.Usings = Usings;
				options1.HelperMethods = HelperMethods;
				options1.Method = ModifyObjectScript;
				options1.ActionType = SelectedActionType;
				options1.LogicClass = LogicItem;
				return options1;
			}
		}

		#region GetScriptCommand

		public ICommand GetScriptCommand
		{
			get
			{
				if (_GetScriptCommand == null)
				{
					_GetScriptCommand = new RelayCommand(
						param =>
						{
							// Get hidden class / method wrapper for debugging.
							string msg1 = CreateClassMethod.CreateScript(ScriptOptions);
							string fileName = Path.GetTempFileName() + ".CS.TXT";
							System.IO.File.WriteAllText(fileName, msg1);
							System.Diagnostics.Process.Start(fileName);
						},
						param => true);
				}
				return _GetScriptCommand;
			}
		}

		/// <summary>
		/// The getter splits on CR and LF, trims each entry and drops blanks, so "System;\r\n
		/// System.IO;\r\n" gives "System;" and "System.IO;". A null UsingStatements is first set to
		/// "", which raises a change. The setter rebuilds the text with one entry per NewLine and
		/// skips an entry whose text plus ";" already appears.
		/// </summary>
		private List<string> Usings
		{
			get
			{
				if (UsingStatements == null) UsingStatements = "";
				string[] strArray = UsingStatements.Split(new string[] { "\n", "\r", System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
				List<string> list = new List<string>();
				foreach (string str in strArray)
				{
					if (str.Trim() != "") list.Add(str.Trim());
				}
				return list;
			}
			set
			{
				UsingStatements = "";
				if (value != null)
				{
					foreach (string str in value)
						if (!UsingStatements.Contains(str + ";")) UsingStatements = UsingStatements + str + System.Environment.NewLine;
				}
			}
		}

		#endregion

		public string ClassName
		{
			get
			{
				return _ClassName;
			}
			set
			{
				_ClassName = value;
				OnPropertyChanged("ClassName");
			}
		}

		#region CompileCommand

		/// <summary>
		/// Deletes the previously built script file, then compiles the current options. Success is
		/// signalled by an empty return, which both commands test with IsNullOrEmpty; any exception
		/// becomes the error text. It runs on a thread-pool task and reads the bound properties
		/// from there.
		/// </summary>
		private string Compile()
		{
			try
			{
				Models.Paths.TryDeleteFile(Models.Paths.BuiltScriptPath);
				string usings = this.UsingStatements.Replace("\n", "|").Replace("\r", "|");
				string[] usingItems = usings.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
				Type[] types = new Type[] { };
				types = new Type[] { typeof(PriraVik.Desktop.Link.CSharpActions.Actions.IRunAction) };
				var r1 = CreateClassMethod.CompileScript(ScriptOptions);
				return "";
			}
			catch (Exception e1)
			{
				string msg = "Error building script:" + Environment.NewLine + e1.Message;
				return msg;
			}
		}


		/// <summary>
		/// The status dialog is opened through the dispatcher and compilation runs on the thread
		/// pool. The continuation then closes the dialog with the same processID and shows either
		/// success or the error text. The status variable is written by the task and read only in
		/// the continuation, which starts after the task has finished.
		/// </summary>
		public ICommand CompileCommand
		{
			get
			{
				if (_ComplieCommand == null)
				{
					_ComplieCommand = new RelayCommand(
						param =>
						{
							string title = "Success";
							string message = "Your script built without issue.";
							string status = "";
							string processID = Guid.NewGuid().ToString();
							OpenStatusEvent openStatusWindowData = new OpenStatusEvent()
							{
								AllowCancel = false,
								JobGUID = processID,
								Message = "Building Script",
								Title = "Compiling C# Script.  Please wait this can take a few moments."
							};
							System.Threading.Tasks.Task.Run(() =>
							{
								try
								{
									System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
									{
										_EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
									}));
									status = Compile();
								}
								catch ( Exception e1 )
								{
									status = "Error building script: " + e1.Message;
								}
							}).ContinueWith(antecedent =>
							{
								System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
								{
									_EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
									if (!string.IsNullOrEmpty(status))
									{
										title = "Build Error";
										message = status;
									}
									_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { MessageContents = message, Title = title });
								}));
							}, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
						},
						param => true);
				}
				return _ComplieCommand;
			}
		}

		/// <summary>
		/// Only the class name is checked; an empty string means no errors.
		/// </summary>
		public string ValidationErrors
		{
			get
			{
				if (ClassName == null || ClassName.Trim() == "") return "Class name must be populated.";
				return "";
			}
		}

		public int? DatabaseID
		{
			get { return _DatabaseID; }
			set { _DatabaseID = value; }
		}
		/// <summary>
		/// Copied into DatabaseItem as the parent event id.
		/// </summary>
		public int? EventParentID
		{
			get { return _EventParentID; }
			set { _EventParentID = value; }
		}

		/// <summary>Represents the Sub Item type of this Sub Item</summary>
		public SubItemType SubItemType
		{
			get { return SubItemType.CustomSharpScriptAction; }
		}

		/// <summary>Simple string containing name</summary>
		public string Name
		{
			get
			{
				if (LogicItem) return "C# Script Logic";
				return "C# Script Action";
			}
			set
			{
			}
		}

		/// <summary>Used to show the SubItemControl</summary>
		public void Show()
		{
			// Publishes this same instance, so reopening shows the edits still held here.
			_EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
		}


		#endregion

		#region CancelCommand

		public ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand(
						param =>
						{
							// Only minimizes the popup; nothing is saved or reset, and the next
							// Normal state runs the focus handler again.
							this.WindowState = PopupWindowState.Minimized;
						},
						param => true);
				}
				return _CancelCommand;
			}
		}

		#endregion

		#region private methods
		private void UpdateNotificationArea(string message, string longText = "", string tile = "")
		{
			UpdateNotificationArea(message, System.Windows.Media.Colors.Green, longText, tile);
		}

		/// <summary>
		/// Publishing is posted to the UI dispatcher so background tasks can call this. If
		/// scheduling fails, for example when Application.Current is null, the exception is
		/// swallowed and no notice appears.
		/// </summary>
		private void UpdateNotificationArea(string message, System.Windows.Media.Color color, string longText = "", string tile = "")
		{
			try
			{
				System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					_EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
					{
						Color = color,
						ReadMoreText = longText,
						ReadMoreTextTitle = tile,
						Text = message
					});
				}));
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region RebuildOnSave
		/// <summary>
		/// Each change is written to user settings at once; the constructor loads the value through
		/// the field, so loading does not write it back.
		/// </summary>
		public bool RebuildOnSave
		{
			get { return _RebuildOnSave; }
			set
			{
				_RebuildOnSave = value;
				OnPropertyChanged("RebuildOnSave");
				SaveSettings();
			}
		}

		/// <summary>
		/// Writes the item again, updating when DatabaseID is set (as it is after SaveAndClose's
		/// insert), clears the built script and recompiles every script. Errors inside the task are
		/// swallowed, so the completion notice with the current time is posted whether or not the
		/// rebuild worked. The outer catch covers only failures to start the task.
		/// </summary>
		private void ComplieOnBackgroundThreadWithoutBlocking()
		{
			try
			{
				System.Threading.Tasks.Task.Run(() =>
				{
					try
					{
						var provider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
						var dbItem = DatabaseItem;
						if (DatabaseID.HasValue)
						{
							provider.Update(dbItem);
						}
						else
						{
							DatabaseID = provider.Insert(dbItem);
						}
						Models.Paths.TryDeleteFile(Models.Paths.BuiltScriptPath);
						var scriptService = _Container.Resolve<ICompliedScriptsService>();
						scriptService.ReloadAndRecomplieAllScripts();
					}
					catch (Exception)
					{

					}
				}).ContinueWith(antecedent =>
				{
					UpdateNotificationArea("Link Rebuild Complete: " + System.DateTime.Now.ToLongTimeString(), "", "");
				}, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
			}
			catch (Exception e1)
			{
				var msg1 = new Message() { Title = "Database Error", MessageContents = "Error saving action item: " + e1.Message };
				_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg1);
			}
		}
		#endregion

		#region LoadSettings
		/// <summary>
		/// Settings are read at user level under the machine name, the same level and key
		/// SaveSettings uses, so the flag is kept per user and machine.
		/// </summary>
		private void LoadSettings()
		{

			SettingsImplementationLevel level = SettingsImplementationLevel.ApplicationBase;
			string keyName = "";
			var context = _Container.Resolve<ISettingsContext>();

			level = SettingsImplementationLevel.User;
			keyName = System.Environment.MachineName;

			RebuildLinkScriptsSettings settings = _Container.Resolve<RebuildLinkScriptsSettings>();
			if (settings != null)
			{
				settings.Load(level, keyName);
				this._RebuildOnSave = settings.RebuildOnSave;
				OnPropertyChanged("RebuildOnSave");
			}
		}

		/// <summary>
		/// Loading before saving means the stored object keeps what was stored and only
		/// RebuildOnSave is replaced before it is written back.
		/// </summary>
		private void SaveSettings()
		{

			var level = SettingsImplementationLevel.User;
			var keyName = System.Environment.MachineName;

			var settings = _Container.Resolve<RebuildLinkScriptsSettings>();
			if (settings != null)
			{
				settings.Load(level, keyName);
				settings.RebuildOnSave = this._RebuildOnSave;
				settings.Save(level, keyName);
			}
		}
		#endregion

		/// <summary>
		/// Opens the status dialog on the calling thread and does the database work on a task. The
		/// continuation publishes both saved events with the id, closes the dialog and minimizes
		/// the popup. The task's catch closes the dialog, shows the error and rethrows; the faulted
		/// task then skips that continuation, and the popup stays open with its edits.
		/// </summary>
		private void SaveAndClose()
		{
			try
			{

				String processID = Guid.NewGuid().ToString();
				OpenStatusEvent openStatusWindowData = new OpenStatusEvent()
				{
					AllowCancel = false,
					JobGUID = processID,
					Message = "Saving Script",
					Title = "Saving Script"
				};
				_EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
				System.Threading.Tasks.Task.Run(() =>
				{
					try
					{
						UpdateNotification(processID, "Saving C# Script.");
						var provider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
						// The snapshot is built on the background thread from the current
						// properties, so edits made after Save is pressed can still be included.
						var dbItem = DatabaseItem;
						if (DatabaseID.HasValue)
						{
							provider.Update(dbItem);
						}
						else
						{
							DatabaseID = provider.Insert(dbItem);
						}
						Models.Paths.TryDeleteFile(Models.Paths.BuiltScriptPath);
						UpdateNotification(processID, "Rebuilding all integration scripts");
						// A full rebuild through ComplieOnBackgroundThreadWithoutBlocking starts
						// only when RebuildOnSave is true. When it is false, the status line is
						// just cleared.
						if (RebuildOnSave)
						{
							UpdateNotificationArea("Rebuilding all integration scripts.  This may take a few minutes.", "", "");
							// The rebuild starts its own task and is not awaited, so the save
							// completes and the popup closes while all scripts are still
							// recompiling.
							ComplieOnBackgroundThreadWithoutBlocking();
						}
						else
						{
							UpdateNotification(processID, "");
						}
						UpdateNotification(processID, "Rebuild Complete");
					}
					catch ( Exception e1 )
					{
						string s1 = "";
						s1 = e1.Message;
						CloseNotification(processID);
						System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
						{
							_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Database Error", MessageContents = "Error saving action item: " + s1 });
						}));
						throw;
					}
				}).ContinueWith(antecedent =>
				{
					System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						// This continuation reads DatabaseID.Value, so it relies on the task
						// having set or kept an id. The catch inside the task reports errors and
						// rethrows, so this continuation runs only after a successful save.
						_EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
						_EventAggregator.GetEvent<ActionItemSavedEvent>().Publish(DatabaseID.Value);
						CloseNotification(processID);
						this.WindowState = PopupWindowState.Minimized;
					}));
				}, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
			}
			catch (Exception e1)
			{
				var msg1 = new Message() { Title = "Database Error", MessageContents = "Error saving action item: " + e1.Message };
				_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg1);
			}
		}

		#region SaveCommand

		/// <summary>
		/// Compiles first, on a background task. An empty build status saves straight away;
		/// otherwise the user is asked whether to save a script that failed to compile. The compile
		/// status dialog is closed before either path opens its own dialog.
		/// </summary>
		public ICommand SaveCommand
		{
			get
			{
				if (_SaveCommand == null)
				{
					_SaveCommand = new RelayCommand(
						param =>
						{
							string buildStatus = "";

							String processID = Guid.NewGuid().ToString();
							OpenStatusEvent openStatusWindowData = new OpenStatusEvent()
							{
								AllowCancel = false,
								JobGUID = processID,
								Message = "Building C# Script",
								Title = "Compiling C# Script.  Please wait this can take a few moments."
							};
							System.Threading.Tasks.Task.Run(() =>
							{
								try
								{
									System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
									{
										_EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
									}));
									buildStatus = Compile();
								}
								catch (Exception)
								{
									// Blank
								}
							}).ContinueWith(antecedent =>
							{
								System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
								{
									_EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
									if (string.IsNullOrEmpty(buildStatus))
									{
										SaveAndClose();
									}
									else
									{
										AreYouSureYouWantToSave();
									}
								}));
							}, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
						},
						param => true);
				}
				return _SaveCommand;
			}
		}

		/// <summary>
		/// The dialog service is called on a worker thread and its answer is captured in status.
		/// Since this runs from a dispatcher callback, the completion handler runs on the UI
		/// thread. Only Yes saves; No, or an exception in the worker that leaves the initial
		/// Continue value, drops the save and keeps the popup open.
		/// </summary>
		private void AreYouSureYouWantToSave()
		{
			DialogBox dialogBox = new DialogBox();
			dialogBox.Title = "Save?";
			dialogBox.Message = "The script failed to compile. Saving the script may cause an exception to occur on rebuilding of all scripts.\n\nAre you sure you wish to save the script?  ";
			dialogBox.Buttons.Yes = true;
			dialogBox.Buttons.No = true;
			var status = DialogBoxStatus.Continue;

			System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
			worker.WorkerReportsProgress = true;
			worker.WorkerSupportsCancellation = false;
			worker.DoWork += (s, args) =>
			{
				var service = _Container.Resolve<DialogBoxService>();
				status = service.Show(dialogBox);
			};
			worker.RunWorkerCompleted += (s, args) =>
			{
				if (status == DialogBoxStatus.Yes)
				{
					SaveAndClose();
				}
			};
			worker.RunWorkerAsync();

		}
		#endregion


		#region UpdateStatusMessages

		private void CloseNotification(string id)
		{
			// Posting through the dispatcher lets the save task close the dialog from a background
			// thread; the id must match the JobGUID used to open it.
			System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				_EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = id });
			}));
		}

		private void UpdateNotification(string processID, string message)
		{
			// Updates the text of the open status dialog with the same JobGUID; an empty message
			// clears it.
			System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				_EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage()
				{
					JobGUID = processID,
					Message = message
				});
			}));
		}
		#endregion

		#region DatabaseItem
		/// <summary>
		/// Builds a new row object on each read. When an id is missing, the fixed value -542 is
		/// stored instead. For example, a new logic item under parent event 17 gives DatabaseID
		/// -542, EventID 17, Name "C# Script Logic" and ItemType CustomSharpScriptLogic, always
		/// joined with And.
		/// </summary>
		private WizardEventSubItem DatabaseItem
		{
			get
			{
				WizardEventSubItem sub = new WizardEventSubItem();
				if (DatabaseID.HasValue) sub.DatabaseID = DatabaseID.Value; else sub.DatabaseID = -542;
				if (EventParentID.HasValue) sub.EventID = EventParentID.Value; else sub.EventID = -542;

				sub.Item = this.Item;
				sub.Name = this.Name;
				sub.JoinType = SubItemJoinType.And;
				if (LogicItem) sub.ItemType = SubItemType.CustomSharpScriptLogic;
				else sub.ItemType = SubItemType.CustomSharpScriptAction;

				return sub;
			}

		}
		#endregion
	}
}
