using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>Link editor popups (049) saving through the Link data providers (062) and settings.</summary>
    [Collection("Infrastructure settings folder")]
    public class LinkEditorPopupTests
    {
        private class View : IEditEventPopupView, ILinkSettingsPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private class PasswordBox : ICICPasswordBoxService
        {
            public readonly ManualResetEventSlim Asked = new ManualResetEventSlim();
            public bool Show() { Asked.Set(); return false; }
        }

        private readonly SettingsFolderFixture _folder;

        public LinkEditorPopupTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void AnEventShownTwiceSavesEachListenerOnce()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            c.RegisterType<IEditEventPopupView, View>();
            c.RegisterInstance<IEditingEventType>(new EditingEventType());
            int profile = LinkBatchTests.SaveProfile(c, _folder.Root);
            var editor = c.Resolve<EditEventPopupViewModel>();
            editor.IntegrationParentID = profile;
            editor.Description1 = "Order placed";
            editor.SaveCommand.Execute(null);
            c.Resolve<IIntegrationWizardEventSubItemProvider>().Insert(new WizardEventSubItem { EventID = editor.EventID.Value, Name = "Order saved", UniqueID = "OrderSaved", ItemType = SubItemType.LISTENER, Item = new List<string> { "x" } });

            var reopened = c.Resolve<EditEventPopupViewModel>();
            reopened.EventID = editor.EventID;
            reopened.WindowState = PopupWindowState.Restored;
            reopened.WindowState = PopupWindowState.Hidden;
            reopened.WindowState = PopupWindowState.Restored;
            reopened.SaveCommand.Execute(null);

            Assert.Single(reopened.EventItems);
            Assert.Single(c.Resolve<IIntegrationWizardEventProvider>().Get(editor.EventID.Value).Events, e => e.EventListeningID == "OrderSaved");
        }

        [Fact]
        public void TheBatchPasswordSavedInLinkSettingsIsAskedForBeforeBatchesAreEdited()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            c.RegisterType<ILinkSettingsPopupView, View>();
            var box = new PasswordBox();
            c.RegisterInstance<ICICPasswordBoxService>(box);
            var events = c.Resolve<IEventAggregator>();
            var saved = new ManualResetEventSlim();
            events.GetEvent<StatusDialogCanceled>().Subscribe(s => saved.Set(), true);
            var batches = c.Resolve<HandleBatchEdit>();

            var settings = c.Resolve<LinkSettingsPopupViewModel>();
            settings.RequirePasswordOnBatch = true;
            settings.SaveCommand.Execute(null);
            Assert.True(saved.Wait(TimeSpan.FromSeconds(30)));
            try
            {
                events.GetEvent<EditBatchesByGroupingIDEvent>().Publish(new EditBatchPayload());

                Assert.True(box.Asked.Wait(TimeSpan.FromSeconds(10)));
                Assert.True(c.Resolve<LinkSettingsPopupViewModel>().RequirePasswordOnBatch);
                GC.KeepAlive(batches);
            }
            finally
            {
                // The shared settings folder must not ask the other tests for a batch password.
                saved.Reset();
                settings.RequirePasswordOnBatch = false;
                settings.SaveCommand.Execute(null);
                saved.Wait(TimeSpan.FromSeconds(30));
            }
        }
    }
}
