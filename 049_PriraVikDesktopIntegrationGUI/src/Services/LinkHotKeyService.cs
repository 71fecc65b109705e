// The service behind ILinkHotKeyService. It keeps the Link hot keys
// (HotKeyConfigurationPopupViewModel edits them) and registers them with the shell, which hands a
// pressed key back through HotKeyEvent; HandleBatchEdit then raises the Link "Hot Key Pressed" event.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Integration.GUI.Models;

namespace PriraVik.Desktop.Integration.GUI.Services
{
    public class LinkHotKeyService : ILinkHotKeyService
    {
        private IEventAggregator _EventAggregator;

        public LinkHotKeyService(IEventAggregator eventaggregator)
        {
            _EventAggregator = eventaggregator;
        }

        /// <summary>The file the hot keys are kept in.</summary>
        public static string FileName { get { return Paths.SettingsPath + "LinkHotKeys.xml"; } }

        public List<HotKey> Load()
        {
            if (!File.Exists(FileName)) { return new List<HotKey>(); }
            using (var reader = new StreamReader(FileName))
            {
                return (List<HotKey>)new XmlSerializer(typeof(List<HotKey>)).Deserialize(reader);
            }
        }

        public void Save(List<HotKey> k)
        {
            using (var writer = new StreamWriter(FileName, false))
            {
                new XmlSerializer(typeof(List<HotKey>)).Serialize(writer, k ?? new List<HotKey>());
            }
        }

        /// <summary>Registers each saved hot key with the shell under its UniqueID.</summary>
        public void Register()
        {
            foreach (HotKey key in Load())
            {
                if (key.Validate != "") { continue; }
                _EventAggregator.GetEvent<RegisterHotKeyEvent>().Publish(new HotKeyPayload()
                {
                    HotKeyUniqueID = key.UniqueID,
                    Key = key.KeyboardKey,
                    Modifiers = key.Modifiers
                });
            }
        }
    }
}
