/*
 * Gets and caches an OAuth access token. GetToken stores the settings it is given and reuses the
 * cached token while that token stays valid. Otherwise it posts a password-grant form to the token
 * address, going through a proxy when the web-service settings enable one. The cached token
 * belongs to the instance and is not tied to the settings, so a later call with other credentials
 * receives it while it is valid.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure.Settings;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Services
{
    public class OauthTokenService : ITokenService
    {
        /// <summary>
        /// Starts with no access token, so the first GetToken call always fetches one.
        /// </summary>
        private OAuthToken token = new OAuthToken();
        /// <summary>
        /// Replaced by each GetToken call before any fetch, because GetNewAccessToken reads the
        /// credentials and the token address from it.
        /// </summary>
        private OAuthSettings oAuthSettings = new OAuthSettings();

        public OauthTokenService() { }
        public async Task<string> GetToken(WSSettings webServiceSettings, OAuthSettings settings)
        {
            oAuthSettings = settings;
            if (!token.IsValidAndNotExpiring)
            {
                token = await GetNewAccessToken(webServiceSettings);
            };
            return token.AccessToken;
        }

        private async Task<OAuthToken> GetNewAccessToken(WSSettings webServiceSettings)
        {
            HttpClientHandler clientHandler = new HttpClientHandler();
            WebProxy proxy = new WebProxy();
            HttpClient client;
            try
            {
                // A null settings object takes the plain branch; the proxy address, redirect and
                // decompression options are applied only when the proxy is enabled.
                if (webServiceSettings?.ProxyEnabled == true)
                {
                    proxy.Address = new Uri(webServiceSettings.Proxy.Address.OriginalString);
                    clientHandler.AllowAutoRedirect = true;
                    clientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                    clientHandler.Proxy = proxy;
                    client = new HttpClient(clientHandler);
                }
                else
                    client = new HttpClient();

                // Twenty seconds; a slower response throws, and the catch below absorbs the
                // exception.
                client.Timeout = new TimeSpan(0, 0, 20);
                var postMessage = new Dictionary<string, string>
                    {
                        {"grant_type", "password"},
                        {"scope", "Fulfillment_Returns"},
                        {"username", oAuthSettings.Username  },
                        {"password", oAuthSettings.Password},
                        {"client_id", Constants.CLIENT_ID},
                        {"client_secret", Constants.CLIENT_SECRET}
                    };

                var request = new HttpRequestMessage(HttpMethod.Post, oAuthSettings.TokenUrl)
                { Content = new FormUrlEncodedContent(postMessage) };

                request.Headers.Add("x-org-name", Constants.ORG_NAME);
                var response = await client.SendAsync(request);

                // On a non-success status, and on any exception, the token held from before is
                // returned unchanged, so GetToken returns a null access token if no fetch has yet
                // succeeded.
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    token = JsonConvert.DeserializeObject<OAuthToken>(json);
                    // Example: expires_in 3600 received at time T gives ExpiresAt T plus 3600
                    // seconds, so the token is reused until T plus 3570 seconds.
                    token.ExpiresAt = DateTime.UtcNow.AddSeconds(token.ExpiresIn);
                }
            }
            catch (Exception)
            {

            }
            return token;
        }

        class OAuthToken
        {
            [JsonProperty("access_token")]
            public string AccessToken { get; set; }
            [JsonProperty("expires_in")]
            public int ExpiresIn { get; set; }
            public DateTime ExpiresAt { get; set; }
            [JsonProperty("scope")]
            public string Scope { get; set; }
            [JsonProperty("token_type")]
            public string TokenType { get; set; }
            /// <summary>
            /// Counts a token as usable only when it has an access token and more than 30 seconds
            /// left, so a token near expiry is replaced before use.
            /// </summary>
            public bool IsValidAndNotExpiring => !String.IsNullOrEmpty(AccessToken) && ExpiresAt > (DateTime.UtcNow.AddSeconds(30));
        }
    }

}
