/*
 * Carries the URL, transaction name, JSON body, HTTP method, token and extra headers for one
 * request.
 */
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Transaction.FAME
{
    public class FAMERequest
    {
        public string URL { get; set; }
        public string TransactionName { get; set; }
        public string JSONBody { get; set; }
        public FameUploadType UploadMethod { get; set; }
        public string AuthenticationToken { get; set; }
        public Dictionary<System.Net.HttpRequestHeader, string> OptionalHeaderValues { get; set; }

        /// <summary>
        /// The defaults are an empty URL and body, GET, and an empty header dictionary rather than
        /// null. AuthenticationToken is left null.
        /// </summary>
        public FAMERequest()
        {
            URL = "";
            TransactionName = "FAME General";
            JSONBody = "";
            UploadMethod = FameUploadType.GET;
            OptionalHeaderValues = new Dictionary<System.Net.HttpRequestHeader, string>();

        }
    }


}
