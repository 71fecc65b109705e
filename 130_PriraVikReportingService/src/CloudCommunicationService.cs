/*
 * Posts a device record as JSON to a URL the caller supplies, with a bearer token, and returns
 * only whether it succeeded. The constructor reads the web service settings from the container
 * into a static field, so each new instance replaces the settings that all instances then use.
 * PostDevice builds an HttpClient, through a proxy when one is enabled, and saves the payload with
 * WritePayloadJson. It then gets a token from the injected token service and posts. HTTP errors
 * and exceptions are logged and become false instead of being thrown.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Text;
using System.Threading.Tasks;

namespace PriraVik.Reporting.Service
{
   public class CloudCommunicationService : ICloudCommunicationService
   {
       #region Declarations

      private IEventAggregator _EventAggregator;
      private IUnityContainer _Container;
      private ILogger _Logger;      
      private static WSSettings _webServiceSettings;
      private readonly ITokenService _TokenService;

      #endregion

      #region Constructor

      public CloudCommunicationService(
         ITokenService tokenService,
         IEventAggregator eventAggregator, 
         IUnityContainer container,
         ILogger logger)
      {
         _EventAggregator = eventAggregator;
         _Container = container;
         _Logger = logger;
         _TokenService = tokenService;

         _webServiceSettings = WebServiceSettings.GetSettings(_Container);
      }

      #endregion

      #region Interface Methods
      
      public async Task<bool> PostDevice(Device device, string url)
      {
         try
         {
            HttpClientHandler clientHandler = new HttpClientHandler();
            WebProxy proxy = new WebProxy();

            HttpClient client;

            // The proxy path runs only when settings were loaded and ProxyEnabled is set. With
            // null settings the request goes out on a plain HttpClient, and GetToken still
            // receives the null settings.
            if (_webServiceSettings != null && _webServiceSettings.ProxyEnabled)
            {
               proxy.Address = new Uri(_webServiceSettings.Proxy.Address.OriginalString);
               clientHandler.AllowAutoRedirect = true; // Allow us to transfer across protocols     
               clientHandler.Proxy = proxy; // Add a proxy

               client = new HttpClient(clientHandler);           
            }
            else
               client = new HttpClient();

            string trans = JsonConvert.SerializeObject(device);

            // The payload is written before the token is fetched or the request is sent, so the
            // file shows the last attempt even when the post fails. Write errors are handled
            // inside and never stop the upload.
            WritePayloadJson(trans);

            var transString = new StringContent(trans, Encoding.UTF8, "application/json");
            
            // Whatever string the token service returns is sent as the bearer credential without a
            // check here. A rejected token shows up as a non-success status below.
            string token = await _TokenService.GetToken(_webServiceSettings);

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // HttpClient cancels a request that runs past ten seconds, which surfaces as the
            // TaskCanceledException handled in the catch.
            client.Timeout = TimeSpan.FromSeconds(10);
            HttpResponseMessage res = await client.PostAsync(url, transString);

            if (res.IsSuccessStatusCode)
            {
               return true;
            }
            else
            {
               string msg = "Error posting daily upload: " + res.ReasonPhrase;
               // The full JSON is logged with the reason phrase, so the rejected payload can be
               // inspected.
               _Logger.Log(msg + Environment.NewLine + trans, "PriraVik Reporting Service", Priority.High, 0, TraceEventType.Critical);
               return false;
            }
         }
         catch (Exception ex)
         {
            string msg = "";

            if (ex is TaskCanceledException)
            {
               msg = "Error posting daily upload: Timeout connecting to Communication Service.";
            }
            else
               msg = "Error posting daily upload: " + ex.Message;

            _Logger.Log(msg, "Error", Priority.High, 0, TraceEventType.Critical);

            return false;
         }
      }
      #endregion

      #region Helpers

      /// <summary>
      /// Keeps only the latest payload on disk. Every file already in the ReportingServiceFiles
      /// folder under the settings path is deleted, then the JSON goes into a new file named
      /// ReportingServicePayload_ plus the local time in yyyyMMdd_hhmmss form.
      /// </summary>
      private void WritePayloadJson(string json)
      {
         try
         {
            string path = Client.Infrastructure.Paths.SettingsPath + "ReportingServiceFiles";
            string file = "ReportingServicePayload_" + DateTime.Now.ToString("yyyyMMdd_hhmmss") + ".json";

            if (!System.IO.Directory.Exists(path))
               System.IO.Directory.CreateDirectory(path);

            //Check for any existing CloudJson files.  If they exist, empty directory to get rid of old Json files.
            string[] dirs = System.IO.Directory.GetFiles(path);

            // A file that cannot be deleted, such as one held open elsewhere, is left in place and
            // does not stop the write.
            foreach (string f in dirs)
            {
               try
               {
                  System.IO.File.Delete(f);
               }
               catch (Exception)
               {
                  //Ignore if cannot delete file
               }

            }
            //Write json to file with datetime
            string fileSavePath = System.IO.Path.Combine(path, file);
            System.IO.File.WriteAllText(fileSavePath, json);
         }
         catch (Exception ex)
         {
            // Any failure creating the folder or writing the file is logged with the JSON and
            // swallowed, so PostDevice still goes on to post.
            _Logger.Log("Error Saving JSON to file: " + ex.Message + Environment.NewLine + json, "PriraVik Reporting Service", Priority.High, 0, TraceEventType.Critical);
         }
      }
      #endregion
   }
}
