using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics;
using Unity;
using Xunit;
using FieldActionEventModule = PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ModuleBootstrapper;

namespace PriraVik.Tests.NamedRegistrations
{
    public class NamedRegistrationTests
    {
        private sealed class NoLogger : ILogger
        {
            public void Log(string message, string category, Priority priority, int eventId, TraceEventType eventType) { }
            public bool LoggingEnabled() { return false; }
            public void ReloadSettings(string settingsPath) { }
        }

        /// <summary>
        /// A Link event's "Check dialog box selection" logic item (091): the engine evaluates it with
        /// the first registered ILogicItem of its setting type, which passes only on the saved answer.
        /// </summary>
        [Fact]
        public void DialogBoxSelectionLogicIsRegisteredAndChecksTheAnswer()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new NoLogger());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterInstance<ISavedScriptsAndTranslationService>(null);
            new FieldActionEventModule(c, new SecuredItemRegistry()).Initialize();

            var setting = new DialogBoxLogicItemSettings { Status = DialogBoxStatus.No, ListeningID = "Dlg1" };
            ILogicItem logic = c.ResolveAll<ILogicItem>().First(k => k.SettingType == setting.GetType());
            var values = new Dictionary<string, object> { { "DialogBoxActionResults_20150610", DialogBoxStatus.No }, { "DialogBoxListeningEventID_20150624", " dlg1 " } };

            Assert.True(logic.ProcessLogicEvent(ref values, setting));
            values["DialogBoxActionResults_20150610"] = DialogBoxStatus.Yes;
            Assert.False(logic.ProcessLogicEvent(ref values, setting));
        }
    }
}
