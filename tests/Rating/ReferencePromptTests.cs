using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.ViewModels;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.Rating
{
    /// <summary>
    /// The prompt for a reference that the rates popup opens before it prints a rate.
    /// </summary>
    public class ReferencePromptTests
    {
        private sealed class PromptView : IPromptForReferencePopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void OkPrintsWithTheReferenceAndCancelDoesNotAndEachClosesThePrompt()
        {
            var c = new UnityContainer();
            var closed = new List<object>();
            c.RegisterInstance(Stand<IApplicationCommands>.Of(m =>
            {
                if (m.MethodName == "ClosePopupView") closed.Add(m.Args[0]);
                return null;
            }));
            var events = new EventAggregator();
            var printed = new List<string>();
            events.GetEvent<PrintEvent>().Subscribe(printed.Add, true);

            var ok = new PromptForReferencePopupViewModel(new PromptView(), events, c, null, null) { ResponseTextBox = "PO 4471" };
            ((ICommand)ok.OKCommand).Execute(null);
            var cancel = new PromptForReferencePopupViewModel(new PromptView(), events, c, null, null) { ResponseTextBox = "PO 4472" };
            ((ICommand)cancel.CancelCommand).Execute(null);

            Assert.Equal(new[] { "PO 4471" }, printed);
            Assert.Equal(new object[] { ok, cancel }, closed);
        }
    }
}
