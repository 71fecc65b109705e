using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions;
using PriraVik.Desktop.ObjectSetter.GUI;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PriraVik.Tests.ObjectSetter
{
    public class SetObjectActionTests
    {
        private sealed class NoLogger : ILogger
        {
            public void Log(string message, string category, Priority priority, int eventId, TraceEventType eventType) { }
            public bool LoggingEnabled() { return false; }
            public void ReloadSettings(string settingsPath) { }
        }

        private sealed class NoSavedTranslations : ISavedScriptsAndTranslationService
        {
            public List<CustomTranslation> ScriptedTranslations { get { return new List<CustomTranslation>(); } }
            public List<SavedTranslation> SavedTranslations { get { return new List<SavedTranslation>(); } }
        }

        /// <summary>
        /// What the Link Shipping Interactions module (012) registers for this action; its module
        /// class itself names PresentationCore's BitmapFrame, which Mono lacks.
        /// </summary>
        private static IUnityContainer Program()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new NoLogger());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterInstance<ISavedScriptsAndTranslationService>(new NoSavedTranslations());
            c.RegisterType<IIntegrationWizardBeforeObjectService, IntegrationWizardBeforeObjectService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IAction, SetObjectAction>("set before object action");
            c.RegisterType<ISetObjectValues, SetObjectValues>();
            return c;
        }

        /// <summary>The Link engine applies the action whose setting type is the stored setting's type.</summary>
        private static void ApplyAsTheLinkEngine(IUnityContainer c, object setting)
        {
            var values = new Dictionary<string, object>();
            c.ResolveAll<IAction>().First(k => k.SettingType == setting.GetType()).ApplyAction(ref values, setting);
        }

        private static ImportMapping Copy(string from, string to)
        {
            var mapping = new ImportMapping { DestinationPath = to };
            mapping.Source.MappedColumn.SourceColumnName = from;
            return mapping;
        }

        [Fact]
        public void EditBeforeProcessing_SetsTheReceivedShipmentFromTheMappings()
        {
            IUnityContainer c = Program();
            var shipment = new Shipment();
            shipment.Recipient.CompanyName = "Harbour Tools";
            c.Resolve<IIntegrationWizardBeforeObjectService>().ReceivedObject = shipment;
            var service = new ImportMapping { DestinationPath = "->Service", DestinationTypeString = typeof(ServiceType).AssemblyQualifiedName };
            service.Source.DefaultValue = "PRIRAVIK_EXPRESS_SAVER_DIRECT_DISTRIBUTION";

            ApplyAsTheLinkEngine(c, new List<ImportMapping> { service, Copy("->Recipient->CompanyName", "->Recipient->ContactName") });

            var result = (Shipment)c.Resolve<IIntegrationWizardBeforeObjectService>().ReceivedObject;
            Assert.Equal(ServiceType.PRIRAVIK_EXPRESS_SAVER_DIRECT_DISTRIBUTION, result.Service);
            Assert.Equal("Harbour Tools", result.Recipient.ContactName);
        }

        [Fact]
        public void EveryMappingReadsTheShipmentAsItWasReceived()
        {
            IUnityContainer c = Program();
            var shipment = new Shipment();
            shipment.Recipient.CompanyName = "Harbour Tools";
            shipment.Recipient.ContactName = "Ada Moss";
            c.Resolve<IIntegrationWizardBeforeObjectService>().ReceivedObject = shipment;

            ApplyAsTheLinkEngine(c, new List<ImportMapping> { Copy("->Recipient->CompanyName", "->Recipient->ContactName"), Copy("->Recipient->ContactName", "->Recipient->CompanyName") });

            Assert.Equal("Harbour Tools", shipment.Recipient.ContactName);
            Assert.Equal("Ada Moss", shipment.Recipient.CompanyName);
        }
    }
}
