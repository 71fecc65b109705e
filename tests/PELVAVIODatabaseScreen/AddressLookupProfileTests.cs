using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.Database.GUI.ViewModels;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.PELVAVIODatabaseScreen
{
    /// <summary>
    /// 082's address lookup starts on the profile's default operator (052's item offers every
    /// SearchQualifier) only where its own list offers it.
    /// </summary>
    public class AddressLookupProfileTests
    {
        [Fact]
        public void AProfileOperatorTheLookupDoesNotOfferLeavesItsStartingOperator()
        {
            var c = new UnityContainer();
            c.RegisterInstance(Stand<IProfileSettingsService>.Of(m => m.MethodName == "ProfileItemEnabled"
                ? (object)((string)m.GetArg(0) == SettingsKeys.AddressBook_DefaultOperator) : "NotContains"));

            var lookup = new PELVAVIOAddressesLookupPopupViewModel(null, new EventAggregator(), c, null, null);

            Assert.Equal(SearchQualifier.StartsWith, lookup.SearchQualifier);
        }
    }
}
