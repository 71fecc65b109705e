using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Data.SQLProvider;
using Unity;
using Xunit;
using LocalDatabase = PriraVik.Tests.Data.LocalDatabase;

namespace PriraVik.Tests.Enums
{
    /// <summary>
    /// 082's receiver lookup starts on AddressSearchType.Name and hands 006 one criterion: the
    /// entries whose company or contact matches come back.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class AddressNameSearchTests
    {
        [Fact]
        public void ANameSearchFindsTheEntriesWhoseCompanyOrContactMatches()
        {
            LocalDatabase.Create();
            var book = LocalDatabase.Container().Resolve<AddressBookProvider>();
            foreach (var e in new[] { new[] { "R1", "Harbour Ltd", "Ann Lee" }, new[] { "R2", "Quay Traders", "Harry Moss" }, new[] { "R3", "Dock Co", "Bob Hart" } })
            {
                var item = new AddressBookItem { ID = e[0], PELVAVIOAddressType = PELVAVIOAddressTypes.Recipient };
                item.Address.Company = e[1];
                item.Address.Contact = e[2];
                item.Address.Address1 = "2 Quay St";
                item.Address.City = "Bristol";
                item.Address.Country = "GB";
                book.Import(item, null, null);
            }

            var criteria = new List<AddressSearchCriteria> { new AddressSearchCriteria { searchField = AddressSearchType.Name, searchType = SearchQualifier.Starts_With, value = "har" } };
            var found = ((IAdddressBookProvider2)book).Get(criteria, AddressType.Receiver, null, new List<int>(), true, PELVAVIOAddressTypes.Receiver);
            Assert.Equal(new[] { "R1", "R2" }, found.Select(k => k.ID).ToArray());
        }
    }
}
