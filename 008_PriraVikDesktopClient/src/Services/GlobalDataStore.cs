using PriraVik.Client.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.Client.Services
{
    /// <summary>
    /// The key idea here is to create a singleton that can be accessed from ANYWHERE in the code.
    /// Stored objects will behave as you would expect them in C# but you have to know how to cast 
    /// the response back into the Type.
    /// The mechanical type of object stored in the Data Store depends on what was submitted when Adding or Updating it.
    /// There is a GetItemType(string key) where you can see what the mechanical type being stored is, but you have to 
    /// know the original values submited in order to GET the extracted value later.
    /// </summary>
    public class GlobalDataStore : IGlobalDataStore
    {
        /// <summary>
        /// Keys are stored upper-cased and trimmed, so " abc" and "ABC" name the same entry; every
        /// accessor must normalize the same way before touching the dictionary.
        /// </summary>
        private Dictionary<string, object> _DataStore { get; set; }

        public GlobalDataStore()
        {
            _DataStore = new Dictionary<string, object>();
        }

         /// <summary>
         /// The finalizer disposes every stored IDisposable, so values still held elsewhere become
         /// unusable once the store is collected.
         /// </summary>
         ~GlobalDataStore() 
         { 
            try
            {
                this.cleanUpStore();
                _DataStore = null;
            }
            catch (Exception e)
            {
                //failure
            }
         }

         /// <summary>
         /// Returns a static boolean for flip flopping 
         /// </summary>
         /// <param name="key"></param>
         /// <returns></returns>
         public bool FlipSingletonBool(string key)
         {
             // A missing key starts the toggle: it stores true and returns false, so the sequence
             // of returns for a new key is false, true, false, true.
             if (ItemExists(key) == false)
             {
                 AddItem(key, true);
                 return false;
             }
             else
             {
                 // Returns the value held before the flip, not the new one.
                 bool val = Convert.ToBoolean(GetItem(key));
                 UpdateItem(key, !val);
                 return val;
             }
         }

         public int IncrementCounter(string key)
         {
             // Counting starts at 0: the first call stores and returns 0, the second returns 0 and
             // stores 1, the third returns 1 and stores 2. The value returned is always the one
             // before the increment.
             int val = 0;
             if (ItemExists(key))
             {
                 // A direct cast, so a key holding anything other than a boxed int throws
                 // InvalidCastException here.
                 val = (int)GetItem(key);
                 UpdateItem(key, val+1);
             }
             else
             {
                 AddItem(key, val);
             }
            
            return val;
         }

         private void cleanUpStore ()
         {
             // A null store is recreated before use, so cleanup after the finalizer nulled it
             // still works.
             if (_DataStore == null) _DataStore = new Dictionary<string, object>();

            try
            {
                // Working over a copy from ToList lets entries be set to null while enumerating; a
                // dispose failure on one item does not stop the rest.
                if (_DataStore   != null)
                {
                    //we have a store.
                    foreach(KeyValuePair<string, object> kvp in _DataStore.ToList())
                    {
                        //check to see if the item is disposable.
                        if (kvp.Value is IDisposable)
                        {
                            //clean it up.
                            try
                            {
                                ((IDisposable)kvp.Value).Dispose();
                            }
                            catch (Exception e)
                            {
                            }
                        }
                        //done with this item now
                        _DataStore[kvp.Key] = null;
                    }
                }
            }
            catch (Exception e)
            {
            }
            // Clear runs even when the loop threw, so the store is always empty afterwards.
            _DataStore.Clear();
         }

         public bool ItemExists(string key)
         {
             // A null key throws NullReferenceException here rather than an ArgumentNullException.
             string keyValue = key.ToUpper().Trim();
             if (_DataStore == null) _DataStore = new Dictionary<string, object>();
             return _DataStore.ContainsKey(keyValue);
         }

         /// <summary>
         /// A way to remove an item if the item is no longer valid
         /// </summary>
         /// <param name="key"></param>
         /// <returns></returns>
         public bool RemoveItem(string key)
         {
             if (_DataStore == null) _DataStore = new Dictionary<string, object>();
             string keyValue = key.ToUpper().Trim();
             if (ItemExists(keyValue))
             {
                 //attempt some cleanup
                 try
                 {
                     // The stored object is disposed before removal, so a caller still holding it
                     // gets a disposed instance.
                     object o = _DataStore[keyValue];
                     if (o is IDisposable)
                     {
                         try
                         {
                             ((IDisposable)o).Dispose();
                         }
                         catch (Exception e)
                         {
                         }
                     }
                     o = null;
                 }
                 catch (Exception e)
                 {
                 }

                 _DataStore.Remove(keyValue);
                 return true;
             }
             else return false;
         }

         /// <summary>
         /// Adds a new item to the store.  Key must be Unique to be added.
         /// </summary>
         /// <param name="key"></param>
         /// <param name="o"></param>
         public void AddItem(string key, object o)
         {
             if (_DataStore == null) _DataStore = new Dictionary<string, object>();
             string keyValue = key.ToUpper().Trim();
             // Duplicates throw instead of overwriting; use UpdateItem to replace a value.
             if (ItemExists(keyValue))
                 throw new Exception("Key `" + keyValue + "` already exists in the store.  Please submit a new key or use update.");

             _DataStore.Add(keyValue, o);
         }

         /// <summary>
         /// Updates an existing object.  If the key doesn't exist, the item is added.
         /// </summary>
         /// <param name="key"></param>
         /// <param name="o"></param>
         public void UpdateItem(string key, object o)
         {
             if (_DataStore == null) _DataStore = new Dictionary<string, object>();
             string keyValue = key.ToUpper().Trim();
             if (ItemExists(keyValue))
             {
                 // Replacing a value does not dispose the old one, unlike RemoveItem.
                 _DataStore[keyValue] = o;
             }
             else
             {
                 //it doesn't exist, so just add it.
                 this.AddItem(keyValue, o);
             }
         }

         /// <summary>
         /// Clears the current store.
         /// </summary>
         public void ClearStore()
         {
             cleanUpStore();
         }

         public Type GetItemType(string key)
         {
             string keyValue = key.ToUpper().Trim();
             if (ItemExists(keyValue))
             {
                 // A key stored with a null value throws NullReferenceException here, not the
                 // "does not exist" exception.
                 return _DataStore[keyValue].GetType();
             }
             else
             {
                 throw new Exception("Key `" + key + "` does not exist in the store.");
             }
         }

         public int ItemCount
         {
             get
             {
                 if (_DataStore == null)
                     return 0;
                 else
                    return _DataStore.Count;
             }
         }

         public object GetItem(string key)
         {
             string keyValue = key.ToUpper().Trim();
             // Unlike the other accessors this does not recreate a null store, and a missing key
             // returns null instead of throwing, so a key holding null looks the same as an absent
             // key.
             if (_DataStore.ContainsKey(keyValue))
             {
                 return _DataStore[keyValue];
             }
             return null;
         }
    }
}
