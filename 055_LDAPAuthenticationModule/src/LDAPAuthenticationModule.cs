/*
 * Adds directory-based sign-in to the host's modular authentication. The module class registers
 * the LDAPAuthenticate type with the Unity container in Initialize. Each time that type is
 * resolved, it reads a default domain from the user-level "Authentication" settings and offers it
 * through AdditionalRequiredInformation. AuthenticateUser checks the credentials with
 * ActiveDirectory, using the domain the caller returns under the same "Domain Name" key. On
 * success it makes sure the user exists in the security provider, maps directory groups onto
 * internal groups and flattens their parent chains into the result; either outcome is logged when
 * logging is enabled.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Networking;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows.Media.Imaging;

namespace LDAPAuthenticationModule
{
    /// <summary>
    /// Authenticator built by the container; its constructor loads settings, so every new instance
    /// rereads the default domain.
    /// </summary>
    public class LDAPAuthenticate : IAuthorize
    {
        /*Define local members*/
        ISecurityProvider _securityProvider;
        ILogger _logger;
        IUnityContainer _container;
        /// <summary>
        /// Key used both to offer the domain to the caller and to read it back in AuthenticateUser,
        /// so the two must stay the same string.
        /// </summary>
        private string _DomainKey = "Domain Name";
        /// <summary>
        /// Stays empty unless the settings collection holds the domain setting.
        /// </summary>
        private string _defaultDomain = "";

        /*Contructor*/
        public LDAPAuthenticate(ISecurityProvider securityProvider, ILogger logger, IUnityContainer container)
        {
            _securityProvider = securityProvider;
            _logger = logger;
            _container = container;
            LoadUserSettings();
        }

        /*Used to load the user settings for this plugin*/
        private void LoadUserSettings()
        {

            // Named resolution; if it yields null, no settings are read and the default domain
            // remains empty.
            ISettingsCollection iSettings = _container.Resolve<ISettingsCollection>("Authentication");

            if (iSettings != null)
            {
                // User-level values must be loaded before iterating, otherwise Values would not
                // reflect the stored domain.
                iSettings.Load(SettingsImplementationLevel.User);

                foreach (SettingItem itemSetting in iSettings.Values)
                {
                    // Only the domain key is recognised and all others are ignored; if it appeared
                    // twice, the last value would win.
                    switch (itemSetting.Key)
                    {
                        case "Domain-B105-47C3-8062-551734243B2E":
                            _defaultDomain = itemSetting.Value;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /*
         *Authenticate - This method is the actual authentication of the user credentials
         */ 
        public UserAuthenticationResults AuthenticateUser(String userName, SecureString password, Dictionary<string, string> AdditionalInformation)
        {
            UserAuthenticationResults results = new UserAuthenticationResults();

            string domain = "";

            // AdditionalInformation must be non-null; a missing key sends an empty domain to
            // ActiveDirectory.
            if (AdditionalInformation.ContainsKey(_DomainKey))
            {
                //Domain was included
                domain = AdditionalInformation[_DomainKey];
            }

            results.Authenicated = ActiveDirectory.Authenticate(userName, password, domain);

            if (results.Authenicated)
            {
                //Check that user is within core for this system.  If not.. add the user
                PriraVik.Client.Infrastructure.Security.User _AuthUser = this._securityProvider.User_Get(userName, ModuleName.Name);

                // A first-time directory user is added under this module's name and fetched again
                // so its core ID can be copied into the result.
                if (_AuthUser == null)
                {
                    this._securityProvider.User_Add(userName, password, userName, ModuleName.Name);
                    _AuthUser = _securityProvider.User_Get(userName, ModuleName.Name);
                }


                //This user was authenticted..  set up the group hierarchy
                List<string> _userInGroups = ActiveDirectory.GroupMembership(userName, password,domain);

                //find the first external matching internal security group and create the user.
                List<PriraVik.Client.Infrastructure.Security.Group> _groups = _securityProvider.ExternalGroup_GetInternalGroupsByExternalName(_userInGroups);

                //Only Use the first one you can find.  
                PriraVik.Client.Infrastructure.Authentication.Group _parentGroup = null;


                // Only the first internal group returned becomes the parent; with no matches
                // ParentGroup stays null and Groups ends up empty.
                if (_groups.Count > 0)
                {
                    //Found a useable group   Name or ID should work.  
                    _parentGroup = new PriraVik.Client.Infrastructure.Authentication.Group();
                    _parentGroup.GroupId = _groups[0].ID;
                    _parentGroup.GroupName = _groups[0].Name;
                }

                //Add the user to results 
                results.User = new PriraVik.Client.Infrastructure.Authentication.User();
                results.User.UserName = userName;
                results.User.FullName = userName;
                results.User.IsAuthenticated = true;
                results.User.ParentGroup = _parentGroup;
                results.User.AuthenticationProvider = ModuleName.Name;

                //Need to set the User ID from the core 
                if (_AuthUser != null)
                {
                    // If the user still could not be found after adding, UserId keeps its default
                    // value.
                    results.User.UserId = _AuthUser.ID;
                }


                //Now we need to resolve up any hierarchy groups
                List<PriraVik.Client.Infrastructure.Authentication.Group> _groupsResolved = new List<PriraVik.Client.Infrastructure.Authentication.Group>();

                // Example: matched groups A (parent B) and C give Groups = [A, B, C]; a shared
                // ancestor is added once per matched group that leads to it.
                foreach (var _g in _groups)
                {
                    AddGroup(_g, ref _groupsResolved);
                }

                //Assign all group that include the hierarchy to the user
                results.User.Groups = _groupsResolved;
                this.LogItem("User " + userName + " has been authenticated.", Priority.High, TraceEventType.Information);
            }
            else
            {
                results.Authenicated = false;
                // One message covers all three inputs, so the reply does not reveal which one
                // failed.
                results.Message = "The user name, password or domain is incorrect.  Please try again.";
                results.User = new PriraVik.Client.Infrastructure.Authentication.User();
                results.User.UserName = userName;
                results.User.IsAuthenticated = false;
                this.LogItem(results.Message, Priority.High, TraceEventType.Error);
            }

            return results;
        }

        /// <summary>
        /// Silently skips logging when there is no logger or logging is switched off; entries carry
        /// the "LDAP Authentication" category and event id 1 unless given.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id =1)
        {
            if (_logger == null)
                return;

            if (_logger.LoggingEnabled() == true)
                _logger.Log(message, "LDAP Authentication", p, id, e);
        }

        /// <summary>
        /// Appends g, then recurses into g.Parent, so each group is followed by its ancestors,
        /// nearest first, until a null parent ends the walk.
        /// </summary>
        private void AddGroup(PriraVik.Client.Infrastructure.Security.Group g, ref List<PriraVik.Client.Infrastructure.Authentication.Group> groups)
        {
            if (g != null)
            {
                PriraVik.Client.Infrastructure.Authentication.Group _tempGroup = new PriraVik.Client.Infrastructure.Authentication.Group();
                _tempGroup.GroupId = g.ID;
                _tempGroup.GroupName = g.Name;

                groups.Add(_tempGroup);

                //See if the Parent has a parent 
                if (g.Parent != null)
                {
                    this.AddGroup(g.Parent, ref groups);
                }
            }        
        }

        /*Additional Required information = Domain*/
        public Dictionary<string, string> AdditionalRequiredInformation()
        {
            // A new dictionary is built on each call, so callers may fill in the domain without
            // changing the stored default.
            Dictionary<string, string> _additionalRequiredInfo = new Dictionary<string, string>();

            _additionalRequiredInfo.Add( _DomainKey , _defaultDomain );

            return _additionalRequiredInfo;
        }

        /*Returns True granting the authentication plugin is required to authenticate*/
        public bool AuthenticationRequired()
        {
            // Always reports that this plugin must be used to authenticate.
            return true;
        }
    }

    /// <summary>
    /// ModuleName is the same text as ModuleName.Name and the container registration name.
    /// </summary>
    [Module(ModuleName = "LDAP Authentication")]
    public class LDAPAuthenticationModule : IBaseModule
    {
        private IUnityContainer _container;

        public LDAPAuthenticationModule(IUnityContainer container)
        {
            this._container = container;
        }


        /// <summary>
        /// The module registers no security items of its own.
        /// </summary>
        public void RegisterModuleSecurity()
        {
        }

        /*Register Items with the core*/
        public void Initialize()
        {
            //Register this module with the authorization system 
            _container.RegisterType<IAuthorize, LDAPAuthenticate>("LDAP Authentication");
        }

        public string ModuleUniqueGUID
        {
            // Fixed identifier returned unchanged on every call.
            get { return "9D9DFA2D-6349-4346-801B-71018D272F98"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "LDAP Authentication"; }
        }

        public BitmapFrame MenuDisplayImage
        {
            // No menu image is supplied.
            get { return null; }
        }
    }

    public static class ModuleName
    {
        /// <summary>
        /// Used as the provider/module tag when looking up, adding and describing users in the
        /// security provider.
        /// </summary>
        public static string Name = "LDAP Authentication";
    }
}
