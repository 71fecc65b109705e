/*
 * Backs a popup that edits one service job entry. Each time the window state becomes Show it loads
 * the job types, senders and integration names, then applies the settings handed in through
 * SetJob. Choosing a job type resolves a matching configuration screen, which receives the stored
 * XML on load and supplies it on save. Save checks the choices, builds a new JobSettings,
 * publishes it through UpdateJobItem and hides the popup; a failure is shown as a
 * DisplayMessageEvent instead. SetJob has to run before the popup is shown, because Load reads the
 * settings only at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.ServiceJobs;
using Microsoft.Practices.Prism.Events;
using Unity;
using IToolboxServiceJob = PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ServiceJobs.Configuration.Events;
using PriraVik.Desktop.ServiceJobs.Configuration.Views;

namespace PriraVik.Desktop.ServiceJobs.Configuration.ViewModels
{
  public class EditJobItemPopupViewModel : PopupViewModelBase, IEditJobItemPopupViewModel, IViewModel, IDisposable
  {
    private IEventAggregator _EventAggregator;
    private IUnityContainer _Container;
    private ILogger _Logger;
    private IUserSecurityPermissions _SecurityRegistry;
    /// <summary>
    /// Settings applied on the next Load. This starts as an empty JobSettings, so a popup shown
    /// without SetJob opens as a new job. If it is null, Load skips applying settings and only sets
    /// the placeholder selections.
    /// </summary>
    private JobSettings _JobSettings;

    public EditJobItemPopupViewModel( IEditJobItemPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
      ILogger logger, IUserSecurityPermissions securityRegistry )
      : base( view, container, "Edit Service Task", "Service Configuration", "EditServiceTaskItem", PopupWindowState.Hide )
    {
      _JobSettings = new JobSettings();

      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
      // Generated at construction so JobUniqueID holds a value even before the first Load.
      GenerateJobID();

      // This subscription is what triggers loading; Dispose removes it.
      this.PropertyChanged += EditJobItemPopupViewModel_PropertyChanged;
    }

    private void GenerateJobID()
    {
      // A GUID has 32 hex digits once its hyphens are removed, so the result has 37 characters
      // including the five-character prefix.
      JobUniqueID = "TaaS-" + Guid.NewGuid().ToString().Replace( "-", "" );
    }

    private void EditJobItemPopupViewModel_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
    {
      if( e.PropertyName == nameof( this.WindowState ) )
      {
        if( this.WindowState == PopupWindowState.Show )
        {
          // Load is async void and is not awaited, so this handler returns at Load's first await
          // while the lists are still filling in. Because Load runs on every show, the lists are
          // refreshed and the current settings are reapplied each time.
          Load();          
        }
      }
    }

    /// <summary>
    /// Sets the job settings that are loaded into the form when it is shown.
    /// </summary>
    /// <param name="settings"></param>
    public void SetJob( JobSettings settings )
    {
      _JobSettings = settings;
    }

    public string JobDescription
    {
      get { return _JobDescription; }
      set
      {
        _JobDescription = value;
        // GetCurrentMethod returns the accessor name, such as "set_JobDescription", and
        // Substring(4) strips "set_" to give the property name. The other setters that use this
        // pattern work the same way.
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
      }
    }

    public string JobName
    {
      get { return _JobName; }
      set
      {
        _JobName = value;
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
      }
    }

    public string JobUniqueID
    {
      get { return _JobUniqueID; }
      set
      {
        _JobUniqueID = value;
        OnPropertyChanged( nameof( JobUniqueID ) );
      }
    }

    RelayCommand _CancelCommand = null;
    RelayCommand _SaveCommand = null;

    /// <summary>
    /// Resets to a blank new job. Setting SelectedJob to null clears the settings screen through
    /// SetContent, and Load then selects the placeholder sender and integration.
    /// </summary>
    private void Clear()
    {
      _JobSettings = new JobSettings();
      this.SelectedJob = null;
      GenerateJobID();
      Load();
    }

    /// <summary>
    /// Each check throws. SaveCommand catches the exception and shows its message, so the popup
    /// stays open and nothing is published.
    /// </summary>
    private void Save()
    {
      if( SelectedJob == null )
      {
        throw new Exception( "Service Job Type is not selected." );
      }
      if( SelectedIntegration == null )
      {
        throw new Exception( "Link Integration profile not selected." );
      }
      if( SelectedSender == null )
      {
        throw new Exception( "Sender not selected." );
      }
      if( String.IsNullOrEmpty( JobDescription ) == true)
      {
        throw new Exception( "Job description cannot be empty." );
      }

      // A new object is built here, so the fields of the loaded settings that are not copied below
      // are not carried over. ModifyDate is set to the current local time.
      JobSettings settings = new JobSettings();
      settings.IntegrationName = SelectedIntegration;
      settings.JobDescription = this.JobDescription;
      settings.JobID = SelectedJob.UniqueID;
      settings.ModifyDate = DateTime.Now;
      settings.SenderName = SelectedSender.Name;
      settings.UniqueID = JobUniqueID;

      // The placeholder entries are saved as empty strings. For example, choosing "[Any Sender]"
      // stores SenderName "".
      if( settings.SenderName == _NoSender ) settings.SenderName = "";
      if( settings.IntegrationName == _NoIntegration ) settings.IntegrationName = "";

      if( SettingsViewModel != null )
      {
        // Validate runs before SavedXML is read. An exception thrown by Validate ends the save
        // before anything is published.
        SettingsViewModel.Validate();
        settings.JobSettingsXML = SettingsViewModel.SavedXML;
      }

      _EventAggregator.GetEvent<UpdateJobItem>().Publish( settings );
      this.WindowState = PopupWindowState.Hide;
    }

    private void Cancel()
    {
      this.WindowState = PopupWindowState.Hide;
    }

    public ICommand CancelCommand
    {
      get
      {
        if( _CancelCommand == null )
        {
          // The can-execute delegates of both commands return true, so the buttons are always
          // enabled; the checks happen inside Save.
          _CancelCommand = new RelayCommand( ( param ) =>
          {
            Cancel();
          }
          , ( param ) =>
          {
            return true;
          } );
        }

        return _CancelCommand;
      }
    }

    public ICommand SaveCommand
    {
      get
      {
        if( _SaveCommand == null )
        {
          _SaveCommand = new RelayCommand( ( param ) =>
          {
            try
            {
              Save();
            }
            catch( Exception ex )
            {
              Message message = new Message();
              message.Title = "Error";
              message.MessageContents = ex.Message;
              _EventAggregator.GetEvent<DisplayMessageEvent>().Publish( message ); ;
            }
          }
           , ( param ) =>
          {
            return true;
          } );
        }

        return _SaveCommand;
      }
    }
    private async void Load()
    {
      // Every registered job type is offered for selection. SelectedJob is later matched against
      // this list by UniqueID.
      var serviceJobs = _Container.ResolveAll<IToolboxServiceJob>();
      if( serviceJobs != null )
      {
        ServiceJobs = serviceJobs.ToList();
      }

      List<Sender> senders = new List<Sender>();
      List<string> integrations = new List<string>();
      
      ServiceJob changedJob = new ServiceJob();

      // Senders is assigned before the settings are applied, because the sender lookups below
      // query Senders.
      senders = await LoadSendersAsync();
      this.Senders = senders;
      integrations = await LoadIntegrationsAsync();
      IntegrationOptions = integrations;
      

      if( _JobSettings != null )
      {
        var job = _JobSettings;

        // A saved name that is missing from the list clears the selection, and the block at the
        // end then falls back to the placeholder. For example, a saved "" matches nothing, so "[No
        // Integration]" is selected.
        if( integrations.Contains( job.IntegrationName ) )
        {
          SelectedIntegration = job.IntegrationName;
        }
        else
        {
          SelectedIntegration = null;
        }

        // The sender lookup works the same way: a saved "" matches no sender, so "[Any Sender]" is
        // chosen further down.
        if( Senders.Count( k => k.Name == job.SenderName ) > 0 )
        {
          SelectedSender = Senders.FirstOrDefault( k => k.Name == job.SenderName );
        }
        else
        {
          SelectedSender = null;
        }

        JobDescription = job.JobDescription;

        // Settings without an ID get a newly generated ID, so a new job still receives its own
        // one.
        if( !String.IsNullOrEmpty( job.UniqueID ) )
        {
          JobUniqueID = job.UniqueID;
        }
        else
        {
          GenerateJobID();
        }

        // Setting SelectedJob runs SetContent, which resolves the configuration screen. That has
        // to happen before LoadXML is called on SettingsViewModel. If the ID matches no job type,
        // SelectedJob keeps whatever it held before.
        if( !String.IsNullOrEmpty( job.JobID ) )
        {
          if( ServiceJobs.Count( k => k.UniqueID == job.JobID ) > 0 )
          {
            SelectedJob = ServiceJobs.FirstOrDefault( k => k.UniqueID == job.JobID );

            if( SettingsViewModel != null )
            {
              SettingsViewModel.LoadXML( job.JobSettingsXML );
            }
          }
        }
      }

      if( String.IsNullOrEmpty( SelectedIntegration ) )
      {
        SelectedIntegration = _NoIntegration;
      }

      if( SelectedSender == null )
      {
        // First throws if nothing matches, but LoadSendersAsync inserts the placeholder sender, so
        // a match exists here.
        SelectedSender = Senders.First( k => k.Name == _NoSender );
      }
    }
    private async Task<List<Sender>> LoadSendersAsync()
    {
      // The provider call runs on a thread-pool thread, so the popup stays responsive while
      // senders load.
      ISenderProvider senderDatabase = _Container.Resolve<ISenderProvider>();
      List<Sender> senderz = new List<Sender>();

      await Task.Run( () =>
      {
        senderz = ( senderDatabase.Get( null, new List<int>(), true ) );
      } );

      // The placeholder sender, with DatabaseID -1, is placed at the top of the list.
      senderz.Insert( 0, new Sender() { DatabaseID = -1, Name = _NoSender } );

      return senderz;
    }
    /// <summary>
    /// Builds the list in this order: the placeholder, then display names of registered
    /// integrations, then wizard integration names. Duplicates are kept. The inner catch lets the
    /// wizard step run even if resolving integrations fails. The outer catch returns whatever was
    /// collected, so the list always contains at least the placeholder.
    /// </summary>
    private async Task<List<string>> LoadIntegrationsAsync()
    {
      List<string> integrations = new List<string>();

      try
      {
        integrations.Add( _NoIntegration );

        try
        {
          var integ = _Container.ResolveAll<IIntegration>();

          foreach( var i in integ )
          {
            integrations.Add( i.IntegrationDisplayName );
          }
        }
        catch( Exception )
        {
        }

        List<IntegrationWizardItem> wizardItems = new List<IntegrationWizardItem>();

        var wizard = _Container.Resolve<IIntegrationWizardEngine>();

        if( wizard != null )
        {
          await Task.Run( () =>
          {
            wizardItems = wizard.GetWizardIntegrations();
          } );

          if( wizardItems != null )
          {
            foreach( var i in wizardItems )
            {
              integrations.Add( i.Name );
            }
          }
        }
      }
      catch( Exception )
      {
      }

      return integrations;
    }

    private IServiceConfigurationScreen _SettingsViewModel;
    public IServiceConfigurationScreen SettingsViewModel
    {
      get { return _SettingsViewModel; }
      set
      {
        _SettingsViewModel = value;
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
      }
    }

    private bool _SettingsVisible;
    public bool SettingsVisible
    {
      get { return _SettingsVisible; }
      set
      {
        _SettingsVisible = value;
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
      }
    }

    /// <summary>
    /// A screen is resolved from the container only when the job type requires a configuration view
    /// and names a control type. In every other case the settings area is hidden and
    /// SettingsViewModel is null.
    /// </summary>
    private void SetContent()
    {
      if( this.SelectedJob == null ) return;
      if( SelectedJob.ConfigurationViewRequired == true )
      {
        var config = SelectedJob.Configuration;
        if( config.AdditionalSettingsControlType != null )
        {
          var content = ( IServiceConfigurationScreen )_Container.Resolve( config.AdditionalSettingsControlType );
          SettingsViewModel = content;
          SettingsVisible = true;
        }
        else
        {
          SettingsVisible = false;
          SettingsViewModel = null;
        }
      }
      else
      {
        SettingsVisible = false;
        SettingsViewModel = null;
        OnPropertyChanged( nameof( SettingsViewModel ) );
        // Raises a change for the nested View path as well, so bindings to the screen's view are
        // refreshed.
        OnPropertyChanged( $"{nameof( SettingsViewModel )}.{nameof( SettingsViewModel.View )}" );
      }
    }

    private List<string> _IntegrationOptions;
    public List<string> IntegrationOptions
    {
      get { return _IntegrationOptions; }
      set
      {
        _IntegrationOptions = value;
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
      }
    }

    private List<Sender> _Senders;
    public List<Sender> Senders
    {
      get { return _Senders; }
      set
      {
        _Senders = value;
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
      }
    }

    private string _SelectedIntegration;
    public string SelectedIntegration
    {
      get { return _SelectedIntegration; }
      set
      {
        _SelectedIntegration = value;
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
      }
    }

    private Sender _SelectedSender;
    public Sender SelectedSender
    {
      get { return _SelectedSender; }
      set
      {
        _SelectedSender = value;
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
      }
    }

    private IToolboxServiceJob _SelectedJob;
    public IToolboxServiceJob SelectedJob
    {
      get { return _SelectedJob; }
      set
      {
        _SelectedJob = value;
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
        // SetContent runs after the change notification, so every new selection resolves its
        // screen again from the container.
        SetContent();
      }
    }

    private List<IToolboxServiceJob> _ServiceJobs;
    private string _JobDescription;
    private string _JobName;
    private string _JobUniqueID;
    /// <summary>
    /// These placeholder labels are compared by value in Load and Save to detect "no choice".
    /// </summary>
    private string _NoSender = "[Any Sender]";
    private string _NoIntegration = "[No Integration]";

    public List<IToolboxServiceJob> ServiceJobs
    {
      get { return _ServiceJobs; }
      set
      {
        _ServiceJobs = value;
        OnPropertyChanged( System.Reflection.MethodBase.GetCurrentMethod().Name.Substring( 4 ) );
      }
    }

    void IDisposable.Dispose()
    {
      // Detaches the handler added in the constructor, so the popup no longer reloads when it is
      // shown.
      this.PropertyChanged -= EditJobItemPopupViewModel_PropertyChanged;
    }
  }
}
