using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.TranslationEditor.GUI.ViewModels;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using Unity;
using Xunit;

namespace PriraVik.Tests.TranslationEditor
{
    /// <summary>The conditional statement popup (067) whose conditions are edited in their rows.</summary>
    public class LogicStatementPopupTests
    {
        private class PlainView : ILogicStatementPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void ClearLeavesOneConditionThatOffersTheFields()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterType<ILogicStatementPopupView, PlainView>();
            var vm = c.Resolve<LogicStatementPopupViewModel>();
            vm.Fields = new List<Field>
            {
                new Field { Description = "Zip", FieldPath = "Zip", FieldType = typeof(string) },
                new Field { Description = "City", FieldPath = "City", FieldType = typeof(string) },
            };
            vm.OutputFieldType = typeof(string);
            vm.AddCommand.Execute(null);

            vm.ClearCommand.Execute(null);

            var row = Assert.Single(vm.LogicItems);
            Assert.True(row.LastOne);
            Assert.Equal(new[] { "City", "Zip" }, row.DisplayedFields.Select(f => f.FieldPath));
        }
    }
}
