/*
 * Backs a popup that configures a rate download job: choosing which rate batches to run, their
 * file names and which rate types to fetch. The constructor builds the batch list from the
 * container's integration services and wizard engine, and the check-box properties hold the rest
 * of the choices. The private _Settingz property turns that screen state into a
 * RateFactorUploadDownloadSettings object and back. LoadXML, SavedXML and Settings move that
 * object in and out as XML or as an object, and Validate checks the chosen batches before the
 * configuration is accepted.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Unity;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.TaaSJob;
using PriraVik.Desktop.RateValidation.Views;
using PriraVik.Rating.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using static PriraVik.Client.Infrastructure.ServiceJobs.ConfigurationSerialization<PriraVik.Desktop.RateValidation.TaaSJob.RateFactorUploadDownloadSettings>;

namespace PriraVik.Desktop.RateValidation.ViewModels
{

  public class RateDownloadJobPopupViewModel : PopupViewModelBase, IRateDownloadJobPopupViewModel, IViewModel, IServiceConfigurationScreen
  {
    private IEventAggregator _EventAggregator;
    private IUnityContainer _Container;
    private ILogger _Logger;
    private IUserSecurityPermissions _SecurityRegistry;
    
   /// <summary>
   /// Backing store for the batch list the view binds to; LoadBatches fills it, and the settings
   /// round-trip finds batches in it by DatabaseID.
   /// </summary>
   private ObservableCollection<BatchesToRun> _Batches;
     private BatchItem _SelectedBatch = null;

    private string _BatchName;
    private bool _FullDetails;
    private bool _FactorUpload;

    /// <summary>
    /// Each of these rate flags maps to exactly one DownloadType through SelectedTypes; _AllRates
    /// maps to DownloadType.NONE.
    /// </summary>
    private bool _ExpressDomestic;
    private bool _ExpressInternational;
    private bool _ExpressDomesticList;
    private bool _GroundEarnedDiscounts;
    private bool _ExpressEarnedDiscounts;
    private bool _ExpressInternationalListRates;
    private bool _GroundListRates;
    private bool _SmartpostRates;
    private bool _SmartPostListRates;
    private bool _SmartPostEarnedDiscounts;
    private bool _AllRates;
    private bool _DisableRateDownloads;

    /// <summary>
    /// Batches is created and filled here, before any saved settings can be applied, because the
    /// _Settingz setter can only select batches that already exist in the list.
    /// </summary>
    public RateDownloadJobPopupViewModel(IRateDownloadJobPopupView view, IEventAggregator eventaggregator,
    IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
    : base(view, container, "RateFactorDownloadFullJob", "Rate Health Check", "SCREEN NAME CONSTANT NO MAGIC STRINGS!")
    {
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
      Batches = new ObservableCollection<BatchesToRun>();
      LoadBatches();
     
    }
    /// <summary>
    /// Collects the download integrations whose batch provider is a BatchProvider, then asks the
    /// wizard engine for the batches of one named integration. It turns each batch mapping into one
    /// unselected BatchesToRun entry and finally replaces the contents of Batches with those
    /// entries sorted by BatchName. The callerName parameter is not read.
    /// </summary>
    private void LoadBatches(string callerName = "")
    {
      ObservableCollection<BatchesToRun> batchesList = new ObservableCollection<BatchesToRun>();
      IIntegrationWizardEngine engine = _Container.Resolve<IIntegrationWizardEngine>();
      try
      {
        // Integration items that are downloads backed by a BatchProvider; these are compared with
        // each mapping's GUID below.
        List<IntegrationServiceItem> activeServices = new List<IntegrationServiceItem>();
        IIntegrationService integrationService = this._Container.Resolve<IIntegrationService>();
        if (integrationService != null)
        {
          foreach (IntegrationServiceItem integrationItem in integrationService.IntegrationItems)
          {
            // The cast to object makes the type test check the runtime type of the provider.
            if (integrationItem.ProcessType == IntegrationProcessType.Download && (object)integrationItem.BatchProvider is BatchProvider)
            {
              activeServices.Add(integrationItem);
            }
          }
        }
        try
        {
          if ((object)engine != null)
          {
            // The engine is asked about a single integration name, so only that integration's
            // batches can appear in the list.
            List<string> integrationNames = new List<string>();
            integrationNames.Add("BatchRate_RVA_20210318");
            List<IntegrationWizardItem> integrationWizardItems = engine.GetWizardBatches(integrationNames);
            if (integrationWizardItems != null)
            {
              foreach (IntegrationWizardItem wizardItem in integrationWizardItems)
              {
                // Each mapping pairs a database ID (the key) with a type GUID (the value); one
                // mapping gives one row, so a wizard item with three mappings gives three rows
                // that share the same ParentID and Description.
                foreach (KeyValuePair<int, string> kv in wizardItem.BatchMappings)
                {
                  BatchItem newfilter = new BatchItem();
                  // If DatabaseID has no value, .Value throws; the catch below ends the loop, and
                  // only the batches added so far are kept.
                  newfilter.ParentID = wizardItem.DatabaseID.Value;
                  newfilter.DatabaseID = kv.Key;
                  newfilter.TypeGUID = kv.Value;
                  newfilter.Description = wizardItem.Name;
                  if (activeServices.Count((IntegrationServiceItem l) => l.IntegrationGUID == kv.Value) > 0)
                  {
                    newfilter.Description = wizardItem.Name;
                  }
                  // Every row starts unselected; rows become selected only through the user or
                  // through saved settings applied by _Settingz.
                  bool enabled = false;
                  batchesList.Add(new BatchesToRun(newfilter, enabled));
                }
              }
            }
          }
        }
        catch (Exception)
        {
        }
      }
      catch (Exception)
      {
      }
      // The existing collection is cleared and refilled rather than replaced, so the view sees the
      // collection change events. This runs even after an exception, so the list holds whatever
      // was built before the failure, possibly nothing.
      Batches.Clear();
      foreach (var bc in batchesList.OrderBy(k => k.BatchName))
        Batches.Add(bc);
    }
    public ObservableCollection<BatchesToRun> Batches
    {
      get
      {
        return _Batches;
      }
      set
      {
        _Batches = value;
        base.OnPropertyChanged("Batches");
      }
    }

    public BatchItem SelectedBatch
    {
      get
      {
        return _SelectedBatch;
      }
      set
      {
        _SelectedBatch = value;
        base.OnPropertyChanged("SelectedBatch");
      }
    }
    public string BatchName
    {
      get
      {
        return _BatchName;
      }
      set
      {
        _BatchName = value;
        base.OnPropertyChanged("BatchName");
      }
    }
    public bool FullDetails
    {
      get
      {
        return _FullDetails;
      }
      set
      {
        _FullDetails = value;
        // Inside this setter the current method is named "set_FullDetails", and Substring(4)
        // removes "set_", so the notification is raised for "FullDetails".
        base.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
      }
    }
    /// <summary>
    /// Turns the check boxes into a list of download types and back. The getter adds types in the
    /// fixed order of the if statements. For example, with AllRates and GroundListRates checked it
    /// returns [NONE, RatesGroundList], whatever order they were clicked in.
    /// </summary>
    private List<DownloadType> SelectedTypes
    {
      get
      {
        List<DownloadType> res = new List<DownloadType>();
        if (AllRates)
        {
          res.Add(DownloadType.NONE);
        }
        if (ExpressDomestic)
        {
          res.Add(DownloadType.RatesExpressDomestic);
        }
        if (ExpressInternational)
        {
          res.Add(DownloadType.RatesExpressInt);
        }
        if (ExpressDomesticList)
        {
          res.Add(DownloadType.RatesExpressDomesticList);
        }
        if (GroundEarnedDiscounts)
        {
          res.Add(DownloadType.RatesGroundEarnedDiscounts);
        }
        if (ExpressEarnedDiscounts)
        {
          res.Add(DownloadType.RatesExpressBonusEarnedDiscounts);
        }
        if (ExpressInternationalListRates)
        {
          res.Add(DownloadType.RatesExpressIntList);
        }
        if (GroundListRates)
        {
          res.Add(DownloadType.RatesGroundList);
        }
        if (SmartpostRates)
        {
          res.Add(DownloadType.RatesSmartPost);
        }
        if (SmartPostEarnedDiscounts)
        {
          res.Add(DownloadType.RatesSmartPostEarnedDiscounts);
        }
        if (SmartPostListRates)
        {
          res.Add(DownloadType.RatesSmartPostListRates);
        }
        return res;
      }
      set
      {
        // Every flag is cleared first, so any type missing from the incoming list ends up
        // unchecked instead of keeping its old value.
        AllRates = false;
        ExpressDomestic = false;
        ExpressInternational = false;
        ExpressDomesticList = false;
        GroundEarnedDiscounts = false;
        ExpressEarnedDiscounts = false;
        ExpressInternationalListRates = false;
        GroundListRates = false;
        SmartpostRates = false;
        SmartPostEarnedDiscounts = false;
        SmartPostListRates = false;
        // A null list means all rates: AllRates is checked and every specific type stays cleared.
        if (value == null)
        {
          AllRates = true;
          return;
        }
        AllRates = value.Contains(DownloadType.NONE);
        ExpressDomestic = value.Contains(DownloadType.RatesExpressDomestic);
        ExpressInternational = value.Contains(DownloadType.RatesExpressInt);
        ExpressDomesticList = value.Contains(DownloadType.RatesExpressDomesticList);
        GroundEarnedDiscounts = value.Contains(DownloadType.RatesGroundEarnedDiscounts);
        ExpressEarnedDiscounts = value.Contains(DownloadType.RatesExpressBonusEarnedDiscounts);
        ExpressInternationalListRates = value.Contains(DownloadType.RatesExpressIntList);
        GroundListRates = value.Contains(DownloadType.RatesGroundList);
        SmartpostRates = value.Contains(DownloadType.RatesSmartPost);
        SmartPostEarnedDiscounts = value.Contains(DownloadType.RatesSmartPostEarnedDiscounts);
        SmartPostListRates = value.Contains(DownloadType.RatesSmartPostListRates);
      }
    }
    public bool FactorUpload
    {
      get
      {
        return _FactorUpload;
      }
      set
      {
        _FactorUpload = value;
        base.OnPropertyChanged("FactorUpload");
      }
    }
    public bool ExpressDomestic
    {
      get
      {
        return _ExpressDomestic;
      }
      set
      {
        _ExpressDomestic = value;
        base.OnPropertyChanged("ExpressDomestic");
      }
    }
    public bool ExpressInternational
    {
      get
      {
        return _ExpressInternational;
      }
      set
      {
        _ExpressInternational = value;
        base.OnPropertyChanged("ExpressInternational");
      }
    }
    public bool ExpressDomesticList
    {
      get
      {
        return _ExpressDomesticList;
      }
      set
      {
        _ExpressDomesticList = value;
        base.OnPropertyChanged("ExpressDomesticList");
      }
    }
    public bool GroundEarnedDiscounts
    {
      get
      {
        return _GroundEarnedDiscounts;
      }
      set
      {
        _GroundEarnedDiscounts = value;
        base.OnPropertyChanged("GroundEarnedDiscounts");
      }
    }
    public bool ExpressEarnedDiscounts
    {
      get
      {
        return _ExpressEarnedDiscounts;
      }
      set
      {
        _ExpressEarnedDiscounts = value;
        base.OnPropertyChanged("ExpressEarnedDiscounts");
      }
    }
    public bool ExpressInternationalListRates
    {
      get
      {
        return _ExpressInternationalListRates;
      }
      set
      {
        _ExpressInternationalListRates = value;
        base.OnPropertyChanged("ExpressInternationalListRates");
      }
    }
    public bool GroundListRates
    {
      get
      {
        return _GroundListRates;
      }
      set
      {
        _GroundListRates = value;
        base.OnPropertyChanged("GroundListRates");
      }
    }
    public bool SmartpostRates
    {
      get
      {
        return _SmartpostRates;
      }
      set
      {
        _SmartpostRates = value;
        base.OnPropertyChanged("SmartpostRates");
      }
    }
    public bool SmartPostListRates
    {
      get
      {
        return _SmartPostListRates;
      }
      set
      {
        _SmartPostListRates = value;
        base.OnPropertyChanged("SmartPostListRates");
      }
    }
    public bool SmartPostEarnedDiscounts
    {
      get
      {
        return _SmartPostEarnedDiscounts;
      }
      set
      {
        _SmartPostEarnedDiscounts = value;
        base.OnPropertyChanged("SmartPostEarnedDiscounts");
      }
    }
    public bool AllRates
    {
      get
      {
        return _AllRates;
      }
      set
      {
        _AllRates = value;
        base.OnPropertyChanged("AllRates");
      }
    }
    
    /// <summary>
    /// Throws if no batch is selected, or if any selected batch has an empty DefaultFileName. For
    /// example, two selected batches where one has "" as its file name fail with the file-name
    /// message.
    /// </summary>
    public void Validate()
    {
      if (Batches == null || Batches.Count(k=>k.Selected)<1)
        throw new Exception("A batch rate request must be selected.");
      foreach (BatchesToRun b in Batches.Where(k => k.Selected))
      {
        if (string.IsNullOrEmpty(b.DefaultFileName))
          throw new Exception("All batches must specify a default file name.  File names can not be provided on demand via TaaS Console");
      }
    }
    /// <summary>
    /// Deserializes the XML and applies it to the screen through the _Settingz setter, which
    /// selects batches and sets the flags.
    /// </summary>
    public void LoadXML(string s)
    {
      _Settingz = Deserialize(s);
    }

    /// <summary>
    /// The full name of the settings class, reported with the XML so the two can be paired when the
    /// configuration is read back.
    /// </summary>
    public string SettingsTypeName
    {
      get
      {
        return typeof(RateFactorUploadDownloadSettings).FullName;
      }
    }
    
    /// <summary>
    /// Serializes a fresh snapshot of the current screen state; nothing is cached between calls.
    /// </summary>
    public string SavedXML
    {
      get
      {
        return Serialize(_Settingz);
      }
    }
    /// <summary>
    /// The setter ignores null or any object that is not a RateFactorUploadDownloadSettings,
    /// leaving the screen unchanged.
    /// </summary>
    public object Settings
    {
      get
      {
        return _Settingz;
      }
      set
      {
        if (value != null && value is RateFactorUploadDownloadSettings)
        {
          _Settingz = (RateFactorUploadDownloadSettings)value;
        }
      }
    }
    

    /// <summary>
    /// Not a stored value: the getter builds a new settings object from the properties on each
    /// call, and the setter spreads a settings object across those properties.
    /// </summary>
    private RateFactorUploadDownloadSettings _Settingz
    {
      get
      {
        RateFactorUploadDownloadSettings settings = new RateFactorUploadDownloadSettings();
        settings.FactorUpload = FactorUpload;
        settings.AllowedDownloadItems = SelectedTypes;
        settings.BatchesToRun = new List<BatchToRun>();
        settings.DisableRateDownloads = DisableRateDownloads;
        // Only selected rows are written, each as its DefaultFileName and DatabaseID, so
        // unselected rows leave no trace in the saved settings.
        foreach (BatchesToRun k1 in Batches.Where(k1 => k1.Selected == true))
        {
          settings.BatchesToRun.Add(new BatchToRun() { FileName = k1.DefaultFileName , ID=k1.DatabaseID});
        }
        return settings;
      }
      set
      {
        if (value != null)
        {
          FactorUpload = value.FactorUpload;
          if (value.BatchesToRun != null)
          {
            // A row is selected and takes its file name when the saved list holds its DatabaseID,
            // using the first entry if there are several. Rows not listed keep their current
            // state, and saved IDs with no matching row are dropped.
            foreach (BatchesToRun cc in Batches)
            {
              if(value.BatchesToRun.Count(u => u.ID == cc.DatabaseID) > 0)
              {
                BatchToRun bat= value.BatchesToRun.First(u => u.ID == cc.DatabaseID);
                cc.DefaultFileName = bat.FileName;
                cc.Selected = true;
              }
            }
          }
          // A null list leaves the current flags as they are, so here SelectedTypes never receives
          // null and the all-rates default is not applied.
          if (value.AllowedDownloadItems != null)
            SelectedTypes = value.AllowedDownloadItems;
          DisableRateDownloads = value.DisableRateDownloads;
        }
      }
    }

    /// <summary>
    /// Copied to and from the settings object by _Settingz along with the other choices.
    /// </summary>
    public bool DisableRateDownloads
    {
      get
      {
        return _DisableRateDownloads;
      }
      set
      {
        _DisableRateDownloads = value;
        base.OnPropertyChanged("DisableRateDownloads");
      }
    }
  }

}
