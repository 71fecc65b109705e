using System;
using System.IO;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabel;
using PriraVik.Label.PaperLabelDesigner.ViewModels;
using Unity;
using Xunit;

namespace PriraVik.Tests.Labels
{
    public class DeleteProfileTests
    {
        /// <summary>
        /// The user confirms the delete of one profile while the list selection has moved to
        /// another: the profile named in the dialog is deleted, the other one stays.
        /// </summary>
        [Fact]
        public void DeletesTheProfileNamedInTheDialog()
        {
            string first = Path.Combine(Path.GetTempPath(), "PTLProfile_" + Guid.NewGuid().ToString("N") + ".lbl");
            string second = Path.Combine(Path.GetTempPath(), "PTLProfile_" + Guid.NewGuid().ToString("N") + ".lbl");
            File.WriteAllText(first, "<PaperLabel />");
            File.WriteAllText(second, "<PaperLabel />");
            try
            {
                var c = new UnityContainer();
                var events = new EventAggregator();
                c.RegisterInstance<IEventAggregator>(events);
                var vm = new DeleteProfilePopupViewModel(null, events, c, null, null);
                var asked = new LabelProfileFile { Name = "Box", FileName = first };
                var other = new LabelProfileFile { Name = "Bin", FileName = second };

                events.GetEvent<ShowDialogBox>().Subscribe(box =>
                {
                    vm.SelectedFile = other;
                    events.GetEvent<DialogBoxEvent>().Publish(new DialogBoxPayload { MessageBoxID = box.MessageBoxID, Status = DialogBoxStatus.Yes });
                });
                string deleted = null;
                var done = new ManualResetEventSlim();
                events.GetEvent<DeleteProfileEvent>().Subscribe(name => { deleted = name; done.Set(); });

                vm.SelectedFile = asked;
                vm.DeleteCommand.Execute(null);

                Assert.True(done.Wait(10000));
                Assert.Equal("Box", deleted);
                Assert.False(File.Exists(first));
                Assert.True(File.Exists(second));
            }
            finally
            {
                File.Delete(first);
                File.Delete(second);
            }
        }
    }
}
