/*
 * Provides the shell's application commands. It opens, activates and closes views in the Prism
 * content, popup and topmost popup regions, finds open view models by type name, and reads, writes
 * or calls their members by reflection. It also sends notifications, messages and status dialog
 * updates through the event aggregator, mostly queued onto the dispatcher. The constructor watches
 * the region collection so a popup region added later gets a sort by DisplayIndex, which
 * AdjustViewIndexes and the OpenPopupView overloads number. Closing goes through DisposeViewModel,
 * which disposes the view model and then detaches handlers from its event fields by reflection.
 */
using System;
using System.IO.Compression;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Diagnostics;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using 	System.IO;
using System.Collections.Generic;
using 	PriraVik.Client.Infrastructure.Events;
using System.Reflection;
using System.Windows;
using 	PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows.Media;
using System.Linq;
using PriraVik.Client.Infrastructure.Services;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Data;
using System.Collections.Specialized;
using System.Security.Policy;
using System.ComponentModel;
using PriraVik.Desktop.Client.ViewModels;
using System.Windows.Threading;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;

namespace PriraVik.Desktop.Client.Services
{
	/// <summary>
	/// Holds the region manager, container, event aggregator and logger passed to the constructor.
	/// ToolboxDispatcher and ActiveIntegration resolve from the container again on each access.
	/// </summary>
	public class ApplicationCommands : IApplicationCommands
	{
		private IEventAggregator _EventAggregator;
		private IRegionManager _regions;
		private IUnityContainer _container;
		private ILogger _Logger;

		/// <summary>
		/// Full type names of module view models. StatusDialogUpdate and StatusDialogClose resolve
		/// the shell one here; the others are returned for callers to look up by name.
		/// </summary>
		public string ViewModelName_Shipping { get { return "PriraVik.Desktop.Shipping.ViewModels.ShippingViewModel"; } }
		public string ViewModelName_Rating { get { return "PriraVik.Desktop.Rating.ViewModels.RatingViewModel"; } }
		public string ViewModelName_Tracking { get { return "PriraVik.Desktop.Tracking.ViewModels.TrackingViewModel"; } }
		public string ViewModelName_Pickups { get { return "PriraVik.Desktop.Pickups.ViewModels.PickupViewModel"; } }
		public string ViewModelName_AddressChecker { get { return "PriraVik.Desktop.AddressVerification.ViewModels.AddressCheckerViewModel"; } }
		public string ViewModelName_Locator { get { return "PriraVik.Desktop.Locator.ViewModels.LocatorViewModel"; } }
		public string ViewModelName_PELVAVIO { get { return "PELVAVIO.Shipping.GUI.ViewModels.MainViewModel"; } }
		public string ViewModelName_Shell { get { return "PriraVik.Desktop.Client.ViewModels.ShellViewModel"; } }
		public string ViewModelName_NewInstallWizardPriraVik { get { return "PriraVik.Desktop.NewInstallWizard.ViewModels.InstallViewModel"; } }
		public string ViewModelName_NewInstallWizardPELVAVIO { get { return "PELVAVIO.NewInstall.GUI.ViewModels.MainViewModel"; } }
		public string ViewModelName_ApplicationUpdates { get { return "PriraVik.Desktop.ModuleManager.ViewModels.ShellModuleUpdatePopupViewModel"; } }
		public string ViewModelName_AcceptEULA { get { return "PriraVik.Desktop.EULA.GUI.ViewModels.AcceptEULAPopupViewModel"; } }


		/// <summary>
		/// Returns the path of the file the type's assembly was loaded from; for an assembly loaded
		/// from bytes, Location is an empty string.
		/// </summary>
		public string GetTypeFilePath(System.Type type)
		{
			return type.Assembly.Location;
		}

		public string GetTypeFilePath(string typeName)
		{
			// GetTypes.ReturnType gives null for an unknown name, and that is turned into an
			// exception rather than a null path.
			Type type = GetTypes.ReturnType(typeName);
			if (type == null) throw new Exception("Type could not be found: " + typeName);
			return GetTypeFilePath(type);
		}

		public string GetTypeFolderPath(Type type)
		{
			// Appends a backslash so a file name can be concatenated, e.g. C:\App\Mod.dll gives
			// C:\App\.
			return Path.GetDirectoryName(this.GetTypeFilePath(type)) + "\\";
		}

		public string GetTypeFolderPath(string typeName)
		{
			return Path.GetDirectoryName(this.GetTypeFilePath(typeName)) + "\\";
		}

		/// <summary>
		/// Opens a folder in the shell; given an existing file path it opens that file's containing
		/// folder instead, and any other path throws.
		/// </summary>
		public void OpenFolder(string folder)
		{
			if (Directory.Exists(folder))
			{
				// UseShellExecute with the open verb lets the shell handle a directory path.
				Process.Start(new ProcessStartInfo() { FileName = folder, UseShellExecute = true, Verb = "open" });
				return;
			}
			else
			if (File.Exists(folder))
			{
				folder = Path.GetDirectoryName(folder);
				Process.Start(new ProcessStartInfo() { FileName = folder, UseShellExecute = true, Verb = "open" });
				return;
			}
			else throw new System.Exception("folder not found");
		}
		public void OpenFolderSelectFile(string fileName)
		{
			if (File.Exists(fileName))
			{

				// Explorer's /select switch opens the containing folder with the file highlighted;
				// the path is quoted so spaces survive.
				Process.Start("explorer.exe", "/select,\"" + fileName + "\"");
				return;
			}
			else throw new System.Exception("file not found");
		}
		public void OpenFile(string fileName)
		{
			if (File.Exists(fileName))
			{

				// Process.Start on a file path opens it with the program associated with its
				// extension.
				Process.Start(fileName);
				return;
			}
			else throw new System.Exception("file not found");
		}
		/// <summary>
		/// When true, disposal and handler removal also post notification area messages; otherwise
		/// they only go to the logger.
		/// </summary>
		bool debugDisposal = false;
		/// <summary>
		/// Category string passed with every log entry written during disposal.
		/// </summary>
		string vmLog = "ViewModel DISPOSAL";
		public ApplicationCommands(IRegionManager rm, IUnityContainer container, IEventAggregator events, ILogger logger)
		{
			_regions = rm;
			_container = container;
			_EventAggregator = events;
			_Logger = logger;
			// Only regions added after construction pass through the handler, so a popup region
			// registered earlier is not hooked.
			_regions.Regions.CollectionChanged += Regions_CollectionChanged;
		}

		/// <summary>
		/// Hooks the popup region's view collection when that region is added and unhooks it when
		/// removed, so Views_CollectionChanged can install the sort; other regions are ignored.
		/// </summary>
		private void Regions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (object o in e.NewItems)
				{
					if (o is IRegion)
					{
						string name = ((IRegion)o).Name;
						if (name == RegionNames.PopupRegion)
						{
							((IRegion)o).Views.CollectionChanged += Views_CollectionChanged;
						}
					}
				}

			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (object o in e.OldItems)
				{
					if (o is IRegion)
					{
						string name = ((IRegion)o).Name;
						if (name == RegionNames.PopupRegion)
						{
							((IRegion)o).Views.CollectionChanged -= Views_CollectionChanged;
						}
					}
				}

			}
		}

		public void DisplayDataSet(DataSet table, string Title)
		{


			// BeginInvoke queues the publish on the UI thread so worker threads can call this; the
			// method returns before subscribers run.
			System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				// Null table and title are replaced with an empty DataSet and an empty string.
				_EventAggregator.GetEvent<DisplayDataSetEvent>().Publish(new DisplayDataSetPayload() { Table = table ?? new DataSet(), Title = Title ?? "" });
			}));
		}
		public void DisplayDataTable(DataTable table, string Title)
		{


			System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				// Unlike DisplayDataSet, table and title are passed on as given, null included.
				_EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(new DisplayDataTablePayload() { Table = table, TableName = Title });
			}));
		}

		/// <summary>
		/// Null input is encoded as an empty string; any exception from the helper is swallowed and
		/// an empty string returned.
		/// </summary>
		public string EncodeString(string s)
		{
			try
			{
				return StringEncryptionHelper.CreateEncodedText(s ?? "");
			}
			catch (Exception) { }
			return "";
		}
		/// <summary>
		/// Any exception while decoding is swallowed and gives an empty string.
		/// </summary>
		public string DecodeString(string s)
		{
			try
			{
				return StringEncryptionHelper.DecodeEncodedText(s);
			}
			catch (Exception) { }
			return "";
		}



		/// <summary>
		/// Wraps one name and value in a dictionary and defers to the dictionary overload, so its
		/// lookup and error rules apply.
		/// </summary>
		public void SetActiveViewModelProperty(string viewModelName, string propteryName, object value)
		{
			Dictionary<string, object> lst = new Dictionary<string, object>();
			lst.Add(propteryName, value);
			this.SetActiveViewModelProperty(viewModelName, lst);
		}

		/// <summary>
		/// Sets each named member on the first open view model matching viewModelName, trying a
		/// public instance property first and then a non-public instance field. Failures are
		/// collected instead of stopping the loop and are thrown together at the end, so the other
		/// members are still set.
		/// </summary>
		public void SetActiveViewModelProperty(string viewModelName, Dictionary<string, object> Values)
		{
			if (Values == null) return;
			// Throws if no open view model matches, before any value is touched.
			object vm = GetActiveViewModel(viewModelName);
			string errs = "";
			foreach (KeyValuePair<string, object> valKVP in Values)
			{
				try
				{
					// The lookup is case-sensitive; a missing or read-only property falls through
					// to the error text below.
					PropertyInfo prop = vm.GetType().GetProperty(valKVP.Key, BindingFlags.Public | BindingFlags.Instance);
					if (prop == null)
					{
						//check for private field
						FieldInfo p = vm.GetType().GetField(valKVP.Key, BindingFlags.NonPublic | BindingFlags.Instance);
						if (p != null)
						{
							// The field is only tried when no public property has that name; e.g.
							// key "_count" sets a non-public field _count.
							p.SetValue(vm, valKVP.Value);
							continue;
						}
					}
					if (prop == null || !prop.CanWrite)
					{
						// Reached for read-only properties and for names with neither a property
						// nor a field.
						errs += valKVP.Key + " unable to set property." + Environment.NewLine;
						continue;
					}
					prop.SetValue(vm, valKVP.Value);
				}
				catch (Exception ex)
				{
					// Covers exceptions from SetValue such as a value of the wrong type; each
					// message is kept with its key.
					errs += "Error settings: `" + valKVP.Key + "` (" + ex.Message + ")" + Environment.NewLine;
				}
			}
			if (errs.Length > 0)
			{
				throw new Exception("The following properties could not be set in (SetActiveViewModelProperty)" + Environment.NewLine + errs);
			}
		}

		/// <summary>
		/// Searches the content region first, then the popup region, then the topmost popup region,
		/// and returns the first view model whose full type name contains the name, ignoring case.
		/// For example, "RatingViewModel" matches
		/// "PriraVik.Desktop.Rating.ViewModels.RatingViewModel".
		/// </summary>
		public IViewModel GetActiveViewModel(string name)
		{
			try
			{
				// Lowered once for the comparisons below; since matching is by substring,
				// "viewmodel" alone matches the first view in the content region.
				name = name.ToLower();
				// ToList copies the views so the loop reads a snapshot.
				List<object> lcontentregitems = _regions.Regions[RegionNames.ContentRegion].Views.ToList();
				foreach (object o in lcontentregitems)
				{
					if (o is IView)
					{
						IView v = (IView)o;
						string compareName = v.ViewModel.GetType().FullName.ToLower();
						if (compareName.Contains(name))
						{
							return v.ViewModel;
						}
					}
				}
				List<object> lpopupregitems = _regions.Regions[RegionNames.PopupRegion].Views.ToList();
				foreach (object o in lpopupregitems)
				{
					if (o is IView)
					{
						IView v = (IView)o;
						string compareName = v.ViewModel.GetType().FullName.ToLower();
						if (compareName.Contains(name))
						{
							return v.ViewModel;
						}
					}
				}
				List<object> ltopmostpopupregitems = _regions.Regions[RegionNames.TopMostPopupRegion].Views.ToList();
				foreach (object o in ltopmostpopupregitems)
				{
					if (o is IView)
					{
						IView v = (IView)o;
						string compareName = v.ViewModel.GetType().FullName.ToLower();
						if (compareName.Contains(name))
						{
							return v.ViewModel;
						}
					}
				}
			}
			catch (Exception) { }
			// Any exception during the search, such as a missing region or a null name, is
			// swallowed and reported as this not-found error, so a match is the only value ever
			// returned.
			throw new Exception("ViewModel `" + name + "` either does not exist or is not open.");


		}

		/// <summary>
		/// The full type name becomes a substring key, so another view model whose full name
		/// contains it also matches if found first.
		/// </summary>
		public IViewModel GetActiveViewModel(Type viewModelType)
		{
			return this.GetActiveViewModel(viewModelType.FullName.ToLower());
		}




		/// <summary>
		/// The comparison is set on the first add; this is the point where the popup order by
		/// DisplayIndex takes effect. Once it is set, the views tell each change as a Reset.
		/// </summary>
		void Views_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only an Add triggers the assignment; removals leave the comparison in place.
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				if (sender is ViewsCollection)
				{
					ViewsCollection vc = (ViewsCollection)sender;
					vc.SortComparison = ComparePopupViews;
				}
			}
		}

		/// <summary>
		/// Orders popup views by ascending DisplayIndex, with null before any view; e.g. indexes 2
		/// and 4 give -1, so the view with 2 sorts first. When either item is not an IView the
		/// result is -1 whichever is passed first.
		/// </summary>
		private static int ComparePopupViews(object x, object y)
		{
			if (x == null)
				if (y == null)
					return 0;
				else
					return -1;
			else if (y == null)
				return 1;
			else
			{
				if (x is IView && y is IView)
				{
					return ((IView)x).DisplayIndex.CompareTo(((IView)y).DisplayIndex);
				}
				else
					return -1;

			}
		}




		/// <summary>
		/// Removes every content view whose runtime type is exactly viewType (subtypes do not
		/// match) and disposes each; an exception ends the loop silently.
		/// </summary>
		public void CloseView(Type viewType)
		{
			try
			{
				List<object> colView = _regions.Regions[RegionNames.ContentRegion].Views.ToList();
				// The filtered list is materialized so removing inside the loop does not change
				// the sequence being enumerated.
				foreach (object o in colView.Where(k => k.GetType() == viewType).ToList())
				{
					_regions.Regions[RegionNames.ContentRegion].Remove(o);
					this.DisposeViewModel(o);
				}
			}
			catch (Exception) { }



		}

		/// <summary>
		/// Accepts a view, whose view model is disposed, or a ViewModelBase itself; after disposal,
		/// handlers are detached from its event fields. A view whose view model is not IDisposable
		/// is left as is, while a ViewModelBase that is not IDisposable still loses its handlers.
		/// </summary>
		void DisposeViewModel(object o)
		{
			try
			{

				if (o == null) return;
				if (o is IView)
				{
					IView v = (IView)o;
					if (v.ViewModel is IDisposable)
					{
						IDisposable d = (IDisposable)v.ViewModel;
						try
						{

							// A Dispose that throws is logged below, and handler removal still
							// follows.
							d.Dispose();

							if (debugDisposal)
							{

								this._EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = "", Text = "Disposal: " + o.GetType()?.ToString() });

							}
							if (_Logger != null && _Logger.LoggingEnabled())
							{
								// Logging is only attempted when a logger was given and it reports
								// logging as enabled.
								_Logger.Log("Disposal: " + o.GetType()?.ToString(), vmLog, Priority.Medium, 123, TraceEventType.Verbose);
							}
						}
						catch (Exception ex)
						{
							string s = "Error disposing of ViewModel " + o.GetType()?.ToString() + Environment.NewLine;
							FormatException(ex, ref s);
							if (debugDisposal)
							{
								this._EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = "Error disposing of user interface", Text = s });

							}

							if (_Logger != null && _Logger.LoggingEnabled())
							{
								_Logger.Log(s, vmLog, Priority.High, 8123, TraceEventType.Critical);
							}
						}
						// Runs whether Dispose succeeded or threw, since the catch above swallows
						// the error.
						RemoveEventTypeFields(v.ViewModel);
					}
				}
				else if (o is ViewModelBase)
				{
					if (o is IDisposable)
					{
						IDisposable d = (IDisposable)o;
						try
						{
							d.Dispose();

							if (debugDisposal)
							{

								this._EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = "", Text = "Disposal: " + o.GetType()?.ToString() });

							}
							if (_Logger != null && _Logger.LoggingEnabled())
							{
								_Logger.Log("Disposal: " + o.GetType()?.ToString(), vmLog, Priority.Medium, 123, TraceEventType.Verbose);
							}
						}
						catch (Exception ex)
						{
							string s = "Error disposing of ViewModel " + o.GetType()?.ToString() + Environment.NewLine;
							FormatException(ex, ref s);
							if (debugDisposal)
							{
								this._EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = "Error disposing of user interface", Text = s });
							}
							if (_Logger != null && _Logger.LoggingEnabled())
							{
								_Logger.Log(s, vmLog, Priority.High, 8123, TraceEventType.Critical);
							}
						}
					}
					RemoveEventTypeFields(o);
				}
			}
			catch (Exception ex)
			{
				// Failures outside the Dispose call, such as in the type checks, end here and are
				// logged as critical.
				string s = "Error disposing of object: " + Environment.NewLine;
				FormatException(ex, ref s);
				if (_Logger != null && _Logger.LoggingEnabled())
				{
					_Logger.Log(s, vmLog, Priority.High, 8123, TraceEventType.Critical);
				}
			}
		}

		/// <summary>
		/// Detaches every delegate from each field-backed event on obj's type, or only from the
		/// event named EventName (ignoring case) when one is given. Handlers are removed one at a
		/// time through the event's remove accessor, so a failure on one is logged and the rest are
		/// still tried.
		/// </summary>
		private void RemoveEventTypeFields(object obj, string EventName = "")
		{
			try
			{
				if (obj == null) return;
				System.Type t = obj.GetType();
				List<FieldInfo> events = this.GetTypeEventFields(t);
				foreach (var fi in events)
				{
					if (EventName != "" && string.Compare(EventName, fi.Name, true) != 0) continue;
					// A field-like event and its backing field share a name, which is how the
					// event for each field is found.
					EventInfo ei = t.GetEvent(fi.Name, AllBindings);
					if (ei != null)
					{
						System.Object registeredFieldEvent = fi.GetValue(obj);
						System.Delegate registeredEvent = registeredFieldEvent as System.Delegate;
						if (registeredEvent != null)
						{
							// The invocation list is copied first: each removal replaces the
							// delegate in the field, but this array keeps every handler to remove.
							System.Delegate[] arr = registeredEvent.GetInvocationList();
							foreach (System.Delegate d in arr)
							{
								try
								{
									ei.RemoveEventHandler(obj, d);

									if (debugDisposal)
									{

										this._EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = "", Text = "Disposed event: " + d.GetType().Name + ": " + obj.GetType().ToString() });
									}
									if (_Logger.LoggingEnabled())
									{
										_Logger.Log("Disposed event: " + d.GetType().Name + ": " + obj.GetType().ToString(), vmLog, Priority.Medium, 89712, TraceEventType.Verbose);
									}
								}
								catch (Exception skiperr)
								{

									string s = "RemoveEventTypeFields: Error Disposed event: " + d.GetType().Name + ": " + obj.GetType().ToString() + Environment.NewLine;
									FormatException(skiperr, ref s);
									if (_Logger.LoggingEnabled())
									{
										_Logger.Log(s, vmLog, Priority.Medium, 89712, TraceEventType.Error);
									}

								}
							}
						}
					}

				}

			}
			catch (Exception ex)
			{
				string s = "RemoveEventTypeFields: " + Environment.NewLine;
				FormatException(ex, ref s);
				if (_Logger != null && _Logger.LoggingEnabled())
				{
					_Logger.Log(s, vmLog, Priority.High, 8123, TraceEventType.Critical);
				}
			}
		}

		/// <summary>
		/// IgnoreCase makes GetEvent and GetField match names regardless of case; Static includes
		/// static events and fields.
		/// </summary>
		static BindingFlags AllBindings
		{
			get { return BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase; }
		}

		private List<FieldInfo> GetTypeEventFields(System.Type t)
		{
			List<FieldInfo> r = new List<FieldInfo>();
			this.BuildEventFields(t, r);
			return r;
		}

		/// <summary>
		/// Events are listed on t, but each backing field is looked up on the event's declaring
		/// type. Events with no field of the same name, such as ones with custom accessors, are
		/// skipped.
		/// </summary>
		private void BuildEventFields(System.Type t, List<FieldInfo> lst)
		{
			foreach (EventInfo ei in t.GetEvents(AllBindings))
			{
				//Get the type that declares the event
				Type declaringType = ei.DeclaringType;
				//Find the private field in that type
				FieldInfo fi = declaringType.GetField(ei.Name, AllBindings);
				if (fi != null) lst.Add(fi);
			}
		}

		/// <summary>
		/// Appends the message of ex and then of each inner exception on its own line, outermost
		/// first; e.g. "A" wrapping "B" appends "A", newline, "B", newline.
		/// </summary>
		private void FormatException(Exception ex, ref string s)
		{
			if (ex != null)
			{
				s += ex.Message + Environment.NewLine;
				if (ex.InnerException != null) FormatException(ex.InnerException, ref s);
			}
		}

		/// <summary>
		/// Snapshots the content views, then removes and disposes each; unlike CloseView(object),
		/// no CloseModuleEvent is published.
		/// </summary>
		public void CloseAllViews()
		{
			List<object> colView = _regions.Regions[RegionNames.ContentRegion].Views.ToList();
			foreach (object o in colView)
			{
				_regions.Regions[RegionNames.ContentRegion].Remove(o);
				this.DisposeViewModel(o);
			}

		}

		/// <summary>
		/// Disposes the view model before removing the view from the content region, then announces
		/// the closed view's type name.
		/// </summary>
		public void CloseView(object view)
		{
			if (view == null) return;
			// Captured before disposal and removal so the event can still name the view's type.
			string type = view.GetType().ToString();


			if (view is IView)
			{
				IView v = (IView)view;
				// DisposeViewModel gets the view, so its IView branch disposes the view model.
				this.DisposeViewModel(view);
			}
			_regions.Regions[RegionNames.ContentRegion].Remove(view);
			_EventAggregator.GetEvent<CloseModuleEvent>().Publish(new OpenCloseModulePayload { FullTypeName = type });
		}

		public void ClosePopupView(object view)
		{
			// A popup closed off the UI thread (a worker's DoWork) leaves the region on the UI
			// thread, which its view belongs to; WPF refuses the region's change from another.
			object shown = view is PriraVik.Client.Infrastructure.ViewModelBase ? ((PriraVik.Client.Infrastructure.ViewModelBase)view).View : view;
			// The same call is queued through ToolboxDispatcher and this one returns; the queued
			// call then passes this check and continues.
			if (shown is DispatcherObject && !((DispatcherObject)shown).CheckAccess())
			{
				ToolboxDispatcher.BeginInvoke(new Action(() => ClosePopupView(view)));
				return;
			}
			try
			{
				// For a view model, the popup region holds its View, so that is what gets removed.
				if (view is PriraVik.Client.Infrastructure.ViewModelBase)
				{
					PriraVik.Client.Infrastructure.ViewModelBase vm = (PriraVik.Client.Infrastructure.ViewModelBase)view;
					this._regions.Regions[RegionNames.PopupRegion].Remove(vm.View);
					foreach (object o in this._regions.Regions[RegionNames.PopupRegion].Views)
					{
						if (o == vm.View) this._regions.Regions[RegionNames.PopupRegion].Remove(o);
					}
				}
				else
					this._regions.Regions[RegionNames.PopupRegion].Remove(view);
				// Disposal follows removal and gets the argument as passed, view or view model.
				this.DisposeViewModel(view);
			}
			catch (Exception ex)
			{

				string s = ex.Message.ToString();
			}

		}

		/// <summary>
		/// returns IIntegration object that uses a matching GUID as the currently selected IntegrationGUID 
		/// </summary>
		private IIntegration ActiveIntegration
		{
			get
			{
				try
				{
					ISelectedIntegration selectedIntegration = _container.Resolve<ISelectedIntegration>();
					// Returns null while the selection is a wizard, so OpenView then runs no
					// integration hooks.
					if (selectedIntegration == null || selectedIntegration.IsWizard) return null;
					// Unity's ResolveAll returns the named registrations; the first whose ID
					// equals the selected GUID wins.
					foreach (IIntegration integ in _container.ResolveAll<IIntegration>())
					{
						if (integ.IntegrationUniqueID == selectedIntegration.GUID)
						{
							return integ;
						}
					}

				}
				catch (Exception) { }
				// Any resolution failure also gives null instead of an exception.
				return null;
			}
		}

		/// <summary>
		/// Defaults to closing docked popups before a content module opens.
		/// </summary>
		public void OpenView(string title, Type viewType)
		{
			OpenView(title, viewType, true);
		}

		/// <summary>
		/// The shell opens its start modules with putAwayPopups false: the start-up popups (product
		/// codes, agreements, messages) stay until answered.
		/// </summary>
		public void OpenView(string title, Type viewType, bool putAwayPopups)
		{
			// One job ID links the status dialog opened here with its cancel, in both the
			// completion handler and the catch.
			string processID = Guid.NewGuid().ToString();
			try
			{
				bool process = true;
				PriraVik.Client.Infrastructure.Integration.IIntegration integration = this.ActiveIntegration;
				if (integration != null)
				{
					// The integration can veto the open by clearing process; then nothing is
					// shown, not even the status dialog.
					integration.BeforeModuleOpen(title, viewType, ref process);
				}
				if (!process) return;

				// DoWork only queues the region work on the dispatcher with BeginInvoke, which
				// returns at once, so completion does not wait for the queued action.
				BackgroundWorker _workerThread = new BackgroundWorker();
				_workerThread.WorkerReportsProgress = true;
				_workerThread.WorkerSupportsCancellation = true;
				OpenStatusEvent _event = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Module", Title = "Preparing " + title };
				_EventAggregator.GetEvent<StatusDialogOpen>().Publish(_event);
				PriraVik.Client.Infrastructure.IViewModel vm2 = null;
				_workerThread.DoWork += delegate (object s, DoWorkEventArgs args)
				{
					ToolboxDispatcher.BeginInvoke(new Action(() =>
					{
						//prevent opening another instance of the same viewmodel;
						bool alreadyLoaded = false;
						object loaded = null;
						// Scans all content views; if several hold the same view model type, the
						// last one found is activated.
						foreach (object o in _regions.Regions[RegionNames.ContentRegion].Views)
						{
							if (o is IView)
							{
								IView topV = (IView)o;
								// A view model type that is already shown in the content region is
								// not resolved again: its view is brought forward.
								if (topV.ViewModel.GetType() == viewType) { alreadyLoaded = true; loaded = o; }
							}
						}


						if (alreadyLoaded)
							_regions.Regions[RegionNames.ContentRegion].Activate(loaded);
						if (!alreadyLoaded)
						{
							// A type that is not an IViewModel throws InvalidCastException here,
							// on the dispatcher, outside OpenView's catch.
							vm2 = (IViewModel)_container.Resolve(viewType);
							Type type2 = vm2.View.GetType();
							vm2.Container = _container;
							bool isPopup = false;
							if (vm2 != null)
							{
								// Popup view models go to the popup window host through
								// OpenPopupWindow instead of a region, and putAwayPopups does not
								// apply to them.
								if (vm2 is PopupViewModelBase)
								{
									isPopup = true;
									_EventAggregator.GetEvent<OpenPopupWindow>().Publish((PopupViewModelBase)vm2);
								}
								else
								{
									// Opening a content module closes every docked popup first.
									if (putAwayPopups) ClosePopupViews();

									// A view of the same view type may already be in the content
									// region; it is activated instead of a second copy being
									// added.
									if (_regions.Regions[RegionNames.ContentRegion].Views.Count(k => k.GetType() == vm2.View.GetType()) > 0)
									{
										object vuser = _regions.Regions[RegionNames.ContentRegion].Views.First(k => k.GetType() == vm2.View.GetType());
										_regions.Regions[RegionNames.ContentRegion].Activate((IView)vuser);
									}
									else
									{
										_regions.AddToRegion(RegionNames.ContentRegion, vm2.View);
										_regions.Regions[RegionNames.ContentRegion].Activate(vm2.View);
									}
								}
								try
								{
									// Published for popups and content modules alike, with Popup
									// telling them apart; exceptions from subscribers are
									// swallowed.
									ModuleViewOpenedPayload payload = new ModuleViewOpenedPayload();
									payload.ModuleName = vm2.GetType().FullName;
									payload.ViewModel = vm2;
									payload.Popup = isPopup;
									_EventAggregator.GetEvent<ModuleViewOpenedEvent>().Publish(payload);
								}
								catch (Exception ex)
								{
									string t = "";
									t = ex.Message;
								}
							}
						}
					}));
				};

				_workerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate (object s, RunWorkerCompletedEventArgs args)
				{
					// Cancels the status dialog with the same job ID it was opened with.
					this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
					if (integration != null)
					{
						integration.AfterModuleOpen(title, viewType);
					}
					// Published with the text "Open Module" after every open that got this far.
					this._EventAggregator.GetEvent<QuickLinksClosed>().Publish("Open Module");

				});

				_workerThread.RunWorkerAsync();

				return;

			}
			catch (Exception ex)
			{
				// Failures before the worker starts, such as from BeforeModuleOpen, are shown as a
				// message, and the status dialog is cancelled.
				Message msg = new Message() { Title = "Module Error", MessageContents = "OpenView: " + ex.Message.ToString() };
				_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
				this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
			}


		}

		public void ClosePopupViews()
		{
			// Every view in the popup region must be an IView; any other view throws here.
			// Minimized closes each popup, and ClosePopupView a view whose view model is no
			// PopupViewModelBase; both remove it, so the region's views are copied first.
			foreach (IView view in _regions.Regions[RegionNames.PopupRegion].Views.Cast<IView>().ToList())
			{


				if (view.ViewModel is PriraVik.Client.Infrastructure.PopupViewModelBase)
					((PriraVik.Client.Infrastructure.PopupViewModelBase)view.ViewModel).WindowState = PopupWindowState.Minimized;
				else
					ClosePopupView(view);
			}
		}
		/// <summary>
		/// Resolves a view model and docks its view in the popup region. Before adding, the
		/// existing popups are renumbered 2, 4, 6 and so on, while the new view keeps the
		/// DisplayIndex it already has.
		/// </summary>
		public void OpenPopupView(string title, Type viewType)
		{
			IViewModel vm2 = (IViewModel)_container.Resolve(viewType);
			vm2.Container = _container;
			// A view already in the region is only activated, without renumbering.
			if (!_regions.Regions[RegionNames.PopupRegion].Views.Contains(vm2.View))
			{
				this.AdjustViewIndexes(RegionNames.PopupRegion);
				_regions.AddToRegion(RegionNames.PopupRegion, vm2.View);
			}
			// The popups under it stay open and usable; the region shows them all.
			_regions.Regions[RegionNames.PopupRegion].Activate(vm2.View);
			try
			{
				ModuleViewOpenedPayload payload = new ModuleViewOpenedPayload();
				payload.ModuleName = vm2.GetType().FullName;
				payload.ViewModel = vm2;
				payload.Popup = true;
				_EventAggregator.GetEvent<ModuleViewOpenedEvent>().Publish(payload);
			}
			catch (Exception ex)
			{
				string s = "";
				s = ex.Message;
			}
		}

		/// <summary>
		/// Only a PopupViewModelBase is shown, through OpenPopupWindow; any other resolved object
		/// is dropped without error.
		/// </summary>
		public void OpenPopupView(string type)
		{
			Type viewModelType = GetTypes.ReturnType(type);
			object vm2 = _container.Resolve(viewModelType);
			if (vm2 is PopupViewModelBase) _EventAggregator.GetEvent<OpenPopupWindow>().Publish((PopupViewModelBase)vm2);
		}
		/// <summary>
		/// Docks an existing view model; its view gets DisplayIndex 0 after the others were set to
		/// 2, 4 and so on, so the sort puts it first. E.g. with two popups open, they become 2 and
		/// 4 and the new one 0.
		/// </summary>
		public void OpenPopupView(string title, IViewModel viewModel)
		{
			viewModel.Container = _container;
			if (!_regions.Regions[RegionNames.PopupRegion].Views.Contains(viewModel.View))
			{
				this.AdjustViewIndexes(RegionNames.PopupRegion);
				_regions.AddToRegion(RegionNames.PopupRegion, viewModel.View);
			}
			// Set even when the view was already docked, in which case the others keep their
			// indexes.
			viewModel.View.DisplayIndex = 0;
			_regions.Regions[RegionNames.PopupRegion].Activate(viewModel.View);
			try
			{
				ModuleViewOpenedPayload payload = new ModuleViewOpenedPayload();
				payload.ModuleName = viewModel.GetType().FullName;
				payload.ViewModel = viewModel;
				payload.Popup = true;
				_EventAggregator.GetEvent<ModuleViewOpenedEvent>().Publish(payload);
			}
			catch (Exception ex)
			{
				string s = "";
				s = ex.Message;
			}
		}

		/// <summary>
		/// Numbers popup views in their current order, starting at 2 with a step of 2, which leaves
		/// 0 free for a view to be placed first. It always works on the popup region.
		/// </summary>
		private void AdjustViewIndexes(string viewName)
		{
			int i = 2;

			foreach (object o in _regions.Regions[RegionNames.PopupRegion].Views)
			{
				if (o is IView)
				{
					((IView)o).DisplayIndex = i;
					i = i + 2;
				}
			}
		}

		/// <summary>
		/// Each overload queues its publish on the dispatcher, so calls from worker threads return
		/// before the message shows.
		/// </summary>
		public void NotificationAreaMessage(string message)
		{
			ToolboxDispatcher.BeginInvoke(new Action(() =>
			{
				_EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { Text = message });
			}));
		}

		public void NotificationAreaMessage(string Message, bool DisplayProgressBar)
		{
			ToolboxDispatcher.BeginInvoke(new Action(() =>
			{
				_EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { Text = Message, ProgressBar = true });
			}));
		}

		/// <summary>
		/// Null message or detail text become empty strings.
		/// </summary>
		public void NotificationAreaMessage(string Message, string DetailText)
		{
			ToolboxDispatcher.BeginInvoke(new Action(() =>
			{

				_EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { Text = Message ?? "", ReadMoreText = DetailText ?? "" });
			}));
		}
		public void NotificationAreaMessage(string Message, string DetailText, int FontSize)
		{
			ToolboxDispatcher.BeginInvoke(new Action(() =>
			{

				_EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { Text = Message ?? "", ReadMoreText = DetailText ?? "", FontSize = FontSize });
			}));
		}

		public void NotificationAreaMessage(string Message, string DetailText, int FontSize, System.Windows.Media.Color color)
		{
			ToolboxDispatcher.BeginInvoke(new Action(() =>
			{

				_EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { Text = Message ?? "", ReadMoreText = DetailText ?? "", FontSize = FontSize, Color = color });
			}));
		}

		/// <summary>
		/// Reads the current job ID from the shell view model's StatusDialogViewModel by reflection
		/// and posts an update for that job. Any failure, such as a missing property or a null
		/// value, is swallowed.
		/// </summary>
		public void StatusDialogUpdate(string Message)
		{
			try
			{
				System.Type type = GetTypes.ReturnType(this.ViewModelName_Shell);
				// Resolving the shell view model type from the container is how the current status
				// dialog is reached.
				object viewModel = _container.Resolve(type);
				object statusDialogViewModel = viewModel.GetType().GetProperty("StatusDialogViewModel").GetValue(viewModel);
				string processID = (string)statusDialogViewModel.GetType().GetProperty("JobGUID").GetValue(statusDialogViewModel);
				ToolboxDispatcher.BeginInvoke(new Action(() =>
				{
					this._EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = processID, Message = Message });
				}));
			}
			catch (Exception) { }

		}




		/// <summary>
		/// Same lookup as StatusDialogUpdate, but cancels the job found there.
		/// </summary>
		public void StatusDialogClose()
		{
			try
			{
				System.Type type = GetTypes.ReturnType(this.ViewModelName_Shell);
				object viewModel = _container.Resolve(type);
				object statusDialogViewModel = viewModel.GetType().GetProperty("StatusDialogViewModel").GetValue(viewModel);
				string processID = (string)statusDialogViewModel.GetType().GetProperty("JobGUID").GetValue(statusDialogViewModel);
				ToolboxDispatcher.BeginInvoke(new Action(() =>
				{

					this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
				}));
			}
			catch (Exception) { }

		}

		public void DisplayMessage(string title, string message)
		{
			try
			{
				ToolboxDispatcher.BeginInvoke(new Action(() =>
				{
					this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new PriraVik.Client.Infrastructure.Message() { MessageContents = message, Title = title });
				}));
			}
			catch (Exception) { }

		}

		/// <summary>
		/// The ID is created and returned at once, before the dialog opens on the dispatcher; pass
		/// it back to update or cancel that dialog.
		/// </summary>
		public string StatusDialogOpen(string message, string title)
		{
			string processID = Guid.NewGuid().ToString();
			try
			{
				ToolboxDispatcher.BeginInvoke(new Action(() =>
				{
					this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent() { JobGUID = processID, Message = message, Title = title });
				}));
			}
			catch (Exception) { }
			return processID;
		}

		/// <summary>
		/// The property name may be a dotted path, e.g. "Order.Address.City", walked by
		/// GetProperty.
		/// </summary>
		public object GetViewModelProperty(string viewModelTypeName, string propertyName)
		{
			object vModel = this.GetViewModel(viewModelTypeName);
			return this.GetProperty(propertyName, vModel);
		}

		public void SetViewModelProperty(string viewModelTypeName, string propertyName, object value)
		{
			object vModel = this.GetViewModel(viewModelTypeName);
			this.SetProperty(propertyName, value, vModel);
		}

		/// <summary>
		/// A null argument list becomes an empty array, so a parameterless method can be called.
		/// </summary>
		public void CallViewModelMethod(string viewModelTypeName, string methodName, object[] values = null)
		{
			object vModel = this.GetViewModel(viewModelTypeName);
			if (values == null) values = new object[0];
			this.CallMethod(methodName, vModel, values);
		}

		/// <summary>
		/// The active view model is found by name substring through the IApplicationCommands
		/// resolved from the container; GetActiveViewModel throws its own not-found error when
		/// nothing matches.
		/// </summary>
		public object GetViewModel(string viewModelTypeName)
		{
			IApplicationCommands cmds = _container.Resolve<IApplicationCommands>();
			System.Type viewmodelType = GetTypes.ReturnType(viewModelTypeName);
			IViewModel vmodel = cmds.GetActiveViewModel(viewModelTypeName);
			if (viewmodelType == null) throw new System.Exception("Unable to find type `" + viewModelTypeName + "` loaded in the Toolbox framework");
			if (vmodel == null) throw new System.Exception("ViewModel `" + viewModelTypeName + "` could not be found or is not open at this time.");
			return vmodel;
		}

		/// <summary>
		/// Resolves from the container any type that GetTypes can find by name.
		/// </summary>
		public object GetContainerObject(string name)
		{
			Type _objType = GetTypes.ReturnType(name);
			if (_objType == null) throw new Exception(name + " could not be found in the AppDomain");
			var obj = _container.Resolve(_objType);
			if (obj == null) throw new Exception("Error resolving object: " + name);
			return obj;
		}
		/// <summary>
		/// Walks a dot-separated property path. E.g. for ".Shipment.Weight" the leading dot is
		/// dropped, Shipment is read from owner, and the call recurses on it with "Weight". Only
		/// the last segment is set, and its new value is read back and returned.
		/// </summary>
		public object SetProperty(string path, object value, object owner)
		{
			if (path.StartsWith(".")) path = path.Substring(1).Trim();
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty;
			// A null owner is rejected; a null value clears the property.
			if (owner == null) throw new Exception("property is null");
			string[] arr = path.Split('.');
			if (arr.Length == 0) throw new Exception("Property not found");
			PropertyInfo info = owner.GetType().GetProperty(arr[0], flags);
			if (info == null) throw new Exception("Property `" + arr[0] + "` does not exist or is NULL");
			if (arr.Length == 1)
			{
				Type destinationType = info.PropertyType;
				// A string assigned to a non-string property is converted with GetItemValue, e.g.
				// "yes" becomes true for a bool; a conversion that fails sets null.
				if (info.PropertyType != typeof(string) && value != null && value is string)
				{
					info.SetValue(owner, this.GetItemValue((string)value, info.PropertyType));
				}
				else
				{
					info.SetValue(owner, value);
				}
				return info.GetValue(owner);
			}
			else
			{
				object o = info.GetValue(owner);
				// If an intermediate value is null, the recursive call throws "property is null".
				return SetProperty(path.Substring(path.IndexOf(".") + 1), value, o);
			}
		}
		/// <summary>
		/// Same path walk as SetProperty, but the last segment names a method. Parentheses are
		/// stripped, so "Save()" and "Save" are the same. GetMethod by name alone throws
		/// AmbiguousMatchException when the method is overloaded.
		/// </summary>
		public void CallMethod(string path, object value, object[] parameters)
		{
			if (path.StartsWith(".")) path = path.Substring(1).Trim();
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty;
			if (value == null) throw new Exception("property is null");
			string[] arr = path.Split('.');
			if (arr.Length == 0) throw new Exception("Property not found");
			if (arr.Length == 1)
			{
				string methodName = path.Replace("(", "").Replace(")", "").Trim();
				MethodInfo info = value.GetType().GetMethod(methodName, flags);
				if (parameters == null) parameters = new object[0];
				if (info == null) throw new Exception("Unable to find method");
				info.Invoke(value, parameters);
			}
			else
			{
				PropertyInfo info = value.GetType().GetProperty(arr[0], flags);
				object o = info.GetValue(value);
				CallMethod(path.Substring(path.IndexOf(".") + 1), o, parameters);
			}
		}
		/// <summary>
		/// Resolved from the container on each access, so IDispatcher must be registered before the
		/// first queued call.
		/// </summary>
		public IDispatcher ToolboxDispatcher
		{
			get
			{
				return _container.Resolve<IDispatcher>();
			}
		}
		/// <summary>
		/// Reads a dotted path, finding public and non-public instance properties at each step; a
		/// missing segment throws with its name.
		/// </summary>
		public object GetProperty(string path, object value)
		{
			if (path.StartsWith(".")) path = path.Substring(1).Trim();
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (value == null) throw new Exception("property is null");
			string[] arr = path.Split('.');
			if (arr.Length == 0) throw new Exception("Property not found");
			PropertyInfo info = value.GetType().GetProperty(arr[0], flags);
			if (info == null) throw new Exception("Property `" + arr[0] + "` does not exist or is NULL");
			if (arr.Length == 1)
			{
				return info.GetValue(value);
			}
			else
			{
				object o = info.GetValue(value);
				return GetProperty(path.Substring(path.IndexOf(".") + 1), o);
			}
		}

		/// <summary>
		/// Version of the assembly that defines this class.
		/// </summary>
		public string ShellVersionNumber
		{
			get
			{
				return this.GetType().Assembly.GetName().Version.ToString();
			}
		}

		/// <summary>
		/// Converts text to destinationType and returns null when it cannot. Enums match a member
		/// name ignoring case and surrounding spaces, falling back to a member named None if there
		/// is one. Bools accept TRUE, T, YES, Y and 1, and anything else is false, e.g. "2". Other
		/// types use their TypeConverter.
		/// </summary>
		public object GetItemValue(string value, Type destinationType)
		{
			try
			{
				if (destinationType.IsEnum)
				{
					object ret = null;
					foreach (object o in Enum.GetValues(destinationType))
					{
						if (o.ToString().ToUpper() == "NONE") ret = o;
						if (value.ToUpper().Trim() == o.ToString().ToUpper().Trim()) return o;

					}
					return ret;
				}
				else if (destinationType == typeof(string))
				{
					return value;
				}
				else if (destinationType == typeof(bool) || destinationType == typeof(bool?))
				{
					try
					{
						string v = value ?? "";
						v = v.ToUpper().Trim();
						if (v == "TRUE" || v == "T" || v == "YES" || v == "Y" || v == "1") return true;
						return false;
					}
					catch (Exception) { return false; }

				}
				else
				{
					TypeConverter tc = TypeDescriptor.GetConverter(destinationType);
					if (tc != null)
						return tc.ConvertFromString(value);
				}

			}
			catch (Exception) { }
			return null;
		}


		/// <summary>
		/// Resolves the printer setup popup view model and hands it to the popup window host.
		/// </summary>
		public void OpenPrinterSettings()
		{
			var printerSettingsViewModel = this._container.Resolve<PrinterSetupPopupViewModel>();
			this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(printerSettingsViewModel);
		}
	}
}
