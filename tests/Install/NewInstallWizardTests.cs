using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.NewInstallWizard;
using PriraVik.Desktop.NewInstallWizard.Models;
using PriraVik.Tests.Data;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using Unity.Lifetime;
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

        /// <summary>
        /// 018 and later 085 register their listener under the same interface, as their module
        /// starts do (the second drops the first from the container); after a collection the event
        /// still reaches 018's.
        /// </summary>
        [Fact]
        public void EachModulesListenerStillAnswersAfterACollection()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            var opened = new List<string>();
            c.Resolve<IEventAggregator>().GetEvent<OpenModuleEvent>().Subscribe(p => opened.Add(p.FullTypeName), ThreadOption.PublisherThread, true);
            new InstallerStatus().Save();
            File.Delete(Paths.NewInstallConfigFile);
            foreach (Type listener in new[] { typeof(NewInstallListener), typeof(global::PELVAVIO.NewInstall.GUI.Services.NewInstallListener) })
            {
                c.RegisterType(typeof(INewInstallListener), listener, new ContainerControlledLifetimeManager());
                c.Resolve<INewInstallListener>();
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();

            c.Resolve<IEventAggregator>().GetEvent<NewInstallEvent>().Publish("shell");

            Assert.Contains(typeof(Desktop.NewInstallWizard.ViewModels.IInstallViewModel).ToString(), opened);
        }

        /// <summary>
        /// On a fresh machine the licence step has no catalog item (064 writes the catalog later):
        /// Accept records the toolbox agreement.
        /// </summary>
        [Fact]
        public void AcceptWithNoCatalogRecordsTheToolboxAgreement()
        {
            EULAAccepted.AcceptEULA(null);

            Assert.True(EULAAccepted.IsAccepted);
            Assert.Equal("FATCore-1fa0c6723ba7", EULAAccepted.AcceptedEULA.EULAGroupID);
        }
    }
}
