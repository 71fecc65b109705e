using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.ObjectSetter.GUI.ViewModels;
using Unity;
using Xunit;

namespace PriraVik.Tests.ObjectSetter
{
    /// <summary>095's Edit Object Mapping popup before its target fields have loaded.</summary>
    public class ObjectSetterDefaultValueTests
    {
        [Fact]
        public void EditingADefaultValueBeforeTheFieldsLoadOffersAString()
        {
            var events = new EventAggregator();
            var popup = new EditMappingPopupViewModel(new EditMappingPopupTests.PlainView(), events, new UnityContainer(), null, null);
            var mapping = new ImportMapping { UniqueMappingID = "m1", DestinationPath = "Recipient->Company" };
            mapping.Source.DefaultValue = "Acme";
            popup.Mappings = new System.Collections.Generic.List<ImportMapping> { mapping };
            EditDefaultValuePayload asked = null;
            events.GetEvent<EditDefaultValueEvent>().Subscribe(p => asked = p, true);

            popup.EditCommand.Execute(popup.TranslationMappings[0]);

            Assert.Equal(typeof(string), asked.ObjectType);
            Assert.Equal("Acme", asked.Value);
        }
    }
}
