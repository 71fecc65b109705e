using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Integration.Business;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>049's lookup popups when a record has more than twelve fields, so both columns are filled.</summary>
    public class LinkLookupPopupTests
    {
        private class QueryView : IAdditionalDataPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private class MultipleView : ICallMultipleIntegrationsPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private static List<AdditionalField> Thirteen()
        {
            return Enumerable.Range(1, 13).Select(i => new AdditionalField { Description = "F" + i, FieldType = AdditionalType.Text, Value = "v" + i }).ToList();
        }

        [Fact]
        public void QueryLookupPublishesEachOfThirteenFieldsOnce()
        {
            var events = new EventAggregator();
            var popup = new AdditionalDataPopupViewModel(new QueryView(), events, new UnityContainer(), null, null);
            popup.Fields = Thirteen();
            popup.UniqueID = "lookup-13";
            AdditionalDataSelectionMadePayload answer = null;
            var answered = new ManualResetEventSlim();
            events.GetEvent<AdditionalDataSelectionMadeEvent>().Subscribe(p => { answer = p; answered.Set(); }, true);

            popup.LookupCommand.Execute(null);

            Assert.True(answered.Wait(5000));
            Assert.Equal(Status.Save, answer.Status);
            Assert.Equal(Enumerable.Range(1, 13).Select(i => "F" + i), answer.Fields.Select(f => f.Description));
        }

        [Fact]
        public void MultipleLookupReformatsARightColumnListOnce()
        {
            var popup = new CallMultipleIntegrationsPopupViewModel(new MultipleView(), new EventAggregator(), new UnityContainer(), null, null);
            var fields = Thirteen();
            fields[12].FieldType = AdditionalType.MultiLineTextDelimited;
            fields[12].Value = "a\nb";
            popup.Fields = fields;
            popup.SelectedMapping = new IntegrationChildMapping { MappingUniqueID = "m1", Mapping = new IntegrationMappingTemplate() };

            popup.LookupCommand.Execute(null);

            Assert.Equal("'a','b'", popup.Fields1.Last().Value);
            Assert.False(popup.Cancel);
        }
    }
}
