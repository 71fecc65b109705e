using System.Collections.Generic;
using System.Threading.Tasks;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.FAME;

namespace PriraVik.Client.Infrastructure.Transaction.FAME
{
    /// <summary>
    /// This is the most generic way to send a FAME request object and get a request result back
    /// Intended to be the only way that requests should be issued (as its a Command Pattern)
    /// to statisfy workflow and normal thread issues and requirements
    /// </summary>
    public interface IFAMESendJSONRequest
    {
        Task<string> FameUploadStringAsync(FAMERequest request);

        /// <summary>
        /// Returns the response converted to T, where the string method returns the raw text.
        /// </summary>
        Task<T> FameUploadObjectAsync<T>(FAMERequest request);
    }

    public enum FameUploadType
    {
        /// <summary>
        /// HTTP verbs with explicit numbers.
        /// </summary>
        GET = 10,
        PUT = 20,
        POST = 30
    }

    public interface IFameEnviroments
    {
        /// <summary>
        /// A custom URL overload exists for server levels that need one.
        /// </summary>
        List<FameEnviromentListItem> GetEnviroments();

        FameEnviromentListItem GetEnviroment(ServerLevels level, string customURL);

        FameEnviromentListItem GetEnviroment(ServerLevels level);

        FameEnviromentListItem GetEnviroment(string uniqueID);
    }

    public interface IFameRegisterAccount
    {
        /// <summary>
        /// Registers an account from a meter request.
        /// </summary>
        Task<RegistrationReply> Register(MeterRequest request);
    }

    public interface IFameTokenStore
    {
        Task<FameToken> GetTokenAsync(Credentials c);

        Task<FameToken> GetTokenAsync(WebServicesUserCredentials credentials);

        /// <summary>
        /// Invalidating forces the next token request to fetch a new token; the result tells
        /// whether one was removed.
        /// </summary>
        bool InvalidateToken(Credentials c);

        bool InvalidateToken(FameToken t);
    }
}
