using System.Collections.Generic;
using System.Security;
using Unity;

namespace PriraVik.Client.Infrastructure.Authentication
{
    /// <summary>
    /// Stand-in for the maker's employee sign-in (the "PriraVik" login type and the employee
    /// verification popups). The employee directory it checks against is a host that is not here,
    /// and an employee sign-in opens restricted features, so this stand-in refuses every sign-in.
    /// </summary>
    public class PriraVikAuthenticationProvider
    {
        private IUnityContainer _container;

        public PriraVikAuthenticationProvider(IUnityContainer container)
        {
            _container = container;
        }

        public UserAuthenticationResults AuthenticateUser(string userName, SecureString password, Dictionary<string, string> AdditionalInformation)
        {
            var results = new UserAuthenticationResults();
            results.Authenicated = ValidatePassword(userName, password);
            if (results.Authenicated)
            {
                results.User = new User();
                results.User.UserName = userName;
                results.User.FullName = userName;
                results.User.UserId = -1;
                results.User.IsAuthenticated = true;
                results.User.IsPriraVikUser = true;
                results.User.AuthenticationProvider = "PriraVik";
            }
            else
            {
                results.Message = "Invalid PriraVik employee ID or password.";
            }
            return results;
        }

        /// <summary>
        /// Always false: no employee directory is reachable from here.
        /// </summary>
        public static bool ValidatePassword(string employeeID, SecureString password)
        {
            return false;
        }
    }
}
