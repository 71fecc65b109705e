/*
 * Backs a popup that chooses which rate types a rate download request should fetch. Eleven
 * check-box properties hold the choices, and SelectedTypes converts them to and from a list of
 * DownloadType values. The private _Settings property wraps that list in a
 * FSMSRateDownloadConfiguration. LoadXML, SavedXML and the explicit Settings property move that
 * object in and out as XML or as an object, and Validate accepts any combination.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Desktop.RateValidation.Views;
using PriraVik.Rating.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Desktop.RateValidation.TaaSJob;
using static PriraVik.Client.Infrastructure.ServiceJobs.ConfigurationSerialization<PriraVik.Desktop.RateValidation.TaaSJob.FSMSRateDownloadConfiguration>;

namespace PriraVik.Desktop.RateValidation.ViewModels
{
  public class TasSFSMSRateDownloadConfigPopupViewModel : PopupViewModelBase, ITasSFSMSRateDownloadConfigPopupViewModel, IViewModel, IServiceConfigurationScreen
  {
    private IEventAggregator _EventAggregator;
    private IUnityContainer _Container;
    private ILogger _Logger;
    private IUserSecurityPermissions _SecurityRegistry;

    /// <summary>
    /// Each flag maps to exactly one DownloadType in SelectedTypes; _AllRates is written as
    /// DownloadType.NONE.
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

    public TasSFSMSRateDownloadConfigPopupViewModel(ITasSFSMSRateDownloadConfigPopupView view, IEventAggregator eventaggregator,
    IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
    : base(view, container, "FSMS Rate Download Config", "Rate Health Check", "FSMSRateDownloadRequest")
    {
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
    }

    /// <summary>
    /// The getter builds the list in the fixed order of the if statements, not in the order the
    /// boxes were checked. For example, with SmartpostRates and ExpressDomestic checked it returns
    /// [RatesExpressDomestic, RatesSmartPost].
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
        // All flags are cleared first, so a type missing from the incoming list ends up unchecked
        // instead of keeping its old value.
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
        // A null list checks AllRates and nothing else. Because _Settings passes DownloadItems
        // through without a null check, a saved configuration without download items loads as all
        // rates.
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

    public string SettingsTypeName
    {
      get
      {
        return typeof(FSMSRateDownloadConfiguration).FullName;
      }
    }

    public string SavedXML
    {
      get
      {
        return Serialize(_Settings);
      }
    }

    /// <summary>
    /// The getter builds a new configuration from the current flags on each call. The setter
    /// applies only DownloadItems, passing null through to SelectedTypes.
    /// </summary>
    private FSMSRateDownloadConfiguration _Settings
    {
      get
      {
        FSMSRateDownloadConfiguration settings = new FSMSRateDownloadConfiguration()
        {
          DownloadItems=SelectedTypes
        };
        return settings;
      }
      set
      {
        if (value != null)
        {
          FSMSRateDownloadConfiguration settings = value;
          if (value!=null)
            SelectedTypes = settings.DownloadItems;
        }
      }
    }
    /// <summary>
    /// This is an explicit interface implementation, reachable only through an
    /// IServiceConfigurationScreen reference. Null or a value of another type is ignored.
    /// </summary>
    object IServiceConfigurationScreen.Settings
    {
      get
      {
        return _Settings;
      }
      set
      {
        if (value != null && value is FSMSRateDownloadConfiguration)
        {
          _Settings = (FSMSRateDownloadConfiguration)value;
        }
      }
    }

    /// <summary>
    /// Deserializes the XML and applies its download items to the check boxes through _Settings.
    /// </summary>
    public void LoadXML(string s)
    {
      _Settings = Deserialize(s);
    }

    /// <summary>
    /// There is nothing to check: any set of flags, including none, is accepted.
    /// </summary>
    public void Validate()
    {
    }
  }
}
