/*
 * Contract for getting an access token string from web-service proxy settings and OAuth settings.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure.Settings;
using System.Threading.Tasks;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Services
{
    public interface ITokenService
    {
        Task<string> GetToken(WSSettings webServiceSettings, OAuthSettings settings);
    }
}
