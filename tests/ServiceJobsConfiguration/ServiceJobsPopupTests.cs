using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ServiceJobs.Configuration.ViewModels;
using PriraVik.Desktop.ServiceJobs.Configuration.Views;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using FieldActionSetting = PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.FieldActionSetting;
using WizardField = PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.Field;

namespace PriraVik.Tests.ServiceJobsConfiguration
{
    /// <summary>The service job screens (083), the import wizard's extra fields (090, 079) and the Link screen events' field steps (091).</summary>
    public class ServiceJobsPopupTests
    {
        class View : IExecutePopupView, IEditJobItemPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        static IUnityContainer Container()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterInstance(Stand<IApplicationCommands>.Of());
            c.RegisterInstance(Stand<IServiceLogger>.Of());
            c.RegisterInstance(Stand<ISenderProvider>.Of(m => m.MethodName == "Get" && m.ArgCount == 3
                ? new List<Sender> { new Sender { DatabaseID = 4, Name = "Main" } } : null));
            c.RegisterInstance<IExecutePopupView>(new View());
            c.RegisterInstance<IEditJobItemPopupView>(new View());
            SynchronizationContext.SetSynchronizationContext(null);
            return c;
        }

        [Fact]
        public void ExecuteButtonComesBackWhenTheRunCannotStart()
        {
            var run = Container().Resolve<ExecutePopupViewModel>();
            run.Error = "unable to find job";

            run.ExecuteCommand.Execute(null);

            Assert.True(run.ExecuteVisible);
        }

        [Fact]
        public void TaskPopupOpenedForANewTaskAfterAnEditStartsFresh()
        {
            var popup = Container().Resolve<EditJobItemPopupViewModel>();
            popup.SetJob(new JobSettings { UniqueID = "TaaS-9", SenderName = "Main", JobDescription = "Old" });
            popup.WindowState = PopupWindowState.Show;
            ServiceJobsConfiguration.ServiceJobsConfigurationTests.WaitFor(() => popup.JobUniqueID == "TaaS-9" && popup.SelectedSender != null && popup.SelectedSender.Name == "Main");

            popup.WindowState = PopupWindowState.Hide;
            popup.SetJob(new JobSettings());
            popup.WindowState = PopupWindowState.Show;
            ServiceJobsConfiguration.ServiceJobsConfigurationTests.WaitFor(() => popup.JobDescription == "" && popup.SelectedSender != null && popup.SelectedSender.DatabaseID == -1);

            Assert.NotEqual("TaaS-9", popup.JobUniqueID);
            Assert.StartsWith("TaaS-", popup.JobUniqueID);
        }

        [Fact]
        public void ACopiedDateFieldKeepsItsDate()
        {
            var date = new DateTime(2020, 5, 1);
            var wizard = new PriraVik.Desktop.ImportWizard.GUI.Models.AdditionalField { FieldType = PriraVik.Desktop.ImportWizard.GUI.Models.AdditionalType.Date, Value = date };
            var link = new PriraVik.Integration.Business.AdditionalField { FieldType = PriraVik.Integration.Business.AdditionalType.Date, Value = date };

            Assert.Equal(date, wizard.CloneObject().Value);
            Assert.Equal(date, link.CloneObject().Value);
        }

        [Fact]
        public void ClearingTheFieldSearchListsEveryField()
        {
            var step = new FieldActionSetting();
            step.AllFields = new List<WizardField> { new WizardField { Description = "Ship date" }, new WizardField { Description = "Weight" } };

            step.QuickSearch = null;

            Assert.Equal(2, step.Fields.Count);
        }
    }
}
