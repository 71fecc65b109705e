using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.Desktop.TranslationEditor.GUI.ViewModels;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using Unity;
using Xunit;

namespace PriraVik.Tests.TranslationEditor
{
    /// <summary>The conditional statement popup (067) saving its return value.</summary>
    public class LogicStatementReturnTypeTests
    {
        private class PlainView : ILogicStatementPopupView
        {
            public PriraVik.Client.Infrastructure.IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void SavingAFieldMappingReturnWithNoFieldChosenPublishesTheStatement()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterType<ILogicStatementPopupView, PlainView>();
            var vm = c.Resolve<LogicStatementPopupViewModel>();
            var zip = new Field { Description = "Zip", FieldPath = "Zip", FieldType = typeof(string) };
            vm.Fields = new List<Field> { zip };
            vm.OutputFieldType = typeof(string);
            vm.AddCommand.Execute(null);
            vm.SelectedItem.Field = zip;
            UpdateLogicStatementPayload saved = null;
            events.GetEvent<UpdateLogicStatementEvent>().Subscribe(p => saved = p, true);

            vm.SelectedReturnType = TranslationMappingType.MappedColumn;
            vm.SaveCommand.Execute(null);

            Assert.Equal("Zip", Assert.Single(saved.Statement.Items).Column.SourceColumnName);
        }
    }
}
