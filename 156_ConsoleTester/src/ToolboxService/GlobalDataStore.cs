/*
 * Key/value store for arbitrary objects in which every key is upper-cased and trimmed before use,
 * so "  name" and "NAME" address the same slot. Two helpers build on the add, get and update
 * calls: a toggling flag and a counter, each of which creates its key on first use. Removing an
 * entry, clearing the store and finalizing the object dispose any stored value that implements
 * IDisposable, and errors thrown by Dispose are swallowed. Several members recreate the dictionary
 * if it has been set to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure.Services;
namespace ToolboxService
{
  public class GlobalDataStore : IGlobalDataStore
  {

    Dictionary<string, object> _DataStore
    {
      get;
      set;
    }

    public GlobalDataStore()
    {
      _DataStore = new Dictionary<string, object>();
    }

    ~GlobalDataStore()
    {
      try
      {
        cleanUpStore();
        _DataStore = null;
      }
      catch (System.Exception)
      {
      }
    }

    /// <summary>
    /// The first call stores true and returns false. Later calls return the stored value and store
    /// its negation, so successive calls give false, true, false, true.
    /// </summary>
    public bool FlipSingletonBool(string key)
    {
      if (ItemExists(key) == false)
      {
        AddItem(key, true);
        return false;
      }
      else
      {
        bool b = Convert.ToBoolean(GetItem(key));
        UpdateItem(key, !b);
        return b;
      }

    }

    /// <summary>
    /// Returns the count from before this call: the first call stores 1 and returns 0, and the
    /// second stores 2 and returns 1. If the key holds anything other than a boxed int, the cast
    /// throws.
    /// </summary>
    public int IncrementCounter(string key)
    {
      int i = 0;
      if (ItemExists(key))
      {
        i = (int)GetItem(key);
        UpdateItem(key, i + 1);
      }
      else
        AddItem(key, i + 1);
      return i;
    }

    private void cleanUpStore()
    {
      if (_DataStore == null)
        _DataStore = new Dictionary<string, object>();

      try
      {
        if (_DataStore != null)
        {
          // Iterates over a snapshot so the loop can write null into the dictionary while walking
          // it. A Dispose failure on one value does not stop the others.
          foreach (KeyValuePair<string, object> value in _DataStore.ToList())
          {
            if (value.Value is IDisposable)
            {
              try
              {
                ((IDisposable)value.Value).Dispose();
              }
              catch (System.Exception)
              { }
            }
            _DataStore[value.Key] = null;
          }
        }
      }
      catch (System.Exception)
      { }
      _DataStore.Clear();
    }

    public bool ItemExists(string key)
    {
      string s = key.ToUpper().Trim();
      if (_DataStore == null)
        _DataStore = new Dictionary<string, object>();
      return (_DataStore.ContainsKey(s));
    }

    public bool RemoveItem(string key)
    {
      if (_DataStore == null)
        _DataStore = new Dictionary<string, object>();
      string s = key.ToUpper().Trim();

      if (ItemExists(s))
      {
        try
        {

          object o = _DataStore[s];
          if (o is IDisposable)
          {
            try
            {
              ((IDisposable)o).Dispose();
            }
            catch (System.Exception)
            { }
          }
          o = null;
        }
        catch (System.Exception)
        { }
        _DataStore.Remove(s);
        return true;
      }
      return false;
    }

    public void AddItem(string key, object o)
    {
      if (_DataStore == null)
        _DataStore = new Dictionary<string, object>();

      string s = key.ToUpper().Trim();
      // AddItem throws on an existing key; UpdateItem is the path that inserts or replaces.
      if (ItemExists(s))
        throw new Exception("Key `" + s + "` already exists in the store.  Please submit a new key or use update.");

      _DataStore.Add(s, o);
    }

    public void UpdateItem(string key, object o)
    {
      if (_DataStore == null)
        _DataStore = new Dictionary<string, object>();


      string s = key.ToUpper().Trim();
      if (ItemExists(s))
      {
        _DataStore[s] = o;
      }
      else
        AddItem(s, o);
    }

    public void ClearStore()
    {
      cleanUpStore();
    }

    public Type GetItemType(string key)
    {
      string s = key.ToUpper().Trim();
      // A key stored with a null value makes the GetType call below throw.
      if (ItemExists(s))
        return _DataStore[s].GetType();
      throw new Exception("Key `" + key + "` does not exist in the store.");
    }

    public int ItemCount
    {
      get
      {
        if (_DataStore == null)
          return 0;
        return _DataStore.Count;
      }
    }


    public object GetItem(string key)
    {
      string s = key.ToUpper().Trim();
      // Returns null both for a missing key and for a stored null; ItemExists tells the two apart.
      if (_DataStore.ContainsKey(s))
        return _DataStore[s];
      return null;
    }


  }
}
