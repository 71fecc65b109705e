/*
 * Backs up and restores SmartPostHub objects as SmartPostHubBackup records, under the file name
 * SmartPostHub.fdb. Unlike the SQL-based providers, it passes method names ("Get", "Insert",
 * "Delete") in MethodParameters instead of query text, and the listed records are SmartPostHub
 * objects rather than DataRows. Backup copies each hub's HubID and HubName into a record. Restore
 * copies them back, and RecordPreExist looks for existing hubs by HubID. Backup resolves its
 * provider from Container, while restore uses the one injected in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.BackupRestore.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.BackupRestore.Services;

namespace PriraVik.Desktop.BackupRestore.Services
{
    public class SmartPostHubProvider : BackupRestoreProvider
    {
        #region Properties


        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        #endregion Properties

        #region Constructor

        private string  _fileName = "SmartPostHub.fdb";
        private string  _providerName = "Smartpost Hub";
        /// <summary>
        /// Used only by PerformRestore; PerformBackup resolves its own ISmartPostHubProvider.
        /// </summary>
        private ISmartPostHubProvider _database;
        public SmartPostHubProvider(
                                    IEventAggregator  eventAggregator, 
                                    IUnityContainer container, 
                                    ILogger logger, 
                                    IUserSecurityPermissions securityRegistry, 
                                    IEncryptionHelper encryption, 
                                    ISmartPostHubProvider database ) 
                                    : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }
        #endregion  Constructor 

        #region Provider implements
        
        //retrieve list of existing columns
        internal override  int[] RecordPreExist<U>(object record, object records)
        {
            List <int>idAfound = new List <int>();  
            // Both arguments are hub objects: record is a single SmartPostHub and records must
            // already be a List<SmartPostHub>, or ChangeType throws InvalidCastException.
            SmartPostHub item = (SmartPostHub)record;
            var data = (List<SmartPostHub>)Convert.ChangeType(records, typeof(List<SmartPostHub>));

            // Matches on HubID alone, so a stored hub with HubID 12 matches an incoming hub with
            // HubID 12 even when the names differ.
            SmartPostHub[] retrieved = data.Where(k => k.HubID == item.HubID).ToArray();

            foreach (SmartPostHub founditem in retrieved)
            {
                // DatabaseID is nullable, and .Value throws InvalidOperationException for a
                // matched hub that has none.
                idAfound.Add(founditem.DatabaseID.Value);
            }

            return idAfound.ToArray();

        }
      
        //Map all items needing to be restored
        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            // source must already be a List<SmartPostHubBackup>; the final cast works only when U
            // is SmartPostHub.
            List<SmartPostHubBackup> items = (List<SmartPostHubBackup>)Convert.ChangeType(source, typeof(List<SmartPostHubBackup>));
            IList<SmartPostHub>  dataitem = new List<SmartPostHub>();

            foreach (SmartPostHubBackup hb in items)
            {
                // Only HubID and HubName are carried over, and DatabaseID is left unset on the
                // rebuilt hub.
                SmartPostHub sph = new SmartPostHub();
                sph.HubID = hb.HubID;
                sph.HubName = hb.HubName;
                dataitem.Add(sph);
            }
            return (List<U>)(object)dataitem;
        }



        //Map all items needing to be backed up
        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            var items = (List<SmartPostHub>) Convert.ChangeType(source, typeof(List<SmartPostHub>));
             //intitialize scrambling
            int randomizer = Encryption.RandomIndex(ScrambleLength);
            List<SmartPostHubBackup> hubs = new List<SmartPostHubBackup>();

            foreach (SmartPostHub item in items)
            {
                SmartPostHubBackup h = new SmartPostHubBackup();
                // Only HubID and HubName go into the backup record.
                h.HubID = item.HubID;
                h.HubName = item.HubName;
                hubs.Add(h);
            }

            return (IList<T>)(object)hubs;

        }

        #endregion

        #region Backup and Restore

        #region Backup

        public override BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            return PrepareBackup(info);
        }

        internal override BackupRestoreStatus PerformBackup(BackupRestoreInformation info)
        {
            ISmartPostHubProvider database = Container.Resolve<ISmartPostHubProvider>();

            DatabaseMethods databaseGetMethod = new DatabaseMethods();
            // The name "Get" takes the place of the query string used by the table-based
            // providers.
            MethodParameters mp = new MethodParameters("Get");
            
            databaseGetMethod.GetList = mp;
            return base.Backup<ISmartPostHubProvider, SmartPostHub, SmartPostHub, SmartPostHubBackup>(database, info, databaseGetMethod);

        }

          
        #endregion

        #region Restore

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }


        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
             DatabaseMethods databaseActions = new DatabaseMethods();

             MethodParameters mp = new MethodParameters("Get");
            //for getting list
            databaseActions.GetList = mp;

            MethodParameters mipMp = new MethodParameters("Insert");
            // Insert takes a single SmartPostHub argument.
            mipMp.AddParameter(typeof(SmartPostHub), null);
            //for inserting items
            databaseActions.Insert = mipMp;

            MethodParameters mpdel = new MethodParameters("Delete");
            // Delete takes a single integer argument.
            mpdel.AddParameter(typeof(int), null);
            //for deleting items
            databaseActions.Delete = mpdel;

            //for pruning items on complete restore
            databaseActions.Purge = mpdel;
            // Purge is the same MethodParameters instance as Delete, so this flag is also seen
            // through databaseActions.Delete.
            databaseActions.Purge.ReiterateItems_On_Purge = true;


            //perform update
            DataProperty dataproperty = new DataProperty();

            // Uses the constructor-injected _database rather than resolving a new provider.
            return base.Restore<ISmartPostHubProvider, SmartPostHub, SmartPostHub, SmartPostHubBackup>(_database, info, ref dataproperty, databaseActions);
        }
        #endregion

        #endregion Backup and Restore
    }
}
