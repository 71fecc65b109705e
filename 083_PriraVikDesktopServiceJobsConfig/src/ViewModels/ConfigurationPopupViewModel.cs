/*
 * Edits one scheduled service job in a popup: its description, execution method, start hour and
 * minute, and an ordered list of job settings. When WindowState becomes Maximized, Load fetches
 * the job for DatabaseID on a background task, or starts from a blank job when DatabaseID is null.
 * It then fills the bound properties and labels each setting with the matching IToolboxServiceJob
 * resolved from the container. Settings coming back from the item popup arrive through the
 * UpdateJobItem event and replace or append entries, and commands reorder, delete or open that
 * popup. Save validates the description, writes the job through IServiceJobProvider and publishes
 * JobListUpdated. DatabaseID and Clone must be set before the window is maximized, because Load
 * reads them at that moment.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.ServiceJobs.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Utilities.Attributes;
using PriraVik.Desktop.ServiceJobs.Configuration.Events;
using PriraVik.Desktop.ServiceJobs.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using IToolboxServiceJob = PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Reflection;
using System.Threading.Tasks;

namespace PriraVik.Desktop.ServiceJobs.Configuration.ViewModels
{
	public class ConfigurationPopupViewModel : PopupViewModelBase, IConfigurationPopupViewModel
	{
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;

		/// <summary>
		/// A new list is built on each read, and LocalDailyRelative is its only choice.
		/// </summary>
		public List<ServiceJobType> ExecutionMethods => new List<ServiceJobType> { ServiceJobType.LocalDailyRelative };

		public ConfigurationPopupViewModel(IConfigurationPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
			: base(view, container, "Toolbox Service Configuration", "Service Configuration", "configScreen", PopupWindowState.Hidden)
		{
			this._EventAggregator = eventaggregator;
			this._Container = container;
			this._Logger = logger;
			this._SecurityRegistry = securityRegistry;
			// Dispose reverses this subscription and the PropertyChanged handler, using the same
			// delegates.
			this._EventAggregator.GetEvent<UpdateJobItem>().Subscribe(this.UpdateJob);
			PropertyChanged += ConfigurationPopupViewModel_PropertyChanged;
		}

		public void Dispose()
		{
			_EventAggregator.GetEvent<UpdateJobItem>().Unsubscribe(UpdateJob);
			PropertyChanged -= ConfigurationPopupViewModel_PropertyChanged;
		}

		private void ConfigurationPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(WindowState):
					// Only a change to Maximized triggers Load, so every maximize reloads from
					// storage and drops unsaved edits in the list.
					if (WindowState == PopupWindowState.Maximized)
					{
						Load();
					}
					break;
			}
		}


		private bool _Clone;
		public bool Clone
		{
			get { return _Clone; }
			// The setter's method name is "set_Clone", and Substring(4) strips "set_" so that
			// "Clone" is raised; the other properties use the same trick.
			set { _Clone = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }

		}


		#region Time

		private string _Hour = "08";
		public string Hour
		{
			get
			{
				return _Hour;
			}

			set
			{
				_Hour = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private string _Minute = "01";
		public string Minute
		{
			get
			{
				return _Minute;
			}

			set
			{
				_Minute = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		/// <summary>
		/// Produces "00" through "23"; Minutes below produces "00" through "59" in the same way.
		/// </summary>
		public List<string> Hours
		{
			get
			{
				var lst = new List<string>();
				for (var i = 0; i < 24; i++)
				{
					lst.Add(FormatNumeric(i));
				}

				return lst;
			}
		}

		public List<string> Minutes
		{
			get
			{

				var lst = new List<string>();
				for (var i = 0; i < 60; i++)
				{
					lst.Add(FormatNumeric(i));
				}

				return lst;
			}
		}

		/// <summary>
		/// Pads single digits with a leading zero, so 7 becomes "07" and 15 stays "15"; this keeps
		/// loaded times matching the Hours and Minutes entries.
		/// </summary>
		private string FormatNumeric(int i)
		{
			var val = i.ToString();
			if (val.Length < 2)
			{
				val = "0" + val;
			}
			return val;
		}

		#endregion Time



		#region Properties

		private int? _DatabaseID;
		public int? DatabaseID
		{
			get
			{
				return _DatabaseID;
			}

			set
			{
				_DatabaseID = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		private ServiceJobType _ExecutionMethod;
		public ServiceJobType ExecutionMethod
		{
			get
			{
				return _ExecutionMethod;
			}

			set
			{
				_ExecutionMethod = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				// The assigned value is ignored; this only raises TimeVisible's change so the view
				// re-reads its getter.
				TimeVisible = true;
			}
		}

		public bool TimeVisible
		{
			get
			{
				// The time is shown only for LocalDailyTimed jobs.
				return this.ExecutionMethod == ServiceJobType.LocalDailyTimed;
			}
			set
			{
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		/// <summary>
		/// With a DatabaseID, resolves the provider and runs GetServiceJob on the thread pool,
		/// returning what it gives back; with none, returns a fresh ServiceJob.
		/// </summary>
		private async Task<ServiceJob> LoadJobSettingsAsync()
		{
			if (DatabaseID != null)
			{
				ServiceJob j = new ServiceJob();
				var p = _Container.Resolve<IServiceJobProvider>();
				await Task.Run(() =>
				{
					j = p.GetServiceJob((int)DatabaseID);
					return;
				});
				return j;
			}
			else
			{
				return new ServiceJob();
			}
		}

		private string _JobName;
		public string JobName
		{
			get
			{
				return _JobName;
			}

			set
			{
				_JobName = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private ObservableCollection<JobSettings> _JobSettings;
		public ObservableCollection<JobSettings> JobSettings
		{
			get
			{
				return _JobSettings;
			}

			set
			{
				_JobSettings = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private JobSettings _SelectedJob;
		public JobSettings SelectedJob
		{
			get
			{
				return _SelectedJob;
			}

			set
			{
				_SelectedJob = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private List<IToolboxServiceJob> Jobs { get; set; }
		#endregion Properties

		private async void Load()
		{
			ServiceJob job = new ServiceJob();

			job = await LoadJobSettingsAsync();

			JobName = job.Name;
			ExecutionMethod = job.ExecutionMethod;
			Hour = FormatNumeric(job.StartTime.Hour);
			Minute = FormatNumeric(job.StartTime.Minute);
			// The stored Name feeds both JobName and JobDescription, but Save writes only
			// JobDescription back to Name.
			JobDescription = job.Name;

			if (JobSettings == null)
			{
				JobSettings = new ObservableCollection<JobSettings>();
			}
			var jobs = _Container.ResolveAll<IToolboxServiceJob>();
			// Cleared before refilling so that repeated loads do not duplicate entries.
			JobSettings.Clear();
			foreach (var j in job.Jobs)
			{

				// A setting whose JobID matches no registered job keeps its stored JobName; a
				// match is labelled "Name (Namespace.TypeName)".
				if (jobs != null && jobs.Count(k => k.UniqueID == j.JobID) > 0)
				{
					j.JobName = jobs.FirstOrDefault(k => k.UniqueID == j.JobID).Name + " (" + jobs.FirstOrDefault(k => k.UniqueID == j.JobID).GetType().FullName + ")";
				}
				JobSettings.Add(j);




			}
			// For a clone of job 12, the description becomes "CLONED 12:  " plus the name, and
			// DatabaseID is nulled so the saved job carries no id of 12.
			if (Clone)
			{
				JobDescription = "CLONED " + DatabaseID + ":  " + JobDescription;
				DatabaseID = null;
			}

		}

		/// <summary>
		/// Handler for UpdateJobItem; all edits made in the item popup reach this list only through
		/// here.
		/// </summary>
		private void UpdateJob(JobSettings j)
		{
			var jobs = _Container.ResolveAll<IToolboxServiceJob>();
			if (j == null)
			{
				return;
			}
			if (_JobSettings == null)
			{
				JobSettings = new ObservableCollection<JobSettings>();
			}
			// Builds the same "Name (full type name)" label that Load uses, looked up by the
			// setting's JobID.
			j.JobName = jobs.FirstOrDefault(k => k.UniqueID == j.JobID).Name + " (" + jobs.FirstOrDefault(k => k.UniqueID == j.JobID).GetType().FullName + ")";

			//is it existing, then swap it out

			if (JobSettings.Count(k => k.UniqueID == j.UniqueID) > 0)
			{
				// Matching uses the setting's UniqueID, not its JobID. The replacement goes back
				// at the old index, so if the entry was at position 2 the new one sits at 2 and
				// the order is kept.
				var tmpJob = JobSettings.FirstOrDefault(k => k.UniqueID == j.UniqueID);
				var tmpIdx = JobSettings.IndexOf(tmpJob);
				JobSettings.Remove(tmpJob);
				JobSettings.Insert(tmpIdx, j);
			}
			//it is new, add it to the end
			else
			{
				JobSettings.Add(j);
			}
		}

		/// <summary>
		/// The index comes from SelectedJob, while the move uses the job argument; both callers
		/// pass SelectedJob. With three items and the selection at 0, moving up gives -1 and
		/// nothing moves, while moving down gives 1 and the item is reinserted there.
		/// </summary>
		private void MoveJob(JobSettings job, bool up = false)
		{
			if (SelectedJob == null)
			{
				return;
			}
			var selected = SelectedJob;
			var idx = JobSettings.IndexOf(SelectedJob);
			if (up)
			{
				idx--;
			}
			else
			{
				idx++;
			}
			if (idx > -1 && JobSettings.Count > idx)
			{
				JobSettings.Remove(job);
				JobSettings.Insert(idx, job);
			}
			// Reassigned after the remove and insert so that change notification fires and the
			// view reselects the moved item.
			SelectedJob = selected;

		}

		private void Save()
		{

			// Both checks throw plain exceptions, which SaveCommand shows to the user. The
			// 100-character limit is checked before trimming, so surrounding spaces count toward
			// it.
			if (string.IsNullOrEmpty(JobDescription))
			{
				throw new Exception("Job description must be populated");

			}

			if (JobDescription.Length > 100)
			{
				throw new Exception("Job description cannot be more than 100 chars.");
			}


			var provider = _Container.Resolve<IServiceJobProvider>();

			var job = new ServiceJob();
			job.DatabaseID = DatabaseID;
			job.ExecutionMethod = ExecutionMethod;

			// Snapshots the current list, so the on-screen order is the order saved.
			job.Jobs = JobSettings.ToList();

			// Local time is used for ModificationDate.
			job.ModificationDate = DateTime.Now;
			job.Name = JobDescription.Trim();
			// The start time is built from the selected hour and minute strings.
			job.StartTime = new Times(Hour, Minute, "0");

			provider.SaveServiceJob(job);
			// Tells subscribers the job list changed so they can refresh.
			_EventAggregator.GetEvent<JobListUpdated>().Publish("Config New Screen");
		}

		#region Commands

		private RelayCommand _AddNewCommand;
		public ICommand AddNewCommand
		{
			get
			{
				if (_AddNewCommand == null)
				{
					// A fresh EditJobItemPopupViewModel is resolved for each add and opened
					// through OpenPopupWindow.
					_AddNewCommand = new RelayCommand((param) =>
					{
						var current = _Container.Resolve<EditJobItemPopupViewModel>();

						_EventAggregator.GetEvent<OpenPopupWindow>().Publish(current);
					}, (param) => true);
				}
				return _AddNewCommand;
			}
		}

		private RelayCommand _SaveCommand;

		public ICommand SaveCommand
		{
			get
			{
				if (_SaveCommand == null)
				{
					_SaveCommand = new RelayCommand((param) =>
					{
						try
						{
							Save();
							// The popup hides only after Save succeeds; on failure the message is
							// shown and the popup stays open for correction.
							WindowState = PopupWindowState.Hidden;
						}
						catch (Exception ex)
						{
							var msg = new Message() { Title = "Error", MessageContents = ex.Message };
							_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
							return;
						}



					}, (param) => true);
				}
				return _SaveCommand;
			}
		}

		private RelayCommand _CancelCommand;
		public ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					_CancelCommand = new RelayCommand((param) =>
					{
						WindowState = PopupWindowState.Hidden;
					}, (param) => true);
				}
				return _CancelCommand;
			}
		}

		private RelayCommand _EditJobCommand;
		public ICommand EditJobCommand
		{
			get
			{
				if (_EditJobCommand == null)
				{
					_EditJobCommand = new RelayCommand((param) =>
					{
						if (param != null)
						{
							if (param is JobSettings)
							{
								var currentJob = (JobSettings)param;
								var current = _Container.Resolve<EditJobItemPopupViewModel>();
								// The same JobSettings instance is handed over, and because
								// UpdateJob matches on UniqueID the returned item replaces this
								// one in place.
								current.SetJob(currentJob);
								this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(current);
							}
						}
					}, (param) => true);
				}
				return _EditJobCommand;
			}
		}

		private RelayCommand _DeleteCommand;
		public ICommand DeleteCommand
		{
			get
			{
				if (_DeleteCommand == null)
				{
					_DeleteCommand = new RelayCommand((param) =>
					{
						if (param != null)
						{
							if (param is JobSettings)
							{
								// Removal is only in memory until Save writes the list.
								JobSettings.Remove((JobSettings)param);
							}
						}
					}, (param) => true);
				}
				return _DeleteCommand;
			}
		}

		private RelayCommand _JobUpCommand;
		public ICommand JobUpCommand
		{
			get
			{
				if (_JobUpCommand == null)
				{
					_JobUpCommand = new RelayCommand((param) =>
					{
						// Both move commands act on SelectedJob, not on the command parameter.
						MoveJob(this.SelectedJob, true);
					}, (param) => true);
				}
				return _JobUpCommand;
			}
		}

		private RelayCommand _JobDownCommand;
		public ICommand JobDownCommand
		{
			get
			{
				if (_JobDownCommand == null)
				{
					_JobDownCommand = new RelayCommand((param) =>
					{
						MoveJob(this.SelectedJob, false);
					}, (param) => true);
				}
				return _JobDownCommand;
			}
		}

		#endregion Commands

		/// <summary>
		/// Filled from the job's Name by Load and validated and trimmed by Save before being stored
		/// back as Name.
		/// </summary>
		private string _JobDescription;
		public string JobDescription
		{
			get
			{
				return _JobDescription;
			}

			set
			{
				_JobDescription = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

	}
}
