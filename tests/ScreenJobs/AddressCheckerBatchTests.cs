using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.AddressVerification.Batch.AsyncOperations;
using PriraVik.Desktop.AddressVerification.Batch.Models;
using PriraVik.Desktop.AddressVerification.ViewModels;
using Unity;
using Xunit;
using BatchScreen = PriraVik.Desktop.AddressVerification.Batch.ViewModels.MainViewModel;

namespace PriraVik.Tests.ScreenJobs
{
    /// <summary>
    /// The Address Checker's Batch button asks for the batch options; the Batch Address Checker
    /// (152), registered as its module does, opens its batch screen, whose Run starts the chosen
    /// address-check batch through the shell's batch run.
    /// </summary>
    public class AddressCheckerBatchTests
    {
        [Fact]
        public void BatchButtonOpensTheBatchScreenWhoseRunStartsTheChosenBatch()
        {
            var events = new EventAggregator();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterInstance<ISettingsContext>(new SettingsContext());
            c.RegisterInstance<IIntegrationService>(new IntegrationService());
            c.RegisterInstance(Stand<ILocationProvider>.Of(m => m.MethodName == "Country_Get" ? new List<Country> { new Country { Code = "US", Name = "United States" } }
                : m.MethodName == "State_Get" ? new List<State>() : null));
            var daily = new IntegrationWizardItem { DatabaseID = 3, Name = "Customers", BatchMappings = new Dictionary<int, string> { { 9, BatchConstants.AddressChecker_BATCH } } };
            var instance = Stand<IIntegrationWizardEngine>.Of(m => m.MethodName == "GetWizardBatches" ? new List<IntegrationWizardItem> { daily }
                : m.MethodName == "get_ImportMappingTypeGUID" ? BatchConstants.AddressChecker_BATCH : null);
            c.RegisterInstance(Stand<IIntegrationWizardEngine>.Of(m => m.MethodName == "GetNewIntegrationInstance" ? instance
                : m.MethodName == "GetWizardBatches" ? new List<IntegrationWizardItem> { daily } : null));
            c.RegisterType<ILoadBatchesAsyncOperation, LoadBatchesAsyncOperation>();
            var opened = new List<Type>();
            c.RegisterInstance(Stand<IApplicationCommands>.Of(m => { if (m.MethodName == "OpenView") opened.Add((Type)m.Args[1]); return null; }));
            BatchReg.RegisterBatch(c);
            BatchReg.RegisterBatchOptions(c);
            BatchRunEventArgs run = null;
            events.GetEvent<BatchRunEvent>().Subscribe(p => run = p, true);
            var checker = new AddressCheckerViewModel(null, events, c, new EnterpriseLibraryLoggerAdapter(), new UserSecurityPermissions());

            checker.BatchCommand.Execute(null);

            // The shell opens the screen the request names, and the user runs the chosen batch.
            Type screenType = Assert.Single(opened);
            var screen = (BatchScreen)c.Resolve(screenType, new Unity.Resolution.ParameterOverride("view", null));
            // The screen loads its batches and selects the first.
            Assert.True(SpinWait.SpinUntil(() => screen.SelectedBatch != null, TimeSpan.FromSeconds(30)));
            screen.RunCommand.Execute(null);

            Assert.Same(instance, run.WizardMappings);
            Assert.Equal(BatchConstants.AddressChecker_BATCH, run.BatchTypeGUID);
        }
    }
}
