using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Authentication
{
    /// <summary>
    /// The user logged in: ID and name, whether logged in, the group and the IDs of all groups
    /// the user's permissions come from.
    /// </summary>
    public interface IUser
    {
        int? UserId { get; set; }
        string UserName { get; set; }
        string FullName { get; set; }
        string AuthenticationProvider { get; set; }
        bool IsPriraVikUser { get; set; }
        bool IsAuthenticated { get; set; }
        Group ParentGroup { get; set; }
        List<Group> Groups { get; set; }
        void Clear();
    }

    /// <summary>
    /// The outcome of logging a user in.
    /// </summary>
    public class UserAuthenticationResults
    {
        public UserAuthenticationResults()
        {
            Message = "";
        }

        public User User { get; set; }
        public bool Authenicated { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// The group a logged-in user belongs to, with its parent group.
    /// </summary>
    public class Group
    {
        public int? GroupId { get; set; }
        public string GroupName { get; set; }
    }
}

namespace PriraVik.Client.Infrastructure.Authentication
{
    using System.Security;

    /// <summary>
    /// An authentication provider (a module) that logs a user in; the authentication settings
    /// name the one in use.
    /// </summary>
    public interface IAuthorize
    {
        UserAuthenticationResults AuthenticateUser(string userName, SecureString password, Dictionary<string, string> AdditionalInformation);
        Dictionary<string, string> AdditionalRequiredInformation();
    }
}
