using System.Collections.Generic;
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
    /// <summary>049's Link Query Information popup, with a view that only holds its view model.</summary>
    public class AdditionalDataPopupTests
    {
        private class PlainView : IAdditionalDataPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void QueryClosedWithTheFramesXAnswersTheWaitingLookupOnceWithCancel()
        {
            var events = new EventAggregator();
            var popup = new AdditionalDataPopupViewModel(new PlainView(), events, new UnityContainer(), null, null);
            popup.Fields = new List<AdditionalField> { new AdditionalField { Description = "Order", IntegrationLookupKey = true } };
            popup.UniqueID = "lookup-1";
            var answers = new List<AdditionalDataSelectionMadePayload>();
            events.GetEvent<AdditionalDataSelectionMadeEvent>().Subscribe(answers.Add, true);
            popup.WindowState = PopupWindowState.Open;

            popup.WindowState = PopupWindowState.Closed;
            popup.WindowState = PopupWindowState.Hidden;

            Assert.Equal(Status.Cancel, Assert.Single(answers).Status);
            Assert.Equal("lookup-1", answers[0].GUID);
        }
    }
}
