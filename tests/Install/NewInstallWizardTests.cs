using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.NewInstallWizard;
using PriraVik.Desktop.NewInstallWizard.Models;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Install
{
    /// <summary>
    /// 018's New Install Wizard: its listener opens the wizard until the saved install state says
    /// the wizard finished (the accounts step, which its last step saves), and from then on the
    /// shell counts the install complete (Paths.NewInstallComplete) and runs its checks.
    /// The wizard's own steps cannot run under Mono: InstallViewModel's constructor posts to the WPF
    /// dispatcher and its printer step names System.Printing's print server.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class NewInstallWizardTests
    {
        [Fact]
        public void WizardOpensUntilItsFinishIsSavedThenTheShellCountsTheInstallComplete()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            var opened = new List<string>();
            c.Resolve<IEventAggregator>().GetEvent<OpenModuleEvent>().Subscribe(p => opened.Add(p.FullTypeName), ThreadOption.PublisherThread, true);
            c.Resolve<NewInstallListener>();
            var status = new InstallerStatus();
            status.Save();
            File.Delete(Paths.NewInstallConfigFile);

            c.Resolve<IEventAggregator>().GetEvent<NewInstallEvent>().Publish("start");
            bool before = Paths.NewInstallComplete;
            status.Accounts = true;
            status.Save();
            c.Resolve<IEventAggregator>().GetEvent<NewInstallEvent>().Publish("start");

            Assert.False(before);
            Assert.Equal(new[] { typeof(Desktop.NewInstallWizard.ViewModels.IInstallViewModel).ToString() }, opened);
            Assert.True(Paths.NewInstallComplete);
        }
    }
}
