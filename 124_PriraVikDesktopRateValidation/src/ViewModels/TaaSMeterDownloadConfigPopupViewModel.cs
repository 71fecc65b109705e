/*
 * Backs a popup for the meter import job configuration, which has no user options. Its settings
 * property always returns a new, empty FSMSMeterDownloadSettings and ignores any value assigned to
 * it. As a result, SavedXML always serializes an empty object, LoadXML reads the XML and keeps
 * nothing, and Validate accepts every state.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Desktop.RateValidation.Views;
using PriraVik.Rating.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.RateValidation.TaaSJob;
using static PriraVik.Client.Infrastructure.ServiceJobs.ConfigurationSerialization<PriraVik.Desktop.RateValidation.TaaSJob.FSMSMeterDownloadSettings>;

namespace PriraVik.Desktop.RateValidation.ViewModels
{
  public class TaaSMeterDownloadConfigPopupViewModel : PopupViewModelBase, ITaaSMeterDownloadConfigPopupViewModel, IViewModel, IServiceConfigurationScreen
  {
    private IEventAggregator _EventAggregator;
    private IUnityContainer _Container;
    private ILogger _Logger;
    private IUserSecurityPermissions _SecurityRegistry;

    public TaaSMeterDownloadConfigPopupViewModel(ITaaSMeterDownloadConfigPopupView view, IEventAggregator eventaggregator,
    IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
    : base(view, container, "FSMS Meter Import", "Rate Health Check", "FSMSMeterImport")
    {
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
    }

    public string SettingsTypeName
    {
      get
      {
        return typeof(FSMSMeterDownloadSettings).FullName;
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
    /// The getter creates a new object on each call, and the setter keeps none of the value it is
    /// given.
    /// </summary>
    private FSMSMeterDownloadSettings _Settings
    {
      get
      {
        FSMSMeterDownloadSettings settings = new FSMSMeterDownloadSettings();
        return settings;
      }
      set
      {
        if (value != null)
        {
        }
      }
    }

    /// <summary>
    /// This is an explicit interface implementation, so it can only be reached through an
    /// IServiceConfigurationScreen reference.
    /// </summary>
    object IServiceConfigurationScreen.Settings
    {
      get
      {
        return _Settings;
      }
      set
      {
        if (value != null && value is FSMSMeterDownloadSettings)
        {
          _Settings = (FSMSMeterDownloadSettings)value;
        }
      }
    }

    public void LoadXML(string s)
    {
      // The XML is still deserialized, so XML that cannot be read can still fail here even though
      // the result is discarded.
      _Settings = Deserialize(s);
    }

    public void Validate()
    {
    }
  }
}
