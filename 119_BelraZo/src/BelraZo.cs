/*
 * Authenticates a user name and SecureString password and reports the outcome as a
 * UserAuthenticationResults. One built-in account is accepted by comparing the password with a
 * fixed value, and every other name goes to an ISecurityProvider resolved from the Unity
 * container. Each result is logged, with failures at error level. The module class registers the
 * authenticator under the module name as a named IAuthorize mapping, so Initialize must run before
 * anything resolves it by that name.
 */
namespace BelraZo
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Practices.Prism.Modularity;
    using Unity;
    using System.Security;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Authentication;
    using PriraVik.Client.Infrastructure.Security;
    using System.Windows.Media.Imaging;
    using User = PriraVik.Client.Infrastructure.Authentication.User;

    public class PriraVikAuthenticate : IAuthorize
    {
        IUnityContainer _container;
        ILogger _logger;

        public PriraVikAuthenticate(IUnityContainer container, ILogger logger)
        {
            _container = container;
            _logger = logger;
        }

        /// <summary>
        /// The results are rebuilt at each branch, so only the object made on the chosen path is
        /// returned; the null check must come first because ToLower below would throw on a null
        /// name.
        /// </summary>
        public UserAuthenticationResults AuthenticateUser(string userName, SecureString password, Dictionary<string, string> AdditionalInformation)
        {
            UserAuthenticationResults results = new UserAuthenticationResults();


            // Only null is stopped here; an empty string goes on to the comparisons below.
            if (userName == null)
            {
                results = new UserAuthenticationResults();
                results.Authenicated = false;
                results.User = null;
                results.Message = "User name was empty";
                return results;
            }
            results = new UserAuthenticationResults();
            // The comparison ignores case, so "PRIRAVIK" lowers to "priravik" and takes this
            // branch. A wrong password here leaves the fresh results object untouched rather than
            // asking the security provider.
            if (userName.ToLower() == "priravik")
            {
                if (CompareSecureStrings.Compare(password, "PASSWORD_PLACEHOLDER"))
                {
                    results.Authenicated = true;
                    results.User = new User();
                    results.User.UserName = "PriraVik";
                    results.User.IsAuthenticated = true;
                    results.User.FullName = "PriraVik";
                    // The built-in account gets the fixed UserId -1 rather than an id from a
                    // provider.
                    results.User.UserId = -1;
                    results.User.AuthenticationProvider = "PriraVik Standard Authentication";
                    results.User.IsPriraVikUser = true;

                }
            }
            else { results = CheckUser(userName, password); }

            // The failure prefix goes in front of any provider message, and both outcomes are
            // logged at high priority.
            if (results.Authenicated == false)
            {
                results.Message = "Authentication of user failed\n" + results.Message;
                LogItem(results.Message, Priority.High, TraceEventType.Error);
            }
            else
            {
                LogItem("User " + userName + " has been authenticated.", Priority.High, TraceEventType.Information);
            }
            return results;
        }


        /// <summary>
        /// No extra fields are needed, so a new empty dictionary is returned on each call.
        /// </summary>
        public Dictionary<string, string> AdditionalRequiredInformation()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Logging is skipped silently when no logger was injected or logging is switched off. The
        /// source name matches ModuleName.Name.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {

            if (_logger == null)
                return;
            if (_logger.LoggingEnabled())
                _logger.Log(message, "PriraVik Standard Authentication", p, id, e);
        }

        /// <summary>
        /// Both a failed Resolve and an exception from the provider are caught. The local result
        /// then keeps Authenicated false and gets the exception text appended.
        /// </summary>
        private UserAuthenticationResults CheckUser(string UserName, SecureString password)
        {
            UserAuthenticationResults results = new UserAuthenticationResults();
            results.Authenicated = false;
            try
            {
                ISecurityProvider provider = _container.Resolve<ISecurityProvider>();
                results = provider.AuthenticateUser(UserName, password);
            }
            catch (Exception ex)
            {
                results.Message = "Authentication failed, please validate the security provider module is up to date.\n" + ex.Message.ToString();
            }
            return results;
        }


    }

    [Module(ModuleName = Models.ModuleName.Name)]
    public class BelraZo : IBaseModule
    {
        IUnityContainer _container;

        public BelraZo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // The registration is named, so callers must resolve IAuthorize with this same name to
            // get this authenticator.
            _container.RegisterType<IAuthorize, PriraVikAuthenticate>(Models.ModuleName.Name);
        }



        public void RegisterModuleSecurity()
        {
        }


        /// <summary>
        /// A fixed identifier string that is returned unchanged on every call.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return @"608926AE-A495-4725-AE3C-EEE938B9712D"; }
        }

        public string SettingPath
        {
            get { return PriraVik.Client.Infrastructure.Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return Models.ModuleName.Name; }
        }
        /// <summary>
        /// No menu image is supplied for this module.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get { return null; }
        }
    }
}
