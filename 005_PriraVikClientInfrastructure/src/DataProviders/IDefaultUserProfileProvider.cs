/*
 * Contract for default profiles, looked up by id or by user name. AddUpdate sits beside the
 * separate Insert and Update, and the parameterless Delete takes no key.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IDefaultUserProfileProvider
    {
        void Delete();
        void Delete(int ID);
        List<DefaultProfile> Get();
        DefaultProfile Get(int ID);

        DefaultProfile Get(string UserName);
        void Insert(DefaultProfile YourObject);
        void Update(DefaultProfile itemToUpdate);
        void AddUpdate(DefaultProfile itemToUpdate);
    }
}
