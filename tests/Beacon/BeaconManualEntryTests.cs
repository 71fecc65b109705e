using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.GUI.ViewModels;
using Unity;
using Xunit;

namespace PriraVik.Tests.Beacon
{
    public class BeaconManualEntryTests
    {
        // A manual entry that fails validation keeps its image where it was, so the corrected
        // entry can still file it under the right tracking number.
        [Fact]
        public void RejectedManualEntryLeavesItsImageInPlace()
        {
            string image = Path.Combine(Path.GetTempPath(), "scan." + Guid.NewGuid().ToString("N").Substring(0, 8));
            File.WriteAllText(image, "image");
            Directory.CreateDirectory(Constants.ImagePath.Replace('\\', '/')); // the filing folder as Mono resolves it
            var screen = (MainViewModel)FormatterServices.GetUninitializedObject(typeof(MainViewModel));
            typeof(MainViewModel).GetField("_Container", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, new UnityContainer());
            typeof(MainViewModel).GetField("_EventAggregator", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, new EventAggregator());
            screen.Configuration = new ConfigValues();
            screen.ManualShipmentEntry = new ImportedShipment { TrackingNumber = "", ImagePath = image };

            screen.AddManualShipmentCommand.Execute(null);

            Assert.True(File.Exists(image));
            File.Delete(image);
        }
    }
}
