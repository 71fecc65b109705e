/*
 * Contract for third-party accounts stored per user, per group or globally.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IThirdPartyAccountProvider
    {
        void Delete(int id);

        void Delete(int? User, int? Group, bool Global);

        ThirdPartyAccount Get(int id);

        List<ThirdPartyAccount> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(ThirdPartyAccount account, int? user, int? group);

        void Update(ThirdPartyAccount account);

        /// <summary>
        /// Exposes the provider's DbConnection to callers alongside the record methods.
        /// </summary>
        System.Data.Common.DbConnection Connection { get; }
    }
}
