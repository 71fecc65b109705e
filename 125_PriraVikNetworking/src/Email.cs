/*
 * Builds one MailMessage from the body, subject, recipient lists and attachment paths, then sends
 * it through SmtpClient with the given server, port, SSL flag and credentials. Null lists are
 * skipped. Disposing the message at the end of the using also releases its attachment files.
 */
using System.Collections.Generic;
using System.Net.Mail;

namespace PriraVik.Networking
{
    public static class Email
    {
        public static void Send(
            string strMessage, 
            string smtpServer,
            string UserName,
            string Password,
            string strSubject,
            List<string> To,
            List<string> CC,
            List<string> BCC,
            List<string> Attachements,
            string from = "donotreply@priravik.example",
            bool HTML = true,
            int smtpPort = 25,
            bool SSL = false) 
        {
            using (MailMessage message = new MailMessage())
            {
            SmtpClient mailer = new SmtpClient(smtpServer);

            message.From = new MailAddress(from);
            
            if (To != null)
            {
                // Each string is parsed as an address; a malformed one throws here, before
                // anything is sent.
                foreach (string address in To) message.To.Add(address);
            }

            if (CC  != null)
            {
                foreach (string address in CC) message.CC.Add(address);
            }

            if (BCC != null)
            {
                foreach (string address in BCC) message.Bcc.Add(address);
            }
            
            message.Subject      = strSubject;
            message.Body         = strMessage;
            message.IsBodyHtml   = HTML;

            if (Attachements != null)
            {
                foreach(string attachment in Attachements)
                {
                    // Each entry is opened as a local file path, so a missing file throws before
                    // sending.
                    message.Attachments.Add(new Attachment(attachment));
                }
            }

            mailer.Port        = smtpPort;
            // Credentials are set on every call, even when UserName and Password are empty.
            mailer.Credentials = new System.Net.NetworkCredential(UserName, Password);
            mailer.EnableSsl   = SSL;

            mailer.Send(message);
            }
        }
    }
}
