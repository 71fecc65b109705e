using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PriraVik.Client.Infrastructure.IntegrationWizard
{
    /// <summary>
    /// The values the Link events, logic and actions share while a chain runs, one per register.
    /// </summary>
    public class SharedMemory : IIntegrationWizardSharedMemory
    {
        private readonly Dictionary<SharedMemoryKey, object> _memory = new Dictionary<SharedMemoryKey, object>();

        public void ClearMemory()
        {
            _memory.Clear();
        }

        public void SetMemory(SharedMemoryKey key, object value)
        {
            _memory[key] = value;
        }

        public object GetValue(SharedMemoryKey key)
        {
            object value;
            return _memory.TryGetValue(key, out value) ? value : null;
        }

        public string MemoryAsString()
        {
            var sb = new StringBuilder();
            foreach (var item in _memory.OrderBy(k => k.Key))
                sb.Append(item.Key).Append(": ").Append(item.Value).Append(Environment.NewLine);
            return sb.ToString();
        }
    }

    /// <summary>
    /// The Link events the modules offer; an event added again under the same ID replaces the first.
    /// </summary>
    public class IntegrationWizardEventCollection : IIntegrationWizardEventCollection
    {
        private readonly List<EventItem> _items = new List<EventItem>();

        public void Add(EventItem item)
        {
            Remove(item.EventGUID);
            _items.Add(item);
        }

        public void Remove(string id)
        {
            _items.RemoveAll(k => k.EventGUID == id);
        }

        public EventItem[] Items
        {
            get { return _items.ToArray(); }
        }
    }

    /// <summary>
    /// The kind of object and the event name of the Link event being edited.
    /// </summary>
    public class EditingEventType : IEditingEventType
    {
        public Type ObjectType { get; set; }

        public string EventName { get; set; }
    }
}
