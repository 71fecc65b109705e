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

        [Fact]
        public void PickingTheOriginalRowAnswersTheWaitingCheckOnceWithTheOriginalAddress()
        {
            var events = new EventAggregator();
            var popup = new CheckAddressPopupViewModel(new PlainView(), events, new UnityContainer(), null, null);
            var answers = new List<AddressFormClosedPayload>();
            events.GetEvent<AddressFormClosedEvent>().Subscribe(answers.Add, true);
            popup.Address = new Address { Address1 = "1 Main St", City = "Memphis", State = "TN", PostalCode = "38116", Country = "US" };
            var reply = new AddressVerificationReply();
            reply.Addresses.Add(new AddressVerificationAddress { address1 = "1 MAIN ST", city = "MEMPHIS", state = "TN", zip = "38116-1234", country = "US" });
            popup.Results = reply;
            popup.WindowState = PopupWindowState.Open;

            Assert.True(popup.Addresses[0].Address.OriginalAddress);
            popup.SelectCommand.Execute(popup.Addresses[0]);

            var answer = Assert.Single(answers);
            Assert.Equal(AddressVerificationSelection.ADDRESS_ORIGINAL, answer.Status);
            Assert.Null(answer.Address);
            Assert.Equal(popup.JobID, answer.JobID);
        }
    }
}
