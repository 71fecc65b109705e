/*
 * Holds proxy settings as strings and builds a WebProxy for the FTP requests. ProxyServer returns
 * null when the proxy is disabled or the URL is too short, and requests then go direct.
 */
using System.Net;

namespace PriraVik.Networking
{
    public class ProxySettings
    {
        public bool isEnabled { get; set; }

        public string ProxyURL { get; set; }
        public string User     { get; set; }
        public string Password { get; set; }
        public string Port     { get; set; }
        public string Domain   { get; set; }

        public ProxySettings() 
        {
            isEnabled = false;
 
            ProxyURL = "";
            User     = "";
            Password = "";
            Port     = "";
            Domain   = "";
        }

        public WebProxy ProxyServer 
        {
            get
            {
                if(isEnabled)
                {
                    string url = ProxyURL;

                    if (ProxyURL.Length > 7)
                    {
                        if (ProxyURL.Substring(0, 7).ToLower() != "http://")
                        {
                            url = "http://" + ProxyURL;
                        }
                    }
                    else
                    {
                        return null;
                    }

                    if(Port != "") url += ":" + Port;

                    return new WebProxy(url) { Credentials = new NetworkCredential(User, Password, Domain) };
                }

                return null;
            }
        }
    }
}
