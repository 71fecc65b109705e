using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using PriraVik.Beacon.GUI.Events;
using PriraVik.Beacon.GUI.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.Popups
{
    /// <summary>
    /// The shell's popup region shows every view it holds, so a popup leaves the screen only when
    /// the shell's commands take its view out. 041's Process Records popup puts itself away with
    /// Hidden, on which it reports that the import was cancelled.
    /// </summary>
    public class PopupCloseTests
    {
        class View : PriraVik.Beacon.GUI.Views.IModifyImportRecordsPopupView, Desktop.Client.Views.IYesNoMessageBoxPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        IUnityContainer _c = LocalDatabase.Container();
        IRegion _popups = new AllActiveRegion { Name = RegionNames.PopupRegion };
        List<string> _cancels = new List<string>();
        /// <summary>
        /// What the shell's popup control shows, read as WPF reads a bound list: each change at its
        /// index (a removed view must be at it), all again on a Reset.
        /// </summary>
        List<object> _shown = new List<object>();

        public PopupCloseTests()
        {
            var regions = new RegionManager();
            _c.RegisterInstance<IRegionManager>(regions);
            // The popup lists 096's billing codes and airbill types; none are needed here.
            _c.RegisterInstance(Stand<IChargeableCodeProvider>.Of());
            _c.RegisterInstance(Stand<IAirBillTypeProvider>.Of());
            _c.RegisterInstance<IApplicationCommands>(_c.Resolve<Desktop.Client.Services.ApplicationCommands>());
            // The shell's adapter binds the control before the region joins the region manager.
            _popups.Views.CollectionChanged += Show;
            regions.Regions.Add(_popups);
            _c.Resolve<IEventAggregator>().GetEvent<CancelFileImportEvent>().Subscribe(s => _cancels.Add(s), ThreadOption.PublisherThread, true);
        }

        void Show(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
                _shown.Insert(e.NewStartingIndex, e.NewItems[0]);
            else if (e.Action == NotifyCollectionChangedAction.Remove && _shown[e.OldStartingIndex] != e.OldItems[0])
                throw new InvalidOperationException("The removed view is not at its index.");
            else if (e.Action == NotifyCollectionChangedAction.Remove)
                _shown.RemoveAt(e.OldStartingIndex);
            else
                _shown = _popups.Views.ToList();
        }

        /// <summary>Opened as the shell opens a published popup.</summary>
        ModifyImportRecordsPopupViewModel Open(ModifyImportRecordsPopupViewModel popup = null)
        {
            if (popup == null)
            {
                _c.RegisterInstance<PriraVik.Beacon.GUI.Views.IModifyImportRecordsPopupView>(new View());
                popup = _c.Resolve<ModifyImportRecordsPopupViewModel>();
            }
            popup.WindowState = PopupWindowState.Open;
            _c.Resolve<IApplicationCommands>().OpenPopupView(popup.Caption, popup);
            return popup;
        }

        [Fact]
        public void APopupPutAwayWithHiddenLeavesTheRegionAfterItsHandlerRan()
        {
            var popup = Open();
            Assert.Contains(popup.View, _popups.Views);

            ((ICommand)popup.CancelCommand).Execute(null);

            Assert.Equal(new[] { "Cancel" }, _cancels);
            Assert.Empty(_popups.Views);
        }

        /// <summary>The frame's X sets Closed: the Beacon import is told it was cancelled.</summary>
        [Fact]
        public void APopupClosedWithItsXReportsTheCancel()
        {
            var popup = Open();

            popup.WindowState = PopupWindowState.Closed;

            Assert.Equal(new[] { "Cancel" }, _cancels);
            Assert.Empty(_popups.Views);
        }

        [Fact]
        public void APopupOpenedOverAnotherLeavesItOpenUntilItClosesItself()
        {
            var under = Open();
            var over = Open();
            Open(over);
            Assert.Empty(_cancels);
            Assert.Equal(2, _popups.Views.Count());

            ((ICommand)over.CancelCommand).Execute(null);

            Assert.Equal(new object[] { under.View }, _popups.Views.ToArray());
            Assert.Equal(PopupWindowState.Open, under.WindowState);
        }

        [Fact]
        public void OfTwoOpenPopupsTheOneClosedLeavesTheScreenAndTheOtherStays()
        {
            var under = Open();
            var over = Open();

            ((ICommand)under.CancelCommand).Execute(null);

            Assert.Equal(new object[] { over.View }, _shown);
            ((ICommand)over.CancelCommand).Execute(null);
            Assert.Empty(_shown);
        }

        /// <summary>
        /// A content module opening closes the popups, among them a question and a popup that is
        /// no PopupViewModelBase (as 052's template editor); the question's caller gets No.
        /// </summary>
        [Fact]
        public void AQuestionClosedWithoutAnAnswerAnswersItsCaller()
        {
            var events = _c.Resolve<IEventAggregator>();
            var commands = _c.Resolve<IApplicationCommands>();
            commands.OpenPopupView("Template", new ViewModelBase(new View(), _c, "Template"));
            events.GetEvent<ShowDialogBox>().Subscribe(box =>
            {
                var question = new Desktop.Client.ViewModels.YesNoMessageBoxPopupViewModel(new View(), events, _c, null, null) { GUID = box.MessageBoxID, Buttons = box.Buttons };
                question.WindowState = PopupWindowState.Open;
                commands.OpenPopupView(question.Caption, question);
                commands.ClosePopupViews();
            }, ThreadOption.PublisherThread, true);

            var answer = Task.Run(() => new DialogBoxService(events, _c).Show(new DialogBox { Message = "Consolidate?", Buttons = new DisplayedMessageButtons { Yes = true, No = true } }));

            Assert.True(answer.Wait(10000));
            Assert.Equal(DialogBoxStatus.No, answer.Result);
            Assert.Empty(_popups.Views);
        }
    }
}
