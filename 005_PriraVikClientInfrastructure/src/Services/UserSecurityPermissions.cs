/*
 * Keeps secured items keyed by KeyName, where Add replaces any item with the same key, so each key
 * holds at most one item and lookups return it or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Client.Infrastructure.Services
{
    public class UserSecurityPermissions : IUserSecurityPermissions
    {
        List<SecuredItem> _items;
        public UserSecurityPermissions()
        {
            _items = new List<SecuredItem>();
        }
        public void Clear()
        {
            if (_items == null) _items = new List<SecuredItem>();
            _items.Clear();
        }
        /// <summary>
        /// ToArray gives a new array, so callers reordering it don't change the stored list.
        /// </summary>
        public SecuredItem[] SecuredItems => _items.ToArray();
        public SecuredItem Value(string key)
        {
            // Returns null when no item has the key.
            return _items.Count(k => k.KeyName == key) > 0 ? _items.Where(k => k.KeyName == key).ToArray()[0] : null;
        }
        public void Add(SecuredItem item)
        {
            if (_items == null) _items = new List<SecuredItem>();
            // Removing first keeps keys unique; a re-added key moves to the end.
            _items.RemoveAll(k => k.KeyName == item.KeyName);
            _items.Add(item);
        }
        public void Add(List<SecuredItem> items)
        {
            // When the list repeats a key, the last one wins.
            foreach (var v in items) Add(v);
        }
    }
}
