/*
 * Runs a configured action that lets the user pick an integration mapping in a popup, checks and
 * reformats the fields they filled in, and sends them to the integration wizard engine as a lookup
 * by mapped values. ApplyAction gets its services from the Unity container, opens the popup
 * through the event aggregator from a BackgroundWorker, and polls the view model until a selection
 * is made. The completion handler then reads the same view model, rewrites each field's value in
 * place, and calls the wizard on a task. ApplyAction accepts only
 * CallMultipleImportsActionSettings.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Integration.ActionTypes;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Logic;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
	#region CallIntegrationSettings
	/// <summary>
	/// Every property starts non-null, so a new instance has empty strings and an empty mapping
	/// list, not nulls.
	/// </summary>
	[Serializable()]
	public class CallIntegrationSettings
	{
		public string ImportGUID { get; set; }
		public string DataField { get; set; }
		public string UniqueMappingID { get; set; }
		public List<string> AdditionalMappings { get; set; }
		public bool DisplayNotFoundError { get; set; }

		public CallIntegrationSettings()
		{
			this.ImportGUID = "";
			this.DataField = "";
			this.UniqueMappingID = "";
			this.AdditionalMappings = new List<string>();
			this.DisplayNotFoundError = false;
		}
	}

	#endregion
	public class CallMultipleImportsAction : IAction
	{
		private IEventAggregator _EventAggregator;

		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;


		public CallMultipleImportsAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
		{
			this._EventAggregator = eventaggregator;
			this._Container = container;
			this._Logger = logger;
			this._SecurityRegistry = securityRegistry;
		}

		/// <summary>
		/// Returns as soon as the worker starts, so the popup, validation and lookup all finish
		/// later; Values is only passed to the log and is not changed.
		/// </summary>
		public void ApplyAction(ref Dictionary<string, object> Values, object settings)
		{
			if (settings == null)
			{
				return;
			}

			// Only an exact type match goes on; a null setting, or one of any other type including
			// a subclass, does nothing.
			if (settings.GetType() == this.SettingType)
			{
				ILinkLoggingEnabled logenabled = _Container.Resolve<ILinkLoggingEnabled>();
				if (logenabled.Enabled)
				{
					var payload = new ActionLogPayload() { Name = "Running Action: " + this.Description, Values = Values };
					_EventAggregator.GetEvent<LogAction>().Publish(payload);
				}


				CallMultipleImportsActionSettings s1 = ((CallMultipleImportsActionSettings)settings);

				ISelectedIntegration selectedIntegration = _Container.Resolve<ISelectedIntegration>();
				IIntegrationWizardEngine wizard = null;
				// Only a missing selection or a wizard-type integration goes on; any other
				// selected integration ends the action after its start has already been logged.
				if (selectedIntegration == null || selectedIntegration.IsWizard)
				{
					wizard = _Container.Resolve<IIntegrationWizardEngine>();
				}
				else
				{
					return;
				}

				// The worker thread and the completion handler share this view model instance: the
				// worker polls it and the handler reads the user's choices from it.
				CallMultipleIntegrationsPopupViewModel customerView = _Container.Resolve<CallMultipleIntegrationsPopupViewModel>();
				customerView.LoadIntegration(s1);



				BackgroundWorker bg = new BackgroundWorker();
				bg.WorkerReportsProgress = true;
				bg.WorkerSupportsCancellation = false;
				bg.DoWork += new DoWorkEventHandler(
					delegate(object s, DoWorkEventArgs args)
					{

						// The popup is published on the application dispatcher because the worker
						// runs on a pool thread; BeginInvoke queues the call without waiting for
						// it.
						System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
						{

							_EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(customerView);
						}));
						System.Threading.Thread.Sleep(100);

						// Polls every 100 ms until the view model sets SelectionMade; the
						// completion handler runs only after that.
						while ((customerView.SelectionMade == false))
						{
							System.Threading.Thread.Sleep(100);
						}


					});


				// BackgroundWorker raises this through the synchronization context captured by
				// RunWorkerAsync, so when that context is the UI thread the view model is read
				// there.
				bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
					delegate(object s, RunWorkerCompletedEventArgs args)
					{
						// A cancelled popup stops here, with no validation, message or lookup.
						if (customerView.Cancel == true)
						{
							return;
						}

						var mappingGUID = customerView.SelectedMapping.Mapping;
						AdditionalDataSelectionMadePayload payload = new AdditionalDataSelectionMadePayload();
						payload.Fields = customerView.Fields.Except(customerView.Fields1 ?? new List<AdditionalField>()).ToList();
						if (customerView.Fields1 != null)
						{
							// customerView.Fields joins both columns, so only its left column is
							// taken above and the right column is added here once.
							payload.Fields.AddRange(customerView.Fields1);
						}
						payload.GUID = customerView.SelectedMapping.MappingUniqueID;
						string errortxt = "";
						#region Parse out Values for Search
						// The AdditionalField objects are the same ones customerView holds, so the
						// lookup below reads the values rewritten in this loop; the required check
						// sees each value before it is rewritten.
						foreach (AdditionalField f in payload.Fields)
						{
							if (f.IntegrationLookupKey)
							{
								if (f.Value == null || f.Value.ToString() == "")
								{
									errortxt += f.Description + System.Environment.NewLine;
								}
							}


							// Example: a value with the lines a and b'c is trimmed and quoted as
							// 'a','b`c',' and then loses its last two characters, giving
							// 'a','b`c'; apostrophes become backticks so each item stays inside
							// its quotes.
							if (f.FieldType == AdditionalType.MultiLineTextDelimited)
							{
								string vals = "";
								string[] stringSeparators = new string[] { "\n", "\r" };

								string[] results = Convert.ToString(f.Value).Split(stringSeparators,
													 StringSplitOptions.RemoveEmptyEntries);

								if (results.Length > 0)
								{
									vals += "'";
								}

								foreach (string r in results)
								{
									vals += r.Trim().Replace("'", "`") + "','";
								}

								if (vals.EndsWith(",'"))
								{
									vals = vals.Substring(0, (vals.Length - 2));
								}

								f.Value = vals;
							}
							else
							{
								// Other field types join their non-empty trimmed lines with ^, so
								// the lines x and y give x^y; an empty value becomes an empty
								// string.
								string vals = "";
								string[] stringSeparators = new string[] { "\n", "\r" };

								string[] results = Convert.ToString(f.Value)
									.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
								if (results.Length > 0)
								{
									vals += vals ?? "";
								}
								foreach (string r in results)
								{
									vals += r.Trim() + "^";
								}

								if (vals.EndsWith("^"))
								{
									vals = vals.Substring(0, (vals.Length - 1));
								}

								f.Value = vals;
							}
						}

						// Every blank lookup field goes into one message, and the action stops
						// before any lookup is made.
						if (errortxt.Trim() != "")
						{
							errortxt = "The following required lookup fields need to be populated: " +
										System.Environment.NewLine + errortxt;
							Message message = new Message() { Title = "Entry Error", MessageContents = errortxt };
							_EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
							return;
						}
						#endregion

						#region Selected Record

						// The search carries the selected mapping's type and unique ID, plus one
						// field/value pair per field: the left column first, then the right, in
						// the same order as payload.Fields.
						IntegrationWizardImport lookup = new IntegrationWizardImport();
						lookup.SearchType = PriraVik.Client.Infrastructure.Integration.IntegrationWizardImport.LookupType.MappedExistingValues;
						lookup.IntegrationWizardGUID = customerView.SelectedMapping.MappingTypeGUID;
						lookup.IntegrationWizardUniqueID = customerView.SelectedMapping.MappingUniqueID;


						if (customerView.Fields != null)
						{
							foreach (AdditionalField f in customerView.Fields.Except(customerView.Fields1 ?? new List<AdditionalField>()))
							{
								PriraVik.Client.Infrastructure.IntegrationWizard.WizardLookupField j = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardLookupField();
								j.FieldID = f.IntegrationKey;
								j.LookupValue = f.Value.ToString();
								lookup.MappedSearchValues.Add(j);
							}
						}

						if (customerView.Fields1 != null)
						{
							foreach (AdditionalField f in customerView.Fields1)
							{
								PriraVik.Client.Infrastructure.IntegrationWizard.WizardLookupField j = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardLookupField();
								j.FieldID = f.IntegrationKey;
								j.LookupValue = f.Value.ToString();
								lookup.MappedSearchValues.Add(j);
							}
						}

						// GetObjects runs on a pool thread and the handler does not wait for it;
						// the log entry is written only after the call returns, and any exception
						// from logging is swallowed.
						var multisearch = System.Threading.Tasks.Task.Run(() =>
						{
							wizard.GetObjects(lookup);
							#region Log Integration Call
							if (logenabled.Enabled)
							{

								try
								{
									Dictionary<string, object> valstolog = new Dictionary<string, object>();
									valstolog.Add("Lookup Values", lookup);

									var payload1 = new ActionLogPayload() { Name = "Running Action: Get Objects", Values = valstolog };
									_EventAggregator.GetEvent<LogAction>().Publish(payload1);
								}
								catch (Exception)
								{ }
							}
							#endregion

						});




						#endregion

					});
				bg.RunWorkerAsync();
			}
		}




		public Type ControlForEditing
		{
			get { return typeof(CallMultipleIntegrationMappingsSetupPopupViewModel); }
		}

		public string Description
		{
			get { return "Import Values Select Mapping"; }
		}

		public Type ObjectType
		{
			get { return typeof(string); }
		}

		public bool ProceedSet
		{
			get { return false; }
		}

		public Type SettingType
		{
			get { return typeof(CallMultipleImportsActionSettings); }
		}

	}

	#region CallMultipleImportsActionSettings
	/// <summary>
	/// Passed whole to the popup view model's LoadIntegration; both strings start empty, not null.
	/// </summary>
	[Serializable()]
	public class CallMultipleImportsActionSettings
	{
		public string ImportGUID { get; set; }

		public string DefaultUniqueMappingID { get; set; }

		public CallMultipleImportsActionSettings()
		{
			this.ImportGUID = "";
			this.DefaultUniqueMappingID = "";
		}
	}
	#endregion
}
