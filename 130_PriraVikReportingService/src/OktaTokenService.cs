/*
 * Obtains and caches an OAuth2 access token through the client credentials grant, using the client
 * id, secret and token URI from the injected ServiceSettings. GetToken returns the cached token
 * while more than 30 seconds of its life remain. Otherwise it calls GetNewAccessToken, which posts
 * the credentials and replaces the cached token on success. The single token field is the only
 * state, and every call on an instance shares it.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace PriraVik.Reporting.Service
{
   public class OktaTokenService : ITokenService
   {
      private readonly ServiceSettings _Settings;
      private ILogger _Logger;

      public OktaTokenService(ServiceSettings settings, ILogger logger)
      {
         _Settings = settings;
         _Logger = logger;
      }

      #region internal class OktToken

      private class OktaToken
      {
         [JsonProperty("access_token")]
         public string AccessToken { get; set; }
         [JsonProperty("expires_in")]
         public int ExpiresIn { get; set; }
         /// <summary>
         /// Not part of the server response; it is filled in after deserialization from expires_in.
         /// </summary>
         public DateTime ExpiresAt { get; set; }
         [JsonProperty("scope")]
         public string Scope { get; set; }
         [JsonProperty("token_type")]
         public string TokenType { get; set; }

         /// <summary>
         /// A token counts as usable only if it has text and more than 30 seconds of life left. For
         /// example, expires_in 3600 gives ExpiresAt = now + 3600 s, so a new token is requested
         /// once about 3570 s have passed.
         /// </summary>
         public bool IsValidAndNotExpiring => !string.IsNullOrEmpty(AccessToken) && (ExpiresAt > DateTime.UtcNow.AddSeconds(30));
      }
      #endregion

      /// <summary>
      /// Starts as an empty token, so the first GetToken call always fetches one.
      /// </summary>
      private OktaToken token = new OktaToken();

      public async Task<string> GetToken(WSSettings webServiceSettings)
      {
         if (!token.IsValidAndNotExpiring)
         {
            token = await GetNewAccessToken(webServiceSettings);
         }
         return token.AccessToken;
      }

      /// <summary>
      /// On success this stores the new token in the field and also returns it. On a non-success
      /// status or an exception it returns the field unchanged, so GetToken hands back the previous
      /// access token, or null if none was ever obtained.
      /// </summary>
      private async Task<OktaToken> GetNewAccessToken(WSSettings webServiceSettings)
      {
         HttpClientHandler clientHandler = new HttpClientHandler();
         WebProxy proxy = new WebProxy();

         HttpClient client;

         try
         {
            if (webServiceSettings != null && webServiceSettings.ProxyEnabled)
            {
               proxy.Address = new Uri(webServiceSettings.Proxy.Address.OriginalString);
               clientHandler.AllowAutoRedirect = true; // Allow us to transfer across protocols
               clientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
               clientHandler.Proxy = proxy; // Add a proxy

               client = new HttpClient(clientHandler);
            }
            else
               client = new HttpClient();

            // https://developer.okta.com/docs/guides/implement-client-creds/use-flow/

            string client_id = _Settings.ClientId;
            string client_secret = _Settings.ClientSecret;

            // Basic credentials are the base64 of "id:secret" in UTF-8. For example, id a and
            // secret b give "a:b", which is sent as "YTpi".
            byte[] clientCreds = System.Text.Encoding.UTF8.GetBytes(client_id + ":" + client_secret);

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(clientCreds));

            client.Timeout = TimeSpan.FromSeconds(10);

            // Form body for the client credentials grant, asking for the Custom_Scope scope. The
            // JSON fields mapped on OktaToken are read from the reply.
            Dictionary<string, string> postMessage = new Dictionary<string, string>()
                              {
                                      { "grant_type", "client_credentials" },
                                      { "scope", "Custom_Scope" }
                              };

            var request = new HttpRequestMessage(HttpMethod.Post, _Settings.TokenURI)
            {
               Content = new FormUrlEncodedContent(postMessage)
            };

            // Disposing the client also disposes the handler it was built with, so neither one is
            // reused after this request.
            using (client)
            {
               var response = await client.SendAsync(request);

               if (response.IsSuccessStatusCode)
               {
                  string json = await response.Content.ReadAsStringAsync();
                  token = JsonConvert.DeserializeObject<OktaToken>(json);
                  // expires_in counts seconds from now, so the absolute expiry is computed in UTC
                  // to match the UtcNow check in IsValidAndNotExpiring.
                  token.ExpiresAt = DateTime.UtcNow.AddSeconds(token.ExpiresIn);
               }
            }
         }
         catch(Exception ex)
         {
            // A timeout surfaces as TaskCanceledException and gets its own message. In both cases
            // the cached token is left as it was.
            if (ex is TaskCanceledException)
               _Logger.Log("HTTP Client Timeout connecting to Okta.", "Error", Priority.High, 0, TraceEventType.Critical);
            else
               _Logger.Log("Error occurred getting authorization: " + ex.Message, "Error", Priority.High, 0, TraceEventType.Critical);
         }

         return token;
      }
   }
}
