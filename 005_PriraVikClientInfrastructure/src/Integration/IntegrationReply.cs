/*
 * Carries an integration result: error flag, message, integration GUID and result object, starting
 * as no error, empty strings and null.
 */
namespace PriraVik.Client.Infrastructure.Integration {
    public class IntegrationReply {
        public bool Error { get; set; }
        public string Message { get; set; }
        public string IntegrationGUID { get; set; }
        public object Results { get; set; }

        public IntegrationReply() {
            Error = false;
            Message = "";
            IntegrationGUID = "";
            Results = null;
        }
    }
}
