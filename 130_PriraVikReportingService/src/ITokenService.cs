/*
 * Declares asynchronously fetching a token string from the given web service settings.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Newtonsoft.Json.Linq;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Reporting.Service
{
    public interface ITokenService
    {
        Task<string> GetToken(WSSettings webServiceSettings);
    }
}
