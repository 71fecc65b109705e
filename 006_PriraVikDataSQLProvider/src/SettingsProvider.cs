/*
 * Reads and writes settings rows through a new SettingsEntities context per call, each built on
 * the connection from the settings cached in _Settings. Every insert, update and delete is
 * announced as a DatabaseUpdateEvent tagged SETTINGS. Lookups filter by module and implementation
 * level, while saves match an existing row on key, level text and association ID, then update its
 * value or insert a new row. Events are posted to the WPF dispatcher, so subscribers run on the UI
 * thread after the calling method has moved on.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using PriraVik.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PriraVik.Data.SQLProvider;

using Microsoft.Practices.Prism.Events;
using Unity;
using System.Data.SqlClient;
using System.Timers;



namespace PriraVik.Data.SQLProvider
{
    public class SettingsProvider : ISettingsProvider
    {
        private DatabaseConnection _Settings = null;
        private Microsoft.Practices.Prism.Events.IEventAggregator _eventaggregator = null;


        private IApplicationCommands _Commands;
        private IUnityContainer _Container;

        public SettingsProvider(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _eventaggregator = eventaggregator;
            _Container = container;
            _Commands = _Container.Resolve<IApplicationCommands>();
                     

            // A load failure here is discarded, leaving _Settings null until a later
            // ReloadConnectionSettings call succeeds.
            try
            {
                ReloadConnectionSettings();
            }catch(Exception ex)
            {
                var x = ex.Message.ToString();
            }
        }


        /// <summary>
        /// Queues the publish on the application dispatcher instead of raising it inline. With no
        /// aggregator it does nothing, and any exception, including one from a missing
        /// Application.Current, is swallowed so the caller's data change is not failed by
        /// notification.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            
            try
            {
                if (_eventaggregator == null) return;

                DatabaseUpdatePayload p = new DatabaseUpdatePayload();
                p.Action = action;
                p.DatabaseName = "SETTINGS";
                p.Item = item;

                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(p);
                }), null);
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Replaces the cached settings before loading them, so if Load throws the exception
        /// propagates and _Settings already holds the new, unloaded object.
        /// </summary>
        public void ReloadConnectionSettings()
        {
            _Settings = new DatabaseConnection();
            _Settings.Load();
        }



        public SettingItem[] GetItem(string moduleName, SettingsImplementationLevel sType, string AssociationId="")
        {
            List<SettingItem> u = new List<SettingItem>();
            try
            {
                 using (var entities = new SettingsEntities(this._Settings.Connection))
                 {
                    // This starting query matches no row unless one has ID -10000; it stays in
                    // place for any level the switch does not handle.
                    var q = entities.SettingsItem.Where(k => k.ID == -10000);

                    switch (sType)
                    {
                        case SettingsImplementationLevel.Global:
                            q = entities.SettingsItem.Where(k => k.ModuleName.ToUpper() == moduleName.ToUpper() && k.SettingsType == "Global");
                            break;
                        case SettingsImplementationLevel.Machine:
                        case SettingsImplementationLevel.User:
                            // Machine and User rows must also match AssociationId exactly; with
                            // the default empty string, only rows stored with an empty
                            // AssociatedID match.
                            string implementationLevel = sType.MemberName();
                            q = entities.SettingsItem.Where(k => k.ModuleName.ToUpper() == moduleName.ToUpper() && k.SettingsType == implementationLevel && k.AssociatedID == AssociationId);
                            break;
                    }

                    foreach (var o in q.ToList())
                    {
                        SettingItem i = new SettingItem();
                        i.Name = o.Description;
                        i.Value = o.Value;
                        i.Key = o.Key;
                        i.ModuleName = o.ModuleName;
                        i.SettingImplementationLevelID = o.AssociatedID;
                        i.SettingImplementationLevel = sType;
                        u.Add(i);
                    }//Next
                }//Using

            }
            catch (Exception)
            {
                
            }

            // Any query or mapping error is swallowed above, so callers get an empty or partial
            // array rather than an exception.
            return u.ToArray();
        }

        /// <summary>
        /// Saves each item separately through AddUpdate, so an exception stops the loop with the
        /// earlier items already committed.
        /// </summary>
        public void SaveAll(List<SettingItem> items, SettingsImplementationLevel level, string AssociationId)
        {
            int id = -1;
            foreach(var s in items)
            {
                // Works on a clone, so the caller's items are not changed. Global items keep their
                // own level and association; every other item is moved to the given level and
                // association.
                var i = (SettingItem)s.Clone();
                if (i.SettingImplementationLevel != SettingsImplementationLevel.Global)
                {
                    i.SettingImplementationLevel = level;  
                    i.SettingImplementationLevelID = AssociationId;
                }
                id = AddUpdate(i);
            }/*Next s item */
        }

        /// <summary>
        /// Returns the database ID of the updated or inserted row. The only up-front check rejects
        /// a non-Global item whose association is exactly an empty string; a null association
        /// passes it.
        /// </summary>
        public int AddUpdate(SettingItem item)
        {
            string msg = "";
            int id = -1;

            string m = "";
            if (item.SettingImplementationLevelID == "" && item.SettingImplementationLevel != SettingsImplementationLevel.Global)
            {
                m = "Setting must provide either a machine or user id.";
                throw new Exception(m);
            }

            using (var e = new SettingsEntities(_Settings.Connection))
            {
                try
                {
                    string implementationLevel = item.SettingImplementationLevel.MemberName();
                    // An existing row is matched on key, level text and association only, so
                    // ModuleName plays no part in finding it.
                    if (e.SettingsItem.Where(k => k.Key == item.Key && k.SettingsType == implementationLevel && k.AssociatedID == item.SettingImplementationLevelID).Count() > 0)
                    {
                        var p = e.SettingsItem.Where(k => k.Key == item.Key && k.SettingsType == implementationLevel && k.AssociatedID == item.SettingImplementationLevelID).ToList();
                        if (p.Count > 1)
                        {
                            // Matches beyond the first are marked for removal. For example, three
                            // matching rows leave one, and the SaveChanges below sends two
                            // deletes.
                            for(int i = 1; i < p.Count; i++)
                            {
                                e.SettingsItem.Remove(p[i]);
                            }
                        }//Delete extras.



                        // This query goes to the database again and still returns rows marked for
                        // removal, since removals are only sent at SaveChanges; the row at index 0
                        // receives the value.
                        var l = e.SettingsItem.Where(k=> k.Key == item.Key && k.SettingsType == implementationLevel && k.AssociatedID == item.SettingImplementationLevelID ).ToList()[0];
                        l.Value = item.Value;
                        id = l.ID;
                                             
                        e.SaveChanges();

                        FireDatabaseEvent(l, DatabaseAction.Update);
                    }
                    else
                    {
                        SettingsItem i = new SettingsItem();
                        i.AssociatedID = item.SettingImplementationLevelID;
                        i.Description = item.Name;
                        i.Key = item.Key;
                        i.ModuleName = item.ModuleName;
                        i.SettingsType = item.SettingImplementationLevel.MemberName();
                        i.Value = item.Value;

                        e.SettingsItem.Add(i);

                        e.SaveChanges();

                        id = i.ID;

                        FireDatabaseEvent(i, DatabaseAction.Insert);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are flattened into one message string and rethrown after the context
                    // is disposed, as a plain Exception with no inner exception.
                    this.formatException(ex, ref msg);
                }

            }//Using
            

            if (msg != null && msg.Trim() != "")
            {
                throw new Exception(msg);
            }
            else
            {
                return id;
            }
        }


        /// <summary>
        /// Appends each message in the inner-exception chain, outermost first, each followed by a
        /// newline; outer A with inner B gives A, newline, B, newline.
        /// </summary>
        private void formatException(Exception e, ref string m)
        {
            m += e.Message + "\n";
            if (e.InnerException != null) formatException(e.InnerException, ref m);
        }

        /// <summary>
        /// Removes every row with this ID and commits once. The delete events are queued before
        /// SaveChanges runs, so they are posted even if the save then throws.
        /// </summary>
        public void Delete(int id)
        {
            

            using (var e = new SettingsEntities(_Settings.Connection))
            {
                var q = e.SettingsItem.Where(k => k.ID == id).ToList();

                foreach (var x in q)
                {
                    e.SettingsItem.Remove(x);
                    FireDatabaseEvent(x, DatabaseAction.Delete);
                }//Next
                e.SaveChanges();
            }
        }


        public void DeleteAssociation(string association, SettingsImplementationLevel sType)
        {
        }

        /// <summary>
        /// Deletes the key across every module, level and association in one SaveChanges.
        /// </summary>
        public void DeleteSettingKey(string key)
        {
            using (var entities = new SettingsEntities(_Settings.Connection))
            {
                List<SettingsItem> dbStuff = entities.SettingsItem.Where(k => k.Key == key).ToList();

                foreach (var dbQuest in dbStuff)
                {
                    entities.SettingsItem.Remove(dbQuest);
                    FireDatabaseEvent(dbQuest, DatabaseAction.Delete);
                }//Next
                entities.SaveChanges();
            }
        }
        

    }
}
