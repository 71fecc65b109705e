using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.ObjectSetter.GUI.Events;
using PriraVik.Desktop.ObjectSetter.GUI.ViewModels;
using PriraVik.Desktop.ObjectSetter.GUI.Views;
using Unity;
using Xunit;

namespace PriraVik.Tests.ObjectSetter
{
    /// <summary>095's Edit Object Mapping popup, with a view that only holds its view model.</summary>
    public class EditMappingPopupTests
    {
        internal class PlainView : IEditMappingPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void MappingClosedWithTheFramesXAnswersTheWaitingEditOnceWithCancel()
        {
            var events = new EventAggregator();
            var popup = new EditMappingPopupViewModel(new PlainView(), events, new UnityContainer(), null, null);
            var answers = new List<SaveEventPayload>();
            events.GetEvent<SaveCompletedEvent>().Subscribe(answers.Add, true);

            popup.WindowState = PopupWindowState.Closed;
            // EditMappedValues closes the popup again once it has its answer.
            popup.WindowState = PopupWindowState.Closed;

            Assert.False(Assert.Single(answers).Save);
            Assert.Equal(popup.UniqueID, answers[0].UniqueID);
        }
    }
}
