using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.NewInstallWizard.Models;
using Unity;
using Xunit;

namespace PriraVik.Tests.Install
{
    /// <summary>
    /// 018's Features step checks each activation code with its module's check code through the
    /// product-code service (no solution type is registered for the core features while installing).
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ProductCodeActivationTests
    {
        [Fact]
        public void AWrongActivationCodeIsRefusedWithItsMessage()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterType<IProductCodeService, ProductCodeService>();
            var shown = new List<Message>();
            events.GetEvent<DisplayMessageEvent>().Subscribe(shown.Add, true);
            // The core features row as the wizard builds it (InstallViewModel.InitProductCodes).
            var model = new ProductCodeActivationModel(events, c, null, null) { AccountNumber = "123456789" };
            model.AddRemoveProductCode(new ProductCodeNeededModel
            {
                ModuleID = "E12B68E1-5D10-4FF0-832C-1EBB95925187",
                ModuleName = "Toolbox Core Features",
                CheckCode = "ATF",
                ProductCode = "ATF-0000-0000-0000-0000"
            });

            string next = model.CheckProductCodes();
            model.ActivateCommand.Execute(null);

            Assert.Contains("Toolbox Core Features", next);
            Assert.Contains("Toolbox Core Features", Assert.Single(shown).MessageContents);
        }
    }
}
