using System;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using PriraVik.Data.SQLProvider;
using PriraVik.Desktop.LargeBatch.TaaSJob;
using PriraVik.Desktop.ServiceJobs.Configuration.Events;
using PriraVik.Desktop.ServiceJobs.Configuration.ViewModels;
using PriraVik.Desktop.ServiceJobs.Configuration.Views;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.ServiceJobsConfiguration
{
    /// <summary>
    /// The "Service Configuration" screens (083) over the local database: what 083's bootstrapper
    /// registers, 006's setting files and 104's large batch job as its bootstrapper registers it.
    /// The views are plain stand-ins (the real ones are WPF controls).
    /// </summary>
    public class ServiceJobsConfigurationTests
    {
        class View : IMainView, IConfigurationPopupView, IExecutePopupView, IEditJobItemPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        static IUnityContainer Container()
        {
            LocalDatabase.Create();
            var c = LocalDatabase.Container();
            c.RegisterType<ISettingFileProvider, SettingsFileProvider>();
            c.RegisterType<IServiceJobProvider, ServiceJobList>();
            c.RegisterType<IServiceLogger, ServiceLoggerz>();
            c.RegisterType<IToolboxServiceJob, LargeBatch_TaaSJob>("LargeBatch_TaaSJob-edbf9a8d-271f-4c61-a886-248802e5cd67");
            c.RegisterInstance<IMainView>(new View());
            c.RegisterInstance<IConfigurationPopupView>(new View());
            c.RegisterInstance<IExecutePopupView>(new View());
            c.RegisterInstance<IEditJobItemPopupView>(new View());
            // The screens load on worker threads; their continuations run on the pool here.
            SynchronizationContext.SetSynchronizationContext(null);
            return c;
        }

        internal static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(25);
            Assert.True(done());
        }

        [Fact]
        public void NewJobIsSavedListedAndReopenedForEditing()
        {
            var c = Container();
            var create = c.Resolve<ConfigurationPopupViewModel>();
            create.WindowState = PopupWindowState.Maximized;
            WaitFor(() => create.JobSettings != null);
            // The task popup hands its task back through UpdateJobItem.
            c.Resolve<IEventAggregator>().GetEvent<UpdateJobItem>().Publish(new JobSettings { JobID = LargeBatch_TaaSJob.JOB_ID, UniqueID = "TaaS-1", JobDescription = "Batch" });
            Assert.StartsWith(LargeBatch_TaaSJob.JOB_NAME + " (", Assert.Single(create.JobSettings).JobName);
            create.JobDescription = "Nightly ";
            create.ExecutionMethod = ServiceJobType.LocalDailyRelative;
            create.SaveCommand.Execute(null);
            Assert.Equal(PopupWindowState.Hidden, create.WindowState);

            var list = c.Resolve<MainViewModel>();
            WaitFor(() => list.ServiceJobs.Count == 1);
            var saved = list.ServiceJobs[0];
            Assert.Equal("Nightly", saved.Name);

            var edit = c.Resolve<ConfigurationPopupViewModel>();
            edit.Clone = true;
            edit.DatabaseID = saved.DatabaseID;
            edit.WindowState = PopupWindowState.Maximized;
            WaitFor(() => edit.JobSettings != null && edit.JobSettings.Count == 1 && edit.DatabaseID == null);
            Assert.Equal("CLONED " + saved.DatabaseID + ":  Nightly", edit.JobDescription);
            Assert.Equal(ServiceJobType.LocalDailyRelative, edit.ExecutionMethod);
            Assert.Equal("TaaS-1", edit.JobSettings[0].UniqueID);
        }

        [Fact]
        public void ExecuteScreenReportsAJobWhoseModuleIsMissing()
        {
            var c = Container();
            var job = new ServiceJob { Name = "Gone" };
            job.Jobs.Add(new JobSettings { JobID = "No-Such-Job", UniqueID = "TaaS-2", JobDescription = "Old task" });
            int id = c.Resolve<IServiceJobProvider>().SaveServiceJob(job);

            var run = c.Resolve<ExecutePopupViewModel>();
            run.DatabaseID = id;
            run.WindowState = PopupWindowState.Maximized;
            WaitFor(() => !string.IsNullOrEmpty(run.Error));
            Assert.Contains("unable to find job `Old task ~ No-Such-Job", run.Error);
            Assert.False(run.CanExecute);
        }

        [Fact]
        public void EditAndDeleteActOnTheSelectedTask()
        {
            var c = Container();
            var popup = c.Resolve<ConfigurationPopupViewModel>();
            popup.WindowState = PopupWindowState.Maximized;
            WaitFor(() => popup.JobSettings != null);
            c.Resolve<IEventAggregator>().GetEvent<UpdateJobItem>().Publish(new JobSettings { JobID = LargeBatch_TaaSJob.JOB_ID, UniqueID = "TaaS-3", JobDescription = "Batch" });
            PopupViewModelBase opened = null;
            c.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(p => opened = p);
            // The Edit and Delete buttons pass the list's selected task.
            popup.SelectedJob = popup.JobSettings[0];

            popup.EditJobCommand.Execute(popup.SelectedJob);
            Assert.IsType<EditJobItemPopupViewModel>(opened);
            popup.DeleteCommand.Execute(popup.SelectedJob);
            Assert.Empty(popup.JobSettings);
        }
    }
}
