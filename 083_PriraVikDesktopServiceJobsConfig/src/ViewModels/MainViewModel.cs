/*
 * Drives the main service-jobs screen by keeping a name-sorted ObservableCollection of jobs read
 * from the resolved IServiceJobProvider. That list is reloaded at construction, by ReloadCommand
 * and whenever JobListUpdated is published. Edit, clone, create and execute change nothing here:
 * each resolves a popup view model from the Unity container, sets its DatabaseID or Clone values
 * and publishes it through OpenPopupWindow. Deletion asks for confirmation through
 * DialogBoxService before removing the job from the database and the list. The class also owns a
 * ConfigModel for console settings and a command that rewrites the service's probing path through
 * ProbingPath.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ServiceJobs.Configuration.Models;
using PriraVik.Desktop.ServiceJobs.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.IO;
using System.Windows;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.ServiceJobs.Events;

namespace PriraVik.Desktop.ServiceJobs.Configuration.ViewModels
{
  public class MainViewModel : ViewModelBase, IMainViewModel
  {
    #region Fields

    private IEventAggregator _EventAggregator = null;
    private IUnityContainer _Container = null;
    private ILogger _Logger = null;
    private IUserSecurityPermissions _SecurityRegistry = null;
    private IApplicationCommands _Commands = null;

    ConfigModel _ConsoleConfigSettings = null;

    #endregion

    #region Constructors

    public MainViewModel(IMainView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Service Configuration")
    {
      // Must exist before the first LoadJobs call, which clears and fills it; a null here would
      // throw inside LoadJobs, where the catch would hide it.
      this.ServiceJobs = new ObservableCollection<ServiceJob>();
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;

      _Commands = _Container.Resolve<IApplicationCommands>();

      LoadJobs("");
      // The event's string payload reaches LoadJobs, which ignores it.
      _EventAggregator.GetEvent<JobListUpdated>().Subscribe(LoadJobs);

      // ConfigModel reads or creates its settings file in its constructor, so a failure writing
      // that file surfaces from this constructor.
      this.ConsoleConfigSettings = new ConfigModel(_Container);

    }

    #endregion

    #region Public Properties

    public ConfigModel ConsoleConfigSettings
    {
      get { return _ConsoleConfigSettings; }
      set { _ConsoleConfigSettings = value; OnPropertyChanged(nameof(ConsoleConfigSettings)); }
    }


    /// <summary>
    /// tassPath looks for this executable next to this assembly, while the deploy command looks
    /// under Paths.CoreLibraryPath.
    /// </summary>
    private string _file = "ToolboxService.exe";
    /// <summary>
    /// Checks the disk on every read; nothing is cached.
    /// </summary>
    public bool CanDeploy
    {
      get
      {
        if(System.IO.File.Exists(tassPath))
        {
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Joins the loaded assembly's folder with _file, e.g. an assembly in X\ gives
    /// X\ToolboxService.exe.
    /// </summary>
    private string tassPath
    {
      get
      {
        FileInfo v_info = new FileInfo(GetType().Assembly.Location);
        return System.IO.Path.Combine(v_info.DirectoryName, _file);
      }
    }

    RelayCommand _DeployNewServiceCommand = null;
    public System.Windows.Input.ICommand DeployNewServiceCommand
    {
      get
      {
        if (_DeployNewServiceCommand == null)
        {
          _DeployNewServiceCommand = new RelayCommand(
            param =>
            {
              // Both files must exist under CoreLibraryPath before the probing path is rewritten.
              // Every exception, including ProbingPath's when no privatePath attribute is found,
              // becomes an Error message instead of propagating.
              try
              {

                var sourcePath = System.IO.Path.Combine(Paths.CoreLibraryPath, _file);
                if (File.Exists(sourcePath) == false)
                {
                  throw new System.Exception("Toolbox Service/Shell 3.1.3.+ is required.  Please update your shell.");
                }

                // Gives ToolboxService.exe.config, the same file ProbingPath edits.
                var configSource = sourcePath + ".config";
                if (File.Exists(configSource) == false)
                {
                  throw new System.Exception("Toolbox service config file is missing.  Please reinstall the shell.");
                }

                ProbingPath.AdjustServiceProbePath();

                _Commands.DisplayMessage("Updated", "TaaS Console service config: " + tassPath);
              }
              catch (System.Exception ex)
              {
                var message = "Taas Console deployment error. " + Environment.NewLine + ex.Message;
                _Commands.DisplayMessage("Error", message);
              }

            }, param =>
            {
              // CanExecute always returns true, independent of CanDeploy.
              return true;
            });
        }
        return _DeployNewServiceCommand;
      }
    }

    ObservableCollection<ServiceJob> _ServiceJobs = null;
    public ObservableCollection<ServiceJob> ServiceJobs
    {
      get { return _ServiceJobs; }
      // GetCurrentMethod inside the setter returns "set_ServiceJobs"; Substring(4) strips "set_"
      // so the notification names ServiceJobs.
      set { _ServiceJobs = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
    }

    /// <summary>
    /// Set before the first await and cleared after it, so a LoadJobs call arriving while a fetch
    /// is pending returns at once and is dropped, not queued.
    /// </summary>
    bool _loading = false;


    async Task<List<ServiceJob>> LoadJobsAsync()
    {
      // The provider is resolved on the calling thread; only GetServiceJobList runs on the thread
      // pool. If it returns null, null comes back and the OrderBy in LoadJobs throws into its
      // catch.
      var database = _Container.Resolve<IServiceJobProvider>();
      List<ServiceJob> jobs = new List<ServiceJob>();
      await Task.Run(() => jobs = database.GetServiceJobList());
      return jobs;
    }

    /// <summary>
    /// async void: callers, including the event subscription, cannot await it or observe its
    /// exceptions.
    /// </summary>
    private async void LoadJobs(string s)
    {

      if (_loading)
      {
        return;
      }

      _loading = true;

      try
      {
        // Cleared before the fetch, so the list is empty while the query runs and stays empty if
        // it fails, since every exception is swallowed.
        this.ServiceJobs.Clear();

        foreach (var wk in (await LoadJobsAsync()).OrderBy(k => k.Name))
        {
          this.ServiceJobs.Add(wk);
        }
      }
      catch (System.Exception)
      {

      }

      // Reset after the catch, so a failed load does not block later reloads.
      _loading = false;

    }

    RelayCommand _ReloadCommand = null;
    public System.Windows.Input.ICommand ReloadCommand
    {
      get
      {
        if (_ReloadCommand == null)
        {
          _ReloadCommand = new RelayCommand(
            param =>
            {
              LoadJobs("");
            }, param =>
            {
              return true;
            });
        }
        return _ReloadCommand;
      }
    }


    #region JobsTaskList
    /// <summary>
    /// Shows the Yes/No dialog on a thread-pool task. The continuation runs only if Show returned
    /// normally and marshals to the WPF dispatcher, because DeleteJob changes the bound collection.
    /// status is a captured local written by the task and read afterwards.
    /// </summary>
    private void PromptDeleteJob(ServiceJob j)
    {

      var db = new DialogBox()
      {
        Title = "Delete?",
        Message = "Do you wish to remove completely remove job `" + j.Name + "`?"
      };

      db.Buttons.Yes = true;
      db.Buttons.No = true;

      var status = DialogBoxStatus.NA;

      System.Threading.Tasks.Task.Run(() =>
      {
        var service = _Container.Resolve<DialogBoxService>();
        status = service.Show(db);
      }).ContinueWith(antecedent =>
      {
        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
          if (status == DialogBoxStatus.Yes)
          {
            DeleteJob(j);
          }
        }));
      }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);


    }

    /// <summary>
    /// Jobs without a DatabaseID are left in the database and in the list; otherwise the row is
    /// deleted first, then the item is removed.
    /// </summary>
    private void DeleteJob(ServiceJob j)
    {
      var db = _Container.Resolve<IServiceJobProvider>();
      if (j.DatabaseID.HasValue)
      {
        db.DeleteJob(j.DatabaseID.Value);
        this.ServiceJobs.Remove(j);
      }
    }

    /// <summary>
    /// Edit, Clone and CreateNew differ only in the DatabaseID and Clone values set on the fresh
    /// popup view model before publishing.
    /// </summary>
    private void Edit(ServiceJob j)
    {
      var popup = _Container.Resolve<ConfigurationPopupViewModel>();
      popup.DatabaseID = j.DatabaseID;
      _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
    }

    /// <summary>
    /// Reads DatabaseID.Value, so a job with no DatabaseID throws InvalidOperationException before
    /// anything is published.
    /// </summary>
    private void Execute(ServiceJob j)
    {
      var popup = _Container.Resolve<ExecutePopupViewModel>();
      popup.DatabaseID = j.DatabaseID.Value;
      _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
    }
    
    private void CreateNew()
    {
      var popup = _Container.Resolve<ConfigurationPopupViewModel>();
      _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
    }

    private void Clone(ServiceJob j)
    {
      var popup = _Container.Resolve<ConfigurationPopupViewModel>();
      popup.Clone = true;
      popup.DatabaseID = j.DatabaseID;
      _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
    }

    #endregion

    #region JobTasks

    ObservableCollection<ServiceJob> _JobTasks = null;
    public ObservableCollection<ServiceJob> JobTasks
    {
      get { return _JobTasks; }
      set { _JobTasks = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
    }

    /// <summary>
    /// Only replaces JobTasks with a new empty collection; no jobs are fetched.
    /// </summary>
    private async void Load()
    {
      this.JobTasks = new ObservableCollection<ServiceJob>();
      var db = new ServiceJob();
    }

    RelayCommand _CloneTaskCommand = null;
    public System.Windows.Input.ICommand CloneTaskCommand
    {
      get
      {
        if (_CloneTaskCommand == null)
        {
          _CloneTaskCommand = new RelayCommand(
            param =>
            {
              // Any parameter other than a ServiceJob, including null, is ignored;
              // DeleteTaskCommand applies the same check.
              if (param != null && param is ServiceJob)
              {
                Clone((ServiceJob)param);
              }
            }, param =>
            {
              return true;
            });
        }
        return _CloneTaskCommand;
      }
    }

    RelayCommand _DeleteTaskCommand = null;
    public System.Windows.Input.ICommand DeleteTaskCommand
    {
      get
      {
        if (_DeleteTaskCommand == null)
        {
          _DeleteTaskCommand = new RelayCommand(
            param =>
            {
              if(param != null && param is ServiceJob)
              {
                PromptDeleteJob((ServiceJob)param);
              }
            }, param =>
            {
              return true;
            });
        }
        return _DeleteTaskCommand;
      }
    }

    RelayCommand _EditTaskCommand = null;
    public System.Windows.Input.ICommand EditTaskCommand
    {
      get
      {
        if (_EditTaskCommand == null)
        {
          _EditTaskCommand = new RelayCommand(
            param =>
            {
              // Casts without a check, so a non-ServiceJob parameter throws InvalidCastException
              // and null fails inside Edit; ExecuteTaskCommand behaves the same way.
              Edit((ServiceJob)param);
            }, param =>
            {
              return true;
            });
        }
        return _EditTaskCommand;
      }
    }

    RelayCommand _CreateNewCommand = null;
    public System.Windows.Input.ICommand CreateNewCommand
    {
      get
      {
        if (_CreateNewCommand == null)
        {
          _CreateNewCommand = new RelayCommand(
            param =>
            {
              CreateNew();
            }, param =>
            {
              return true;
            });
        }
        return _CreateNewCommand;
      }
    }

    RelayCommand _ExecuteCommand = null;
    public System.Windows.Input.ICommand ExecuteTaskCommand
    {
      get
      {
        if (_ExecuteCommand == null)
        {
          _ExecuteCommand = new RelayCommand(
            param =>
            {
              var job = new ServiceJob();
              Execute((ServiceJob)param);
            }, param =>
            {
              return true;
            });
        }
        return _ExecuteCommand;
      }
    }
    #endregion



    #endregion

  }
}
