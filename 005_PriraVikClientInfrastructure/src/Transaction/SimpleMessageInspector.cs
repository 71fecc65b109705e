/*
 * Writes client SOAP traffic to the logger at low priority. The request is logged with the inner
 * content of its s:Header removed and the text of any Password element masked. The reply is logged
 * whole. Nothing is done when the logger is null. The message text is built before
 * LoggingEnabled() is checked, and Log is only called when that check returns true.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Text.RegularExpressions;

namespace PriraVik.Client.Infrastructure.Transaction
{
    public class SimpleMessageInspector : IClientMessageInspector
    {
        private ILogger _Logger;

        /// <summary>
        /// Module or Layer name sent to logger
        /// </summary>
        private string _ModuleName = "SOAP WCF Transaction";

        public SimpleMessageInspector(ILogger logger)
        {
            _Logger = logger;
        }

        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {
            if (_Logger != null)
            {
                var Message = "SOAP Reply Message: " + Environment.NewLine + reply.ToString();
                
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(Message, _ModuleName, Priority.Low, 66789, TraceEventType.Information);
                }
            }
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel)
        {
            if (_Logger != null)
            {
                // The message's string form is used only for locating the header; the text that is
                // logged is taken from further ToString calls below.
                string req = request.ToString();
                // The slice starts just after the opening tag, which may carry attributes, so it
                // holds only the header's inner content. A self-closing or absent header gives none.
                int startOfHeader = req.IndexOf("<s:Header");
                // Example: if "<s:Header" starts at 10 and the first '>' after it is at 30, the
                // slice begins at 31. A missing header gives -1, which blocks the slice below.
                int indexOfHeader = startOfHeader < 0 ? -1 : req.IndexOf('>', startOfHeader) + 1;
                int endIndex = req.IndexOf("</s:Header>");
                // A self-closing header has no closing tag, so endIndex is -1 and the header is
                // empty. In that case the request is logged unchanged.
                string header = (startOfHeader >= 0 && endIndex >= indexOfHeader) ? req.Substring(indexOfHeader, endIndex-indexOfHeader) : "";
                // Replace removes every occurrence of the header text in the request, not only the
                // one inside s:Header.
                var Message = "SOAP Request Message: " + Environment.NewLine + (header.Length > 0 ? request.ToString()
                    .Replace(header,"") : request.ToString());
                // Example: "<a:Password>secret</a:Password>" becomes
                // "<a:Password>*****</a:Password>". The opening and closing prefixes are captured
                // separately as $1 and $2. Only elements whose content holds no '<' are matched.
                Message = Regex.Replace(Message, @"<(\w+:)?Password>[^<]*</(\w+:)?Password>", "<$1Password>*****</$2Password>");

                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(Message, _ModuleName, Priority.Low, 66789, TraceEventType.Information);
                }
            }

            // No correlation state is kept, so AfterReceiveReply always receives null.
            return null;
        }
    }
}
