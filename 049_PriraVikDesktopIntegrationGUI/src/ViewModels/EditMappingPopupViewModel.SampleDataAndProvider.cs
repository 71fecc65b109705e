/*
 * Loads sample records from the mapping's data provider and turns their column names into the
 * combo-box lists used for mapping, with extra entries for integration input fields. It also loads
 * a saved integration on a background worker and imports mapping files with a status dialog.
 * MappingSource, SampleData, ImportSourceFields, AllowedExportFields and
 * _AdditionalIntegrationData are shared between these paths. When LoadIntegration runs, it assigns
 * MappingSource and Mapping before it calls LoadSampleData, and it calls LoadSampleData only if no
 * sample columns exist yet. Loading flags and messages are queued to the UI dispatcher so that
 * worker-thread code can set them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;

using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using ScriptItem = PriraVik.Desktop.Integration.GUI.Models.ScriptItem;


namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
	public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
	{
		/// <summary>
		/// Builds the field lists from a provider query. A caller can pass dtData, for example a
		/// table with a column for each parameter, and then no query is made. Errors are published
		/// as a "Data Source Error" message and are not rethrown.
		/// </summary>
		private void LoadSampleData(DataTable dtData = null)
		{
			{
				SetLoadingStatus(true);
				SetLoadingMessage("Loading Sample Data.");
				if (AllowedExportFields == null)
				{
					AllowedExportFields = new System.Collections.ObjectModel.ObservableCollection<PriraVik.Desktop.Integration.GUI.Models.ComboBoxRequiredField>();
				}
				if (ImportSourceFields == null)
				{
					ImportSourceFields = new System.Collections.ObjectModel.ObservableCollection<PriraVik.Desktop.Integration.GUI.Models.ComboBoxRequiredField>();
				}
				ImportSourceFields.Clear();
				AllowedExportFields.Clear();
				// If any link from MappingSource to ProviderType is missing, the lists stay empty
				// and loading is switched off.
				if (this.MappingSource == null || this.MappingSource.Provider == null || this.MappingSource.Provider.ProviderType == null)
				{
					SetLoadingStatus(false);
					return;
				}
				// The defaults-only and simple sources are handled before the advanced path, and
				// both branches return without touching SampleData.
				if (DefaultsOnlySource)
				{
					LoadDefaultDataSource();
					return;
				}
				if (SimpleDataSource)
				{
					LoadBasicDataSource();
					return;
				}
				string logSource = "DefaultsImportNoFileName";
				string logProvider = "";
				// SampleData is cleared before the query, so a failed load leaves it null and
				// LoadIntegration's empty check will reload it next time.
				this.SampleData = null;
				try
				{
					SetLoadingMessage("Loading Advanced Data Source");
					SetLoadingStatus(true);
					PriraVik.Client.Infrastructure.Services.IDataSourceProviderService di = _Container.Resolve<PriraVik.Client.Infrastructure.Services.IDataSourceProviderService>();
					PriraVik.BusinessObjects.DataSource ds = null;
					// Providers are matched by comparing the type's full name with the stored
					// string. The loop does not break, so if several match, the last one wins.
					foreach (PriraVik.BusinessObjects.DataSource dsx in di.DataSourceProviders)
					{
						if (dsx.ProviderType.FullName == this.MappingSource.Provider.ProviderType)
						{
							ds = dsx;
						}
					}
					if (ds == null)
					{
						throw new Exception("Unable to resolve data provider for the selected source.");
					}
					logSource = this.MappingSource.Provider.Name;
					logProvider = "";
					// The provider instance is resolved by its concrete type and gets the stored
					// provider settings before it is queried.
					PriraVik.Client.Infrastructure.DataSource.IDataSource dataSource = (IDataSource)_Container.Resolve(ds.ProviderType);
					dataSource.Provider = this.MappingSource.Provider;
					// These flags are only ever set to true here, so a true value from an earlier
					// load stays after a reload.
					if (dataSource.InsertAllowed)
					{
						this.InsertAllowed = true;
					}
					if (dataSource.UpdateAllowed)
					{
						this.UpdateAllowed = true;
					}
					SelectionCriteria sc = new SelectionCriteria();
					List<TableRelationship> dsrs = new List<TableRelationship>();
					// Keeps only relationships whose Validate() returns no messages. It skips one
					// whose MappingString or ReverseMappingString equals a kept MappingString, so
					// a join listed in both directions is added once.
					foreach (PriraVik.BusinessObjects.TableRelationship dsr in this.MappingSource.Relationships)
					{
						if (dsr.Validate().Length < 1)
						{
							if (dsrs.Count(x => x.MappingString == dsr.MappingString) < 1)
							{
								if (dsrs.Count(x => x.MappingString == dsr.ReverseMappingString) < 1)
								{
									dsrs.Add(dsr);
								}
							}
						}
					}
					// Each kept relationship becomes one join, with Field1 as the primary column
					// and Field2 as the secondary.
					foreach (PriraVik.BusinessObjects.TableRelationship dsr in dsrs)
					{
						PriraVik.Client.Infrastructure.DataSource.SelectionJoin j = new PriraVik.Client.Infrastructure.DataSource.SelectionJoin();
						j.Primary = new PriraVik.Client.Infrastructure.DataSource.DataSourceColumn();
						j.Secondary = new PriraVik.Client.Infrastructure.DataSource.DataSourceColumn();
						j.Primary.ColumName = dsr.Field1.FieldName;
						j.Primary.DataSourceName = dsr.Field1.TableName;
						j.Secondary.ColumName = dsr.Field2.FieldName;
						j.Secondary.DataSourceName = dsr.Field2.TableName;
						sc.Joins.Add(j);
					}
					// Limits the sample query to 100 rows.
					sc.MaxRows = 100;
					// The primary table and requested tables are set only when the source has
					// tables. Otherwise the criteria carries just the joins and the row limit.
					if (this.MappingSource.Tables.Count > 0)
					{
						sc.PrimaryTable = this.MappingSource.PrimaryTable.Name;
						foreach (PriraVik.BusinessObjects.TableSource dst in this.MappingSource.Tables)
						{
							sc.RequestedTables.Add(new PriraVik.Client.Infrastructure.DataSource.Table() { Name = dst.Name });
						}
					}
					if (AllowedExportFields == null)
					{
						AllowedExportFields = new System.Collections.ObjectModel.ObservableCollection<PriraVik.Desktop.Integration.GUI.Models.ComboBoxRequiredField>();
					}
					if (ImportSourceFields == null)
					{
						ImportSourceFields = new System.Collections.ObjectModel.ObservableCollection<PriraVik.Desktop.Integration.GUI.Models.ComboBoxRequiredField>();
					}
					ImportSourceFields.Clear();
					// A parameterized source needs parameter values before it can be queried, so
					// this branch runs only when no table was supplied.
					if (this.MappingSource.Type == PriraVik.BusinessObjects.LookupType.Parameterized && dtData == null)
					{
						SetLoadingMessage("Loading Parametrized Data Source");
						PriraVik.BusinessObjects.ParamterizedString DynamicParameters = this.MappingSource.ParameterizedStrings;
						List<PriraVik.Integration.Business.AdditionalField> UpdatedFields = new List<PriraVik.Integration.Business.AdditionalField>();
						// Each parameter becomes a text field whose description is the parameter
						// name.
						foreach (string Parameter in DynamicParameters.Parameters)
						{
							PriraVik.Integration.Business.AdditionalField UserField = new PriraVik.Integration.Business.AdditionalField();
							UserField.Description = Parameter;
							UserField.FieldType = PriraVik.Integration.Business.AdditionalType.Text;
							UpdatedFields.Add(UserField);
						}
						if (this.ImportEnabled)
						{
							AdditionalDataPopupViewModel vm = _Container.Resolve<AdditionalDataPopupViewModel>();
							vm.UniqueID = this._customParameterGUID;
							vm.Fields = UpdatedFields;
							vm.Message = "Please enter the necessary parameters in order to look up a sample record.";
							// The _showingCaptureAddlData guard stops a second parameter popup
							// from being opened while one is already requested.
							if (!_showingCaptureAddlData)
							{
								_showingCaptureAddlData = true;
								// The popup event is published through the dispatcher so that the
								// window is opened on the UI thread.
								Application.Current.Dispatcher.BeginInvoke(new Action(() =>
								{
									this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
								}));
							}
							return;
						}
						else
						{
							// For a mapping that is not an import, an empty table with one column
							// per parameter stands in for the query, so the lists show the
							// parameter names with no rows.
							dtData = new DataTable();
							foreach (string param in MappingSource.ParameterizedStrings.Parameters)
							{
								dtData.Columns.Add(param);
							}
						}
					}
					SetLoadingMessage("Querying Advanced Data Source");
					if (dtData == null)
					{
						dtData = dataSource.GetRecords(sc);
					}
					SetLoadingMessage("Mapping Advanced Data Source");
					{
						// AddCoreToolboxData runs on the table before its columns are listed, so
						// anything it adds to dtData also appears in the lists.
						ToolboxConstantCoreFields.AddCoreToolboxData(dtData, logSource, logProvider, _Container);
					}
					int n = dtData.Rows.Count;
					this.SampleData = dtData;
					List<string> st = new List<string>();
					foreach (DataColumn col in dtData.Columns)
					{
						{
							st.Add(col.ColumnName);
						}
					}
					// Column names are sorted and the placeholder is appended last. With columns
					// Zip and Name, st becomes Name, Zip, "~~ Select Mapping ~~". For an import,
					// the five special entries come first, so the placeholder appears both first
					// and last.
					st.Sort();
					st.Add("~~ Select Mapping ~~");
					if (_IntegrationType.IntegrationMappingType == PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.Import)
					{
						ImportSourceFields.Clear();
						ImportSourceFields.Add(new ComboBoxRequiredField("~~ Select Mapping ~~"));
						ImportSourceFields.Add(new ComboBoxRequiredField("~ Auto-Increment Field Number ~"));
						ImportSourceFields.Add(new PriraVik.Desktop.Integration.GUI.Models.ComboBoxRequiredField(" *** Concatenated Fields  ***"));
						ImportSourceFields.Add(new ComboBoxRequiredField(" *** Logic Field  ***"));
						ImportSourceFields.Add(new ComboBoxRequiredField("Integration ID Unparsed"));
					}
					this.UpdateKeyItems = st;
					UpdateKey = "~~ Select Mapping ~~";
					foreach (string colname in st)
					{
						ImportSourceFields.Add(new ComboBoxRequiredField(colname));
					}
					// Integration input fields are appended before the copy below, so the export
					// list includes them.
					LoadAdditionalFields();
					this.InputSourceField = "~~ Select Mapping ~~";
					// AllowedExportFields was cleared at the start and receives every entry of
					// ImportSourceFields, so both lists end up with the same items.
					foreach (ComboBoxRequiredField x in this.ImportSourceFields)
					{
						AllowedExportFields.Add(x);
					}
					SetLoadingStatus(false);
				}
				catch (Exception err)
				{
					// Any failure, including an unmatched provider, switches loading off and is
					// shown to the user instead of propagating.
					this.SetLoadingStatus(false);
					Message m1 = new Message() { Title = "Data Source Error", MessageContents = err.Message.ToString() };
					this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m1);
					return;
				}
			}
		}

		/// <summary>
		/// Replaces earlier "Integration Input Field" entries with one entry per additional field
		/// that is not a lookup key. For Description "Order" and IntegrationKey "ORD1", the entry
		/// is "Integration Input Field⇒Order⇒ORD1". When _AdditionalIntegrationData is null,
		/// existing entries stay untouched.
		/// </summary>
		private void LoadAdditionalFields()
		{
			if (this._AdditionalIntegrationData != null)
			{
				if (_ImportSourceFields.Count(l => l.FieldName.StartsWith("Integration Input Field")) > 0)
				{
					// ToList copies the matches first, because removing items while enumerating
					// the live Where query would change the collection being iterated.
					foreach (ComboBoxRequiredField item in _ImportSourceFields.Where(l => l.FieldName.StartsWith("Integration Input Field")).ToList())
					{
						_ImportSourceFields.Remove(item);
					}
				}
				foreach (PriraVik.Integration.Business.AdditionalField field in this._AdditionalIntegrationData)
				{
					if (!field.IntegrationLookupKey)
					{
						string description = "Integration Input Field⇒" + field.Description + "⇒" + field.IntegrationKey;
						_ImportSourceFields.Add(new ComboBoxRequiredField(description));
					}
				}
			}
		}

		/// <summary>
		/// Raises a change notification so that bound views refresh when a new sample table is
		/// assigned.
		/// </summary>
		public DataTable SampleData
		{
			get { return _SampleData; }
			set
			{
				this._SampleData = value;
				base.OnPropertyChanged("SampleData");
			}
		}
		/// <summary>
		/// The command is created once and can always execute. It publishes this popup's _UniqueID
		/// so the responder can address its reply, and it leaves Relationships unset when there is
		/// no MappingSource.
		/// </summary>
		public System.Windows.Input.ICommand SelectProviderCommand
		{
			get
			{
				if (this._SelectProviderCommand == null)
				{
					this._SelectProviderCommand = new RelayCommand(
						(parameter) =>
						{
							{
								EditProviderSourceRelationshipsPayload pl = new EditProviderSourceRelationshipsPayload();
								pl.RequestorGUID = this._UniqueID;
								if (this.MappingSource != null)
								{
									pl.Relationships = this.MappingSource;
								}
								this._EventAggregator.GetEvent<EditProviderSourceRelationshipsEvent>().Publish(pl);
							}
						},
						parameter => { return true; }
					);
				}
				return _SelectProviderCommand;
			}
		}

		/// <summary>
		/// Setting a non-null item updates the caption, loads the data type, creates Script if it
		/// is missing and sets its DataType. It enables only one of import or export, and leaves
		/// both false for other mapping types. BatchSubPull is only ever set to true here. A null
		/// value is stored and nothing else changes.
		/// </summary>
		public PriraVik.Client.Infrastructure.Integration.IntegrationServiceItem IntegrationType
		{
			get { return _IntegrationType; }
			set
			{
				this._IntegrationType = value;
				if (value != null)
				{
					base.Caption = "Editing Mapping: " + value.Description;
					LoadDataType();
					if (this.Script == null)
					{
						this.Script = new ScriptItem();
					}
					Script.DataType = this.IntegrationType.ObjectType;
					if (string.IsNullOrEmpty(value.Description))
					{
						if (value.ObjectType.Name.Contains("AfterShipment"))
						{
							base.Caption += "Shipment Export";
						}
					}
					this.ImportEnabled = false;
					this.ExportEnabled = false;
					if (value.IntegrationMappingType == PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.Import)
					{
						this.ImportEnabled = true;
					}
					else if (value.IntegrationMappingType == PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.Export)
					{
						this.ExportEnabled = true;
					}
					if (value.BatchMergeable != null && value.BatchMergeable.Enabled)
					{
						this.BatchSubPull = true;
					}
				}
			}
		}

		/// <summary>
		/// LoadIntegration reads this value. A null or negative ID means there is nothing to load.
		/// </summary>
		public int? DatabaseID
		{
			get { return _DatabaseID; }
			set
			{
				_DatabaseID = value;
			}
		}
		/// <summary>
		/// Reloads with no supplied table, so the provider is queried again, or the parameter popup
		/// is requested for parameterized imports.
		/// </summary>
		public System.Windows.Input.ICommand ReloadDataSourceCommand
		{
			get
			{
				if (this._ReloadDataSourceCommand == null)
				{
					this._ReloadDataSourceCommand = new RelayCommand(
						(parameter) =>
						{
							LoadSampleData();
						},
						parameter => { return true; }
					);
				}
				return _ReloadDataSourceCommand;
			}
		}

		/// <summary>
		/// Every assignment of false, including the first one, queues a data-loss warning on the UI
		/// thread.
		/// </summary>
		public Boolean WaitForWriteback
		{
			get { return _WaitForWriteback; }
			set
			{
				_WaitForWriteback = value;
				base.OnPropertyChanged("WaitForWriteback");
				if (value == false)
				{
					Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						string message = "Exiting Toolbox before threaded export is complete can result in data loss.";
						PriraVik.Client.Infrastructure.Message titleMessage = new PriraVik.Client.Infrastructure.Message() { Title = "Warning", MessageContents = message };
						this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(titleMessage);
					}));
				}
			}
		}

		/// <summary>
		/// BeginInvoke queues the update instead of applying it immediately, so this is callable
		/// from worker threads and the updates run in the order they are queued.
		/// </summary>
		private void SetLoadingMessage(string s)
		{
			Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				LoadingMessage = s;
			}));
		}

		/// <summary>
		/// Uses the same queued dispatcher pattern as SetLoadingMessage, so the visible loading
		/// state changes after the calling code moves on.
		/// </summary>
		private void SetLoadingStatus(Boolean b)
		{
			Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					Loading = b;
				}));
		}

		/// <summary>
		/// Database reads run on a worker thread, and UI-bound assignments are handed to the
		/// dispatcher in two steps. The worker polls a captured flag every 50 ms until each step
		/// finishes. Exceptions are wrapped and shown from RunWorkerCompleted.
		/// </summary>
		void LoadIntegration()
		{
			if (!DatabaseID.HasValue || DatabaseID.Value < 0)
			{
				return;
			}
			IntegrationChildMapping tempMapping = new IntegrationChildMapping();
			bool _SettingIntegration = false;
			BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
			bw.DoWork += (s, args) =>
				{
					SetLoadingStatus(true);
					SetLoadingMessage("Reading Integration From Database.");
					try
					{
						PriraVik.Integration.Business.DataProviders.IIntegrationMappingProvider mappingProvider =
							_Container.Resolve<PriraVik.Integration.Business.DataProviders.IIntegrationMappingProvider>();
						PriraVik.Client.Infrastructure.DataProviders.IProviderSourceProvider pp =
							_Container.Resolve<PriraVik.Client.Infrastructure.DataProviders.IProviderSourceProvider>();
						IntegrationChildMapping integration = null;
						integration = mappingProvider.Get(DatabaseID.Value);
						if (integration == null)
						{
							SetLoadingStatus(false);
							SetLoadingMessage("Integration was not returned from dat source.");
							return;
						}
						SetLoadingMessage("Reading Integration Data Provider.");
						PriraVik.BusinessObjects.DataSourceAndRelationships dsm = new DataSourceAndRelationships();
						// The provider is loaded and MappingSource replaced only when the provider
						// source has a database ID.
						if (integration.ProviderSource.DatabaseID.HasValue)
						{
							dsm = integration.DataSourceRelationships;
							dsm.Provider = pp.Get(integration.ProviderSource.DatabaseID.Value);
							this.MappingSource = dsm;
						}
						SetLoadingMessage("Setting Integration Provider.");
						// The flag is set before queueing, and the UI action clears it after its
						// try/catch on every path, so the wait loop below ends even if applying
						// the mapping fails.
						_SettingIntegration = true;
						Application.Current.Dispatcher.BeginInvoke(new Action(() =>
							{
								try
								{
									this.Mapping = integration;
									if (this.SimpleFormat.Enabled)
									{
										LoadBasicDataSource();
									}
									if (DefaultsOnlySource)
									{
										LoadDefaultDataSource();
									}
									// "Save Values" is 11 characters long, so Substring(11)
									// removes exactly that prefix. For example, "Save Values
									// Orders" becomes "Orders".
									if (this.Description.StartsWith("Save Values"))
									{
										this.Description = this.Description.Substring(11).Trim();
									}
									tempMapping = integration;
									// Opens on the mappings view when translations exist or the
									// source is defaults-only, and on the data sources view
									// otherwise.
									if ((this.TranslationMappings != null &&
											this.TranslationMappings.Count > 0) ||
											DefaultsOnlySource)
									{
										this.MappingsSelected = true;
									}
									else
									{
										this.DataSourcesSelected = true;
									}
								}
								catch (Exception ex)
								{
									if (_Logger != null)
									{
										if (_Logger.LoggingEnabled())
										{
											_Logger.Log("Error loading integration: " + ex, "Link User Interface", Priority.High, 56, TraceEventType.Error);
										}
									}
								}
								_SettingIntegration = false;
							}));
						// Blocks the worker so the second UI step runs only after Mapping has been
						// applied.
						while (_SettingIntegration)
						{
							System.Threading.Thread.Sleep(50);
						}
						Boolean _LoadSampleData = true;
						Application.Current.Dispatcher.BeginInvoke(new Action(() =>
							{
								try
								{
									// Sample data is loaded on the UI thread, and only when no
									// table with columns is present yet.
									if (this.SampleData == null || this.SampleData.Columns.Count == 0)
									{
										LoadSampleData();
									}
									if (this.MappingSource != null && this.MappingSource.Type == PriraVik.BusinessObjects.LookupType.Parameterized)
									{
										_paramaterizedFields = this.MappingSource.ParameterizedStrings.Parameters;
									}
									else
									{
										_paramaterizedFields = new List<string>();
									}
									// Copies the file name from a loaded basic file into the
									// mapping before Mapping is assigned again.
									if (!string.IsNullOrEmpty(this._loadedBasicFile))
									{
										tempMapping.SimpleFileFormat.DefaultFileName = this._loadedBasicFile;
									}

									Mapping = tempMapping;
									int dd = this.AdditionalIntegrationData.Count;
									_LoadSampleData = false;
								}
								catch (Exception exx)
								{
									// The flag is cleared before the rethrow so the worker's wait
									// loop ends. The rethrow happens on the dispatcher thread, not
									// in the worker.
									_LoadSampleData = false;
									throw exx;
								}
							}));
						while (_LoadSampleData)
						{
							System.Threading.Thread.Sleep(50);
						}
					}
					catch (Exception ex)
					{
						// BackgroundWorker stores this exception in args.Error for the completion
						// handler.
						throw new Exception("Error loading profile. " + ex.Message, ex);
					}
				};
			bw.RunWorkerCompleted += (s, args) =>
			{
				// Loading is switched off whether the load succeeded or failed.
				SetLoadingStatus(false);
				if (args.Error != null)
				{
					Message m = new Message() { Title = "Error", MessageContents = args.Error.Message };
					this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
				}
			};
			bw.RunWorkerAsync();
			return;
		}


		/// <summary>
		/// Opens a single-file picker for .fdb mappings and imports each selected file on its own
		/// BackgroundWorker through ImportMappings. A status dialog keyed by processID stays open
		/// until the worker completes.
		/// </summary>
		private void ImportMappingFiles(object param)
		{
			string processID = System.Guid.NewGuid().ToString();
			try
			{
				Boolean overwrite = false;
				// The parameter is compared in lower case, so "Overwrite" or "OVERWRITE" also
				// enables overwriting. Null or any other value imports without overwriting.
				if (param != null && param.ToString().ToLower() == "overwrite")
				{
					overwrite = true;
				}
				IOpenFileDialogService mOpenFileDialogService = this._Container.Resolve<IOpenFileDialogService>();
				PriraVik.Client.Infrastructure.Services.OpenFile mOpenFile = new PriraVik.Client.Infrastructure.Services.OpenFile();
				mOpenFile.Filter = "Link Mappings (*.fdb)|*.fdb";
				mOpenFile.Title = "Select File";
				mOpenFile.MultiSelect = false;
				mOpenFileDialogService.OpenFileDialog(ref mOpenFile);
				if (mOpenFile.FileSelected)
				{
					foreach (string file in mOpenFile.SelectedFileName)
					{
						BackgroundWorker bw = new BackgroundWorker();
						// One processID covers the whole run. The status dialog opened here is
						// closed with the same ID when the worker completes, even if the import
						// failed.
						OpenStatusEvent arg = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Process Import Profile", Title = "Importing Link Mapping" };
						this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(arg);
						bw.DoWork += (s, args) =>
						{
							// Exceptions thrown by ImportMappings reach the completion handler
							// through args.Error.
							ImportMappings(file, overwrite, processID);
						};
						bw.RunWorkerCompleted += (s, args) =>
						{
							StatusCancel sc = new StatusCancel() { JobGUID = processID };
							this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);
							Message m = args.Error != null ? new Message() { Title = "Error", MessageContents = "Error importing mappings: " + args.Error.Message } : new Message() { Title = "Import Complete", MessageContents = "Import Complete" };
							this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
						};
						bw.RunWorkerAsync();
					}
				}
			}
			catch (Exception ex)
			{
				// Covers failures while opening the dialog or starting the worker. It closes any
				// status dialog with this ID and reports the error.
				StatusCancel sc = new StatusCancel() { JobGUID = processID };
				this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);

				Message m = new Message() { Title = "Error", MessageContents = "Error importing mappings: " + ex.Message };
				this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
			}
		}
	}
}
