using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.TranslationEditor.GUI.ViewModels;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using Dt = PriraVik.DataHelper.Translation;

namespace PriraVik.Tests.TranslationEditor
{
    /// <summary>The manipulation editor (067) that Edit translation and Manage Text Translations open.</summary>
    public class ManipulationMappingPopupTests
    {
        private class PlainView : IManipulationMappingPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void TheOptionsLoadOnceEachWithNoManipulationSelected()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterType<IManipulationMappingPopupView, PlainView>();
            c.RegisterInstance(Stand<ISettingsFileStore>.Of(m => m.MethodName == "GetAll" ? new List<Dt.CustomTranslation>() : null));
            c.RegisterInstance(Stand<ISavedTranslations>.Of(m => m.MethodName == "LoadTranslations" ? new List<Dt.SavedTranslation>() : null));

            var vm = c.Resolve<ManipulationMappingPopupViewModel>();

            Assert.True(SpinWait.SpinUntil(() => vm.SelectedManipulation != null, 10000));
            Assert.Equal(Dt.Manipulations.NoManipulation, vm.SelectedManipulation.ManipulationType);
            List<Dt.Manipulations> offered = vm.ManipulationsAllowed.Select(k => k.ManipulationType).ToList();
            Assert.Equal(offered.Distinct().Count(), offered.Count);
            Assert.Contains(Dt.Manipulations.TextSplit, offered);
            // Steps with no editor are not offered.
            Assert.DoesNotContain(Dt.Manipulations.Substring, offered);
        }
    }
}
