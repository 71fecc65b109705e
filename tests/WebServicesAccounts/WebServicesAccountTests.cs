using PriraVik.BusinessObjects;
using PriraVik.Tests.Data;
using Unity;
using Xunit;
using WebServicesAccountProvider = PriraVik.Data.SQLProvider.WebServicesAccountProvider;

namespace PriraVik.Tests.WebServicesAccounts
{
    /// <summary>
    /// 006's web services account provider on a database file the test makes.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class WebServicesAccountTests
    {
        [Fact]
        public void StoredCredentialsReadBackDecrypted()
        {
            LocalDatabase.Create();
            var accounts = LocalDatabase.Container().Resolve<WebServicesAccountProvider>();
            var credentials = new WebServicesUserCredentials("118765432", "userkey123", "password123", "510087020", ServerType.Production);
            credentials.Address.Company = "Acme";
            credentials.Address.Address1 = "1 Main St";
            credentials.Address.City = "Memphis";
            credentials.Address.State = "TN";
            credentials.Address.PostalCode = "38116";
            credentials.Address.Country = "US";
            credentials.Email.Address = "";

            int id = accounts.Insert(credentials, null, null);

            WebServicesUserCredentials read = accounts.Get(id);
            Assert.Equal(new[] { "510087020", "118765432", "userkey123", "password123" }, new[] { read.Account, read.Meter, read.Key, read.Password });
            Assert.Equal(ServerType.Production, read.Server);
        }
    }
}
