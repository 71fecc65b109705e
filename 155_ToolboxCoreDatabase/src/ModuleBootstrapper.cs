using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using ToolboxCoreDatabase.Models;
using ToolboxCoreDatabase.Properties;
using ToolboxCoreDatabase.Services;
using ToolboxCoreDatabase.ViewModels;
using ToolboxCoreDatabase.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using ToolboxCoreDatabase;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects;

namespace ToolboxCoreDatabase
{
  /// <summary>
  /// The entry point for the whole application. This class describes the custom settings for the framework.
  /// </summary>
	[Module(ModuleName = Models.ModuleName.Name)]
  public class ModuleBootstrapper : IBaseModule
	{

    #region private Fields

    /// <summary>
    /// Reference to unity container
    /// </summary>
    private IUnityContainer _container;

    /// <summary>
    /// Reference to the region managers
    /// </summary>
    private IRegionManager _regionManager;

		private IApplicationMenuRegistry _menus;

    /// <summary>
    /// Reference to logger
    /// </summary>
    private ILogger _logger;

    /// <summary>
    /// Reference to security registry
    /// </summary>
    private ISecuritySecuredItemRegistry _securityRegistry;

    /// <summary>
    /// reference to EventAggregator
    /// </summary>
    private IEventAggregator _EventAggregator;

    #endregion

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="container"></param>
    /// <param name="logger"></param>
    /// <param name="regionManager"></param>
    public ModuleBootstrapper(
      IUnityContainer container,
      IRegionManager regionManager,
			IApplicationMenuRegistry menuRegistry,
      ILogger logger,
      ISecuritySecuredItemRegistry securityRegistry,
      IEventAggregator eventaggregator)
    {
      _container = container;
      _regionManager = regionManager;
      _menus = menuRegistry;
      _logger = logger;
      _securityRegistry = securityRegistry;
      _EventAggregator = eventaggregator;

    }
    #endregion

    #region IModule Members
    /// <summary>
    /// The unique guid of this module.
    /// </summary>
    public string ModuleUniqueGUID
    {
      // Holds the same string as Models.Security.GUID.
      get { return  "c520ae85-ae2e-4af3-8934-b4b2fba39be6"; }
    }


    /// <summary>
    /// Register and secured items that the configuration should have registered for accounts in the system.
    /// </summary>
    public void RegisterModuleSecurity()
    {
      List<SecuredItem> securedItems = new List<SecuredItem>();

      // The module's one secured item is built from Models.Security.Menu. Its Key is what
      // identifies the item, so changing that string registers a different item.
      securedItems.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name,Models.Security.Menu.Key));
      _securityRegistry.RegisterSecureItem(securedItems);

    }

    /// <summary>
    /// returns an image to display in the menu.
    /// </summary>
    public BitmapFrame MenuDisplayImage
    {
      get
      {
        string name = Assembly.GetExecutingAssembly().GetName().Name;
        string imageLocation = @"Views/Images/Icon.png";

        Uri uriLoc = new Uri("pack://application:,,,/" + name + ";component/" + imageLocation,
        UriKind.RelativeOrAbsolute);

        return BitmapFrame.Create(uriLoc);

      }
    }

    /// <summary>
    /// Gets the display name of the module.
    /// </summary>
    /// <value>The display name of the module.</value>
    public string ModuleDisplayName
    {
			get { return Models.ModuleName.Name; }
    }

    /// <summary>
    /// gets the path of the settings file for the module. this si where you can get your settings value out of.
    /// </summary>
    public string SettingPath
    {
      get { return Paths.SettingsPath; }
    }

    /// <summary>
    /// gets the list of the files that the logger is registering for.
    /// </summary>
    public string[] LogNames
    {
			get { return new string[] { Models.ModuleName.Name }; }
    }


    /// <summary>
    /// Register all Views and Services in the System needed for your module here.
    /// </summary>
    protected void RegisterViewsAndServices()
    {
      //register view for base forms
      _container.RegisterType<IConfigureDatabasePopupViewModel, ConfigureDatabasePopupViewModel>();
      _container.RegisterType<IConfigureDatabasePopupView, ConfigureDatabasePopupView>();

			// Singleton lifetime means every resolve returns one Register, so its constructor
			// subscribes to the sign-in event only once.
			_container.RegisterType<IRegister, Register>(new ContainerControlledLifetimeManager());

			//Add the toolbox data source to default data source list
			IDataSourceProviderService serviceprovider = _container.Resolve<IDataSourceProviderService>();
			DataSource CoreToolBoxDatabase = new DataSource()
			{
				ConnectionManagerType = typeof(ConfigureDatabasePopupViewModel),
				Name = "Toolbox Database",
				ProviderType = typeof(ToolboxConnection), 
			};
			// ConnectionManagerType is the popup view model used to configure this data source.
			serviceprovider.DataSourceProviders.Add(CoreToolBoxDatabase);

			// The result is discarded. This resolve is here to run Register's constructor, which
			// sets up the sign-in subscription.
			_container.Resolve<ToolboxCoreDatabase.Models.IRegister>();

			this.RegisterBackup();

			//register security items for this module
			this.RegisterModuleSecurity();
    }


    private void RegisterBackup()
    {
    }

     #endregion


    /// <summary>
    /// Prism calls this when the module loads, and all registration runs from here.
    /// </summary>
    public void Initialize()
    {
      this.RegisterViewsAndServices();
    }


  }





}
