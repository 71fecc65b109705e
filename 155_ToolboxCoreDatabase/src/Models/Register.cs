using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ToolboxCoreDatabase.Models
{
  public class Register : IRegister
  { 
    #region private members

    /// <summary>
    /// private  EventAggregator for Publish/Subscribe Event Connectivity
    /// </summary>
    private IEventAggregator _EventAggregator;
    /// <summary>
    /// The Unity Container. This is here if you need to use it.
    /// </summary>
    private IUnityContainer _Container = null;
    /// <summary>
    /// The Logger for logging.
    /// </summary>
    private ILogger _Logger = null;
    /// <summary>
    /// The service that helps you understand the users rights. Use At your Discretion
    /// </summary>
    private IUserSecurityPermissions _SecurityRegistry = null;

    #endregion

    public Register(IEventAggregator eventaggregator,
      IUnityContainer container, ILogger logger,
      IUserSecurityPermissions securityRegistry)
    {
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;

      //add the toolbox database once users are authenticated and databases are loaded
      _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(AddToolboxDatabase);
    }

 

    /// <summary>
    /// Runs on each AuthenticationCompletedAndDatabasesLoaded event, and the string argument is not
    /// used. Any exception from the lookup or insert ends the method without adding an entry.
    /// </summary>
    private void AddToolboxDatabase(string obj)
    {
      try
      {
        //register default database
        string providerName = "Toolbox Core Database";
        var serv = _Container.Resolve<IProviderSourceProvider>();
        var providers = serv.GetItemNames(null, new List<int>(), true);
        // Matching is by exact, case-sensitive name. If providerName is renamed, an entry saved
        // under the old name no longer matches, so the next sign-in adds a second one.
        int count = providers.Count(x => x.Name == providerName);
        if (count < 1)
        {
          var Connection = new ToolboxConnection();

          // An empty ToolboxConnection is serialized to XML, and that text becomes the stored
          // configuration of the new provider entry.
          StringBuilder sb = new StringBuilder();
          using (System.IO.StringWriter writer = new System.IO.StringWriter(sb))
          {
            System.Xml.Serialization.XmlSerializer serializer =
              new System.Xml.Serialization.XmlSerializer(typeof(ToolboxConnection));
            serializer.Serialize(writer, Connection);
          }

          // DatabaseID, GroupID and UserID are left null. ProviderType is the full type name, so
          // renaming or moving that class changes the stored string.
          ProviderSource sdr = new ProviderSource
          {
            CreateDate = DateTime.Now,
            DatabaseID = null,
            GroupID = null,
            Name = providerName,
            ProviderType = typeof(ToolboxCoreDatabase.ToolboxConnection).FullName,
            UserID = null,
            XML = sb.ToString().ToCharArray()
          };

          serv.Insert(sdr);

        }


      }
      catch (Exception)
      {
      }
    }


  }
}
