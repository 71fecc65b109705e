/*
 * Holds the token endpoint, upload endpoint and client credentials for one environment, chosen
 * once in the constructor from the given level.
 */
using PriraVik.Reporting.Service.BusinessObjects;

namespace PriraVik.Reporting.Service
{
   public class ServiceSettings
   {
      #region Properties

      public string TokenURI { get; set; }
      public string HostURI { get; set; }
      public string ClientId { get; set; }
      public string ClientSecret { get; set; }

      #endregion

      #region Constructor

      /// <summary>
      /// Only production and stage are handled, so any other Levels value leaves all four
      /// properties null. The properties stay settable, so callers can override them after
      /// construction.
      /// </summary>
      public ServiceSettings(Levels level)
      {
         switch(level)
         {
            case Levels.production:
               {
                  ClientId = "<production-client-id>";

                  ClientSecret = "<production-client-secret>";

                  TokenURI = "https://auth.example/oauth2/default/v1/token";

                  HostURI = "https://api.example/odata/DeviceUpsert"; //External Public
                  break;
               }
            case Levels.stage:
               {
                  ClientId = "<stage-client-id>"; //Stage


                  ClientSecret = "<stage-client-secret>"; //Stage

                  TokenURI = "https://auth-stage.example/oauth2/default/v1/token"; //Stage

                  HostURI = "https://api-stage.example/odata/DeviceUpsert"; //Stage 
                  break;
               }
         }
      }
      #endregion
   }
}
