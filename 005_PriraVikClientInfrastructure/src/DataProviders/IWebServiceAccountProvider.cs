/*
 * Contract for WebServicesUserCredentials entries that also inherits IUserLoadableDatabase, with
 * an int-returning insert, an id lookup, a list scoped by user, groups and globals, and two delete
 * forms.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IWebServiceAccountProvider : IUserLoadableDatabase
    {
        void Delete(int id);

        void Delete(int? User, int? Group, bool Global);

        WebServicesUserCredentials Get(int id);

        List<WebServicesUserCredentials> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(WebServicesUserCredentials account, int? user, int? group);

        void Update(WebServicesUserCredentials account);

    }
}
