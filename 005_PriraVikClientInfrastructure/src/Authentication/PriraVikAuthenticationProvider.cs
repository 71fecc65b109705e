using System.Collections.Generic;
using System.Security;
using PriraVik.Networking;
using Unity;

namespace PriraVik.Client.Infrastructure.Authentication
{
    /// <summary>
    /// Signs in a PriraVik employee (the "PriraVik" login type and the employee verification
    /// popups): the employee ID and password are checked against the directory of the domain the
    /// machine belongs to (125's ActiveDirectory; the domain is the host).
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
        /// An empty password is refused: the directory would take it as an anonymous bind.
        /// </summary>
        public static bool ValidatePassword(string employeeID, SecureString password)
        {
            if (string.IsNullOrEmpty(employeeID) || password == null || password.Length == 0)
                return false;
            return ActiveDirectory.Authenticate(employeeID, password, "");
        }
    }
}
