/*
 * Holds web service credentials: read as a list, set as a list, or added one at a time.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IWebServiceAccounts
    {
        List<WebServicesUserCredentials> Credentials { get; }

        void SetCredentials(List<WebServicesUserCredentials> c);

        void Add(WebServicesUserCredentials c);
    }
}
