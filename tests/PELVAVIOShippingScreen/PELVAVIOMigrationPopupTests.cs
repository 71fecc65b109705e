using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Views;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// 044's migration popup enabling its Import button.
    /// </summary>
    public class PELVAVIOMigrationPopupTests
    {
        private class PlainView : IMultiselectPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void FillingTheFoldersRowsAnnouncesTheImportButtonsState()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PriraVikImportTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "Articles.csv"), new[] { "ArticleCodeTX|DescriptionTX" });
            var vm = new MultiselectPopupViewModel(new PlainView(), new EventAggregator(), new UnityContainer(), Stand<ILogger>.Of(), null, Stand<IApplicationCommands>.Of(), null);
            var announced = new List<bool>();
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == "IsAnyItemSelected") announced.Add(vm.IsAnyItemSelected); };

            vm.ImportPath = folder;
            Assert.True(announced[announced.Count - 1]);

            vm.ImportData[0].IsSelected = false;
            Assert.False(announced[announced.Count - 1]);
        }
    }
}
