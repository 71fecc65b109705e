/*
 * Keeps a list of web service credentials. SetCredentials replaces the list with clones of the
 * given entries, after first setting each entry's Gateway from its server type. Add appends a
 * clone of a single entry.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public class WebServiceAccounts : IWebServiceAccounts
    {
        private List<PriraVik.BusinessObjects.WebServicesUserCredentials> _Credentials;

        public List<WebServicesUserCredentials> Credentials
        {
            get { return _Credentials; }
        }

        public WebServiceAccounts()
        {
            _Credentials = new List<WebServicesUserCredentials>();
        }

        public void SetCredentials(List<WebServicesUserCredentials> c)
        {

            // Clearing before adding means a repeated call replaces the list rather than appending
            // to it. A null c throws after the clear, leaving the list empty.
            if (_Credentials == null)
                _Credentials = new List<WebServicesUserCredentials>();
            _Credentials.Clear();
            foreach (PriraVik.BusinessObjects.WebServicesUserCredentials v in c)
            {
                // Test and Production always get that server's gateway, overwriting any value
                // already set. Local keeps its gateway and only turns a null gateway into an empty
                // string. These changes are made on the caller's own object before cloning.
                if (v.Server == ServerType.Test)
                {
                    v.Gateway = PriraVik.Client.Infrastructure.Transaction.Servers.Test;
                }
                else if (v.Server == ServerType.Production)
                {
                    v.Gateway = PriraVik.Client.Infrastructure.Transaction.Servers.Production;
                }
                else if (v.Server == ServerType.Local && v.Gateway == null)
                    v.Gateway = "";

                PriraVik.BusinessObjects.WebServicesUserCredentials j = (PriraVik.BusinessObjects.WebServicesUserCredentials)v.Clone();
                // DatabaseID is copied onto the clone explicitly after Clone.
                j.DatabaseID = v.DatabaseID;
                _Credentials.Add(j);
            }
        }

        public void Add(PriraVik.BusinessObjects.WebServicesUserCredentials c)
        {
            _Credentials.Add((PriraVik.BusinessObjects.WebServicesUserCredentials)c.Clone());
        }
    }

}
