using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Security.Configuration.ViewModels;
using PriraVik.Security.Configuration.Views;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.SecurityConfiguration
{
    /// <summary>139's Edit Secured Item popup, saving through the security provider.</summary>
    public class SecuredItemPopupTests
    {
        private class PlainView : ISecuredItemPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void TheDefaultPickedIsTheDefaultSaved()
        {
            SecuredItem saved = null;
            var provider = Stand<ISecurityProvider>.Of(m =>
            {
                if (m.MethodName == "SecuredItem_Add" && m.Args[0] is SecuredItem) saved = (SecuredItem)m.Args[0];
                return null;
            });
            var vm = new SecuredItemPopupViewModel(new PlainView(), new EventAggregator(), new UnityContainer(), null, null, provider);
            vm.SecuredItem = new SecuredItem { KeyName = "SHIP_MODE", DefaultAllowed = true, RoleID = 3,
                SelectionFields = new List<SelectionField> { new SelectionField("GROUND", "Ground"), new SelectionField("AIR", "Air") } };

            vm.ListAllowedItem = vm.AllowedItemList[1];
            vm.CreateSecuredItemCommand.Execute(null);

            Assert.Equal("AIR", saved.DefaultValue);
        }
    }
}
