using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.AddressVerification.Events;
using PriraVik.Desktop.AddressVerification.ViewModels;
using PriraVik.Desktop.AddressVerification.Views;
using Unity;
using Xunit;

namespace PriraVik.Tests.AddressVerification
{
    /// <summary>007's check results popup, with a view that only holds its view model.</summary>
    public class CheckAddressPopupTests
    {
        private class PlainView : ICheckAddressPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void ResultsClosedWithTheFramesXAnswerTheWaitingCheckOnceWithCancel()
        {
            var events = new EventAggregator();
            var popup = new CheckAddressPopupViewModel(new PlainView(), events, new UnityContainer(), null, null);
            var answers = new List<AddressFormClosedPayload>();
            events.GetEvent<AddressFormClosedEvent>().Subscribe(answers.Add, true);
            popup.WindowState = PopupWindowState.Open;

            popup.WindowState = PopupWindowState.Closed;

            Assert.Equal(AddressVerificationSelection.Cancel, Assert.Single(answers).Status);
            Assert.Equal(popup.JobID, answers[0].JobID);
        }
    }
}
